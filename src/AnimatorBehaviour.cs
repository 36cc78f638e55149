/*
 * Keeps a main Animator and a list of child Animators moving together. Speed changes, Play and
 * CrossFade go to the main one, then to each child that has a matching state on layer 0, so a
 * child without that state is skipped. Awake creates the child list and one reusable override
 * controller. GetAnimLen points that controller at the main controller to read clip lengths, while
 * GetAnimByName searches the main controller's clips directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimatorBehaviour : MonoBehaviour
{
    public Animator m_animator;
    public List<Animator> m_listChildAnimator;
    private AnimatorOverrideController m_OverrideController;

    /// <summary>
    /// Replaces any child list assigned in the Inspector, so children have to be registered through
    /// AddAnimator after Awake.
    /// </summary>
    void Awake()
    {
        m_listChildAnimator = new List<Animator>();
        m_OverrideController = new AnimatorOverrideController();
    }

    public void AddAnimator(Animator ani)
    {
        m_listChildAnimator.Add(ani);
    }

    public void RemoveAnimator(Animator ani)
    {
        m_listChildAnimator.Remove(ani);
    }

    public float speed
    {
        get
        {
            return m_animator.speed;
        }
        set
        {
            SetSpeed(value);
        }
    }

    public void SetSpeed(float speed)
    {
        m_animator.speed = speed;
        foreach(Animator ani in m_listChildAnimator)
        {
            ani.speed = speed;
        }
    }

    /// <summary>
    /// Children are checked with HasState on layer 0 only, whatever layer is passed, using the hash
    /// of the bare state name.
    /// </summary>
    public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = float.NegativeInfinity)
    {
        m_animator.CrossFade(stateName, transitionDuration, layer, normalizedTime);
        foreach (Animator ani in m_listChildAnimator)
        {
            if (ani.HasState(0, Animator.StringToHash(stateName)))
            {
                ani.CrossFade(stateName, transitionDuration, layer, normalizedTime);
            }
        }
    }

    public void Play(string stateName, int layer = -1, float normalizedTime = 0.0f)
    {
        // Before playing, an Actor on the same object is asked to show an effect named from the
        // object and state, e.g. object "Boss" playing "Skill1" gives "Boss_Skill1".
        Actor actor = gameObject.GetComponent<Actor>();
        if (actor)
        {
            actor.showActionEffect(gameObject.name + "_" + stateName);
        }

        m_animator.Play(stateName, layer, normalizedTime);
        foreach (Animator ani in m_listChildAnimator)
        {
            if (ani.HasState(0, Animator.StringToHash(stateName)))
            {
                ani.Play(stateName, layer, normalizedTime);
            }
        }
    }

    /// <summary>
    /// Returns the length in seconds of the first original clip with a matching name, or 0 when no
    /// clip matches.
    /// </summary>
    public float GetAnimLen(string animName)
    {
        m_OverrideController.runtimeAnimatorController = m_animator.runtimeAnimatorController;
        AnimationClipPair[] clips = m_OverrideController.clips;
        foreach (AnimationClipPair clip in clips)
        {
            if (clip.originalClip.name == animName)
            {
                float len = clip.originalClip.length;
                return len;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns null when no clip in the main controller has this name.
    /// </summary>
    public AnimationClip GetAnimByName(string name)
    {
        AnimationClip[] clips = m_animator.runtimeAnimatorController.animationClips;
        foreach (AnimationClip clip in clips)
        {
            if (clip.name == name)
            {
                return clip;
            }
        }
        return null;
    }
}
