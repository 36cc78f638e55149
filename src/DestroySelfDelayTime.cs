using UnityEngine;

public class DestroySelfDelayTime : MonoBehaviour {
	
	public float delayTime = 0.32f;

	// Use this for initialization
	void Start () {
		// The countdown begins at the first Start, which is the first activation rather than
		// creation.
		Destroy(gameObject, delayTime);
	}
}
