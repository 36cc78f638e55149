//*************************************************************************
// 作用：播放死亡动画，死亡后掉落物品，动画结束后销毁
//*************************************************************

using UnityEngine;
using System;

/// <summary>
/// This is the death state. doStart expects param[0] to be a boxed bool meaning suicide.
/// Non-character actors are removed from the LevelBattle dictionary and drop gold through Lua. The
/// local player gets a gray camera and, unless the death was suicide, the relive layer. playAnim
/// sets how long the death lasts, and doUpdate counts it down.
/// </summary>
public class PVXActionDead : PVXActionBase
{
    private bool _bSuicide;     //是否自杀
    /// <summary>
    /// The 2-second default stays in effect when playAnim finds no death clip to measure.
    /// </summary>
    private float _dieAnimTime = 2.0f;
    public PVXActionDead(PVXActor actor, PVXActionType eActionType, params System.Object[] param)
        : base(actor, eActionType, param) { }
    public override void doStart(params System.Object[] param)
    {
        base.doStart(param);
        if (m_masterActor.m_actorType != PVXActorType.RTCharacter)
        {
            //清除对象池
            LevelBattle.getInstance().removePvxActorFromDic(m_masterActor);
        }
        
        // This is an unboxing cast, so param[0] must be a bool. A missing element or another type
        // throws here.
        _bSuicide = (bool)param[0];
        if (m_masterActor.m_bSelfPlayer)
        {
          
                Camera.main.GetComponent<CameraGray>().enabled = true;
            
            if (!_bSuicide)
                LuaFramework.Util.CallMethod("PVXBattleModel", "showReliveLayer");
        }


        if (m_masterActor.m_actorType != PVXActorType.RTCharacter)
        {
            //怪物掉落随机金币
            LuaFramework.Util.CallMethod("PVXBattleModel", "dropGlod", m_masterActor.transform.position, m_masterActor.m_monsterId);
        }
    }

    public override void playAnim()
    {
        base.playAnim();

        // Characters use the Animator "die" state and take their timer from its length. Entities
        // use a legacy Animation, trying "die" and then "Take 001".
        if (m_masterActor.m_actorType == PVXActorType.RTCharacter)
        {
            m_masterActor.m_animator.Play("die", -1, 0.0f);
            _dieAnimTime = m_masterActor.m_animator.GetAnimLen("die");
        }
        else if (m_masterActor.isEntity())
        {

            Animation anim = m_masterActor.GetComponent<Animation>();
            if (anim)
            {
                if (anim.GetClip("die"))
                {
                    anim.Play("die");
                    _dieAnimTime = anim.GetClip("die").length;
                }
                else if (anim.GetClip("Take 001"))
                {
                    anim.Play("Take 001");
                    _dieAnimTime = anim.GetClip("Take 001").length;
                }
                
            }
        }
        else
        {
            // Anything else is hidden at once. A pooled death effect is placed at its pose and
            // returned to the pool after 2 seconds.
            m_masterActor.gameObject.SetActive(false);
            var dieEff = PoolMrg.GetInstance().getDieEffs();
            if (dieEff)
            {
                dieEff.transform.position = m_masterActor.transform.position;
                dieEff.transform.rotation = m_masterActor.transform.rotation;
                BRABEDEX.TimerManager.self.AddOneTimer(2f, (args) => { PoolMrg.GetInstance().removeDieEffs(dieEff); });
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

        // Once the timer reaches zero, only non-character actors are destroyed. A character stays
        // in this state until another action, such as Relive, replaces it.
        _dieAnimTime -= tk;

        if (_dieAnimTime <= 0.0f)
        {
           if (m_masterActor.m_actorType != PVXActorType.RTCharacter)
            {
                GameObject.Destroy(m_masterActor.gameObject);
            }
        }
    }
}
