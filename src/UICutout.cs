/*
 * Passes clipping rectangles to the shaders of this object's child renderers so effects inside an
 * NGUI scroll view can be cut at its edges. Start finds a helper object, either at a fixed scene
 * path or the nearest UIScrollView above the parent, makes sure it carries UICutoutHelp, resolves
 * the panel corner objects and registers with the helper. The helper later calls RealSetMat to
 * gather materials, and from then on LateUpdate writes the positions of LeftTop, RightBottom,
 * PanelLP and PanelRB into four shader vectors every frame.
 */
using UnityEngine;
using System.Collections;

public class UICutout : MonoBehaviour
{
    //作为uv参照的图片
    //参照范围内的uv值不会裁剪
    public GameObject LeftTop, RightBottom;
    public GameObject PanelLP, PanelRB;
    public bool autoFindPanelInParents;
    public bool autoComplete;
    /// <summary>
    /// Filled only by RealSetMat; LateUpdate does nothing until m_IsInited is set.
    /// </summary>
    private Material[] m_Materials;
    private bool m_IsInited;

    private GameObject m_HelpObj;
    void Start()
    {
        //设置裁剪面板的四个角
        if (!autoFindPanelInParents)
        {
            m_HelpObj = GameObject.Find("UI Root/Camera/PetRisk/PanelContainer/ScrollView");
        }
        else
        {
            UIScrollView sv = findScrollViewInParent(transform.parent);
            if (sv != null)
            {
                UICutoutHelp h = sv.gameObject.GetComponent<UICutoutHelp>();
                if (h == null)
                {
                    h = sv.gameObject.AddComponent<UICutoutHelp>();
                }
                // With autoComplete set, the helper's delayed pass is triggered here so materials
                // get set without another caller.
                if (autoComplete)
                {
                    h.OnAllLoadComplete();
                }
                m_HelpObj = sv.gameObject;

                Transform leftTopTs = sv.transform.FindChild("LeftTop");
                if (leftTopTs)
                {
                    PanelLP = leftTopTs.gameObject;
                }
                else
                {
                    // Missing corner markers are created as widgets anchored to the scroll view's
                    // top-left and bottom-right corners, and later cutouts under the same view
                    // reuse them.
                    UIWidget leftTop = NGUITools.AddWidget<UIWidget>(sv.gameObject, int.MaxValue);
                    leftTop.name = "LeftTop";
                    leftTop.pivot = UIWidget.Pivot.TopLeft;
                    leftTop.SetAnchor(sv.gameObject, 0f, 0, 1f, 2, 0f, 2, 1f, 0);
                    PanelLP = leftTop.gameObject;
                }



                Transform rightBottomTs = sv.transform.FindChild("RightBottom");
                if (rightBottomTs)
                {
                    PanelRB = rightBottomTs.gameObject;
                }
                else
                {
                    UIWidget righBottom = NGUITools.AddWidget<UIWidget>(sv.gameObject, int.MaxValue);
                    righBottom.name = "RightBottom";
                    righBottom.pivot = UIWidget.Pivot.BottomRight;
                    righBottom.SetAnchor(sv.gameObject, 1f, 0, 0f, 2, 1f, 2, 0f, 0);
                    PanelRB = righBottom.gameObject;
                }
            }
            else
            {
                // Without a scroll view there is no rectangle to clip against, so the component
                // switches itself off and LateUpdate never runs.
                enabled = false;
                return;
            }
        }

        /*池塘没子物体会报空异常 用对象池不可能没挂子物体*/
        if (this != null)
        {
            // On the fixed-path branch no UICutoutHelp is added, so that object must already carry
            // one.
            UICutoutHelp h = m_HelpObj.GetComponent<UICutoutHelp>();
            h.RegisterCutout(this);
        }        

        // Resolving panel corners after registering is early enough because materials are pushed
        // only after the helper's delayed RealSetMat.
        if (!autoFindPanelInParents)
        {
            PanelLP = GameObject.Find("UI Root/Camera/PetRisk/PanelContainer/PanelLP");
            PanelRB = GameObject.Find("UI Root/Camera/PetRisk/PanelContainer/PanelRB");
        }
    }
    void Awake()
    {
        
    }

    IEnumerator DelayRegister()
    {
        yield return new WaitForSeconds(0.5f);
    }

    IEnumerator DelaySetMat()
    {
        yield return new WaitForSeconds(0.5f);
        RealSetMat();
    }
    public void RealSetMat()
    {
        // Unity reports destroyed components as null, so a delayed call arriving after destruction
        // returns here.
        if (this == null)
        {
            return;
        }
       
        SkinnedMeshRenderer[] renders = this.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
        ParticleSystemRenderer[] particleRenders = this.gameObject.GetComponentsInChildren<ParticleSystemRenderer>();
        m_Materials = new Material[renders.Length + particleRenders.Length];
        for (int i = 0; i < renders.Length; i++)
        {
            // Renderer.material gives each skinned renderer its own copy, while particle renderers
            // use sharedMaterial, so vectors set on those reach every user of that asset.
            m_Materials[i] = renders[i].material;
        }
        for (int i = 0; i < particleRenders.Length; i++)
        {
            m_Materials[i + renders.Length] = particleRenders[i].sharedMaterial;
        }
        m_IsInited = true;
    }
    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(LeftTop.transform.position, 0.02f);
        Gizmos.DrawSphere(RightBottom.transform.position, 0.02f);
        if (Application.isPlaying)
        {
            if (PanelLP == null || PanelRB == null)
                return;
            Gizmos.DrawSphere(PanelLP.transform.position, 0.05f);
            Gizmos.DrawSphere(PanelRB.transform.position, 0.05f);
        }
    }
    void LateUpdate()
    {
        if (!m_IsInited)
            return;

        for (int i = 0; i < m_Materials.Length; i++)
        {
            // World-space positions, widened to Vector4 with w = 0.
            m_Materials[i].SetVector("_left_top", LeftTop.transform.position);
            m_Materials[i].SetVector("_right_bottom", RightBottom.transform.position);
            m_Materials[i].SetVector("_panel_lp", PanelLP.transform.position);
            m_Materials[i].SetVector("_panel_rb", PanelRB.transform.position);
        }
    }

    UIScrollView findScrollViewInParent(Transform ts)
    {
        // Checks ts itself and then its ancestors, returning the nearest UIScrollView; Start
        // passes the parent, so this object is skipped.
        for (Transform i = ts; i != null; i = ts.parent)
        {
            ts = i;
            UIScrollView sv = ts.GetComponent<UIScrollView>();
            if (sv != null)
            {
                return sv;
            }
        }

        return null;
    }
}
