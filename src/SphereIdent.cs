using UnityEngine;

/// <summary>
/// Set while PrintAStarPath has handed this sphere out; ResetAllSphere clears it.
/// </summary>
public class SphereIdent : MonoBehaviour {

	public bool m_IsUsing;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
