/*
 * Plays an effect prefab attached to a child of the attacker. OnPlay only starts the load and
 * marks the action finished at once. The instance appears later in LoadCallBack and stays until
 * OnRelease destroys it.
 */
using UnityEngine;

public class SkillActionEffectAttach : SkillAction
{
	public string m_effectName;
	public string m_effectAttachPoint;
	
	private GameObject m_effectObj = null;	
	
	public SkillActionEffectAttach(){}
	
	public void SetAnim(string effectName)
	{
		m_effectName = effectName;
	}
	
	public override void OnPlay()
	{
		base.OnPlay();		
		AssetLoader assetLoader = LevelBattle.getInstance().m_assetLoader;
		assetLoader.LoadAssetSub("Arts/FX/Prefab/" + m_effectName,LoadCallBack);
		m_finish = true;
	}
	
	public override void OnRelease()
	{
		base.OnRelease();
		
		GameObject.Destroy(m_effectObj);
	}
	
	void LoadCallBack(string assetName,UnityEngine.Object obj)
	{		
		Actor attackActor = m_skill.m_attacker;
		m_effectObj = Object.Instantiate(obj) as GameObject;
		// m_effectAttachPoint is a path relative to the attacker's root transform, and the effect
		// then moves with that child.
		m_effectObj.transform.parent =  m_skill.m_attacker.transform.FindChild(m_effectAttachPoint).transform;
		m_effectObj.transform.localPosition = Vector3.zero;
		m_effectObj.transform.localRotation = Quaternion.Euler(0,0,0);
	}
}
