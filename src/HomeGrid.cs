/*
 * One map cell: it stores whether it is occupied and which building uniid holds it (-1 until set),
 * and it fades its material's alpha.
 */
using UnityEngine;

public class HomeGrid:MonoBehaviour
{
	// 网格是否被占用
	private bool m_IsUsed = false;
	
	//ref to material
	private Material m_Material;
	//用于设置透明度
	private MeshRenderer m_Render ;
	
	//建筑的Uniid,用于记录该格子被哪个建筑占用
	private int m_Uniid = -1;

	void Awake ()
	{
		m_Render = GetComponent<MeshRenderer>();
		m_Material = m_Render.material;
	}

	public bool GetIsUsed()
	{
		return m_IsUsed;
	}
	
	public int GetUniid()
	{
		return m_Uniid;
	}	
	
	public void SetIsUsed(bool b, int uniid)
	{
 		m_IsUsed = b;
		m_Uniid = uniid;
	}
	
	//用于透明度变化
	public void SetAlpha(float f)
	{
		// Above 0.9 the renderer turns on and below 0.1 it turns off; at 0.5 only the alpha
		// changes.
		if(f > 0.9f && !m_Render.enabled)
		{
			m_Render.enabled = true;
		}
		m_Material.SetFloat("_Alpha", f);
	
		if(f < 0.1f && m_Render.enabled)
		{
			m_Render.enabled = false;
		}
	}

}
