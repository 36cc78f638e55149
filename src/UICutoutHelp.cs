/*
 * Sits on a scroll view and tracks the UIParticle, UIParticleEx and UIParticleExEx components
 * beneath it plus the UICutout components registered with it. OnAllLoadComplete schedules a pass
 * half a second later that refreshes the three particle lists, disables each particle component
 * and re-enables it after 0.3 s, then asks every registered cutout to gather its materials.
 * ScrollEx reuses the disable and re-enable step after filling any particle list that is still
 * empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UICutoutHelp : MonoBehaviour
{
    private Coroutine coroutine;
    private List<UIParticle> m_UiPtcArr = new List<UIParticle>();
    private List<UIParticleEx> m_UiPtcArrEx = new List<UIParticleEx>();
    private List<UIParticleExEx> m_UiPtcArrExEx = new List<UIParticleExEx>();
    private List<UICutout> m_CutoutList = new List<UICutout>();


    void Awake()
    {
        
    }

    void Start()
    {
    }


    IEnumerator DelaySetPtc()
    {
        // GetComponentsInChildren without includeInactive skips inactive objects, so particles
        // activated later are missed until another refresh.
        yield return new WaitForSeconds(3.0f);
        
        m_UiPtcArr.Clear();
        m_UiPtcArrEx.Clear();
        m_UiPtcArrExEx.Clear();

        m_UiPtcArr.AddRange(GetComponentsInChildren<UIParticle>());
        m_UiPtcArrEx.AddRange(GetComponentsInChildren<UIParticleEx>());
        m_UiPtcArrExEx.AddRange(GetComponentsInChildren<UIParticleExEx>());
    }

    void GetUIParticle(Transform t)
    {
        if (t == null)
            return;

        // Recursive walk that includes t itself and appends to m_UiPtcArr without clearing it.
        UIParticle ui = t.GetComponent<UIParticle>();
        if (ui != null)
        {
            m_UiPtcArr.Add(ui);
        }
        int cnt = t.childCount;
        for (int i = 0; i < cnt; i++)
        {
            GetUIParticle(t.GetChild(i));
        }
    }

    void CalcRenderQueue()
    {
        if (m_UiPtcArr != null)
        {
            for (int i = 0; i < m_UiPtcArr.Count; i++)
            {
                // Unity's null check also catches components destroyed since the list was filled.
                if (m_UiPtcArr[i] == null)
                    continue;
                // Each component goes off now and back on through its own 0.3 s coroutine, so a
                // whole pass toggles together.
                m_UiPtcArr[i].enabled = false;
                StartCoroutine(DelayEnable(m_UiPtcArr[i]));
            }
        }
        if (m_UiPtcArrEx != null)
        {
            for (int i = 0; i < m_UiPtcArrEx.Count; i++)
            {
                if (m_UiPtcArrEx[i] == null)
                    continue;
                m_UiPtcArrEx[i].enabled = false;
                StartCoroutine(DelayEnableEx(m_UiPtcArrEx[i]));
            }
        }
        if (m_UiPtcArrExEx != null)
        {
            for (int i = 0; i < m_UiPtcArrExEx.Count; i++)
            {
                if (m_UiPtcArrExEx[i] == null)
                    continue;
                m_UiPtcArrExEx[i].enabled = false;
                StartCoroutine(DelayEnableExEx(m_UiPtcArrExEx[i]));
            }
        }
    }

    IEnumerator DelayEnable(UIParticle u)
    {
        yield return new WaitForSeconds(0.3f);
        // The component may be destroyed during the wait.
        if (u == null)
            yield break;
        
        u.enabled = true;
        
    }
    IEnumerator DelayEnableEx(UIParticleEx u)
    {
        yield return new WaitForSeconds(0.3f);
        if (u == null)
            yield break;

        u.enabled = true;
    }

    IEnumerator DelayEnableExEx(UIParticleExEx u)
    {
        yield return new WaitForSeconds(0.3f);

        if (u == null)
            yield break;

        u.enabled = true;
    }

    public void ScrollEx(float delta)
    {
        // Lists are rebuilt only when empty, so a non-empty list keeps its earlier contents even
        // if children changed.
        if (m_UiPtcArr != null && m_UiPtcArr.Count == 0)
        {
            m_UiPtcArr.AddRange(GetComponentsInChildren<UIParticle>());
        }
        if (m_UiPtcArrEx != null && m_UiPtcArrEx.Count == 0)
        {
            m_UiPtcArrEx.AddRange(GetComponentsInChildren<UIParticleEx>());
        }
        if (m_UiPtcArrExEx != null && m_UiPtcArrExEx.Count == 0)
        {
            m_UiPtcArrExEx.AddRange(GetComponentsInChildren<UIParticleExEx>());
        }
        CalcRenderQueue();
    }

    public void RegisterCutout(UICutout u)
    {
        // Duplicate registrations are ignored.
        UICutout cout = m_CutoutList.Find((UICutout o) => o == u);
        if (cout != null)
            return;
        m_CutoutList.Add(u);
    }


    public void OnAllLoadComplete()
    {
        
        // Lets a call on a destroyed helper return without starting a coroutine.
        if (this == null)
        {
            return;
        }
        if (coroutine != null)
        {
            // Restarting cancels a pending pass, so calls at 0 s and 0.3 s lead to one pass at 0.8
            // s.
            StopCoroutine(coroutine);
        }
        coroutine = StartCoroutine(DelayDealComplete());
    }

    IEnumerator DelayDealComplete()
    {
        yield return new WaitForSeconds(0.5f);

        m_UiPtcArr.Clear();
        m_UiPtcArr.AddRange(GetComponentsInChildren<UIParticle>());
        m_UiPtcArrEx.Clear();
        m_UiPtcArrEx.AddRange(GetComponentsInChildren<UIParticleEx>());
        m_UiPtcArrExEx.Clear();
        m_UiPtcArrExEx.AddRange(GetComponentsInChildren<UIParticleExEx>());
        CalcRenderQueue();
        // Cutouts are notified only after the particle refresh, at least 0.5 s after the last
        // OnAllLoadComplete.
        NotifyCutoutSetMat();
    }

    void NotifyCutoutSetMat()
    {
        for (int i = 0; i < m_CutoutList.Count; i++)
        {
            m_CutoutList[i].RealSetMat();
        }
    }

    void OnDestroy()
    {
        m_UiPtcArr.Clear();
        m_CutoutList.Clear();

        // Stops only the pending completion pass; the DelayEnable coroutines end with this object
        // anyway.
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
    }

    public void ClearArray()
    {
        // Empties the same two lists as OnDestroy but leaves the coroutine running, so a pending
        // pass refills the particle lists and notifies no cutouts.
        m_UiPtcArr.Clear();
        m_CutoutList.Clear();
    }
}
