/*
 * Spawns a timed effect on the attacker's current target, or on every enemy within m_radius when
 * the radius is non-zero. The prefab loads asynchronously. The callback picks the single or area
 * path and restarts the timer, and OnUpdate finishes the action once m_effectTime has passed. Each
 * spawned copy gets a DelayDestroy set to the effect time LevelBattle gives for this name, so the
 * action keeps no reference to the copies.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillActionEffectTarget : SkillAction
{
	public string m_effectName;
	public float m_effectTime;
	public float m_radius;
	public SkillActionEffectTarget(){}
	
	private float _curTime;
	
	public override void OnPlay()
	{
		base.OnPlay();		
		// A missing or empty name ends the action without loading anything.
		if(m_effectName == null || m_effectName == string.Empty)
		{
			m_finish = true;
			return;
		}		
		AssetLoader assetLoader = LevelBattle.getInstance().m_assetLoader;
		assetLoader.LoadAssetSub("Arts/FX/Prefab/" + m_effectName,LoadCallBack);
	}
	
	public override void OnRelease()
	{
		base.OnRelease();		
	}
	
	public override void Interrupt()
	{
		base.Interrupt();
		m_finish = true;
	}
	
	void LoadCallBack(string assetName,UnityEngine.Object obj)
	{		
		// A failed load ends the action at once. A missing attacker returns without finishing,
		// which leaves OnUpdate's timer to end the action.
		if (obj == null)
		{
			m_finish = true;
			return;
		}
		
		Actor attack = m_skill.m_attacker;
		if (null == attack)
			return;
		
		if( m_radius == 0)
		{
			single(obj);
		}
		else
		{
			aoe(obj);
		}
		
		// The timer restarts here so that m_effectTime is counted from the spawn.
		_curTime = 0;
	}
	void aoe(UnityEngine.Object obj)
	{
		Actor a = m_skill.m_attacker;
		
		//获取目标
		List<Actor> targets = LevelBattle.getInstance().getEnemy(a.m_actorCamp,a.transform.position,m_radius);
		foreach(Actor actor in targets)
		{
			GameObject m_effectObj = Object.Instantiate(obj) as GameObject;
			DelayDestroy delayDestroy = m_effectObj.AddComponent<DelayDestroy>();
			float delaytime = LevelBattle.getInstance().getEffectTime(m_effectName);
			delayDestroy.delayTime = delaytime;
			LevelBattle.getInstance().checkSkillEffect(m_effectObj,a,m_skill.m_skillID);
			// The effect is parented to the target's parent, then setChildEffPos moves it to the
			// target's position.
			m_effectObj.transform.parent = actor.transform.parent;
			m_skill.m_attacker.setChildEffPos(ref m_effectObj,2,actor.transform.position);
			m_effectObj.transform.rotation = actor.transform.rotation;
			// Uses the attacker's x scale. A caster scaled 1.2 gets particle size, speed, rotation
			// and gravity multiplied by 1.2, and a transform 1.2 times larger.
			float scale = m_skill.m_attacker.transform.localScale.x;
			if(scale != 1)
			{
				foreach (ParticleSystem particle1 in m_effectObj.GetComponentsInChildren<ParticleSystem>()) 		
				{
					particle1.startSize = scale * particle1.startSize;
					particle1.startSpeed = scale * particle1.startSpeed;
					particle1.startRotation = scale * particle1.startRotation;
					particle1.gravityModifier = scale * particle1.gravityModifier;
				}
				m_effectObj.transform.localScale = m_effectObj.transform.localScale * scale;
			}
		}
	}
	void single(UnityEngine.Object obj)
	{
		Actor a = m_skill.m_attacker;
		Actor target = null;
		if(m_skill.m_attacker.m_target)
		{
			target = m_skill.m_attacker.m_target.GetComponent<Actor>();
		}
		// With no target, or a dead one, nothing is spawned, and the action still ends by the
		// timer.
		if(target == null || target.m_death)
		{
			return;
		}
		GameObject m_effectObj = Object.Instantiate(obj) as GameObject;	
		DelayDestroy delayDestroy = m_effectObj.AddComponent<DelayDestroy>();
		float delaytime = LevelBattle.getInstance().getEffectTime(m_effectName);
		delayDestroy.delayTime = delaytime;
		LevelBattle.getInstance().checkSkillEffect(m_effectObj,a,m_skill.m_skillID);
		m_effectObj.transform.parent = target.transform.parent;
		m_skill.m_attacker.setChildEffPos(ref m_effectObj,2,target.transform.position);
		m_effectObj.transform.rotation = target.transform.rotation;
		float scale = m_skill.m_attacker.transform.localScale.x;
		if(scale != 1)
		{
			foreach (ParticleSystem particle1 in m_effectObj.GetComponentsInChildren<ParticleSystem>()) 		
			{
				particle1.startSize = scale * particle1.startSize;
				particle1.startSpeed = scale * particle1.startSpeed;
				particle1.startRotation = scale * particle1.startRotation;
				particle1.gravityModifier = scale * particle1.gravityModifier;
			}
			m_effectObj.transform.localScale = m_effectObj.transform.localScale * scale;
		}
	}
	
	public override void OnUpdate(float deltaTime)
	{
		_curTime += deltaTime;
		if( _curTime >= m_effectTime)
		{
			// Reset here so that a replay of this action starts counting from zero.
			_curTime = 0;
			m_finish = true;			
		}
	}	
}
