/*
 * Hides every object in objs when the component starts, then shows them all again after delayTime
 * seconds via Invoke.
 */
using UnityEngine;

public class DelayActiveObjects : MonoBehaviour {

	public GameObject[] objs;

	public float delayTime;

	void Start ()
	{
		foreach(GameObject obj in objs)
		{
			obj.SetActive(false);
		}

		Invoke("OnStartActive",delayTime);
	}

	void OnStartActive()
	{
		foreach(GameObject obj in objs)
		{
			obj.SetActive(true);
		}
	}

}
