/*
 * Each frame advances the particle system and its children by unscaled time, ignoring
 * Time.timeScale.
 */
using UnityEngine;

public class IngnoreTimeScale : MonoBehaviour {

	ParticleSystem p;
	void Start () {
		p = GetComponent<ParticleSystem>();
	
	}
	
	void Update () {
		

		p.Simulate(Time.unscaledDeltaTime,true,false);
	}
}
