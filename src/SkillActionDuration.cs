/*
 * Finishes once m_duration seconds of real time have passed since OnPlay, ignoring deltaTime and
 * so Time.timeScale.
 */
using UnityEngine;

public class SkillActionDuration : SkillAction {

	public float m_duration;
	public float m_startTime;

	public override void OnPlay()
	{
		base.OnPlay();
		m_startTime = Time.realtimeSinceStartup;
	}

	public override void OnUpdate(float deltaTime)
	{
		if(Time.realtimeSinceStartup > m_startTime + m_duration)
			m_finish = true;
	}
}
