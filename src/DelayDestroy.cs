/*
 * Deactivates and destroys this object, or its parent when isDestroyParent is set and a parent
 * exists, delayTime seconds after the timer is armed, which happens in Start when isStartDestroy
 * is set and otherwise on each enable.
 */
using UnityEngine;

public class DelayDestroy : MonoBehaviour {

	public bool isDestroyParent = false;
	public float delayTime = 1.0f;
	public bool isStartDestroy = true;

	// Use this for initialization
	void Start () {
		if (isStartDestroy)
		{
			gameObject.SetActive(true);
			Invoke("DelayFunc", delayTime);
		}
	}

    void OnEnable()
    {
        if (isStartDestroy == false)
        {
            gameObject.SetActive(true);
            Invoke("DelayFunc", delayTime);
        }
    }

	void DelayFunc()
	{
		gameObject.SetActive(false);
		UIEffectManager.RemoveEffect(gameObject);
		if (isDestroyParent && transform.parent) 
		{
			Destroy(transform.parent.gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
