/*
 * Calls its Apply method at start, and Apply has an empty body.
 */
using UnityEngine;

public class FlatShading : MonoBehaviour 
{
	Mesh mesh;
	string targetPath = "Assets/LowPoly";

	public void Apply()
	{
		
	}

	// Use this for initialization
    void Start()
    {
        Apply();
    }
}
