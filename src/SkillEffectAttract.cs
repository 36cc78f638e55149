/*
 * Pulls enemies of the player's camp toward this object for resetTime seconds, each with a chance
 * taken from the Battle module. Start reads the chance, scans once and schedules
 * resetMonsterStatus. Update then rescans every 0.2 s until resetTime has passed. Attracted actors
 * lose their target, are recorded once by unique id and are ordered to move here. The reset
 * returns the living ones to idle and empties the list.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaFramework;

public class SkillEffectAttract : MonoBehaviour {
    float m_curTime;
    float m_interTime;
    public float resetTime = 1;

    private List<Actor> m_actors = new List<Actor>();
    public string attractNumFormula = string.Empty;
    public int skillId = 4011;
    private float _rate = 1;

    void Start() {
        if (LevelBattle.getInstance().PVX_BATTLE) {
            Destroy(this);
            return;
        }
        // The first value returned by Battle.getAttractNum is scaled by 100, so 0.3 becomes 30.
        _rate = float.Parse(Util.CallMethod("Battle", "getAttractNum", skillId, attractNumFormula)[0].ToString()) * 100;
        getAttractActors();
        Invoke("resetMonsterStatus", resetTime);
    }

    void Update() {
        m_curTime += Time.deltaTime;
        m_interTime += Time.deltaTime;
        // Scanning stops at resetTime, when the scheduled reset also runs.
        if (m_curTime >= resetTime) {
            return;
        }
        if (m_interTime >= 0.2) {
            m_interTime = 0;
            getAttractActors();
        }
    }

    void getAttractActors() {
        float range = 1f;
        if (GetComponent<BoxCollider>()) {
            range = GetComponent<BoxCollider>().size.x;
        }

        Collider[] cs = Physics.OverlapSphere(transform.position, range);
        foreach (Collider c in cs) {
            Actor actor = c.gameObject.GetComponent<Actor>();
            if (actor && !actor.m_death && actor.m_actorCamp != LevelBattle.getInstance().m_playerController.m_actorCamp) {
                // The int overload of Random.Range returns 1 to 99, so a rate of 30 lets about 30
                // in 99 rolls through and a rate of 100 or more always passes. An actor that fails
                // may roll again on the next scan.
                int num = Random.Range(1, 100);
                if (num > _rate) {
                    continue;
                }
                bool _bs = false;
                foreach (Actor _actor in m_actors) {
                    // Matching by unique id keeps an actor from being ordered again on later
                    // scans.
                    if (_actor.m_uniqueId == actor.m_uniqueId) {
                        _bs = true;
                        break;
                    }
                }
                if (!_bs) {
                    actor.m_bAttract = true;
                    actor.m_target = null;
                    m_actors.Add(actor);
                    moveToTarget(actor);
                }
            }
        }
    }

    void moveToTarget(Actor actor) {
        actor.transSelfAction(ActionType.Move, transform.position.x, transform.position.y, transform.position.z);
    }

    public void resetMonsterStatus() {
        foreach (Actor actor in m_actors) {
            if (!actor.m_death) {
                actor.m_bAttract = false;
                actor.transSelfAction(ActionType.Idle);
            }
        }
        m_actors.Clear();
    }
}
