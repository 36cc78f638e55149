/*
 * Skill effect that, once played, pulls nearby enemy actors toward its own position and clears
 * their attract flag after resetTime seconds. play scans once. Each actor found is flagged, loses
 * its target, is recorded in m_actors and is ordered to move here. initAttr must set m_atk before
 * play, because the camp filter reads it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillAttractMonster : SkillEffect {
    public float resetTime = 1;
    private List<Actor> m_actors = new List<Actor>();

    public SkillAttractMonster() {
    }

    public override void play() {
        base.play();

        getAttractActors();
        Invoke("resetMonsterStatus", resetTime);
    }

    void getAttractActors() {
        float range = 1f;
        if (GetComponent<BoxCollider>()) {
            range = GetComponent<BoxCollider>().size.x;
        }
        // The radius is the BoxCollider's x size when there is one, otherwise 1.
        Collider[] cs = Physics.OverlapSphere(transform.position, range);
        foreach (Collider c in cs) {
            Actor actor = c.gameObject.GetComponent<Actor>();
            if (actor && !actor.m_death && actor.m_actorType != ActorType.Pet && actor.m_actorCamp != m_atk.m_actorCamp) {
                bool _bs = isHaveActor(actor.m_uniqueId);
                if (!_bs) {
                    actor.m_bAttract = true;
                    actor.m_target = null;
                    m_actors.Add(actor);
                    moveToTarget(actor);
                }
            }
        }
    }

    bool isHaveActor(string uid) {
        foreach (Actor actor in m_actors) {
            // Dead entries never match, so a dead actor's id does not block a living actor with
            // the same id.
            if (actor && !actor.m_death && actor.m_uniqueId.Equals(uid)) {
                return true;
            }
        }
        return false;
    }

    void moveToTarget(Actor actor) {
        actor.transSelfAction(ActionType.Move, transform.position.x, transform.position.y, transform.position.z);
    }

    /// <summary>
    /// Only the flag is cleared; actors keep their move order and stay in m_actors.
    /// </summary>
    public void resetMonsterStatus() {
        foreach (Actor actor in m_actors) {
            if (!actor.m_death) {
                actor.m_bAttract = false;
            }
        }
    }

    void OnDestroy() {

    }
}
