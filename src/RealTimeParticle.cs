/*
 * Steps the particle system by the real time elapsed between frames, so it keeps playing when
 * Time.timeScale is slowed or zero; children are not simulated.
 */
using UnityEngine;

public class RealTimeParticle : MonoBehaviour {
	
	private ParticleSystem _particle;

	private float _deltaTime;

	private float _timeAtLastFrame;

	// Use this for initialization
	void Awake () {
		_particle = this.GetComponent<ParticleSystem>();
		// Taking the first timestamp here keeps the first Update's delta short.
		_timeAtLastFrame = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(_particle == null) return;

		_deltaTime = Time.realtimeSinceStartup - _timeAtLastFrame;
		_timeAtLastFrame = Time.realtimeSinceStartup;

		_particle.Simulate(_deltaTime, false, false);
	}
}
