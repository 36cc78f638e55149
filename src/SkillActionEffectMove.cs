/*
 * Plays a moving effect and closes it with a final effect. OnPlay loads three fixed prefabs and
 * registers a shared callback. LoadCallBack spawns the moving effect at the attacker, hidden while
 * its SkillEffect delay applies, plus a hand-attached effect that plays at once. OnUpdate waits
 * out the delay, shows the effect, steps it forward for m_effectTime seconds, then spawns a
 * SkillAttractMonster effect at its last position and finishes.
 */
using UnityEngine;

public class SkillActionEffectMove : SkillAction
{	
	public float m_effectTime;
	private float m_duration = 1f;
	
	float m_curTime;
	private Vector3 ef1Dir;
	GameObject m_efObj;
	private bool m_bStart;		//标记是否开始播放
	private float m_delayTime;	//特效1开始时间
	private float m_curDelayTime;
	
	public SkillActionEffectMove(){}
	
	public override void OnPlay()
	{
		base.OnPlay();
		m_curTime = 0;
		m_bStart = false;
		m_curDelayTime = 0;
		// This fixed 0.09-unit step along the attacker's facing is added once per update and is
		// not scaled by deltaTime, so the distance travelled depends on the frame count.
		ef1Dir = m_skill.m_attacker.transform.forward * 0.09f;
		AssetLoader assetLoader = LevelBattle.getInstance().m_assetLoader;
		assetLoader.LoadAsset("Arts/FX/Prefab/" + "skillhuman01/human@skill16_02");
		assetLoader.LoadAsset("Arts/FX/Prefab/" + "skillhuman01/human@skill16_01");
		assetLoader.LoadAsset("Arts/FX/Prefab/" + "skillhuman01/human@skill16_03");
		assetLoader.RegisterCallBack(LoadCallBack);
		assetLoader.LoadingAsset();	
	}
	
	public override void OnRelease()
	{
		base.OnRelease();
		if(m_efObj != null)
		{
			GameObject.Destroy(m_efObj);
		}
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
		Actor attack = m_skill.m_attacker;
		AssetLoader assetLoader = LevelBattle.getInstance().m_assetLoader;
		m_efObj = Object.Instantiate(assetLoader.GetAsset("Arts/FX/Prefab/" + "skillhuman01/human@skill16_02")) as GameObject;
		m_efObj.transform.position = attack.transform.position;
		m_efObj.transform.rotation = attack.transform.rotation;
		changeScale(m_efObj);
		m_duration = m_effectTime;
		SkillEffect skillEf = m_efObj.GetComponent<SkillEffect>();
		// Only an effect that carries a SkillEffect starts hidden and uses its delay. Otherwise
		// m_delayTime keeps its previous value, which is 0 on first use.
		if(skillEf)
		{
			m_delayTime = skillEf.m_delayTime;
			m_efObj.SetActive(false);
		}
		// m_bStart gates OnUpdate, so nothing counts down before the spawned objects exist.
		m_bStart = true;
		
		GameObject m_efObj2 = Object.Instantiate(assetLoader.GetAsset("Arts/FX/Prefab/" + "skillhuman01/human@skill16_03")) as GameObject;
		Transform tf = m_skill.m_attacker.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand");
		m_efObj2.transform.parent = tf;
		m_efObj2.transform.localPosition = Vector3.zero;
		m_efObj2.transform.localRotation = Quaternion.Euler(0,0,0);
		changeScale(m_efObj2);
		SkillEffect mEffect = m_efObj2.GetComponent<SkillEffect>();
		mEffect.initAttr(m_skill.m_attacker,m_skill.m_skillID);
		mEffect.play();
	}
	
	void changeScale(GameObject m_effectObj)
	{
		if(m_skill.m_attacker.m_scale == 1)
		{
			return;
		}
		foreach (ParticleSystem particle1 in m_effectObj.GetComponentsInChildren<ParticleSystem>()) 		
		{
			float cscale = m_skill.m_attacker.m_scale;
			
			// With an attacker scale of 2, a start size of 0.5 becomes 1, and start speed,
			// rotation and gravity also double.
			particle1.startSize = cscale * particle1.startSize;
			particle1.startSpeed = cscale * particle1.startSpeed;
			particle1.startRotation = cscale * particle1.startRotation;
			particle1.gravityModifier = cscale * particle1.gravityModifier;
		}	
	}
	
	public override void OnUpdate(float deltaTime)
	{
		if(!m_bStart)
		{
			return;
		}
		m_curDelayTime += deltaTime;
		if(m_curDelayTime < m_delayTime)
		{
			return;
		}
		if(m_efObj == null)
		{
			return;
		}
		if(!m_efObj.activeSelf)
		{
			m_efObj.SetActive(true);
		}
		m_curTime += deltaTime;
		if(m_curTime <= m_duration)
		{			
			Vector3 dstPos = m_efObj.transform.position + ef1Dir;
			// A blocked step leaves the effect where it is, and the action keeps running.
			if(LevelBattle.getInstance().canMove(dstPos) == false)
			{
				dstPos = m_efObj.transform.position;
			}
			m_efObj.transform.position = dstPos;
		}
		else
		{
			// createEf2 reads m_efObj's position, so it must run before OnRelease destroys
			// m_efObj.
			createEf2();
			m_finish = true;
		}
	}
	
	void createEf2()
	{
		Actor attack = m_skill.m_attacker;
		AssetLoader assetLoader = LevelBattle.getInstance().m_assetLoader;
		GameObject efObj2 = Object.Instantiate(assetLoader.GetAsset("Arts/FX/Prefab/" + "skillhuman01/human@skill16_01")) as GameObject;
		efObj2.transform.position = m_efObj.transform.position;
		efObj2.transform.rotation = m_efObj.transform.rotation;
		changeScale(efObj2);
		SkillAttractMonster attr = efObj2.GetComponent<SkillAttractMonster>();
		attr.initAttr(m_skill.m_attacker,m_skill.m_skillID);
		attr.play();
	}
}
