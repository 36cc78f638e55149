/*
 * Writes four world positions into the materials of this object's skinned meshes every frame, as
 * the shader values "_left_top", "_right_bottom", "_panel_lp" and "_panel_rb". Start finds the two
 * panels by a fixed hierarchy path. RealSetMat, called directly or through DelaySetMat after 0.5
 * s, collects the materials and sets m_IsInited; LateUpdate writes nothing until then.
 */
using UnityEngine;
using System.Collections;

public class HomeUICutout : MonoBehaviour
{
    public GameObject LeftTop;
    public GameObject RightBottom;
    public GameObject PanelLP;
    public GameObject PanelRB;
    Material[] m_Materials;
    bool m_IsInited = false;
    GameObject m_HelpObj;
	// Use this for initialization
	void Start () 
    {
        PanelLP = GameObject.Find("UI Root/Camera/HomeBuildingList/PanelContainer/PanelLP");
        PanelRB= GameObject.Find("UI Root/Camera/HomeBuildingList/PanelContainer/PanelRB");
	}

    IEnumerator DelaySetMat()
    {
        yield return new WaitForSeconds(0.5f);
        RealSetMat();
    }

    /// <summary>
    /// 设置材质的uniform参数
    /// </summary>
    public void RealSetMat()
    {
        // Unity's == reports a destroyed component as null, so a call after destruction returns
        // here.
        if( null == this )
        {
            return;
        }
        SkinnedMeshRenderer[] skinRenderArr = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
        MeshRenderer[] meshRenderArr = gameObject.GetComponentsInChildren<MeshRenderer>();

        m_Materials = new Material[skinRenderArr.Length];
        for( int i = 0; i < skinRenderArr.Length; i++ )
        {
            // The material property gives each renderer its own instance, so the values set later
            // do not change the shared asset.
            m_Materials[i] = skinRenderArr[i].material;
        }
        m_IsInited = true;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(LeftTop.transform.position, 0.02f);
        Gizmos.DrawSphere(RightBottom.transform.position, 0.02f);
        // The panels are only looked up in Start, so they are drawn only in play mode.
        if( Application.isPlaying )
        {
            Gizmos.DrawSphere(PanelLP.transform.position, 0.05f);
            Gizmos.DrawSphere(PanelRB.transform.position, 0.05f);
        }
    }

    /// <summary>
    /// 对材料的参数进行赋值
    /// </summary>
    void LateUpdate()
    {
        if( !m_IsInited )
        {
            return;
        }
        // Values are pushed every frame, so moved markers or panels are picked up at once.
        for( int i = 0; i < m_Materials.Length; i++ )
        {
            m_Materials[i].SetVector("_left_top", LeftTop.transform.position);
            m_Materials[i].SetVector("_right_bottom", RightBottom.transform.position);
            m_Materials[i].SetVector("_panel_lp", PanelLP.transform.position);
            m_Materials[i].SetVector("_panel_rb", PanelRB.transform.position);
        }
    }
}
