/*
 * Spawns an effect prefab at the world position and rotation of the skill's attacked object. It is
 * not parented, so it stays where the hit happened. Loading is skipped when no attacked object is
 * set, but the action finishes immediately either way, and OnRelease destroys the spawned
 * instance.
 */
using UnityEngine;

public class SkillActionEffectAttacked : SkillAction
{
	public string m_effectName;
	
	private GameObject m_effectObj = null;	
	
	public SkillActionEffectAttacked(){}
	
	public void SetAnim(string effectName)
	{
		m_effectName = effectName;
	}
	
	public override void OnPlay()
	{
		base.OnPlay();		
		if(m_skill.m_attacked != null)
		{			
			AssetLoader assetLoader = LevelBattle.getInstance().m_assetLoader;
			assetLoader.LoadAssetSub("Arts/FX/Prefab/" + m_effectName,LoadCallBack);
		}
		m_finish = true;
	}
	
	public override void OnRelease()
	{
		base.OnRelease();
		
		GameObject.Destroy(m_effectObj);
	}
	
	void LoadCallBack(string assetName,UnityEngine.Object obj)
	{		
		GameObject go = m_skill.m_attacked;
		m_effectObj = Object.Instantiate(obj) as GameObject;
		m_effectObj.transform.position = go.transform.position;
		m_effectObj.transform.rotation = go.transform.rotation;
	}
}
