// Plain stand-in for Unity's GameObject (engine not present): components, active state with Awake/OnEnable/OnDisable,
// tags and layers, Find by name or path, SendMessage by reflection. Keeps the list of scene objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        readonly Transform m_transform;
        internal bool m_active = true;
        internal bool keepOnLoad;
        internal bool isAsset;
        bool destroying;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            m_transform = new Transform();
            AttachRaw(m_transform);
            all.Add(this);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted here, while Unity throws a UnityException when the tag is not
        /// defined in the tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is stored here, while Unity keeps layers in 0 to 31, logs an error and leaves
        /// the layer unchanged for a value outside that range.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get { return m_active; } }

        // Active in the scene: this and every parent active, and not part of an asset (prefab) hierarchy.
        public bool activeInHierarchy { get { return activeChain && !m_transform.root.gameObject.isAsset && !destroyed; } }

        internal bool activeChain
        {
            get
            {
                for (Transform t = m_transform; t != null; t = t.m_parent)
                {
                    if (!t.gameObject.m_active)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_active == value || destroyed)
            {
                return;
            }
            bool was = activeInHierarchy;
            m_active = value;
            ActiveChanged(was);
        }

        internal void ActiveChanged(bool was)
        {
            bool now = activeInHierarchy;
            if (was && !now)
            {
                Deactivate();
            }
            else if (!was && now)
            {
                Activate();
            }
        }

        // Awake and OnEnable for every component on active objects of this subtree, parents first.
        internal void Activate()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component c in components.ToArray())
            {
                if (!activeInHierarchy)
                {
                    return;
                }
                if (!c.destroyed)
                {
                    c.Wake();
                }
            }
            foreach (Transform child in m_transform.children.ToArray())
            {
                child.gameObject.Activate();
            }
        }

        internal void Deactivate()
        {
            foreach (Component c in components.ToArray())
            {
                c.Sleep();
                if (c is MonoBehaviour mb)
                {
                    EngineLoop.StopAll(mb);
                }
            }
            foreach (Transform child in m_transform.children.ToArray())
            {
                child.gameObject.Deactivate();
            }
        }

        internal void AttachRaw(Component c)
        {
            c.m_gameObject = this;
            components.Add(c);
            EngineLoop.Register(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            // Only the first type a RequireComponent names (m_Type0) is added here, while Unity's
            // attribute can name up to three types and adds each one that is missing.
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (r.m_Type0 != null && GetComponent(r.m_Type0) == null)
                {
                    AddComponent(r.m_Type0);
                }
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            AttachRaw(c);
            if (activeInHierarchy)
            {
                c.Wake();
            }
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            // A class type that is neither a Component nor an interface finds nothing here and
            // gives null, unlike Unity, which throws an ArgumentException.
            return (T)(object)GetComponent(typeof(T));
        }

        // By the type's name (or full name), found among the loaded assemblies as a prefab's components are.
        public Component GetComponent(string type)
        {
            Type t = AssetReader.FindType(type, typeof(Component));
            return t != null ? GetComponent(t) : null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            Collect(typeof(T), true, false, list);
            return list.ToArray();
        }

        public Component GetComponentInChildren(Type type)
        {
            List<Component> list = new List<Component>();
            Collect(type, false, true, list);
            return list.Count > 0 ? list[0] : null;
        }

        public T GetComponentInChildren<T>()
        {
            return (T)(object)GetComponentInChildren(typeof(T));
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(typeof(T), includeInactive, true, list);
            return list.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_transform; t != null; t = t.m_parent)
            {
                if (t.gameObject.activeChain)
                {
                    object c = t.gameObject.GetComponent(typeof(T));
                    if (c != null)
                    {
                        return (T)c;
                    }
                }
            }
            return default(T);
        }

        void Collect<T>(Type type, bool includeInactive, bool deep, List<T> into)
        {
            if (!includeInactive && !activeChain)
            {
                return;
            }
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                {
                    into.Add((T)(object)c);
                }
            }
            if (deep)
            {
                foreach (Transform child in m_transform.children)
                {
                    child.gameObject.Collect(type, includeInactive, true, into);
                }
            }
        }

        internal static List<GameObject> SceneObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in all)
            {
                if (!go.destroyed && !go.m_transform.root.gameObject.isAsset)
                {
                    list.Add(go);
                }
            }
            return list;
        }

        internal static List<GameObject> SceneRoots()
        {
            return SceneObjects().FindAll(go => go.m_transform.m_parent == null);
        }

        // Scene change: destroys at once every scene root not kept by DontDestroyOnLoad.
        internal static void DestroySceneObjects()
        {
            foreach (GameObject go in SceneRoots())
            {
                if (!go.keepOnLoad)
                {
                    go.DestroyNow();
                }
            }
        }

        internal static void DestroyAll()
        {
            foreach (GameObject go in all.ToArray())
            {
                if (go.m_transform.m_parent == null)
                {
                    go.DestroyNow();
                }
            }
            foreach (GameObject go in all.ToArray())
            {
                go.DestroyNow();
            }
            all.Clear();
        }

        public static GameObject Find(string name)
        {
            if (name == null)
            {
                return null;
            }
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject go in all)
                {
                    if (go.name == name && go.activeInHierarchy)
                    {
                        return go;
                    }
                }
                return null;
            }
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject go in SceneRoots())
            {
                if (go.name == first)
                {
                    Transform t = slash < 0 ? go.m_transform : go.m_transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy)
                    {
                        return t.gameObject;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined finds nothing here and gives null, unlike Unity, which throws
        /// a UnityException.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in all)
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        // Calls every method of that name (0 or 1 parameter, any visibility) on this object's components.
        internal bool Deliver(string methodName, object value)
        {
            bool any = false;
            foreach (Component c in components.ToArray())
            {
                if (c.destroyed)
                {
                    continue;
                }
                System.Reflection.MethodInfo m = EngineLoop.FindMethod(c.GetType(), methodName, value);
                if (m != null)
                {
                    any = true;
                    EngineLoop.Call(c, m, value);
                }
            }
            return any;
        }

        internal override void DestroyNow()
        {
            if (destroyed || destroying)
            {
                return;
            }
            destroying = true;
            List<GameObject> tree = new List<GameObject>();
            Gather(tree);
            foreach (GameObject go in tree)
            {
                go.destroying = true;
                foreach (Component c in go.components.ToArray())
                {
                    c.Sleep();
                }
            }
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.components.ToArray())
                {
                    c.Finish();
                }
            }
            m_transform.SetParentRaw(null);
            foreach (GameObject go in tree)
            {
                go.destroyed = true;
                go.components.Clear();
                all.Remove(go);
            }
        }

        void Gather(List<GameObject> into)
        {
            into.Add(this);
            foreach (Transform child in m_transform.children)
            {
                child.gameObject.Gather(into);
            }
        }
    }
}
