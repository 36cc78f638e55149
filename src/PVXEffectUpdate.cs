/*
 * Holds an attacker and a skill id and does nothing each frame.
 */
using UnityEngine;

public class PVXEffectUpdate : MonoBehaviour {

	private PVXActor m_atkActor;
	private int m_skillId;

	void Update () {
	}
}
