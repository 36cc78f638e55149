/*
 * Each physics step it writes _x, _y, _alpha_rate and the edge flag to this renderer's material
 * and advances _y by speed. _y wraps from past 0.8 back to -0.7 for TimesTotal passes, after which
 * it sets _is_use_mask to 0. SetTimesCount resets the counter, turns the mask back on and can run
 * before Start because it fetches the material itself.
 */
using UnityEngine;


public class EffectMoveTexture : MonoBehaviour {

	private Material m_Mat;

	public float speed = 0.1f;

	public float alpha_rate = 0.5f;

	public int TimesTotal = 5;
	
	private float m_x;

	private float m_y = -0.7f;
	
	private int m_TimesCount = 0;

	public bool Is_edge = false; 

	// Use this for initialization
	void Start () {
	
		MeshRenderer compent = GetComponent<MeshRenderer>();

		// Renderer.materials returns this renderer's own material instances, so these parameter
		// changes affect only this object.
		m_Mat = compent.materials[0];
	}
	
	void FixedUpdate () {
		if(null != m_Mat)
		{
			m_Mat.SetFloat("_x",m_x);

			m_Mat.SetFloat("_y",m_y);

			m_Mat.SetFloat("_alpha_rate",alpha_rate);

			m_y += speed;

			if(m_TimesCount < TimesTotal)
			{
				if(m_y > 0.8f)
				{
					m_y = -0.7f;
					
					m_TimesCount ++;
				}


			}
			else
			{
				m_Mat.SetFloat("_is_use_mask",0);
				
			}

			if(Is_edge)
			{
				m_Mat.SetInt("_is_show_edge",1);
			}
			else
			{
				m_Mat.SetInt("_is_show_edge",0);
			}

		}

	}

	public void SetTimesCount(int times)
	{
		m_TimesCount = times;
		if(null == m_Mat)
		{
			MeshRenderer compent = GetComponent<MeshRenderer>();
			
			m_Mat = compent.materials[0];	
		}
		m_Mat.SetFloat("_is_use_mask",1);
		m_y = -0.7f;
	}


}
