/*
 * Runs a projectile skill with up to three effects: one on the caster, the bullet itself, and a
 * vanish effect whose name is handed to the bullet. OnPlay queues the loads and registers one
 * callback. LoadCallBack spawns the caster effect, then the bullet only if the attacker has a
 * target, and configures a SkillBullet on it. OnUpdate ends the action after the caster effect's
 * time, and Interrupt sets a flag so that a late callback spawns nothing.
 */
using UnityEngine;

public class SkillActionEffectBullet : SkillAction
{
	public string m_effectName1;
	//角色特效
	public string m_effectName2;
	//子弹特效
	public string m_effectName3;
	//子弹消失特效
	public float m_effectName1Time;
	public float m_effectName2Time;
	public float m_effectName3Time;
	public string m_pointName1;
	//角色特效播放时长（需要配置，计算子弹起始时间）
	private float m_duration = 1f;
	GameObject m_efObj1 = null;
	GameObject m_efObj2 = null;
	float m_curTime;
	bool m_interrupted = false;
	
	//子弹类型
	public int m_effType;
	//子弹追踪类型
	public int m_trackType = 0;
	//子弹速度
	public float m_effSpeed;
	//子弹总时间
	public float m_effTime;
	//子弹伤害公式
	public string m_damageFunc;
	
	public float m_oriHeight;	//特效起始高度
	
	public SkillActionEffectBullet(){}
	
	public override void OnPlay()
	{
		base.OnPlay();
		m_curTime = 0;
		m_interrupted = false;
		AssetLoader assetLoader = LevelBattle.getInstance().m_assetLoader;
		if(m_effectName1 != null)
		{
			assetLoader.LoadAsset("Arts/FX/Prefab/" + m_effectName1);
		}
		if(m_effectName2 != null)
		{
			assetLoader.LoadAsset("Arts/FX/Prefab/" + m_effectName2);
		}
		if(m_effectName3 != null)
		{
			assetLoader.LoadAsset("Arts/FX/Prefab/" + m_effectName3);
		}
		// All queued loads share this one callback, which fires after LoadingAsset, so
		// LoadCallBack can fetch each prefab with GetAsset.
		assetLoader.RegisterCallBack(LoadCallBack);
		assetLoader.LoadingAsset();	
	}
	
	public override void OnRelease()
	{
		base.OnRelease();
		
		if(m_efObj1 != null)
		{
			GameObject.Destroy(m_efObj1);
		}
	}
	
	public override void Interrupt()
	{
		base.Interrupt();
		m_curTime = 0;
		m_interrupted = true;
		OnRelease();
		m_finish = true;
	}
	
	void LoadCallBack()
	{	
		// Interrupt sets this flag. Without the check, a load that finishes after the interrupt
		// would spawn effects for a skill that has already ended.
		if(m_interrupted)
		{
			return;
		}
		Actor attack = m_skill.m_attacker;
		AssetLoader assetLoader = LevelBattle.getInstance().m_assetLoader;
		if(m_effectName1 != null)
		{
			m_efObj1 = Object.Instantiate(assetLoader.GetAsset("Arts/FX/Prefab/" + m_effectName1)) as GameObject;
			if(m_pointName1 != null)
			{
				m_efObj1.transform.parent = attack.transform.FindChild(m_pointName1).transform;
				m_efObj1.transform.localPosition = Vector3.zero;
				m_efObj1.transform.localScale = Vector3.one;
				m_efObj1.transform.localRotation = Quaternion.Euler(0,0,0);
			}
			else
			{
				attack.setChildEffPos(ref m_efObj1, 2, attack.transform.position);
				m_efObj1.transform.rotation = attack.transform.rotation;
				changeScale(m_efObj1);
			}
			m_efObj1.AddComponent<DelayDestroy>().delayTime = m_effectName1Time;
			changeSpeed(m_efObj1);
			m_duration = m_effectName1Time;
			LevelBattle.getInstance().checkSkillEffect(m_efObj1,attack,m_skill.m_skillID);
		}
		
		if(m_effectName2 != null)
		{		
			// With no target, the whole bullet stage is skipped.
			if(m_skill.m_attacker.m_target == null)
			{
				return;
			}
			m_efObj2 = Object.Instantiate(assetLoader.GetAsset("Arts/FX/Prefab/" + m_effectName2)) as GameObject;
			m_efObj2.transform.position = new Vector3(attack.transform.position.x, attack.transform.position.y + m_oriHeight,attack.transform.position.z);
			m_efObj2.transform.rotation = attack.transform.rotation;			
			m_efObj2.GetComponent<BoxCollider>().center = new Vector3(0.02f,0.31f,-0.05f);
			SkillBullet bullet = m_efObj2.AddComponent<SkillBullet>();
			bullet.m_target = m_skill.m_attacker.m_target.transform;
			// The bullet waits for the longest start delay found in its own prefab.
			bullet.m_delayTime = getDelayTime(m_efObj2);
			bullet.m_trackType = m_trackType;
			bullet.startRun(m_effectName3,m_effType,m_effTime,m_effSpeed,this,m_damageFunc,m_oriHeight);
			
			changeSpeed(m_efObj2);
			changeScale(m_efObj2);
			LevelBattle.getInstance().checkSkillEffect(m_efObj2,attack,m_skill.m_skillID);
		}
	}
	
	void changeSpeed(GameObject m_effectObj)
	{
		// An attack speed of exactly 1 leaves the particles untouched. Otherwise, with speed 2 for
		// example, a start delay of 0.4 becomes 0.2 and playback runs twice as fast.
		if(m_skill.m_attacker.getAttrValue("atk_speed") == 1)
		{
			return;
		}
		foreach (ParticleSystem particle1 in m_effectObj.GetComponentsInChildren<ParticleSystem>()) 		
		{
			particle1.startDelay /= m_skill.m_attacker.getAttrValue("atk_speed");
			particle1.playbackSpeed = m_skill.m_attacker.getAttrValue("atk_speed");
		}	
	}
	
	void changeScale(GameObject m_effectObj)
	{
		float scale = m_skill.m_attacker.transform.localScale.x;
		// The attacker's x scale is applied to all axes. For example, attacker scale 1.5 turns an
		// effect scale of (1,1,1) into (1.5,1.5,1.5).
		if(scale != 1)
		{
			m_effectObj.transform.localScale = m_effectObj.transform.localScale * scale;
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
	
	float getDelayTime(GameObject obj)
	{
		float delayTime = 0;
		// Keeps the largest startDelay among all child particle systems. For example, delays of
		// 0.1, 0.3 and 0 give 0.3.
		foreach (ParticleSystem particle1 in obj.GetComponentsInChildren<ParticleSystem>()) 		
		{
			float tt = 0;
			if(particle1.emissionRate <= 0)
			{
				tt = particle1.startDelay;
			}
			else
			{
				tt = particle1.startDelay;
			}
			if(tt > delayTime)
			{
				delayTime = tt;
			}
		}
		
		// NcCurveAnimation delays are checked only when no particle system has a positive delay,
		// and again the largest one is taken.
		if(delayTime == 0)
		{
			foreach (NcCurveAnimation curveAnim in obj.GetComponentsInChildren<NcCurveAnimation>()) 	
			{
				if(curveAnim.m_fDelayTime > delayTime)
				{
					delayTime = curveAnim.m_fDelayTime;
				}
			}
		}
		
		return delayTime;
	}
}
