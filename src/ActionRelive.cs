/*
 * Revives the actor inside playAnim. It crossfades to idle, refills hp and mp to their upper
 * values, clears the death flag and target, and switches to Idle. It then resets skills and calls
 * the Lua function Battle.actionReliveCallLua with the actor.
 */
using UnityEngine;

public class ActionRelive : ActionBase {

	private float m_delayTime = 0.2f;
	
	public ActionRelive(Actor actor,ActionType eActionType, params object[] param) :base(actor,eActionType, param){
	}
		
	public override void doStart(params object[] param)
	{
		base.doStart(param);		
	}
	
	public override void playAnim()
	{
		base.playAnim();
		this.m_masterActor.m_animator.CrossFade("idle", 0.2f, -1, float.NegativeInfinity);
		this.m_masterActor.setAttrValue("hp",m_masterActor.getAttrValue("upper_hp"));
		this.m_masterActor.setAttrValue("mp",m_masterActor.getAttrValue("upper_mp"));
		this.m_masterActor.m_death = false;
		this.m_masterActor.m_target = null;
		this.m_masterActor.transSelfAction(ActionType.Idle, null);

		// Skill reset and the Lua call still run after the Idle switch requested above.
		this.m_masterActor.resetAllSkillId();
		
		//同时通知手机去刷新界面
		LuaFramework.Util.CallMethod("Battle","actionReliveCallLua", this.m_masterActor);
	}
	
	public override void doEnd()
	{
		base.doEnd();
	}
	
	public override void doUpdate(float tk)
	{
		base.doUpdate(tk);
		
		// This countdown uses Time.deltaTime rather than tk.
		this.m_delayTime -= Time.deltaTime;
		
		if(this.m_delayTime<=0)
		{

		}
	}
}
