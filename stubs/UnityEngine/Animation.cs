// Plain stand-in for Unity's Animator and legacy Animation (engine not present): nothing moves; they keep parameters, the current
// state (set by Play/CrossFade) and its time, which runs with Time.time times speed (for IsInTransition). Clip lengths come from
// the controller asset's animationClips (an empty list where none is given). Animation events are kept but not fired.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }
    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1 }

    public class Avatar : Object
    {
    }

    public class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
    }

    public class AnimationClip : Object
    {
        internal List<AnimationEvent> events = new List<AnimationEvent>();

        public float length { get; set; }

        public void AddEvent(AnimationEvent evt)
        {
            events.Add(evt);
        }
    }

    public class RuntimeAnimatorController : Object
    {
        AnimationClip[] clips = new AnimationClip[0];

        /// <summary>
        /// The setter exists only in this stub: Unity's RuntimeAnimatorController.animationClips
        /// can only be read, so code that sets it here has no counterpart in the engine.
        /// </summary>
        public virtual AnimationClip[] animationClips
        {
            get { return (AnimationClip[])clips.Clone(); }
            set { clips = value ?? new AnimationClip[0]; }
        }

        internal AnimationClip Clip(int hash)
        {
            foreach (AnimationClip c in animationClips)
            {
                if (c != null && (Animator.StringToHash(c.name) == hash || Animator.StringToHash("Base Layer." + c.name) == hash))
                {
                    return c;
                }
            }
            return null;
        }
    }

    public class AnimationClipPair
    {
        public AnimationClip originalClip;
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        public AnimatorOverrideController()
        {
        }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public override AnimationClip[] animationClips
        {
            get { return runtimeAnimatorController != null ? runtimeAnimatorController.animationClips : new AnimationClip[0]; }
        }

        public AnimationClipPair[] clips
        {
            get { return Array.ConvertAll(animationClips, c => new AnimationClipPair { originalClip = c }); }
        }
    }

    public struct AnimatorStateInfo
    {
        internal int hash, path;

        public bool IsName(string name) { int h = Animator.StringToHash(name); return hash != 0 && (h == hash || h == path); }
    }

    public class Animator : Behaviour
    {
        float m_Speed = 1f;
        [NonSerialized] string state;
        [NonSerialized] float acc, mark, fadeEnd;
        [NonSerialized] Dictionary<string, bool> triggers;

        public Avatar avatar { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public float speed
        {
            get { return m_Speed; }
            set { Fold(); m_Speed = value; }
        }

        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (char ch in name ?? "")
            {
                crc ^= (byte)ch;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            return (int)~crc;
        }

        float Now()
        {
            return acc + (Time.time - mark) * m_Speed;
        }

        void Fold()
        {
            acc = Now();
            mark = Time.time;
        }

        float Length(string name)
        {
            AnimationClip c = runtimeAnimatorController != null ? runtimeAnimatorController.Clip(StringToHash(name)) : null;
            return c != null ? c.length : 1f;
        }

        /// <summary>
        /// layerIndex is ignored here, and a state counts as present only when the controller has a
        /// clip named like it (or "Base Layer." plus that name); Unity instead looks the id up
        /// among the states of that layer.
        /// </summary>
        public bool HasState(int layerIndex, int stateID)
        {
            return runtimeAnimatorController != null && runtimeAnimatorController.Clip(stateID) != null;
        }

        public bool IsInTransition(int layerIndex)
        {
            return state != null && Now() < fadeEnd;
        }

        public void Play(string stateName)
        {
            Play(stateName, -1, float.NegativeInfinity);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (float.IsNegativeInfinity(normalizedTime) && stateName == state)
            {
                return;
            }
            state = stateName;
            acc = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * Length(stateName);
            mark = Time.time;
            fadeEnd = 0f;
        }

        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime)
        {
            bool same = stateName == state;
            Play(stateName, layer, normalizedTime);
            if (!same || !float.IsNegativeInfinity(normalizedTime))
            {
                fadeEnd = acc + transitionDuration * Length(stateName);
            }
        }

        /// <summary>
        /// The trigger is only recorded, since nothing reads it, so no state change or transition
        /// follows; in Unity a set trigger can start a transition of the controller.
        /// </summary>
        public void SetTrigger(string name)
        {
            (triggers ??= new Dictionary<string, bool>())[name] = true;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return state == null ? new AnimatorStateInfo() : new AnimatorStateInfo { hash = StringToHash(state), path = StringToHash("Base Layer." + state) };
        }
    }

    public class AnimationState
    {
        internal AnimationClip clip;
        internal float start;

        public float speed { get; set; } = 1f;
    }

    public class Animation : Behaviour
    {
        [SerializeField] AnimationClip[] m_Animations = new AnimationClip[0];
        [NonSerialized] Dictionary<string, AnimationState> states;
        [NonSerialized] AnimationState playing;

        public WrapMode wrapMode { get; set; }

        Dictionary<string, AnimationState> States
        {
            get
            {
                if (states == null)
                {
                    states = new Dictionary<string, AnimationState>();
                    foreach (AnimationClip c in m_Animations)
                    {
                        if (c != null)
                        {
                            states[c.name] = new AnimationState { clip = c };
                        }
                    }
                }
                return states;
            }
        }

        public AnimationState this[string name]
        {
            get { return States.TryGetValue(name, out AnimationState s) ? s : null; }
        }

        public AnimationClip GetClip(string name)
        {
            return this[name]?.clip;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            m_Animations = new List<AnimationClip>(m_Animations) { clip }.ToArray();
            States[newName] = new AnimationState { clip = clip };
        }

        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null)
            {
                return false;
            }
            playing = s;
            s.start = Time.time;
            return true;
        }

        public bool IsPlaying(string name)
        {
            return playing != null && this[name] == playing && (wrapMode == WrapMode.Loop || (Time.time - playing.start) * playing.speed < playing.clip.length);
        }
    }
}
