/*
 * Wraps an Actor with decision helpers that become actions through transSelfAction: chase the
 * target, wander nearby, move to a point around a position, attack, or fall back. The movement
 * helpers sample random points and keep one that LevelBattle accepts through canMove. doUpdate
 * does nothing here, so subclasses decide when each helper runs.
 */
using UnityEngine;

public class BaseAI {

	public Actor m_masterActor;
	protected float m_curTime;
	/// <summary>
	/// Seconds between decisions; subclasses add frame time to m_curTime and compare it with this
	/// value.
	/// </summary>
	protected float m_thinkTime= 0.5f;

	public bool m_bPause = false;

	/// <summary>
	/// Time gathered while the actor has the sheep buff; BaseAINormal starts patrolling once it
	/// reaches 2.
	/// </summary>
	public float _curSheepTime = 0f;

	public BaseAI(Actor actor){
		m_masterActor = actor;
		doStart();
	}

	public void doStart() {

	}

	public virtual void doUpdate(float tk)
	{
	}

	public void doPursuit() {
		m_masterActor.transSelfAction(ActionType.Pursuit, m_masterActor.m_target);
	}

	public void doPatrol() {
		Vector3 pos = getRandomPos();
		m_masterActor.transSelfAction(ActionType.Move, pos.x, pos.y, pos.z);
	}

	/// <summary>
	/// Tries up to 60 offsets of -2 to 1 on x and z, since integer Random.Range leaves out its max.
	/// If none is walkable it returns the current position, so the patrol move targets the spot the
	/// actor already stands on.
	/// </summary>
	private Vector3 getRandomPos() {
		Vector3 myPos = m_masterActor.transform.position;
		for (int i=0; i<60; i++) {
			float x = myPos.x + Random.Range(-2, 2);
			float z = myPos.z + Random.Range(-2, 2);
			Vector3 newPos = new Vector3(x, myPos.y, z);
			if( LevelBattle.getInstance().canMove(newPos) ) {
				myPos = newPos;
				break;
			}
		}
		return myPos;
	}

	public void moveFarPlayer(float radius, Vector3 playerPos) {
		Vector3 p = getPlayerRadiusPos (radius, playerPos);
		m_masterActor.transSelfAction (ActionType.Move, p.x, p.y, p.z);
	}

	/// <summary>
	/// Up to 31 random points are tried; after the 31st rejected point it returns playerPos itself.
	/// </summary>
	public Vector3 getPlayerRadiusPos(float radius, Vector3 playerPos) {
		Vector3 pos = randPos (radius, playerPos);
		int max = 0;
		while(!LevelBattle.getInstance().canMove(pos)){
			pos = randPos(radius, playerPos);
			max ++;
			if(max>30){
				pos = playerPos;
				break;
			}
		}
		return pos;
	}

	/// <summary>
	/// Returns a point at distance radius from playerPos on the horizontal plane, at playerPos's
	/// height.
	/// </summary>
	private Vector3 randPos(float radius, Vector3 playerPos) {
		float r = Random.Range (0,360);
		Vector3 center = playerPos;
		float x = center.x + radius*Mathf.Cos(r);
		float z = center.z + radius*Mathf.Sin(r); 
		Vector3 newPos = new Vector3(x, center.y, z);
		return newPos;
	}

	/// <summary>
	/// skillId 0 means the normal skill, which is acted on at once. Any other id only shows the
	/// skill warning, and nothing happens while a warning is already up.
	/// </summary>
	public void doAttack(int skillId=0) {
		if (skillId == 0) {
			skillId = m_masterActor.m_normalSkillId;
			m_masterActor.transSelfAction(ActionType.Attack, skillId);
		} else {
			if(m_masterActor.m_bSkillWarning){
				return;
			}
			m_masterActor.showSkillWarning(skillId);
		}
	}

	public void doFallback() {
		MonsterController controller = m_masterActor as MonsterController;
		if (controller != null) {
			controller.doFallback();
		}
	}
	// 技能是否在CD中
	public bool canUseSkill() {
		return m_masterActor.canUseSkill();
	}

	public bool canUseNormalSkill() {
		return m_masterActor.canUseNormalSkill();
	}

	public bool inAttackRange() {
		return m_masterActor.isInRange();
	}
}
