using UnityEngine;

/// <summary>
/// Holds the node id of the door that owns this prompt; DoorManager.Init sets it.
/// </summary>
public class DoorUIInfo : MonoBehaviour
{
    public int m_NodeId;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
