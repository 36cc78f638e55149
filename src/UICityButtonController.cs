/*
 * Replays an EffectMoveTexture animation in a loop while enabled and gives it a short edge
 * highlight on click. Each cycle waits interval, sets the effect's total play count, resets its
 * counter, waits duration and then starts the next cycle. A click sets Is_edge and clears it after
 * the UIButton's duration.
 */
using UnityEngine;
using System.Collections;

public class UICityButtonController : MonoBehaviour
{
    public float interval = 5.0f;
    public float duration = 0.65f;
    
    public int playTimes = 1;
    public EffectMoveTexture eff;

    void OnEnable()
    {
        StartCoroutine(playAni());
    }

    IEnumerator playAni()
    {
        yield return new WaitForSeconds(interval);

        if(eff != null)
        {
           eff.TimesTotal = playTimes;
           eff.SetTimesCount(0);
        }
            
        yield return new WaitForSeconds(duration);

        // Each cycle starts a fresh coroutine; deactivating the GameObject stops the chain, and
        // OnEnable starts a new one.
        StartCoroutine(playAni());
    }

    public void OnButtonClick()
    {
        if(eff != null)
        {
            eff.Is_edge = true;

            StartCoroutine(ResetEdge());
        }
    }
    
    IEnumerator ResetEdge()
    {
        float delay = 0f;

        UIButton btn = transform.GetComponent<UIButton>();
        
        // Without a UIButton the delay is zero, so the edge clears on the next frame.
        if(btn != null)
            delay = btn.duration;
        
        yield return new WaitForSeconds(delay);

        if(eff != null)
            eff.Is_edge = false;
    }
}
