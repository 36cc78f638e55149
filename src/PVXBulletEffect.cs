/*
 * Moves a projectile effect each frame and, when it comes within 0.5 of a live target, spawns the
 * named hit effect at that target. startRun needs m_atkActor already set, since it reads the
 * attacker's position; m_target, m_trackType and m_delayTime are public fields set by other code.
 * A type 1 bullet is removed 10 units from its start or on its first hit. A type 2 bullet lives
 * until m_curTume reaches m_duration and can spawn a hit effect on every frame it is within reach.
 */
using UnityEngine;

public class PVXBulletEffect : MonoBehaviour
{
	
	private string m_collEffectName;
	private int m_effType;
	public int m_trackType;
	private float m_duration;
	private float m_curTume;
	private float m_speed = 5;
	private bool m_bColl;
	public Transform m_target;
	private Vector3 m_oriPos;
	private Vector3 m_tarPos;
	private Vector3 m_AtkOriPos;
	public float m_delayTime;
	public PVXActor m_atkActor;

	void Start ()
	{
		
	}

	void Update ()
	{
		// Hits are checked before the delay test, so a target within reach can be struck while the
		// bullet is still waiting.
		checkDamage ();
		
		Transform targetTrans = m_target;
		if (targetTrans != null) {
			m_tarPos = targetTrans.transform.position;
		}

		m_curTume += Time.deltaTime;
		// Keeps the bullet in place until m_delayTime has passed.
		if (m_curTume <= m_delayTime) {
			return;
		}
		//直线型
		if (m_effType == 1) {
			if (Vector3.Distance (m_oriPos, transform.position) > 10f) {
				destroy ();
				return;
			}
		} else if (m_effType == 2) {//圆滚型
			if (m_curTume >= m_duration) {
				m_curTume = 0;
				destroy ();
				return;
			}
		}
		
		// Track type 2 flies straight along its own forward. Other types home in on a live target.
		// Once the target is gone or dead they keep heading along the direction from the
		// attacker's raised start point to the last known target position.
		if (m_trackType == 2) {
			transform.position = Vector3.MoveTowards (transform.position, transform.position + transform.forward, Time.deltaTime * m_speed);
		} else {
			if (targetTrans != null) {
				PVXActor defActor = targetTrans.GetComponent<PVXActor>();
				if (defActor != null && !defActor.m_death) {
					m_tarPos = defActor.transform.position;
					transform.position = Vector3.MoveTowards (transform.position, targetTrans.position, Time.deltaTime * m_speed);
				} else {
					transform.position = Vector3.MoveTowards (transform.position, transform.position + (m_tarPos - m_AtkOriPos).normalized, Time.deltaTime * m_speed);
				}
			} else {
				transform.position = Vector3.MoveTowards (transform.position, transform.position + (m_tarPos - m_AtkOriPos).normalized, Time.deltaTime * m_speed);
			}
		}
	}

	private void checkDamage ()
	{
		if (m_effType == 1 && m_bColl) {
			return;
		}
		
		if (m_target != null) {
			PVXActor defActor = m_target.GetComponent<PVXActor> ();
			if (!defActor.m_death && Vector3.Distance (defActor.transform.position, transform.position) < 0.5f) {
				m_bColl = true;
				calDamage (defActor);
			}
		}
	}

	private void playEffect3 (Transform target)
	{
		if (m_collEffectName != null) {
			AssetLoader assetLoader = LevelBattle.getInstance ().m_assetLoader;
			GameObject go = Instantiate (assetLoader.GetAsset ("Arts/FX/Prefab/" + m_collEffectName)) as GameObject;
			go.transform.position = target.position;
			go.transform.rotation = Quaternion.identity;

			Destroy (go, LevelBattle.getInstance ().getEffectTime (m_collEffectName));
		}
	}

	private void calDamage (PVXActor defActor)
	{
		playEffect3 (defActor.transform);
		if (m_effType == 1) {
			destroy ();
		}
	}

	private void destroy ()
	{
		Destroy (gameObject);
	}

	public void startRun (string name, int type, float time, float speed, float oriHeight)
	{
		m_collEffectName = name;
		m_effType = type;
		m_duration = time;
		m_speed = speed;
		
		// m_AtkOriPos is the attacker's position raised by oriHeight and is the start of the
		// fallback flight direction.
		m_oriPos = transform.position;
		Vector3 atkPos = m_atkActor.transform.position;
		m_AtkOriPos = new Vector3 (atkPos.x, atkPos.y + oriHeight, atkPos.z);
	}
}
