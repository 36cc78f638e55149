/*
 * At Start, appends the non-null entries of m_AddMaterials to the attached particle renderer,
 * after its first current material. A missing ParticleSystem or ParticleSystemRenderer logs an
 * error and leaves the renderer unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleMatAdd : MonoBehaviour
{
	ParticleSystem m_ParticleSystem;
	public Material[] m_AddMaterials;// 需要添加的材质
	// Use this for initialization
	void Start () 
	{
		m_ParticleSystem = GetComponent<ParticleSystem>();
		if (null == m_ParticleSystem)
		{
			Debug.LogError("必须要有 ParticleSystem 组件一起!");
			return;
		}
		if (null == m_AddMaterials) return;

		ParticleSystemRenderer render = GetComponent<Renderer>() as ParticleSystemRenderer;
		if (null == render)
		{
			Debug.LogError("必须要有Renderer 组件!");
			return ;
		}
		
		List<Material> lstMat = new List<Material>();
		for (int i = 0; i < m_AddMaterials.Length; i++)
		{
			if (m_AddMaterials[i] != null)
				lstMat.Add(m_AddMaterials[i]);
		}
		// Example: entries A, null, B give three slots: original, A, B; any further original
		// materials are dropped.
		Material[] orMats = new Material[lstMat.Count + 1];
		orMats[0] = render.material;	// 第一个是原来的
		for (int i = 0; i < lstMat.Count; i++)
		{
			orMats[i+1] = lstMat[i];
		}
		render.materials = orMats;
	}
}
