/*
 * Revives a dead actor after a short delay: it plays the idle animation, then clears the death
 * flag and target, notifies Lua scripts when the actor is a player, and switches to Idle.
 */
using UnityEngine;

public class PVXActionRelive : PVXActionBase
{
    private float m_delayTime = 0.2f;

    public PVXActionRelive(PVXActor actor, PVXActionType eActionType, params object[] param) : base(actor, eActionType, param)
    {
    }

    public override void doStart(params object[] param)
	{
        base.doStart(param);
	}

    public override void playAnim()
    {
        base.playAnim();
        m_masterActor.m_animator.CrossFade("idle", 0.2f, -1, float.NegativeInfinity);
    }

    public override void doEnd()
	{
        base.doEnd();
	}

    public override void doUpdate(float tk)
	{
        base.doUpdate(tk);

        // Counts down with Unity's Time.deltaTime rather than tk; the revival step runs on the
        // first update where the 0.2-second delay has elapsed.
        m_delayTime -= Time.deltaTime;
        if (m_delayTime <= 0) {
            m_masterActor.m_death = false;
            m_masterActor.m_target = null;
            if (m_masterActor.m_actorType == PVXActorType.Player)
            {
                LuaFramework.Util.CallMethod("PVXBattleModel", "onPlayerRelive", m_masterActor.m_bSelfPlayer);
                LuaFramework.Util.CallMethod("Battle", "playReliveEffect", m_masterActor);
            }
            m_masterActor.transSelfAction(PVXActionType.Idle, null);
        }
	}

    
}
