/*
 * Plays the "out" clip with the actor unhittable, then switches to Idle2 once the clip length has
 * passed; the length is 2 seconds if there is no animator.
 */
using UnityEngine;

public class ActionOut : ActionBase {

	private float _curTime = 0f;

	private float _outTime = 2.0f;

	public ActionOut(Actor actor,ActionType eActionType, params object[] param) :base(actor,eActionType, param){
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
			m_masterActor.m_animator.Play("out", -1, 0f);

			_outTime = m_masterActor.m_animator.GetAnimLen("out");
		}
	}
	
	public override void doEnd()
	{
		base.doEnd();
	}

	public override void doUpdate(float tk)
	{
		base.doUpdate(tk);

		// Time is summed from tk, so the switch follows the action update rate rather than frame
		// time.
		this._curTime += tk;

		if(this._curTime >= this._outTime)
		{
			this.m_masterActor.transSelfAction(ActionType.Idle2);
		}
	}
}
