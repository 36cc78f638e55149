/*
 * Moves a spawned projectile for a SkillActionEffectBullet and reports its hits. startRun must run
 * first: it stores the settings, the start point and an aim origin raised above the attacker. It
 * is also the only place m_bullet is set, which destroy and every trigger read. Update waits
 * m_delayTime, ends the bullet by distance (type 1) or by time (type 2), and moves it straight,
 * homing or along a fixed line. OnTriggerEnter collects a hit target and asks Battle.CalDamage to
 * resolve it; destroy marks the bullet action finished before removing the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillBullet : MonoBehaviour {
    string m_collEffectName;
    int m_effType;
    public int m_trackType;
    float m_duration;
    float m_speed = 5;
    float m_curTume;
    bool m_bColl;
    string m_damageFunc;
    public Transform m_target;
    SkillActionEffectBullet m_bullet;
    Vector3 m_oriPos;
    Vector3 m_tarPos;
    Vector3 m_AtkOriPos;
    public float m_delayTime;

    void Start() {
    }

    void Update() {

        Transform target = m_target;
        if (target) {
            m_tarPos = target.transform.position;
        }

        // The delay uses the same clock as m_duration, so a delay of 0.3 with a duration of 1
        // leaves 0.7 s of flight.
        m_curTume += Time.deltaTime;
        if (m_curTume <= m_delayTime) {
            return;
        }
        if (m_effType == 1) {
            // Type 1 is removed without a hit effect once it is 10 units from where startRun found
            // it.
            if (Vector3.Distance(m_oriPos, transform.position) > 10) {
                destroy();
                return;
            }
        } else if (m_effType == 2) {
            // Type 2 plays its collision effect wherever it stands when its time runs out.
            if (m_curTume >= m_duration) {
                m_curTume = 0;
                playEffect3(null);
                destroy();
                return;
            }
        }
        if (m_trackType == 2) {
            // Track type 2 flies along its own forward axis and ignores the target.
            transform.position = Vector3.MoveTowards(transform.position, transform.position + transform.forward, Time.deltaTime * m_speed);
        } else {
            if (target) {
                Actor actor = target.GetComponent<Actor>();
                if (actor && !actor.m_death) {
                    m_tarPos = actor.transform.position;
                    transform.position = Vector3.MoveTowards(transform.position, target.position, Time.deltaTime * m_speed);
                } else {
                    // When the target is gone or dead, the bullet keeps going along the line from
                    // the raised attacker origin to the last known target position, so it does not
                    // stall.
                    transform.position = Vector3.MoveTowards(transform.position, transform.position + (m_tarPos - m_AtkOriPos).normalized, Time.deltaTime * m_speed);
                }
            } else {
                transform.position = Vector3.MoveTowards(transform.position, transform.position + (m_tarPos - m_AtkOriPos).normalized, Time.deltaTime * m_speed);
            }
        }
    }

    void playEffect3(Transform target) {
        if (m_collEffectName != null) {
            AssetLoader assetloader = LevelBattle.getInstance().m_assetLoader;
            // GetAsset expects the prefab already loaded under this path. The spawned object gets
            // a SkillEffect and plays it at once.
            GameObject prefab = assetloader.GetAsset("Arts/FX/Prefab/" + m_collEffectName) as GameObject;
            GameObject collObj = Object.Instantiate(prefab) as GameObject;
            if (target) {
                collObj.transform.position = target.position;
            } else {
                collObj.transform.position = transform.position;
            }
            collObj.transform.rotation = Quaternion.identity;
            SkillEffect eff = collObj.AddComponent<SkillEffect>();
            eff.play();
        }
    }

    void destroy() {
        m_bullet.m_finish = true;
        Object.Destroy(gameObject);
    }

    public void startRun(string name, int type, float time, float speed, SkillActionEffectBullet bullet, string damageFunc, float oriHeight) {
        m_collEffectName = name;
        m_effType = type;
        m_duration = time;
        m_speed = speed;
        m_bullet = bullet;
        m_damageFunc = damageFunc;
        m_oriPos = transform.position;
        Vector3 atkPos = bullet.m_skill.m_attacker.transform.position;
        m_AtkOriPos = new Vector3(atkPos.x, atkPos.y + oriHeight, atkPos.z);
        LevelBattle.getInstance().checkSkillEffect(gameObject, bullet.m_skill.m_attacker, bullet.m_skill.m_skillID);
    }

    void OnTriggerEnter(Collider col) {
        // A type 1 bullet hits once; later triggers are ignored.
        if (m_effType == 1 && m_bColl) {
            return;
        }
        List<GameObject> targets = new List<GameObject>();
        Actor def = col.gameObject.GetComponent<Actor>();
        Actor atk = m_bullet.m_skill.m_attacker;
        if (def) {
            if (!def.m_death && def.m_actorCamp != atk.m_actorCamp && def.m_actorType != ActorType.Pet) {
                m_bColl = true;
                targets.Add(col.gameObject);
            }
        } else if (atk.m_actorCamp == ActorCamp.Camp_A) {
            EntityController entity = col.gameObject.GetComponent<EntityController>();
            if (entity) {
                m_bColl = true;
                targets.Add(col.gameObject);
            }
        }
        if (m_bColl) {
            LuaFramework.Util.CallMethod("Battle", "CalDamage", atk, targets, m_bullet.m_skill.m_skillID);
            // Only type 1 bullets end on impact; other types keep flying until their own limit.
            if (m_effType == 1) {
                playEffect3(col.transform);
                destroy();
            }
        }
    }
}
