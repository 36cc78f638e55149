using UnityEngine;

public class RealTimeParticle : MonoBehaviour {
	
	private ParticleSystem _particle;

	private float _deltaTime;

	private float _timeAtLastFrame;

	// Use this for initialization
	void Awake () {
		_particle = this.GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(_particle == null) return;

		// Real time ignores timeScale, so the particles keep moving when the game is paused or
		// slowed.
		_deltaTime = Time.realtimeSinceStartup - _timeAtLastFrame;
		_timeAtLastFrame = Time.realtimeSinceStartup;

		// The first frame's delta is the whole time since startup, because _timeAtLastFrame starts
		// at zero.
		_particle.Simulate(_deltaTime, false, false);
	}
}
