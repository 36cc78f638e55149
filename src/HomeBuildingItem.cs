using UnityEngine;

public class HomeBuildingItem : MonoBehaviour {
    
    // Use this for initialization
	void Start () 
    {
	
	}
	
	/// <summary>
	/// Update2 is not a Unity message name, so Unity never calls it.
	/// </summary>
	void Update2 () 
    {
	
	}

    void OnClick(  )
    {
    }
}
