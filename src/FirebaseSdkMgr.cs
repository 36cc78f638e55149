/*
 * Calls InitMessaging on Start and FreeMessaging on OnDestroy; both method bodies are empty.
 */
using UnityEngine;

public class FirebaseSdkMgr: MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        InitMessaging();
    }

    void OnDestroy()
    {
        FreeMessaging();
    }

    public void InitMessaging()
    {
    }



    void FreeMessaging()
    {
    }
}
