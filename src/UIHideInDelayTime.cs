/*
 * Each time the object is enabled, it waits delayTime seconds, deactivates itself, and then runs
 * every onCallBack delegate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game;
using Object = UnityEngine.Object;

public class UIHideInDelayTime : MonoBehaviour
{

    public float delayTime = 0.2f;
    public List<EventDelegate> onCallBack = new List<EventDelegate>();

    void OnEnable()
    {
        StartCoroutine(HideSelf());
    }
    IEnumerator HideSelf()
    {
        yield return new WaitForSeconds(delayTime);
        gameObject.SetActive(false);
        // The callbacks run after the object is deactivated, so they see it inactive; deactivating
        // the object before the wait ends stops the coroutine and skips them.
        EventDelegate.Execute(onCallBack);
    }
}
