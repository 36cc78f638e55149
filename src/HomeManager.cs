/*
 * Awake adds an AssetManager or AssetScene when that class's static Instance is null, and an
 * AssetLoader when this object has none.
 */
using UnityEngine;

// Top level controller of the application.
public class HomeManager : MonoBehaviour
{
	#region Framework

	void Awake()
	{

		if (AssetManager.Instance == null) gameObject.AddComponent<AssetManager> ();
		if (AssetScene.Instance == null) gameObject.AddComponent<AssetScene> ();
		if (this.GetComponent<AssetLoader> () == null) gameObject.AddComponent<AssetLoader> ();

	}

    void Start2()
    {
    }

    void LateUpdate2()
    {

    }

    #endregion
}
