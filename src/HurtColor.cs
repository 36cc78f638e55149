/*
 * Flashes an actor red when hit by setting the _IllumColor property on every skinned mesh
 * material. Materials are gathered one second after Start and set to a neutral grey. ShowHurtColor
 * then makes FixedUpdate apply m_HurtColor until m_ColorKeepTime passes, after which it restores
 * the grey.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class HurtColor: MonoBehaviour
{
    bool m_IsHurting;
    float m_CurrTime;
    List<Material> m_ActorMaterials = new List<Material>();
    [HideInInspector]
    Color m_HurtOldColor = new Color(0.5019608f, 0.5019608f, 0.5019608f, 1f);
    public Color m_HurtColor = Color.red;
    public float m_ColorKeepTime = 0.3f;

	// Use this for initialization
    void Start()
    {
        StartCoroutine(DelayFillMats(1f));
    }
    System.Collections.IEnumerator DelayFillMats(float f)
    {
        yield return new WaitForSeconds(f);
        SkinnedMeshRenderer[] renderArr = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach(var render in renderArr)
        {
            // Renderer.materials returns per-renderer instances, so colour changes affect only
            // this actor.
            m_ActorMaterials.AddRange(render.materials);
        }
        SetMatColor(m_HurtOldColor);
    }

	public void ShowHurtColor()
    {
        m_IsHurting = true;
        m_CurrTime = 0;
    }
    private void FixedUpdate()
    {
        if (!m_IsHurting) return;
        // A hit within the first second finds no materials and ends without any flash.
        if (null == m_ActorMaterials || m_ActorMaterials.Count == 0)
        {
            m_IsHurting = false;
            return;
        }

        SetMatColor(m_HurtColor);

        // Inside FixedUpdate, deltaTime is the fixed step; at 0.02 s, 0.3 s of hurt colour spans
        // about 15 steps.
        m_CurrTime += Time.deltaTime;
        if (m_CurrTime >= m_ColorKeepTime)
        {
            SetMatColor(m_HurtOldColor);
            m_IsHurting = false;
        }
    }
    void SetMatColor(Color clr)
    {
        foreach (Material mat in m_ActorMaterials)
        {
            if (null != mat) 
                mat.SetColor("_IllumColor", clr);
        }
    }

    void OnDestroy()
    {
        SetMatColor(m_HurtOldColor);
    }
}
