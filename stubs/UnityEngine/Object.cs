// Plain stand-in for Unity's UnityEngine.Object (engine not present): identity, "destroyed equals null", Destroy at the end of the frame,
// Instantiate that clones a GameObject hierarchy with its components and their serialized fields (public or [SerializeField]).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        int id;
        string m_name = "";
        internal bool destroyed;

        public Object()
        {
            id = ++lastId;
        }

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public HideFlags hideFlags { get; set; }

        public int GetInstanceID()
        {
            return id;
        }

        public override int GetHashCode()
        {
            return id;
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if ((object)o == null && other != null)
            {
                return false;
            }
            return this == o;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        internal static bool Alive(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            if ((object)y == null)
            {
                return !Alive(x);
            }
            if ((object)x == null)
            {
                return !Alive(y);
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return Alive(exists);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (!Alive(obj))
            {
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            EngineLoop.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (Alive(obj))
            {
                obj.DestroyNow();
            }
        }

        // Destroys the object now (callbacks included); GameObject and Component override it.
        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target is Component c ? c.gameObject : null);
            if (Alive(go))
            {
                go.transform.root.gameObject.keepOnLoad = true;
            }
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> list = new List<Object>();
            foreach (GameObject go in GameObject.SceneObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    list.Add(go);
                }
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        list.Add(c);
                    }
                }
            }
            return list.ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
        }

        public static Object Instantiate(Object original)
        {
            return Clone(original, null, false, false, default(Vector3), default(Quaternion));
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Clone(original, parent, false, false, default(Vector3), default(Quaternion));
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, null, false, true, position, rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return Clone(original, parent, false, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation, parent);
        }

        // Copy of a non-GameObject object (Material, ScriptableObject ...); a type may override it to copy deeper.
        internal virtual Object CloneObject()
        {
            // MemberwiseClone makes a shallow copy, so the clone shares arrays, lists and other
            // reference fields with the original. Unity's Instantiate of such an object copies its
            // serialized data, so the clone gets lists and arrays of its own.
            Object o = (Object)MemberwiseClone();
            o.id = ++lastId;
            return o;
        }

        static Object Clone(Object original, Transform parent, bool worldStays, bool placed, Vector3 pos, Quaternion rot)
        {
            if (!Alive(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject src = original as GameObject ?? (original is Component oc ? oc.gameObject : null);
            if (src == null)
            {
                Object copy = original.CloneObject();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(src, map);
            foreach (KeyValuePair<Object, Object> p in map)
            {
                if (p.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, p.Value, c.GetType(), map, 0);
                }
            }
            root.name = src.name + "(Clone)";
            Transform t = root.transform;
            if (parent != null)
            {
                t.SetParentRaw(parent);
            }
            if (placed)
            {
                t.position = pos;
                t.rotation = rot;
            }
            else if (parent == null || worldStays)
            {
                t.position = src.transform.position;
                t.rotation = src.transform.rotation;
            }
            root.Activate();
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name);
            go.tag = src.tag;
            go.layer = src.layer;
            go.hideFlags = src.hideFlags;
            go.m_active = src.m_active;
            map[src] = go;
            Transform st = src.transform, t = go.transform;
            map[st] = t;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            foreach (Component c in src.components)
            {
                if (!(c is Transform))
                {
                    Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                    go.AttachRaw(n);
                    map[c] = n;
                }
            }
            foreach (Transform child in st.children)
            {
                CloneTree(child.gameObject, map).transform.SetParentRaw(t);
            }
            return go;
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(Behaviour))
                {
                    ((Behaviour)dst).m_enabled = ((Behaviour)src).m_enabled;
                    break;
                }
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized)
                    {
                        continue;
                    }
                    if (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || !Serialized(f.FieldType)))
                    {
                        continue;
                    }
                    object v = f.GetValue(src);
                    // A null field of a serializable class type keeps whatever value the clone's
                    // constructor gave it. Unity's serializer never keeps such a field null and
                    // fills it with a new instance.
                    if (v == null && !engine && f.FieldType.IsClass && f.FieldType != typeof(string) && !typeof(Object).IsAssignableFrom(f.FieldType))
                    {
                        continue;
                    }
                    f.SetValue(dst, CopyValue(v, map, depth));
                }
            }
        }

        static bool Serialized(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
            }
            if (t.IsGenericType)
            {
                return t.GetGenericTypeDefinition() == typeof(List<>) && Serialized(t.GetGenericArguments()[0]);
            }
            if (t.Assembly == typeof(Object).Assembly && t.IsValueType)
            {
                return true;
            }
            return t.IsSerializable && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && !SystemType(t);
        }

        static bool SystemType(Type t)
        {
            return (t.Namespace ?? "").StartsWith("System");
        }

        // Serialized values are copied: Object references go to their clones, arrays, lists and serializable classes are copied deep.
        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || v is string || v is Delegate)
            {
                return v;
            }
            if (v is Object o)
            {
                return map.TryGetValue(o, out Object m) ? m : o;
            }
            Type t = v.GetType();
            if (t.IsValueType)
            {
                // A serializable struct of the game (v is a boxed copy) gets its Object references remapped too.
                if (depth <= 7 && t.IsSerializable && !t.IsPrimitive && !t.IsEnum && !SystemType(t) && t.Assembly != typeof(Object).Assembly)
                {
                    CopyFields(v, v, t, map, depth + 1);
                }
                return v;
            }
            if (v is Array a && t.GetArrayRank() == 1)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    n.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                }
                return n;
            }
            if (t.IsGenericType && v is IList l)
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object e in l)
                {
                    n.Add(CopyValue(e, map, depth));
                }
                return n;
            }
            if (t.IsGenericType && v is IDictionary d)
            {
                IDictionary n = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in d)
                {
                    n[e.Key] = CopyValue(e.Value, map, depth);
                }
                return n;
            }
            if (depth > 7 || !t.IsSerializable || SystemType(t) || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
            {
                return v;
            }
            object c = Activator.CreateInstance(t, true);
            CopyFields(v, c, t, map, depth + 1);
            return c;
        }
    }
}
