/*
 * Timed area effect that deals damage at set moments and then removes itself. play parses
 * damageFrame into hit times, hides the object until m_delayTime, and schedules destruction after
 * the longest particle or curve lifetime. Update fires onDamage as each hit time passes. onDamage
 * gathers the enemies around the object, applies buffIds to them and sends the list to
 * Battle.CalDamage. initAttr must supply the attacker before the first hit, because the filters
 * read its camp and type.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaFramework;

public class SkillEffect : MonoBehaviour {
    public string damageFrame;
    public string damage_formula;
    private float m_curTime;

    [SerializeField]
    List<int> buffIds = new List<int>();
    List<float> m_hitTime = new List<float>();
    protected Actor m_atk;
    protected int m_skillId;
    public int m_iTargetNum = -1;
    public float m_delayTime;

    bool m_bPlayed;

    void Start() {
        // In PVX battles only this component is removed; the object stays visible but deals no
        // damage.
        if (LevelBattle.getInstance().PVX_BATTLE) {
            Destroy(this);
        } else {
            // Skipped when a caller already ran play; for example, SkillBullet calls it right
            // after AddComponent.
            if (!m_bPlayed) {
                play();
            }
        }
    }

    public virtual void play() {
        m_bPlayed = true;
        if (damageFrame != null && damageFrame != string.Empty) {
            string[] dhits = damageFrame.Split(',');
            foreach (string dhit in dhits) {
                // Each entry is divided by 30 onto the seconds scale of m_curTime, so "6,18" gives
                // hits at 0.2 and 0.4 s. An entry that is not an integer throws.
                m_hitTime.Add(int.Parse(dhit) / 30f);
            }
        }
        m_curTime = 0;

        // The object stays hidden for m_delayTime. The destroy timer starts now, so the delay
        // comes out of the visible time. The lifetime is read before hiding, because an inactive
        // object gives no components to GetComponentsInChildren.
        float particleTime = GetParticleTime();
        gameObject.SetActive(false);
        Invoke("destroy", particleTime);
        Invoke("delayToShow", m_delayTime);
    }
    void delayToShow() {
        gameObject.SetActive(true);
    }

    public void initAttr(Actor atk, int skillId) {
        m_atk = atk;
        m_skillId = skillId;
    }

    void destroy() {
        Object.Destroy(gameObject);
    }

    void Update() {
        m_curTime += Time.deltaTime;
        if (m_hitTime.Count > 0) {
            // At most one hit fires per frame. The break leaves right after Remove, which also
            // avoids walking a changed list, so two hits due in the same frame land on consecutive
            // frames.
            foreach (float time in m_hitTime) {
                if (time <= m_curTime) {
                    onDamage(time);
                    m_hitTime.Remove(time);
                    break;
                }
            }
        }
    }

    void onDamage(float time) {
        float range = 1f;
        if (GetComponent<BoxCollider>()) {
            range = GetComponent<BoxCollider>().size.x;
        }
        Collider[] cs = Physics.OverlapSphere(transform.position, range);
        List<GameObject> targets = new List<GameObject>();
        foreach (Collider c in cs) {
            Actor actor = c.gameObject.GetComponent<Actor>();
            if (actor) {
                // Buffs go to each qualifying actor as it is found, even if the cap below then
                // stops the scan.
                if (!actor.m_death && actor.m_actorCamp != m_atk.m_actorCamp && actor.m_actorType != ActorType.Pet) {
                    targets.Add(c.gameObject);
                    //add buff
                    foreach (int id in buffIds) {
                        LuaFramework.Util.CallMethod("Battle", "addBuff", m_atk, actor, id, false);
                    }
                }
            } else {
                // Objects with an EntityController count only for Unit or Pet attackers.
                if (m_atk.m_actorType == ActorType.Unit || m_atk.m_actorType == ActorType.Pet) {
                    EntityController entity = c.gameObject.GetComponent<EntityController>();
                    if (entity) {
                        targets.Add(c.gameObject);
                    }
                }
            }
            // -1 means no cap; otherwise the scan stops once the target count reaches
            // m_iTargetNum.
            if (m_iTargetNum != -1 && targets.Count >= m_iTargetNum) {
                break;
            }
        }
        LuaFramework.Util.CallMethod("Battle", "CalDamage", m_atk, targets, m_skillId, damage_formula);
    }

    float GetParticleTime() {
        float duration = 0f;

        float max = 0;
        NcCurveAnimation[] ncs = gameObject.GetComponentsInChildren<NcCurveAnimation>();
        float tempTime = 0;
        foreach (NcCurveAnimation nc in ncs) {
            tempTime = nc.m_fDurationTime;
            if (tempTime > max) {
                max = tempTime;
            }
        }
        ParticleSystem[] ps = gameObject.GetComponentsInChildren<ParticleSystem>();
        float pt = 0;
        foreach (ParticleSystem p in ps) {
            // A system with no emission lasts its delay plus lifetime. Otherwise it lasts its
            // delay plus the longer of duration and lifetime, so delay 0.5, duration 2 and
            // lifetime 1 give 2.5 s. The largest value over all systems and curves is used.
            if (p.emissionRate <= 0) {
                pt = p.startDelay + p.startLifetime;
            } else {
                pt = p.startDelay + Mathf.Max(p.duration, p.startLifetime);
            }
            if (pt > max) {
                max = pt;
            }
        }
        return max + duration;
    }
}
