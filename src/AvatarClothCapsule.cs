/*
 * Exposes a capsule object reference for the inspector, and its Start and OnDestroy do nothing.
 */
using UnityEngine;

public class AvatarClothCapsule : MonoBehaviour {

	public GameObject m_capsule;

	void Start () {
	}
	
	void OnDestroy () {
	}
}
