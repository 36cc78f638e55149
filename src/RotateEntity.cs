/*
 * Places the object at m_Position and m_Scale in Start, then spins it about its local Y axis at
 * m_Speed degrees per second. Spinning waits 0.2 s after Start and builds on the starting Y angle;
 * SetIsRotate pauses or resumes it without resetting the angle.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// 旋转之前计算原始角度需要初始化的时间
/// </summary>
public class RotateEntity : MonoBehaviour
{
    private bool m_IsInit;
    float m_Angle = 0.0f;
    public float m_Speed = 60f;
    public Vector3 m_Position = Vector3.zero;
    public Vector3 m_Scale = Vector3.zero;
    private bool m_IsRotate = true;
	void Start () 
    {
        gameObject.transform.localPosition = m_Position;
        gameObject.transform.localScale = m_Scale;
        m_Angle = this.transform.localEulerAngles.y;
        StartCoroutine(DelayInit());
	}

    IEnumerator DelayInit()
    {
        yield return new WaitForSeconds(0.2f);
        m_IsInit = true;
    }

	void LateUpdate () 
    {
        if (!m_IsRotate || !m_IsInit)
        {
            return;
        }
        m_Angle += Time.deltaTime * m_Speed;
        // Rebuilding the angles from m_Angle alone sets local X and Z rotation to 0 every frame.
        this.transform.localEulerAngles = new Vector3(0, m_Angle, 0);
	}

    public void SetIsRotate(bool b)
    {
        m_IsRotate = b;
    }
}
