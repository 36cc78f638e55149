// Plain stand-in for Unity's Behaviour and MonoBehaviour (engine not present): enabled state, coroutines and Invoke, run by EngineLoop.
using System.Collections;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                {
                    return;
                }
                m_enabled = value;
                if (awoken && !destroyed && m_gameObject.activeInHierarchy)
                {
                    if (value)
                    {
                        Wake();
                    }
                    else
                    {
                        Sleep();
                    }
                }
            }
        }

        internal override bool selfEnabled { get { return m_enabled; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }

        /// <summary>
        /// Only the IEnumerator overload exists here; Unity also starts a coroutine from a method
        /// name.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: routine is null");
                return null;
            }
            if (!m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return EngineLoop.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this)
            {
                EngineLoop.Stop(routine);
            }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            EngineLoop.Stop(this, routine);
        }

        /// <summary>
        /// Only Invoke and CancelInvoke by name exist here; Unity also has InvokeRepeating and
        /// IsInvoking.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            EngineLoop.AddTimer(this, methodName, time);
        }

        public void CancelInvoke(string methodName)
        {
            EngineLoop.CancelTimers(this, methodName);
        }
    }
}
