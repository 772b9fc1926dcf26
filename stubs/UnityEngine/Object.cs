// Stand-in for the Unity engine: Object with Instantiate (cloning a hierarchy the way Unity's
// serializer does), Destroy, and the registry of live objects the other stand-in parts read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string nome = "";
        [NonSerialized] internal bool destruido;

        public virtual string name
        {
            get { return nome; }
            set { nome = value; }
        }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destruido;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool vivoA = a, vivoB = b;
            if (!vivoA || !vivoB)
            {
                return vivoA == vivoB;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, (Transform t) =>
            {
                t.position = position;
                t.rotation = rotation;
            });
        }

        static T Instantiate<T>(T original, Action<Transform> posicionar) where T : Object
        {
            GameObject origem = original as GameObject ?? (original as Component)?.gameObject;
            if (origem == null)
            {
                // An asset (a GUISkin, a material): a plain copy of its fields.
                Object copia = (Object)Serializador.Copiar(original, new Dictionary<object, object>(), true);
                copia.name = original.name + "(Clone)";
                return (T)copia;
            }
            var mapa = new Dictionary<object, object>();
            GameObject clone = ClonarObjeto(origem, null, mapa);
            foreach (var par in mapa)
            {
                if (par.Key is Component c)
                {
                    Serializador.CopiarCampos(c, par.Value, mapa, false);
                }
            }
            clone.name = origem.name + "(Clone)";
            posicionar?.Invoke(clone.transform);
            clone.Ativar();
            return (T)mapa[original];
        }

        static GameObject ClonarObjeto(GameObject origem, Transform pai, Dictionary<object, object> mapa)
        {
            GameObject clone = new GameObject(origem.name, origem.transform.GetType());
            clone.tag = origem.tag;
            clone.layer = origem.layer;
            clone.ativoProprio = origem.ativoProprio;
            mapa[origem] = clone;
            mapa[origem.transform] = clone.transform;
            clone.transform.paiInterno = pai;
            if (pai != null)
            {
                pai.filhos.Add(clone.transform);
            }
            foreach (Component c in origem.componentes)
            {
                if (!(c is Transform) && !c.destruido)
                {
                    mapa[c] = clone.Anexar(c.GetType());
                }
            }
            foreach (Transform filho in origem.transform.filhos)
            {
                ClonarObjeto(filho.gameObject, clone.transform, mapa);
            }
            return clone;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return new List<T>(Registry.Live<T>()).ToArray();
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj)
            {
                EngineLoop.destruir.Add(new KeyValuePair<Object, float>(obj, Time.tempo + t));
            }
        }

        internal virtual void DestruirAgora()
        {
            destruido = true;
        }
    }

    /// The live objects, in creation order, for the parts of the stand-in that search the scene.
    internal static class Registry
    {
        internal static readonly List<GameObject> objetos = new List<GameObject>();
        static GameObject[] copia;

        internal static void Mudou()
        {
            copia = null;
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            copia = copia ?? objetos.ToArray();
            foreach (GameObject g in copia)
            {
                if (g && g.activeInHierarchy)
                {
                    yield return g;
                }
            }
        }

        internal static IEnumerable<T> Live<T>() where T : Component
        {
            foreach (GameObject g in LiveObjects())
            {
                for (int i = 0; i < g.componentes.Count; i++)
                {
                    if (g.componentes[i] is T t && !t.destruido)
                    {
                        yield return t;
                    }
                }
            }
        }
    }

    /// What Unity's serializer does to a component's fields: copying them on Instantiate and
    /// filling null strings, arrays and serializable objects before Awake.
    internal static class Serializador
    {
        const BindingFlags Campos = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly motor = typeof(Object).Assembly;

        static IEnumerable<FieldInfo> Serializados(Type tipo)
        {
            for (Type t = tipo; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Campos))
                {
                    if (f.IsNotSerialized || f.IsInitOnly)
                    {
                        continue;
                    }
                    // The stand-in's own parts keep all their state; the game's only what Unity saves.
                    bool salvo = t.Assembly == motor || f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                    if (salvo && Serializavel(f.FieldType))
                    {
                        yield return f;
                    }
                }
            }
        }

        static bool Serializavel(Type t)
        {
            if (t.IsArray)
            {
                // Through the recursive element check, this stub accepts nested arrays and lists
                // such as int[][] or List<int[]>. Unity does not serialize a field whose element
                // type is itself an array or list.
                return t.GetArrayRank() == 1 && Serializavel(t.GetElementType());
            }
            if (t.IsGenericType)
            {
                return t.GetGenericTypeDefinition() == typeof(List<>) && Serializavel(t.GetGenericArguments()[0]);
            }
            // This stub accepts structs only from its own assembly, and ClasseSerializavel needs a
            // class, so Instantiate neither copies nor fills a game's [Serializable] struct and
            // the clone keeps its default. Unity serializes such structs.
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsValueType && t.Assembly == motor) || ClasseSerializavel(t);
        }

        static bool ClasseSerializavel(Type t)
        {
            return t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                && (t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == motor);
        }

        internal static void CopiarCampos(object origem, object destino, Dictionary<object, object> mapa, bool ativo)
        {
            foreach (FieldInfo f in Serializados(origem.GetType()))
            {
                f.SetValue(destino, Copiar(f.GetValue(origem), mapa, false));
            }
        }

        internal static object Copiar(object valor, Dictionary<object, object> mapa, bool raiz)
        {
            if (valor == null)
            {
                return null;
            }
            if (valor is Object o && !raiz)
            {
                return mapa.TryGetValue(o, out object clone) ? clone : o;
            }
            Type t = valor.GetType();
            if (valor is Array a)
            {
                Array novo = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    novo.SetValue(Copiar(a.GetValue(i), mapa, false), i);
                }
                return novo;
            }
            if (valor is IList lista && t.IsGenericType)
            {
                IList nova = (IList)Activator.CreateInstance(t);
                foreach (object item in lista)
                {
                    nova.Add(Copiar(item, mapa, false));
                }
                return nova;
            }
            if (raiz || ClasseSerializavel(t))
            {
                object novo = Activator.CreateInstance(t, true);
                CopiarCampos(valor, novo, mapa, false);
                return novo;
            }
            return valor;
        }

        internal static void Preencher(object alvo, int profundidade)
        {
            if (profundidade > 7)
            {
                return;
            }
            foreach (FieldInfo f in Serializados(alvo.GetType()))
            {
                if (f.DeclaringType.Assembly == motor)
                {
                    continue;
                }
                object valor = f.GetValue(alvo);
                Type t = f.FieldType;
                if (valor == null)
                {
                    if (t == typeof(string))
                    {
                        f.SetValue(alvo, "");
                    }
                    else if (t.IsArray)
                    {
                        f.SetValue(alvo, Array.CreateInstance(t.GetElementType(), 0));
                    }
                    else if (t.IsGenericType)
                    {
                        f.SetValue(alvo, Activator.CreateInstance(t));
                    }
                    else if (ClasseSerializavel(t))
                    {
                        valor = Activator.CreateInstance(t, true);
                        f.SetValue(alvo, valor);
                    }
                }
                if (valor != null && ClasseSerializavel(t))
                {
                    Preencher(valor, profundidade + 1);
                }
                else if (valor is Array a && ClasseSerializavel(t.GetElementType()))
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        if (a.GetValue(i) == null)
                        {
                            a.SetValue(Activator.CreateInstance(t.GetElementType(), true), i);
                        }
                        Preencher(a.GetValue(i), profundidade + 1);
                    }
                }
            }
        }
    }
}
