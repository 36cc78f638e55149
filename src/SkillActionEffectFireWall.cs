/*
 * Leaves a trail of effect segments while the attacker moves. Each update compares the attacker's
 * local position with the position stored at the last spawn, and after 0.8 units of travel it
 * loads a new segment; bPet picks which of two prefabs is used. Each segment is placed at the
 * attacker's world position, and its SkillEffectFireWall is initialised with the attacker, the
 * skill and whether the attacker is a Player. The timer fields and bCanUpdate are inherited from
 * SkillActionEffect.
 */
using UnityEngine;

public class SkillActionEffectFireWall : SkillActionEffect
{
	private Vector3 m_prePos = Vector3.zero;
	public string damage_formula;
	public bool bPet = false;
	public SkillActionEffectFireWall(){}
	
	public override void OnPlay()
	{
		base.OnPlay();
		m_prePos = m_skill.m_attacker.transform.localPosition;
	}
	
	public override void OnUpdate(float deltaTime)
	{
		if (!bCanUpdate) return;
		if(Vector3.Distance(m_prePos, m_skill.m_attacker.transform.localPosition) >= 0.8f)
		{
			m_prePos = m_skill.m_attacker.transform.localPosition;
			createFireWall();
		}
		
		m_curTime += deltaTime;
		if( m_curTime >= m_duration)
		{
			m_finish = true;
		}
	}	
	
	private void createFireWall()
	{

		AssetLoader assetLoader = LevelBattle.getInstance().m_assetLoader;

		if (bPet)
			assetLoader.LoadAssetSub("Arts/FX/Prefab/pet/pet_08_02",LoadCallBack);
		else
			assetLoader.LoadAssetSub("Arts/FX/Prefab/skillhuman01/human@skill04_02",LoadCallBack);
	}
	
	void LoadCallBack(string assetName,UnityEngine.Object obj)
	{
		GameObject attacked = m_skill.m_attacked;
		GameObject m_efObj2 = Object.Instantiate(obj) as GameObject;
		m_efObj2.transform.position = m_skill.m_attacker.transform.position;
			m_efObj2.transform.rotation = Quaternion.identity;			

		SkillEffectFireWall bullet = m_efObj2.GetComponent<SkillEffectFireWall>();
		bullet.initAttr(m_skill.m_attacker,m_skill.m_skillID,m_skill.m_attacker.m_actorType == ActorType.Player);
	}
}
