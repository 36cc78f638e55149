// Small working replacement of NGUI's tweens and SpringPosition (library not present). They advance in Update over the
// engine's time (Time.deltaTime, or RealTime.deltaTime when ignoreTimeScale), play once, linearly, and then disable
// themselves and run their finished callbacks.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    readonly List<EventDelegate> mOnFinished = new List<EventDelegate>();
    float mFactor = 0f;
    int mDirection = 1;

    void Update()
    {
        float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
        mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;
        if (mFactor >= 1f || mFactor <= 0f)
        {
            mFactor = Mathf.Clamp01(mFactor);
            OnUpdate(mFactor, true);
            enabled = false;
            EventDelegate.Execute(mOnFinished);
        }
        else
        {
            OnUpdate(mFactor, false);
        }
    }

    public void PlayForward()
    {
        mDirection = 1;
        // Here the tween only resumes from its current factor on the next Update, whereas NGUI's
        // PlayForward also samples the tween at once, inside the same call.
        enabled = true;
    }

    public void ResetToBeginning()
    {
        mFactor = mDirection < 0 ? 1f : 0f;
        OnUpdate(mFactor, false);
    }

    public void AddOnFinished(EventDelegate.Callback del)
    {
        mOnFinished.Add(new EventDelegate(del));
    }

    // The game's addition: drops every finished callback.
    public void RemoveOnFinishedAll()
    {
        mOnFinished.Clear();
    }

    protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }
}

// With updateTable, the UITable above it repositions on every step.
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
    public bool updateTable = false;

    public Vector3 value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
        if (updateTable)
        {
            UITable table = NGUITools.FindInParents<UITable>(transform);
            if (table != null)
            {
                table.repositionNow = true;
            }
        }
    }
}

// Fades the UIWidget on the same object.
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // Only a UIWidget on this object is faded here, whereas NGUI's TweenAlpha also fades other
        // targets, such as a UIPanel.
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.alpha = Mathf.Lerp(from, to, factor);
        }
    }
}

// Springs localPosition to target over Time.deltaTime; on arrival it snaps, disables itself and calls onFinished.
public class SpringPosition : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    void Update()
    {
        Vector3 pos = NGUIMath.SpringLerp(transform.localPosition, target, strength, Time.deltaTime);
        if ((pos - target).sqrMagnitude < 0.01f)
        {
            transform.localPosition = target;
            enabled = false;
            if (onFinished != null)
            {
                onFinished();
            }
            return;
        }
        transform.localPosition = pos;
    }

    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = go.GetComponent<SpringPosition>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPosition>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}
