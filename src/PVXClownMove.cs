/*
 * Slides an effect along its attacker's facing for 0.7 s, then spawns a fixed prefab scaled to the
 * attacker and destroys itself. m_atkActor must be set before play, which captures the direction
 * and activates the object 0.3 s later through Invoke.
 */
using UnityEngine;

public class PVXClownMove : MonoBehaviour
{
	private float m_curTime;
	private float m_delayTime = 0.3f;
	private float m_curDelayTime;
	private float m_duration = 0.7f;
	private Vector3 m_effDir;
	public PVXActor m_atkActor;

	public void play ()
	{
		// The step is 0.09 units per frame rather than per second; at 60 fps the 0.7 s travel
		// covers about 3.8 units.
		m_effDir = m_atkActor.transform.forward * 0.09f;
		Invoke( "showEffect", m_delayTime );
	}

	private void showEffect()
	{
		gameObject.SetActive( true );
	}

	void Update ()
	{
		m_curTime += Time.deltaTime;
		if (m_curTime <= m_duration) {
			Vector3 pos = transform.position + m_effDir;
			// A step onto ground without walkable support is dropped, so the object stops at an
			// edge.
			if( !LevelBattle.getInstance().canMove( pos ) ){
				pos = transform.position;
			}
			transform.position = pos;
		} else {
			createEf2();
			Destroy (gameObject);
		}
	}

	private void createEf2(){
		PVXActor atk = m_atkActor;
		AssetLoader assetLoader = LevelBattle.getInstance ().m_assetLoader;
		GameObject go = Instantiate (assetLoader.GetAsset ("Arts/FX/Prefab/skillhuman01/human@skill16_01")) as GameObject;
		go.transform.position = transform.position;
		go.transform.rotation = transform.rotation;
		changeScale( go );
		Destroy (go, LevelBattle.getInstance ().getEffectTime ("skillhuman01/human@skill16_01"));
	}

	private void changeScale( GameObject m_effectObj ){
		ParticleSystem[] particleSystems = m_effectObj.GetComponentsInChildren<ParticleSystem>();
		foreach( ParticleSystem ps in particleSystems ){
			// Only the attacker's x scale is used for every particle value.
			float scale = m_atkActor.transform.localScale.x;
			ps.startSize = scale * ps.startSize;
			ps.startSpeed = scale * ps.startSpeed;
			ps.startRotation = scale * ps.startRotation;
			ps.gravityModifier = scale * ps.gravityModifier;
		}
	}
}
