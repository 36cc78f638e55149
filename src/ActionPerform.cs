/*
 * Plays "idle02" with the actor unhittable, then returns to Idle after that clip's length; the
 * length is 1 second without an animator.
 */
using UnityEngine;

public class ActionPerform : ActionBase {

	private float _curTime = 0f;
	
	private float _maxTime = 1.0f;

	public ActionPerform(Actor actor,ActionType eActionType, params object[] param) :base(actor,eActionType, param){
	}

	public override void doStart(params object[] param)
	{
		base.doStart(param);
		m_masterActor._bCanBeHit = false;
	}
	
	public override void playAnim()
	{
		base.playAnim();

		if(m_masterActor.m_animator)
		{
			this._maxTime = m_masterActor.m_animator.GetAnimLen("idle02");
			m_masterActor.m_animator.Play("idle02", -1, 0f);
		}
	}
	
	public override void doEnd()
	{
		base.doEnd();

		// Because hittability is restored in doEnd, any switch away, not only the timeout, makes
		// the actor hittable again.
		m_masterActor._bCanBeHit = true;
	}
	
	public override void doUpdate(float tk)
	{
		base.doUpdate(tk);

		this._curTime += tk;
		
		if(this._curTime >= this._maxTime)
		{
			this.m_masterActor.transSelfAction(ActionType.Idle);
		}
	}
}
