// Plain stand-in for Unity's Component (engine not present): the link to its GameObject and the lifecycle state that the player loop drives.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;
        internal bool awoken;
        internal bool live;
        internal bool started;

        /// <summary>
        /// Returns the stored object even after destruction, since DestroyNow leaves m_gameObject
        /// set; Unity throws MissingReferenceException when a destroyed component's gameObject is
        /// read.
        /// </summary>
        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject != null ? m_gameObject.transform : null; } }

        public string tag
        {
            get { return m_gameObject.tag; }
            set { m_gameObject.tag = value; }
        }

        public override string name
        {
            get { return m_gameObject != null ? m_gameObject.name : base.name; }
            set
            {
                if (m_gameObject != null)
                {
                    m_gameObject.name = value;
                }
                else
                {
                    base.name = value;
                }
            }
        }

        public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return m_gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            m_gameObject.SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            m_gameObject.SendMessage(methodName, value, options);
        }

        internal virtual bool selfEnabled { get { return true; } }

        // Awake once, then OnEnable when enabled; the caller checked that the GameObject is active in the scene.
        internal void Wake()
        {
            EngineLoop.Callbacks cb = EngineLoop.CallbacksOf(GetType());
            if (!awoken)
            {
                awoken = true;
                EngineLoop.Call(this, cb.Awake, null);
                if (destroyed || !m_gameObject.activeInHierarchy)
                {
                    return;
                }
            }
            if (!live && selfEnabled)
            {
                live = true;
                EngineLoop.Call(this, cb.OnEnable, null);
            }
        }

        internal void Sleep()
        {
            if (live)
            {
                live = false;
                EngineLoop.Call(this, EngineLoop.CallbacksOf(GetType()).OnDisable, null);
            }
        }

        // OnDisable and OnDestroy (only if it was ever awake), then marks it destroyed.
        internal void Finish()
        {
            if (destroyed)
            {
                return;
            }
            Sleep();
            if (awoken)
            {
                EngineLoop.Call(this, EngineLoop.CallbacksOf(GetType()).OnDestroy, null);
            }
            destroyed = true;
            if (this is MonoBehaviour mb)
            {
                EngineLoop.StopAll(mb);
            }
        }

        internal override void DestroyNow()
        {
            Finish();
            m_gameObject.components.Remove(this);
        }
    }
}
