/*
 * Plays an actor's entrance. The actor cannot be hit while it runs, and it switches to Idle once
 * the enter animation's length has elapsed.
 */
using UnityEngine;

public class ActionEnter : ActionBase
{
    private float   _curTime;
    private float   _enterTime = 2.0f;

    public ActionEnter(Actor actor, ActionType eActionType, params object[] param)
        : base(actor, eActionType, param)
    {
    }

    public override void doStart(params object[] param)
    {
        base.doStart(param);
        m_masterActor._bCanBeHit = false;
    }

    public override void doEnd()
    {
        base.doEnd();
        m_masterActor._bCanBeHit = true;
    }

    public override void playAnim()
    {
        base.playAnim();
        if (m_masterActor.m_animator)
        {
            m_masterActor.m_animator.Play("enter", -1, 0.0f);
            // Replaces the 2-second default only when an animator exists; otherwise the actor
            // leaves after 2 seconds.
            _enterTime = m_masterActor.m_animator.GetAnimLen("enter");
        }
    }

    public override void doUpdate(float tk)
    {
        base.doUpdate(tk);

        _curTime += tk;
        if (_curTime >= _enterTime)
        {
            m_masterActor.transSelfAction(ActionType.Idle);
        }
    }
}
