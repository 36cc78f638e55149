/*
 * Damages enemies near this object every interval seconds until it destroys itself after duration.
 * Nothing happens until initAttr stores the attacker and camp, schedules destruction and turns
 * damage on; interval 0.2 and duration 2 give about ten ticks. Each tick sends the enemies to
 * Battle.calSkillDamage.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaFramework;

public class SkillEffectFireWall : MonoBehaviour {
    bool bPlayer;
    bool bStartDamage;
    float curTime;
    public float interval = 0.2f;
    public float duration = 2;
    private Actor atk;
    private ActorCamp eActorCamp;
    private int skillId;
    public string damage_formula;

    void Start() {
        if (LevelBattle.getInstance().PVX_BATTLE) {
            Destroy(this);
            return;
        }
    }

    void destroy() {
        Destroy(gameObject);
    }

    public void initAttr(Actor atkActor, int skillId1, bool player) {
        atk = atkActor;
        skillId = skillId1;
        bPlayer = player;
        eActorCamp = atkActor.m_actorCamp;
        
        float dt = duration;
        Invoke("destroy", dt);
        bStartDamage = true;
    }

    void Update() {
        if (!bStartDamage) {
            return;
        }
        curTime += Time.deltaTime;
        // Resetting to 0 instead of subtracting drops any overshoot, so ticks drift slightly later
        // than interval.
        if (curTime >= interval) {
            curTime = 0;
            onDamage();
        }
    }

    void onDamage() {
        BoxCollider _bc = GetComponent<BoxCollider>();
        // A BoxCollider is needed here; the radius is half its x size.
        float _rang = _bc.size.x * 0.5f;
        Collider[] cs = Physics.OverlapSphere(transform.position, _rang);

        List<Actor> targets = new List<Actor>();
        foreach (Collider c in cs) {
            Actor actor = c.gameObject.GetComponent<Actor>();
            if (actor && !actor.m_death && actor.m_actorCamp != eActorCamp) {
                targets.Add(actor);
            }
        }
        Util.CallMethod("Battle", "calSkillDamage", atk, targets, skillId);
    }
}
