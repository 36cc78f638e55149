/*
 * On play, attaches one effect to the attacker. Then, for each living actor within 5 units that is
 * in another camp and is not a pet, it spawns a SkillSMEffect given the attacker and that actor.
 * It also turns that actor's target to the attacker and, at skill level 10 or more, may add a
 * debuff. Both prefabs load through one registered callback, and the action finishes 2 seconds
 * after play. Only the attacker effect goes into m_effectObjs for OnRelease.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillActionEffectSM : SkillAction
{
	public string m_effectName;
	public string m_effectPoint;
	public bool  bAttackRole ;
	private float m_duration = 0f;
	private float m_curTime = 0f;
	private int monsterNum = 0;
    public string damage_formula;
	public int skillLv = 1;
	
	
	public List<GameObject> m_effectObjs = new List<GameObject>();
	
	public SkillActionEffectSM(){}
	
	public void SetAnim(string effectName)
	{
		m_effectName = effectName;
	}
	
	public override void OnPlay()
	{
		base.OnPlay();
		m_curTime = 0.0f;
		// The duration is fixed at 2 seconds on every play, whatever the effect is.
		m_duration = 2f;
		if(m_effectName == null)
		{
			m_finish = true;
			return;
		}
		AssetLoader assetLoader = LevelBattle.getInstance().m_assetLoader;
		assetLoader.LoadAsset("Arts/FX/Prefab/" + m_effectName);
		assetLoader.LoadAsset("Arts/FX/Prefab/skillhuman01/human@skill14_05");
		assetLoader.RegisterCallBack(LoadCallBack);
		assetLoader.LoadingAsset();
	}
	
	private List<Actor> getTarget()
	{
		float radius = 5f;
		// Quaternion.Angle never exceeds 180, so with a 360 limit every actor inside the sphere
		// passes the angle check.
		float angle = 360;
		List<Actor> targets = new List<Actor>();
		// OverlapSphere returns one entry per collider, so an actor with several colliders can
		// appear more than once. The m_uniqueId scan below keeps one entry for each actor.
		Collider[] gameObjs = Physics.OverlapSphere(m_skill.m_attacker.transform.position,radius);
		foreach(Collider col in  gameObjs)
		{
			Actor m_actor = col.gameObject.GetComponent<Actor>();
			if(m_actor && !m_actor.m_death && m_actor.m_actorCamp != m_skill.m_attacker.m_actorCamp && m_actor.m_actorType != ActorType.Pet)
			{
				Quaternion qTo = Quaternion.LookRotation(col.gameObject.transform.position - m_skill.m_attacker.transform.position);
				float anglec = Quaternion.Angle(qTo,m_skill.m_attacker.transform.rotation);
				if( anglec <= angle) 
				{
					bool bExist = false;
					foreach(Actor m_old in targets)
					{
						if(m_old.m_uniqueId == m_actor.m_uniqueId)
						{
							bExist = true;
							break;
						}
					}
					if(!bExist)
					{
						targets.Add(m_actor);
					}
				}
			}
		}
		return targets;
	}
	
	public override void OnRelease()
	{
		base.OnRelease();
		// Only the attacker-attached effect is tracked in this list. The per-target effects are
		// never added to it.
		for(int i = m_effectObjs.Count - 1; i >= 0 ; i--)
		{
			GameObject.Destroy(m_effectObjs[i]);
		}
		m_effectObjs.Clear();
		monsterNum = 0;
	}
	
	public override void Interrupt()
	{
		base.Interrupt();
		m_curTime = 0;
		OnRelease();
		m_finish = true;
	}
	
	void LoadCallBack()
	{	
		AssetLoader assetLoader = LevelBattle.getInstance().m_assetLoader;
		GameObject m_efObj2 = Object.Instantiate(assetLoader.GetAsset("Arts/FX/Prefab/" + m_effectName)) as GameObject;
		m_efObj2.transform.parent = m_skill.m_attacker.transform;
		m_efObj2.transform.localPosition = Vector3.zero;
		m_efObj2.transform.localRotation = Quaternion.Euler(0,0,0);
		changeScale(m_efObj2);
		changeSpeed(m_efObj2);
		m_effectObjs.Add(m_efObj2);
		
		List<Actor> targets = getTarget();
		// monsterNum is the count that addMagic passes to the formula. With 0 targets, addMagic
		// does nothing.
		monsterNum = targets.Count;
		foreach(Actor m_def in targets)
		{
			Actor m_attack =  m_skill.m_attacker;
			GameObject m_efObj = Object.Instantiate(assetLoader.GetAsset("Arts/FX/Prefab/skillhuman01/human@skill14_05")) as GameObject;
			m_efObj.transform.parent = m_skill.m_attacker.transform.parent;
			m_efObj.transform.localScale = Vector3.one;
			m_efObj.transform.localPosition = m_skill.m_attacker.transform.localPosition;
			
			SkillSMEffect sme = m_efObj.GetComponent<SkillSMEffect>();
			sme.m_atk = m_attack;
			sme.m_def = m_def;
			sme.damage_formula = damage_formula;
			sme.skillLv = skillLv;
			sme.play();
			if(!m_skill.m_attacker.m_death)
			{
				m_def.SetTarget(m_attack.gameObject);
			}
			// Random.Range with int arguments yields 1 to 99, so the roll of 50 or more succeeds
			// for 50 of those 99 values.
			if( skillLv>=10 && Random.Range(1,100)>=50)
			{
				//debuf
				m_def.addBuff( 10026, 13, 6 ,"skillmonster01/Debuff_chenmo" , "nil", m_skill.m_skillLevel ); 
			}
		}
	}
	
	void changeSpeed(GameObject m_effectObj)
	{
		foreach (ParticleSystem particle1 in m_effectObj.GetComponentsInChildren<ParticleSystem>()) 		
		{
			particle1.startDelay /= m_skill.m_attacker.getAttrValue("atk_speed");
			particle1.playbackSpeed = m_skill.m_attacker.getAttrValue("atk_speed");
		}	
	}
	void changeScale(GameObject m_effectObj)
	{
		foreach (ParticleSystem particle1 in m_effectObj.GetComponentsInChildren<ParticleSystem>()) 		
		{
			float cscale = m_skill.m_attacker.m_scale;
			particle1.startSize = cscale * particle1.startSize;
			particle1.startSpeed = cscale * particle1.startSpeed;
			particle1.startRotation = cscale * particle1.startRotation;
			particle1.gravityModifier = cscale * particle1.gravityModifier;
		}	
	}
	
	public override void OnUpdate(float deltaTime)
	{
		m_curTime += deltaTime;
		if( m_curTime >= m_duration)
		{
			m_finish = true;			
		}
	}
	
	void addMagic()
	{
		if(monsterNum != 0)
		{
			// The result of the Lua Battle.executionFormula call is parsed as an int; with 3
			// targets at level 1 the call receives (damage_formula, 3, 1). The new mp is capped at
			// upper_mp: mp 80 plus 30 with a cap of 100 stores 100.
			int beAdd = int.Parse(LuaFramework.Util.CallMethod("Battle","executionFormula", damage_formula,monsterNum,skillLv)[0].ToString());
			float m_mp = m_skill.m_attacker.getAttrValue("mp") + beAdd;
			m_mp = Mathf.Min(m_mp,m_skill.m_attacker.getAttrValue("upper_mp"));
			m_skill.m_attacker.setAttrValue("mp",m_mp);
			LuaFramework.Util.CallMethod("Battle","refreshMp");
			m_skill.m_attacker.showAddMagicLabel(-Mathf.Floor((float)beAdd));
			
			showEffect();
		}
	}
	
	void showEffect()
	{
		AssetLoader assetLoader = LevelBattle.getInstance().m_assetLoader;
		assetLoader.LoadAssetSub("Arts/FX/Prefab/skillhuman01/jialan" , 
                     (string assetName, UnityEngine.Object obj) =>
                     {
						GameObject m_efObj2 = Object.Instantiate(obj) as GameObject;
						// The effect is parented to the attacker so that it follows the attacker.
						m_efObj2.transform.SetParent(m_skill.m_attacker.transform);
						m_efObj2.transform.localPosition = Vector3.zero;
                     });
	}
}
