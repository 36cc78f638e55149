/*
 * Keeps an actor standing. Starting it turns off automatic door opening and tells Lua when the
 * player goes idle, and each update cancels any rigidbody velocity.
 */
using UnityEngine;

public class ActionIdle: ActionBase
{
    public ActionIdle(Actor actor, ActionType eActionType, params object[] param) : base(actor, eActionType, param)
    {
    }

    public override void doStart(params object[] param)
    {
        base.doStart(param);
        m_masterActor.m_bAutoOpenDoor = false;
        if (m_masterActor.m_actorType == ActorType.Player)
        {
            LuaFramework.Util.CallMethod("Battle", "onPlayerIdle");
        }
    }

    public override void playAnim()
    {
        base.playAnim();
        if (m_masterActor.m_animator)
        {
            m_masterActor.m_animator.Play("idle", -1, 0.0f);
        }
    }

    public override void doEnd()
    {
        base.doEnd();
    }

    public override void doUpdate(float tk)
    {
        base.doUpdate(tk);
        // Velocity is zeroed on every frame, so physics pushes cannot slide an idle actor.
        Rigidbody b = m_masterActor.GetComponent<Rigidbody>();
        if (b != null)
        {
            b.velocity = Vector3.zero;
        }

        // Players try their normal attack on every idle frame; the cast relies on a Player actor
        // being a PlayerController.
        if (m_masterActor.m_actorType == ActorType.Player)
        {
            //自动普通攻击
            ((PlayerController)m_masterActor).useNormalSkill();
        }
    }
}
