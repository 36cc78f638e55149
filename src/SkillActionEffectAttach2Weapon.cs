/*
 * Attaches an effect prefab to a fixed left-hand child path on the attacker. OnPlay finds that
 * transform, starts the prefab load and marks the action finished without waiting. LoadCallBack
 * later instantiates the prefab at the stored transform's origin with identity rotation, and
 * OnRelease destroys the instance.
 */
using UnityEngine;

public class SkillActionEffectAttach2Weapon : SkillAction
{
	public string m_effectName;
	
	public Transform m_weaponPoint = null;
	
	private GameObject m_effectObj = null;	
	
	public SkillActionEffectAttach2Weapon(){}
	
	public void SetAnim(string effectName)
	{
		m_effectName = effectName;
	}
	
	public override void OnInit()
	{
		base.OnInit();
	}
	
	public override void OnPlay()
	{
		base.OnPlay();
		// This is looked up at play time, before the load starts, so the callback can parent to
		// the stored transform instead of searching again.
		m_weaponPoint = m_skill.m_attacker.transform.FindChild( "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Bip001 L Hand/Hand_L");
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
		m_effectObj.transform.parent =  m_weaponPoint;
		m_effectObj.transform.localPosition = Vector3.zero;
		m_effectObj.transform.localRotation = Quaternion.identity;
	}
}
