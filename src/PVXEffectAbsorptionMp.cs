/*
 * Flies an effect from the attacker to the defender and back, then adds m_damage to the attacker's
 * mp, capped at upper_mp. initParam must be called first. It places the object under the
 * attacker's parent at the attacker's local position and starts an asynchronous asset load. Update
 * does nothing until LoadCallBack attaches the loaded prefab and sets bPlay.
 */
using UnityEngine;

public class PVXEffectAbsorptionMp : MonoBehaviour
{
	private float speed = 0.2f;
	private bool bPlay = false;
	private bool bBack = false;
	private Vector3 m_defActorPos;
	private PVXActor m_atkActor;
	private PVXActor m_defActor;
	private int m_damage;

	public void initParam( PVXActor atkActor, PVXActor defActor, int damage )
	{
		m_atkActor = atkActor;
		m_defActor = defActor;
		m_defActorPos = m_defActor.transform.position;
		m_damage = damage;
	

		transform.parent = atkActor.transform.parent;
		transform.localScale = Vector3.one;
		transform.localPosition = atkActor.transform.localPosition;
		play ();
	}

	private void play()
	{
		AssetLoader assetLoader = LevelBattle.getInstance ().m_assetLoader;
		assetLoader.LoadAsset ("Arts/FX/Prefab/skillhuman01/human@skill14_05");
		assetLoader.RegisterCallBack (new AssetLoader.LoadAssetCallback (LoadCallBack));
		assetLoader.LoadingAsset ();
	}
	
	private void LoadCallBack(){
		AssetLoader assetLoader = LevelBattle.getInstance ().m_assetLoader;
		GameObject go = Instantiate (assetLoader.GetAsset ("Arts/FX/Prefab/skillhuman01/human@skill14_05")) as GameObject;
		go.transform.parent = transform;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
		bPlay = true;
	}
	
	void Update(){
		if( !bPlay ){
			return;
		}

		// If the defender dies during the flight, the mp is granted at once.
		if (m_defActor.m_death) {
			addMagic();
			Destroy (gameObject);
		} else {
			if (Vector3.Distance (transform.position, m_defActor.transform.position) <= 0.1f) {
				// bBack only ever becomes true, so once the defender is reached the effect keeps
				// returning. Both legs step a fixed 0.2 units per frame toward positions that may
				// be moving.
				bBack = true;
			}
			if (bBack) {
				transform.position = transform.position + (m_atkActor.transform.position - transform.position).normalized * speed;
				if (Vector3.Distance (m_atkActor.transform.position, transform.position) <= 0.1f) {
					addMagic ();
					Destroy (gameObject);
				}
			} else {
				transform.position = transform.position + (m_defActor.transform.position - transform.position).normalized * speed;
			}
		}
	}

	private void addMagic(){
		// Clamps after adding, e.g. mp 90, damage 20, upper_mp 100 gives 100, while the label
		// still shows 20.
		m_atkActor.m_attr.mp += m_damage;
		m_atkActor.m_attr.mp = Mathf.Min( m_atkActor.m_attr.mp,  m_atkActor.m_attr.upper_mp);
		m_atkActor.showLoseBloodLabel (m_atkActor, 2, false, false, m_damage);
		m_atkActor.showAddMpEffect();
	}

}
