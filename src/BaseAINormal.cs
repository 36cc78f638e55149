/*
 * Each frame, decides a monster's next step only while it is unpaused, idle and not attracted. A
 * sheep-buffed monster patrols after 2 seconds. Otherwise, every m_thinkTime it tries a random
 * skill, backs off when too close, attacks, or pursues.
 */
using UnityEngine;

public class BaseAINormal : BaseAI {

	public BaseAINormal(Actor actor) : base(actor) {
	}


	override public void doUpdate(float tk) {
		if(m_bPause) return;
		if (m_masterActor.getCurStatusType() != ActionType.Idle) {
			return;
		}
		if (m_masterActor.m_bAttract) {
			return;
		}

		if (m_masterActor.isSheepBuff()) {
			_curSheepTime += tk;
			if (_curSheepTime >= 2) {
				doPatrol();
			}
			return;
		}

		m_curTime += tk;
		if (m_curTime >= m_thinkTime) {
			m_curTime = 0;
			if (m_masterActor.m_target) {
				Actor targetActor = m_masterActor.m_target.GetComponent<Actor>();
				if (targetActor) {
					if (targetActor.m_death) {
						return;	// 目标死亡， 无视
					}
					// A target in the monster's own camp is dropped.
					if (targetActor.m_actorCamp == m_masterActor.m_actorCamp) {
						m_masterActor.SetTarget(null);
						return;
					}
					// m_skill_chance is a percentage: with 30, the values 0 to 29 of the 100
					// possible pass, so about 30% of decisions try a random usable skill.
					if (Random.Range(0, 100) < m_masterActor.m_skill_chance) {
						m_masterActor.m_think_skillId = m_masterActor.getCanUseRandomSkillId();
						if (m_masterActor.m_think_skillId != 0) {
							doAttack(m_masterActor.m_think_skillId);
							return;
						}
					}
					// Within 0.35 units times m_scale (0.7 at scale 2), the monster moves to a
					// point 1.2 units from the target before doing anything else.
					if (Vector3.Distance(m_masterActor.m_target.transform.position, m_masterActor.transform.position) <= 0.35f * m_masterActor.m_scale) {
						moveFarPlayer(1.2f, m_masterActor.m_target.transform.position);
						return;
					}
					// Attacks when canUseNormalSkill is true; otherwise it pursues only when out
					// of range, and waits for the next decision when in range.
					if (canUseNormalSkill()) {
						doAttack();
					} else {
						if (!inAttackRange()) {
							doPursuit();
						}
					}
				}
			}
		}
	}
}
