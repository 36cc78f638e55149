/*
 * Spawns one effect prefab at the attacker's position and rotation and keeps it until release. The
 * action finishes 2.5 seconds after play, and Interrupt destroys the effect early. A missing
 * effect name finishes the action at once without loading anything.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillActionEffectToad : SkillAction
{
	public string m_effectName;
	private float m_duration = 2.5f;
	
	private float m_curTime;
	private bool m_bMove;			//是否开始移动
	private List<GameObject> m_effectObjs = new List<GameObject>();
	public SkillActionEffectToad(){}
	
	public override void OnPlay()
	{
		base.OnPlay();
		m_curTime = 0;
		m_bMove = false;
		// Reset on every play so that each run lasts 2.5 seconds.
		m_duration = 2.5f;
		if(m_effectName == null)
		{
			m_finish = true;
			return;
		}
		AssetLoader assetLoader = LevelBattle.getInstance().m_assetLoader;
		assetLoader.LoadAsset("Arts/FX/Prefab/" + m_effectName);
		assetLoader.RegisterCallBack(LoadCallBack);
		assetLoader.LoadingAsset();
	}
	
	public override void OnRelease()
	{
		base.OnRelease();
		for(int i = m_effectObjs.Count - 1; i >= 0 ; i--)
		{
			GameObject.Destroy(m_effectObjs[i]);
		}
		m_effectObjs.Clear();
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
		m_efObj2.transform.position = m_skill.m_attacker.transform.position;
		m_efObj2.transform.rotation = m_skill.m_attacker.transform.rotation;
		// The effect is tracked here so OnRelease can destroy it. OnRelease walks the list
		// backwards and then clears it, so a second release does nothing more.
		m_effectObjs.Add(m_efObj2);
	}
	
	public override void OnUpdate(float deltaTime)
	{
		m_curTime += deltaTime;
		if(m_curTime >= 2 && !m_bMove)
		{
			m_bMove = true;
		}
		if( m_curTime >= m_duration)
		{
			m_finish = true;
		}
	}	
}
