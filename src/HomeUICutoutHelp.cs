using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// cutout only for ui particle
/// </summary>
public class HomeUICutoutHelp : MonoBehaviour
{
    List<UIParticle> m_UiPtcArr = new List<UIParticle>();

    /// <summary>
    /// calc render queue
    /// </summary>
    void CalcRenderQueue()
    {
        if (null == m_UiPtcArr)
        {
            return;
        }

        for (int i = 0; i < m_UiPtcArr.Count; i++)
        {
            //NOTE: the inited particle is too small, so re-enable it to recalc
            m_UiPtcArr[i].enabled = false;
            // Each particle is disabled now and enabled again 0.3 s later, so it recalculates
            // after the layout has settled.
            StartCoroutine(DelayEnable(m_UiPtcArr[i]));
        }
    }

    /// <summary>
    /// delay enable the ui particle
    /// </summary>
    /// <param name="u"></param>
    /// <returns></returns>
    IEnumerator DelayEnable(UIParticle u)
    {
        yield return new WaitForSeconds(0.3f);
        // The particle can be destroyed during the wait, and Unity's null check catches that.
        if (u == null)
        {
            yield break;
        }
        u.enabled = true;
    }

    #region scroll view

    public void ScrollEx(float delta)
    {
        if (null == m_UiPtcArr)
        {
            return;
        }
        // The list is filled only on the first scroll; particles added afterwards are never
        // included.
        if (m_UiPtcArr.Count == 0)
        {
            m_UiPtcArr.AddRange(GetComponentsInChildren<UIParticle>());
        }

        CalcRenderQueue();
    }
    #endregion  //scroll view

}
