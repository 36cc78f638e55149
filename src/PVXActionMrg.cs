// 管理玩家的状态转变
using UnityEngine;
using System;


/// <summary>
/// Every action change goes through dispatchAction. prevDealAction decides whether the request is
/// accepted, and transStatus then either restarts the current action or ends it and constructs the
/// new one.
/// </summary>
public class PVXActionMrg 
{
    public PVXActionMrg()
    {    }

    public void addAction(PVXActor actor, PVXActionType eType, params System.Object[] param)
    {
        dispatchAction(actor, eType, param);
    }

    public void dispatchAction(PVXActor actor, PVXActionType eType, params System.Object[] param)
    {
        if (prevDealAction(actor, eType, param))
        {
            transStatus(actor, eType, param);
        }
    }

    //操作状态之前
    private bool prevDealAction(PVXActor actor, PVXActionType eType, params System.Object[] param)
    {
        // A dead actor rejects everything except Relive, including another Dead request.
        if (actor .m_curAction .m_actionType == PVXActionType.Dead && eType != PVXActionType.Relive)
        {
            //角色死亡时不接受任何操作
            return false;
        }
        else if (eType == PVXActionType.Move)
        {
            //当前状态不能转移的
            //当前正在攻击时 不能移动
            //当前状态是寻路的无法设置为也是寻路的，可重入
            return actor.canMove();
        }
        else if (eType == PVXActionType.Idle)
        {
            // Idle is not re-entered, so a repeated request does not rerun its doStart or restart
            // its animation.
            if (actor.m_curAction.m_actionType == PVXActionType.Idle)
            {
                return false;
            }
        }
        else if (eType == PVXActionType.Attack) //Dbg:这里不进行攻击cd判断
        {
            return true;
        }
        else if (eType == PVXActionType.Pursuit)
        {
            return actor.canPursuit();
        }

        return true;
    }

    //改变状态
    // 当前处于该状态时，重新开始新的
    // 处于不同状态时，先结束当前状态，再切入新的
    public void transStatus(PVXActor actor, PVXActionType eType, params System.Object[] param)
    {
        if (actor.m_curAction.m_actionType== eType)
        {
            if (eType == PVXActionType.Attack)
            {
                // A repeated Attack interrupts the current skill with the id from param[0], which
                // must parse as an int. It then restarts the same action object. In this branch
                // playAnim is not called.
                actor.interruptCurSkill(int.Parse(param[0].ToString()));
                actor.m_curAction.doStart(param);
            }
            else if (eType == PVXActionType.Move)
            {
                // A repeated Move restarts only after the previous path has come back, when
                // m_bCalPathEnd is true.
                if (actor.m_curAction.m_bCalPathEnd) // 移动动作如果还没有得到路径 不重新初始化当前action
                {
                    actor.m_curAction.doStart(param);
                }
            }
            else
            {
                actor.m_curAction.doStart(param);
            }
        }
        else
        {
            // doEnd of the old action runs before the new one is built, so the move actions report
            // the final position before anything changes.
            actor.m_curAction.doEnd();
            if (eType == PVXActionType.Idle)
            {
                actor.m_curAction = new PVXActionIdle(actor, eType, param);
            }
            else if (eType == PVXActionType.Attack)
            {
                actor.m_curAction = new PVXActionAttack(actor, eType, param);
            }
            else if (eType == PVXActionType.Dead)
            {
                actor.m_curAction = new PVXActionDead(actor, eType, param);
            }
            else if (eType == PVXActionType.Move)
            {
                // A new Move interrupts any running skill with id 0.
                actor.interruptCurSkill(0);
                actor.m_curAction = new PVXActionMove(actor, eType, param);
            }
            else if (eType == PVXActionType.Pursuit)
            {
                actor.m_curAction = new PVXActionPursuit(actor, eType, param);
            }
            else if (eType == PVXActionType.Relive)
            {
                actor.m_curAction = new PVXActionRelive(actor, eType, param);
            }
            else if(eType == PVXActionType.MoveJoy)
            {
                actor.m_curAction = new PVXActionMoveJoy(actor, eType, param);
            }


            // playAnim runs after the constructor's doStart. For Dead, this means the
            // die-animation length set in playAnim replaces the default countdown before the first
            // update.
            actor.m_curAction.playAnim();
        }
    }
};
