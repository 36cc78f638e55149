// Control surface of the engine stand-in (not Unity API): the player loop that the host and tests step.
// Step(dt) = one frame: fixed steps (FixedUpdate, WaitForFixedUpdate, AfterFixedUpdate), Start, Update, Invoke timers,
// coroutines, LateUpdate, OnPreRender
// (scripts on enabled cameras' objects), WaitForEndOfFrame, then the end-of-frame destroys. Callbacks are found by reflection and cached per type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public static bool QuitRequested;
        public static event Action BeforeFrame;
        public static event Action AfterFixedUpdate;
        public static event Action OnReset;

        internal sealed class Callbacks
        {
            public MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy;
        }

        sealed class Timer
        {
            public Object target;
            public string method;
            /// <summary>
            /// Time.timeD at which the timer fires; a null method means a delayed Destroy of
            /// target.
            /// </summary>
            public double due;
        }

        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, Callbacks> callbacks = new Dictionary<Type, Callbacks>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        /// <summary>
        /// Holds only components whose type has Start, Update, FixedUpdate or LateUpdate; Awake,
        /// OnEnable, OnDisable and OnDestroy come from Component's Wake, Sleep and Finish instead.
        /// </summary>
        static readonly List<Component> scripted = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Object> pendingDestroy = new List<Object>();

        public static void Step(float deltaTime)
        {
            BeforeFrame?.Invoke();
            Time.Advance(deltaTime);
            while (Time.NextFixedStep())
            {
                Time.inFixed = true;
                RunStarts();
                CallStarted(cb => cb.FixedUpdate);
                Resume(co => co.wait is WaitForFixedUpdate);
                AfterFixedUpdate?.Invoke();
                Time.inFixed = false;
            }
            RunStarts();
            CallStarted(cb => cb.Update);
            RunTimers();
            Resume(Ready);
            CallStarted(cb => cb.LateUpdate);
            // Rendering: each enabled camera sends OnPreRender to the enabled scripts on its object.
            foreach (Camera cam in Camera.Enabled())
            {
                foreach (MonoBehaviour mb in cam.gameObject.GetComponents<MonoBehaviour>())
                {
                    if (mb.enabled)
                    {
                        Call(mb, FindMethod(mb.GetType(), "OnPreRender", null), null);
                    }
                }
            }
            Resume(co => co.wait is WaitForEndOfFrame);
            // Destroying can add to pendingDestroy again, so each round works on a copy and clears
            // the list, repeating until nothing is left this frame.
            while (pendingDestroy.Count > 0)
            {
                Object[] list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in list)
                {
                    if (Object.Alive(o))
                    {
                        o.DestroyNow();
                    }
                }
            }
            scripted.RemoveAll(c => c.destroyed);
            coroutines.RemoveAll(co => co.done || co.stopped);
        }

        // Calls a message (e.g. OnApplicationPause with true) on every component of the active scene objects.
        public static void Broadcast(string methodName, object value)
        {
            foreach (GameObject go in GameObject.SceneObjects())
            {
                if (go.activeInHierarchy)
                {
                    go.Deliver(methodName, value);
                }
            }
        }

        // Destroys every object at once and starts again from frame 0.
        public static void Reset()
        {
            GameObject.DestroyAll();
            scripted.Clear();
            coroutines.Clear();
            timers.Clear();
            pendingDestroy.Clear();
            Time.Reset();
            QuitRequested = false;
            OnReset?.Invoke();
        }

        static void RunStarts()
        {
            foreach (Component c in scripted.ToArray())
            {
                if (c.live && !c.started && !c.destroyed)
                {
                    c.started = true;
                    object r = Call(c, CallbacksOf(c.GetType()).Start, null);
                    if (r is IEnumerator e && c is MonoBehaviour mb)
                    {
                        mb.StartCoroutine(e);
                    }
                }
            }
        }

        // Calls one per-frame callback on every started, enabled script.
        static void CallStarted(Func<Callbacks, MethodInfo> pick)
        {
            foreach (Component c in scripted.ToArray())
            {
                if (c.live && c.started && !c.destroyed)
                {
                    Call(c, pick(CallbacksOf(c.GetType())), null);
                }
            }
        }

        static void RunTimers()
        {
            foreach (Timer t in timers.ToArray())
            {
                // Contains skips timers cancelled earlier in this same loop; the 1e-6 slack lets a
                // timer due at 1.5 fire when timeD is 1.4999995.
                if (!timers.Contains(t) || t.due > Time.timeD + 1e-6)
                {
                    continue;
                }
                timers.Remove(t);
                if (!Object.Alive(t.target))
                {
                    continue;
                }
                if (t.method == null)
                {
                    pendingDestroy.Add(t.target);
                    continue;
                }
                MethodInfo m = FindMethod(t.target.GetType(), t.method, null);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + t.target.GetType().Name + "." + t.method + " couldn't be called.");
                }
                else
                {
                    Call((Component)t.target, m, null);
                }
            }
        }

        internal static void AddTimer(MonoBehaviour target, string method, float time)
        {
            timers.Add(new Timer { target = target, method = method, due = Time.timeD + time });
        }

        internal static void CancelTimers(MonoBehaviour target, string method)
        {
            timers.RemoveAll(t => t.target == (Object)target && t.method != null && (method == null || t.method == method));
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (delay > 0f)
            {
                timers.Add(new Timer { target = obj, due = Time.timeD + delay });
            }
            else if (!pendingDestroy.Contains(obj))
            {
                pendingDestroy.Add(obj);
            }
        }

        internal static void Register(Component c)
        {
            Callbacks cb = CallbacksOf(c.GetType());
            if (cb.Start != null || cb.Update != null || cb.FixedUpdate != null || cb.LateUpdate != null)
            {
                scripted.Add(c);
            }
        }

        internal static Callbacks CallbacksOf(Type type)
        {
            if (!callbacks.TryGetValue(type, out Callbacks cb))
            {
                cb = new Callbacks();
                foreach (FieldInfo f in typeof(Callbacks).GetFields())
                {
                    // Each field takes the first parameterless method with its own name, so a
                    // script whose only Update is Update(int) gets a null Update.
                    f.SetValue(cb, Array.Find(Methods(type, f.Name), m => m.GetParameters().Length == 0));
                }
                callbacks[type] = cb;
            }
            return cb;
        }

        // Methods of that name with 0 or 1 parameter on the type or its bases (most derived first), any visibility.
        static MethodInfo[] Methods(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo[] found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(All))
                    {
                        if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                        {
                            list.Add(m);
                        }
                    }
                }
                found = list.ToArray();
                methods[(type, name)] = found;
            }
            return found;
        }

        // The method a message reaches: one taking the value when there is one (else a parameterless one), else the other.
        internal static MethodInfo FindMethod(Type type, string name, object value)
        {
            MethodInfo[] ms = Methods(type, name);
            foreach (MethodInfo m in ms)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (value == null ? ps.Length == 0 : ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value))
                {
                    return m;
                }
            }
            return ms.Length > 0 ? ms[0] : null;
        }

        // Calls a component callback; an exception is logged (as Unity does) and does not stop the loop.
        internal static object Call(Component c, MethodInfo m, object value)
        {
            if (m == null)
            {
                return null;
            }
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0)
                {
                    return m.Invoke(c, null);
                }
                // A missing value for a value-type parameter becomes its default, such as 0 or
                // false, so Invoke is not handed null.
                if (value == null && ps[0].ParameterType.IsValueType)
                {
                    value = Activator.CreateInstance(ps[0].ParameterType);
                }
                return m.Invoke(c, new object[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        // Runs the body up to its next yield and records what it waits for.
        static void Advance(Coroutine co)
        {
            while (true)
            {
                bool more;
                try
                {
                    more = co.routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                }
                if (co.stopped)
                {
                    return;
                }
                if (!more)
                {
                    co.done = true;
                    if (co.waiters != null)
                    {
                        foreach (Coroutine w in co.waiters.ToArray())
                        {
                            if (!w.done && !w.stopped && w.wait == co)
                            {
                                Advance(w);
                            }
                        }
                    }
                    return;
                }
                object y = co.routine.Current;
                // A yielded enumerator becomes a child coroutine, but a CustomYieldInstruction
                // stays a wait object polled through keepWaiting.
                if (y is IEnumerator e2 && !(y is CustomYieldInstruction))
                {
                    y = StartCoroutine(co.owner, e2);
                }
                Coroutine child = y as Coroutine;
                // A child that has already finished, for example one that ran to its end inside
                // StartCoroutine, lets the parent go on in the same call.
                if (child != null && child.done)
                {
                    continue;
                }
                if (child != null)
                {
                    (child.waiters ?? (child.waiters = new List<Coroutine>())).Add(co);
                }
                co.wait = y;
                co.waitFrame = Time.frameCount;
                if (y is WaitForSeconds s)
                {
                    co.waitUntil = Time.timeD + s.seconds;
                }
                return;
            }
        }

        // Whether a coroutine waiting in the Update phase may go on.
        static bool Ready(Coroutine co)
        {
            // Nothing resumes while frameCount is still the yield's own: a yield null made with
            // frameCount 5 waits until it reaches 6.
            if (co.waitFrame >= Time.frameCount)
            {
                return false;
            }
            switch (co.wait)
            {
                // These go on elsewhere: a child Coroutine from Advance when it ends, the other
                // two from their own Resume calls in Step.
                case Coroutine _:
                case WaitForFixedUpdate _:
                case WaitForEndOfFrame _:
                    return false;
                case WaitForSeconds _:
                    return Time.timeD + 1e-6 >= co.waitUntil;
                case AsyncOperation op:
                    return op.isDone;
                case CustomYieldInstruction cy:
                    try
                    {
                        return !cy.keepWaiting;
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                        return true;
                    }
                default:
                    return true;
            }
        }

        static void Resume(Predicate<Coroutine> ready)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                // Coroutines of a destroyed owner are stopped here and removed at the end of Step.
                if (co.owner.destroyed)
                {
                    co.stopped = true;
                }
                else if (!co.done && !co.stopped && ready(co))
                {
                    Advance(co);
                }
            }
        }

        internal static void Stop(Coroutine co)
        {
            co.stopped = true;
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == (Object)owner && co.routine == routine)
                {
                    co.stopped = true;
                }
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
            {
                if ((object)co.owner == owner)
                {
                    co.stopped = true;
                }
            }
        }
    }
}
