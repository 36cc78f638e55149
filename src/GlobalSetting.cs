using UnityEngine;

public class GlobalSetting : MonoBehaviour
{
	void Awake()
	{
		// Set in Awake, before any Start, and requests 60 frames per second.
		Application.targetFrameRate = 60;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
