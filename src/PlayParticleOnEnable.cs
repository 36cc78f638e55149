/*
 * On each enable, reseeds the attached particle system and restarts it.
 */
using UnityEngine;

public class PlayParticleOnEnable : MonoBehaviour {
	void OnEnable ()
	{
		ParticleSystem particle;
		particle = transform.GetComponent<ParticleSystem>() as ParticleSystem;
		if ( particle != null ) {
			// The cast to uint truncates Time.time to whole seconds, so enables within the same
			// second share a seed.
			particle.randomSeed = (uint)Time.time;
			particle.Stop();
			particle.Play();
		}
	}
}
