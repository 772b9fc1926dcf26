// Stand-in for the Unity engine: GameObject, Component, Behaviour, MonoBehaviour and
// ScriptableObject, with activation and the messages (Awake, OnEnable, OnDisable) found by name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> componentes = new List<Component>();
        [NonSerialized] internal bool ativoProprio = true;
        readonly Transform transformInterno;

        /// <summary>
        /// Any string is taken as a tag here, and FindGameObjectsWithTag gives an empty array for a
        /// tag no object carries; Unity throws when a tag that is not defined in the project is
        /// assigned or searched for.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is kept here, while Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // A RectTransform among the types takes the place of the Transform, as on UI objects.
            Type tipoTransform = Array.Find(components, t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            transformInterno = (Transform)Anexar(tipoTransform);
            Registry.objetos.Add(this);
            Registry.Mudou();
            foreach (Type t in components)
            {
                if (t != tipoTransform)
                {
                    Anexar(t).Acordar();
                }
            }
        }

        public Transform transform
        {
            get { return transformInterno; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return ativoProprio; }
        }

        public bool activeInHierarchy
        {
            get { return ativoProprio && !destruido && (transformInterno.paiInterno == null || transformInterno.paiInterno.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == ativoProprio)
            {
                return;
            }
            bool antes = activeInHierarchy;
            ativoProprio = value;
            if (!antes && activeInHierarchy)
            {
                Ativar();
            }
            else if (antes && !value)
            {
                Desativar();
            }
        }

        /// Awake then OnEnable for every component that has just become active, children after parents.
        internal void Ativar()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component c in componentes.ToArray())
            {
                c.Acordar();
            }
            foreach (Transform filho in transformInterno.filhos.ToArray())
            {
                filho.gameObject.Ativar();
            }
        }

        internal void Desativar()
        {
            foreach (Component c in componentes.ToArray())
            {
                (c as Behaviour)?.Desligar();
            }
            foreach (Transform filho in transformInterno.filhos.ToArray())
            {
                if (filho.gameObject.ativoProprio)
                {
                    filho.gameObject.Desativar();
                }
            }
        }

        internal Component Anexar(Type tipo)
        {
            Component c = (Component)Activator.CreateInstance(tipo, true);
            c.objeto = this;
            componentes.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Anexar(typeof(T));
            if (activeInHierarchy)
            {
                c.Acordar();
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in componentes)
            {
                if (c is T t && !c.destruido)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> lista = new List<T>();
            foreach (Component c in componentes)
            {
                if (c is T t && !c.destruido)
                {
                    lista.Add(t);
                }
            }
            return lista.ToArray();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> lista = new List<GameObject>();
            foreach (GameObject g in Registry.LiveObjects())
            {
                if (g.tag == tag)
                {
                    lista.Add(g);
                }
            }
            return lista.ToArray();
        }

        /// <summary>
        /// Only OnDisable reaches the enabled behaviours when an object or a component is destroyed
        /// here; Unity also calls OnDestroy on each component that had received Awake.
        /// </summary>
        internal override void DestruirAgora()
        {
            if (destruido)
            {
                return;
            }
            if (activeInHierarchy)
            {
                Desativar();
            }
            foreach (Transform filho in transformInterno.filhos.ToArray())
            {
                filho.gameObject.DestruirAgora();
            }
            foreach (Component c in componentes)
            {
                c.destruido = true;
            }
            destruido = true;
            transformInterno.paiInterno?.filhos.Remove(transformInterno);
            Registry.objetos.Remove(this);
            Registry.Mudou();
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject objeto;
        [NonSerialized] internal bool acordado;

        public GameObject gameObject
        {
            get { return objeto; }
        }

        public Transform transform
        {
            get { return objeto?.transform; }
        }

        public override string name
        {
            get { return objeto != null ? objeto.name : base.name; }
            set
            {
                if (objeto != null)
                {
                    objeto.name = value;
                }
                else
                {
                    base.name = value;
                }
            }
        }

        public string tag
        {
            get { return objeto.tag; }
            set { objeto.tag = value; }
        }

        public T GetComponent<T>()
        {
            return objeto.GetComponent<T>();
        }

        internal void Acordar()
        {
            if (!acordado)
            {
                acordado = true;
                if (GetType().Assembly != typeof(Object).Assembly)
                {
                    Serializador.Preencher(this, 0);
                }
                Mensagens.Enviar(this, "Awake");
            }
            (this as Behaviour)?.Ligar();
        }

        internal override void DestruirAgora()
        {
            if (destruido)
            {
                return;
            }
            (this as Behaviour)?.Desligar();
            destruido = true;
            objeto?.componentes.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        internal bool ligado = true;
        [NonSerialized] internal bool habilitado;
        [NonSerialized] internal bool iniciado;

        public bool enabled
        {
            get { return ligado; }
            set
            {
                if (value == ligado)
                {
                    return;
                }
                ligado = value;
                if (value)
                {
                    Ligar();
                }
                else
                {
                    Desligar();
                }
            }
        }

        internal void Ligar()
        {
            if (ligado && acordado && !habilitado && !destruido && objeto != null && objeto.activeInHierarchy)
            {
                habilitado = true;
                Mensagens.Enviar(this, "OnEnable");
            }
        }

        internal void Desligar()
        {
            if (habilitado)
            {
                habilitado = false;
                Mensagens.Enviar(this, "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// Mensagens.Enviar takes only components, so it cannot send this class Awake or OnEnable,
    /// which Unity sends to each ScriptableObject it creates.
    /// </summary>
    public class ScriptableObject : Object
    {
    }

    /// Unity's messages: methods found by name on the component's class, private ones included.
    internal static class Mensagens
    {
        static readonly Dictionary<(Type, string), MethodInfo> metodos = new Dictionary<(Type, string), MethodInfo>();

        internal static bool Tem(Component c, string mensagem)
        {
            return Metodo(c.GetType(), mensagem) != null;
        }

        static MethodInfo Metodo(Type tipo, string mensagem)
        {
            if (!metodos.TryGetValue((tipo, mensagem), out MethodInfo m))
            {
                for (Type t = tipo; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethod(mensagem, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                metodos[(tipo, mensagem)] = m;
            }
            return m;
        }

        internal static void Enviar(Component c, string mensagem)
        {
            MethodInfo m = Metodo(c.GetType(), mensagem);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                // Unity logs an exception in a message and goes on with the next one.
                Debug.LogException(e.InnerException, c);
            }
        }
    }
}
