/*
 * Holds an actor in the idle state. playAnim uses the Animator "idle" state when there is an
 * Animator, and otherwise the legacy Animation clip of the same name if one exists. Every frame,
 * doUpdate zeroes any Rigidbody velocity. For the local player with a live target, it also
 * switches into Pursuit, so a normal attack interrupted by range resumes.
 */
using UnityEngine;

public class PVXActionIdle : PVXActionBase
{
    public PVXActionIdle(PVXActor actor, PVXActionType eActionType, params System.Object[] param)
        : base(actor, eActionType, param) { }
    public override void doStart(params System.Object[] param)
    {
        base.doStart(param);
    }

    public override void playAnim()
    {
        base.playAnim();
        if (m_masterActor.m_animator)
        {
            m_masterActor.m_animator.Play("idle", -1, 0.0f);
        }
        else 
        {
            Animation anim = m_masterActor.GetComponent<Animation>();
            if(anim && anim.GetClip("idle"))
            {
                anim.Play("idle");
            }
        }
    }

    public override void doEnd()
    {
        base.doEnd();
    }
    
    public override void doUpdate(float tk)
    {
        base.doUpdate(tk);
        var rb = m_masterActor.GetComponent<Rigidbody>();
        if (rb != null)
        {
            rb.velocity = Vector3.zero;
        }
        //判断普通攻击是否可以开始
        playerGoOnNormalAttack(m_masterActor);
    }

    // 普通攻击需要追逐到可攻击范围后延续剩余的普通攻击
    private void playerGoOnNormalAttack(PVXActor atkActor)
    {
        // The target is cleared by PVXActionMoveJoy.doStart, so joystick movement stops this
        // automatic resume. Dead targets are also skipped.
        if (atkActor.m_bSelfPlayer && atkActor.m_target != null)
        {
            PVXActor tg = atkActor.m_target.GetComponent<PVXActor>();
            
            if (tg && !tg.m_death)
            {
                atkActor.transSelfAction(PVXActionType.Pursuit, atkActor.m_target);
            }
        }
    }
}
