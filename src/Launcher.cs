/*
 * After Start, waits DelayTime seconds (0.5 by default, in scaled game time) and then calls
 * DownloadManager.self.StartDown once.
 */
using UnityEngine;
using System.Collections;

public class Launcher : MonoBehaviour
{
    public float DelayTime = 0.5f;

    void Start()
    {
        StartCoroutine(DelayLoad());
    }

    IEnumerator DelayLoad()
    {
        yield return new WaitForSeconds(DelayTime);
        DownloadManager.self.StartDown();
    }
}
