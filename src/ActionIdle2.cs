/*
 * Alternate idle that plays the idle02 clip and makes the actor unhittable from doStart until
 * doEnd restores _bCanBeHit.
 */
using UnityEngine;
public class ActionIdle2 : ActionBase
{
    public ActionIdle2(Actor actor, ActionType eActionType, params object[] param)
        : base(actor, eActionType, param)
    {
    }

    public override void doStart(params object[] param)
    {
        base.doStart(param);
        m_masterActor._bCanBeHit = false;
    }

    public override void playAnim()
    {
        base.playAnim();
        if (m_masterActor.m_animator)
        {
            m_masterActor.m_animator.Play("idle02", -1, 0.0f);
        }
    }

    public override void doEnd()
    {
        base.doEnd();
        m_masterActor._bCanBeHit = true;
    }

    public override void doUpdate(float tk)
    {
        base.doUpdate(tk);
    }
}
