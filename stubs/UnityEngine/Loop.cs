// Stand-in for the Unity engine: the frame loop the host drives, Time, SceneManager and
// Application.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// Builds scene N; the host sets it.
        public static Action<int> SceneBuilder;
        /// Set by Application.Quit: the host's loop ends.
        public static bool Quit;
        internal static readonly List<KeyValuePair<Object, float>> destruir = new List<KeyValuePair<Object, float>>();
        internal static int cenaPedida = -1;

        /// Destroys every object now and builds scene n.
        public static void LoadScene(int n)
        {
            foreach (GameObject g in Registry.objetos.ToArray())
            {
                if (g.transform.parent == null)
                {
                    g.DestruirAgora();
                }
            }
            Registry.objetos.Clear();
            Registry.Mudou();
            destruir.Clear();
            SceneBuilder(n);
        }

        public static void Frame()
        {
            Input.BeginFrame();
            UnityEngine.EventSystems.EventSystem.Process();
            List<Behaviour> todos = new List<Behaviour>(Registry.Live<Behaviour>());
            foreach (Behaviour b in todos)
            {
                if (!b.iniciado && Ativo(b))
                {
                    b.iniciado = true;
                    Mensagens.Enviar(b, "Start");
                }
            }
            foreach (Behaviour b in todos)
            {
                if (b.iniciado && Ativo(b))
                {
                    Mensagens.Enviar(b, "Update");
                }
            }
            GUI.BeginFrame();
            foreach (Behaviour b in Registry.Live<Behaviour>())
            {
                if (Ativo(b))
                {
                    // OnGUI is sent once per frame here, whereas Unity calls it several times a
                    // frame, once for each GUI event such as layout and repaint.
                    Mensagens.Enviar(b, "OnGUI");
                }
            }
            GUI.EndFrame();
            FimDoQuadro();
            Input.EndFrame();
            Time.tempo += Time.deltaTime;
        }

        static bool Ativo(Behaviour b)
        {
            return b && b.enabled && b.gameObject.activeInHierarchy;
        }

        static void FimDoQuadro()
        {
            foreach (var par in destruir.ToArray())
            {
                if (par.Value <= Time.tempo + Time.deltaTime / 2)
                {
                    destruir.Remove(par);
                    par.Key.DestruirAgora();
                }
            }
            if (cenaPedida >= 0)
            {
                int cena = cenaPedida;
                cenaPedida = -1;
                LoadScene(cena);
            }
            PlayerPrefs.Save();
        }
    }

    public static class Time
    {
        internal static float tempo;

        /// <summary>
        /// This stub fixes it at a thirtieth of a second, unlike Unity, where deltaTime is the
        /// measured length of the last frame.
        /// </summary>
        public static float deltaTime
        {
            get { return 1f / 30f; }
        }
    }

    public static class Application
    {
        /// <summary>
        /// This stub always gives false, unlike Unity, which gives true when running inside the
        /// Editor.
        /// </summary>
        public static bool isEditor
        {
            get { return false; }
        }

        public static void Quit()
        {
            PlayerPrefs.Save();
            EngineLoop.Quit = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// As in Unity, the scene is loaded at the end of the frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            EngineLoop.cenaPedida = sceneBuildIndex;
        }
    }
}
