/*
 * Routes action requests for an actor. dispatchAction, also reached through addAction, first asks
 * prevDealAction whether the request is allowed. transStatus then either restarts the current
 * action or ends it and installs a new action object of the requested type, then plays its
 * animation. A dead actor accepts only Relive. Move, MoveJoy, Attack and Pursuit depend on the
 * actor's own checks, and Idle is refused when the actor is already idle.
 */
using UnityEngine;

public class ActionMrg{

	public ActionMrg(){
	}

	//进行行为分发
	public void addAction(Actor actor,ActionType eType,params object[] param)
	{
		dispatchAction(actor,eType,param);
	}

	public void dispatchAction(Actor actor,ActionType eType,params object[] param)
	{
		if(this.prevDealAction(actor,eType,param))//行为派发
		{
			transStatus(actor,eType,param);
		}
	}

	private bool prevDealAction(Actor actor,ActionType eType,params object[] param)//预处理
	{
		//行为死亡状态不会接受其他行为分发
		if(actor.m_curAction.m_actionType==ActionType.Dead && eType!= ActionType.Relive)
		{
			return false;
		}

		//相同的行为是否会接受重新分发
		if(eType == ActionType.Move) {
			return actor.canMove();
		} else if(eType == ActionType.MoveJoy) {
			return actor.canMove();
		} else if(eType == ActionType.Idle) {
			if(actor.m_curAction.m_actionType == ActionType.Idle) {
				return false;
			}
		} else if(eType == ActionType.Attack) {
			// This is an unboxing cast, so param[0] must be a boxed int here, while transStatus
			// parses its text instead.
			return actor.canAttack((int)param[0]);
		} else if(eType == ActionType.Pursuit) {
			return actor.canPursuit();
		}
		return true;
	}

	//具体的行为动作
	public void transStatus(Actor actor,ActionType eType,params object[] param){
		// The same type restarts the existing object through doStart without playAnim; a repeated
		// Attack first interrupts the current skill using the new id.
		if(actor.m_curAction.m_actionType == eType){
			if(eType == ActionType.Attack){
				actor.interruptCurSkill(int.Parse(param[0].ToString()));
			}
			actor.m_curAction.doStart(param);
		} else{
			// The old action ends before its replacement is built.
			actor.m_curAction.doEnd();

			if(eType == ActionType.Idle) {
				actor.m_curAction = new ActionIdle(actor,eType, param);
			} else if(eType == ActionType.Attack) {
				actor.m_curAction = new ActionAttack(actor,eType, param);
			} else if(eType == ActionType.Dead) {
				actor.m_curAction = new ActionDead(actor,eType, param);
			} else if(eType == ActionType.Move) {
				// Move and MoveJoy interrupt the current skill with id 0 before walking starts.
				actor.interruptCurSkill(0);
				actor.m_curAction = new ActionMove(actor,eType, param);
			} else if(eType == ActionType.Pursuit) {
				actor.m_curAction = new ActionPursuit(actor,eType, param);
			} else if(eType == ActionType.Relive) {
				actor.m_curAction = new ActionRelive(actor,eType, param);
			} 
			else if(eType == ActionType.Enter){
				actor.m_curAction = new ActionEnter(actor,eType, param);
			} else if(eType == ActionType.Out){
				actor.m_curAction = new ActionOut(actor,eType, param);
			} else if(eType == ActionType.Idle2){
				actor.m_curAction = new ActionIdle2(actor,eType, param);
			} else if(eType == ActionType.Perform){
				actor.m_curAction = new ActionPerform(actor,eType, param);
			} else if(eType == ActionType.MoveJoy){
				actor.interruptCurSkill(0);
				actor.m_curAction = new ActionMoveJoy(actor,eType, param);
			}

			actor.m_curAction.playAnim();
		}
	}
}
