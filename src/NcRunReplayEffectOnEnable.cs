/*
 * Whenever this object is enabled, asks NsEffectManager to replay its effects.
 */
using UnityEngine;

public class NcRunReplayEffectOnEnable : MonoBehaviour {
	void OnEnable () {
		NsEffectManager.RunReplayEffect(gameObject, true);
	}
}
