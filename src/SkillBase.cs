/*
 * Holds one skill's settings and runtime state and drives its list of SkillAction steps. A caller
 * checks canUseSkill, then Reset starts a cast: it stores the attacker's scale, records the
 * target, measures the animation, sets the cooldown and pays the cost. Each frame, UpdateAction
 * starts actions that have not started, updates unfinished ones and reports true once all have
 * finished. isSkillEnd and canInterrput let callers decide when to stop, and DoEnd or
 * InterruptSkill wind the actions down. The Battle module hears about use and resource changes
 * through Util.CallMethod.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;
using LuaFramework;

public class SkillBase {
    public int m_skillID;
    public float m_maxCd;
    public int m_trigger_effect = -1;
    public bool m_bRequireTarget;
    public float m_cd;
    public float m_actionDuration;
    public Actor m_attacker;
    public bool m_bNormalSkill;
    public GameObject m_attacked;
    public bool m_isPlaying;
    public List<SkillAction> m_listAction = new List<SkillAction>();
    public bool m_bCanMove;
    public int m_trigger_value1;
    public int m_skillType;
    public float m_moveStartTime;
    public float m_moveEndTime;
    public string m_animName;
    public int m_skillLevel;
    public int m_consumeType;
    public int m_consumeValue;
    public float m_skillDis;
    float m_scale = 1;
    public float m_startTime;

    /// <summary>
    /// Returns 0 when the cost can be paid, otherwise the tip id for the short resource: 7 for hp,
    /// 8 for mp, 9 for energy. Any other consume type returns 0. For example, mp 20 against a cost
    /// of 30 returns 8.
    /// </summary>
    public int isMagicEnough() {
        int magic = 0;
        int tipMsgId = 0;
        if (m_consumeType == 1) {
            magic = (int)m_attacker.getAttrValue("hp");
            tipMsgId = 7;
        }
        if (m_consumeType == 2) {
            magic = (int)m_attacker.getAttrValue("mp");
            tipMsgId = 8;
        }
        if (m_consumeType == 3) {
            magic = (int)m_attacker.getAttrValue("energy");
            tipMsgId = 9;
        }
        if (magic < m_consumeValue) {
            return tipMsgId;
        }
        return 0;
    }

    public bool canUseSkill() {
        // Checks run in this order: cost, cooldown, target, range. The first failure returns
        // false.
        if (isMagicEnough() != 0) {
            return false;
        }
        if (m_cd > 0) {
            return false;
        }
        if (m_bRequireTarget && m_attacker.m_target == null) {
            return false;
        }
        if (!isInRange()) {
            return false;
        }
        return true;
    }

    public bool isInRange() {
        if (m_bRequireTarget && m_attacker.m_target) {
            Vector3 mp = m_attacker.m_target.transform.position;
            Vector3 mp2 = m_attacker.transform.position;
            // The distance ignores height, because the attacker's y is copied into the target
            // point.
            float dis = Vector3.Distance(mp2, new Vector3(mp.x, mp2.y, mp.z));
            // m_scale is the attacker's x scale from the last Reset (1 before any Reset), so a
            // caster scaled 2 with m_skillDis 3 reaches 6.
            return dis <= m_skillDis * m_scale;
        } 
        return true;
    }

    public void InterruptSkill() {
        foreach (SkillAction action in m_listAction) {
            action.Interrupt();
        }
    }

    public void AddAction(SkillAction action) {
        m_listAction.Add(action);
    }

    public virtual void Reset() {
        m_actionDuration = GetAnimDuration();
        // The scale is captured at cast time so that range checks follow the caster's size.
        m_scale = m_attacker.transform.localScale.x;
        Play();
        m_isPlaying = true;
        m_cd = m_maxCd;
        if (m_consumeType == 1) {
            m_attacker.setAttrValue("hp", m_attacker.getAttrValue("hp") - m_consumeValue);
            Util.CallMethod("Battle", "refreshHp");
        }
        if (m_consumeType == 2) {
            m_attacker.setAttrValue("mp", m_attacker.getAttrValue("mp") - m_consumeValue);
            Util.CallMethod("Battle", "refreshMp");
        }
        if (m_consumeType == 3) {
            // Energy skills spend the whole bar rather than m_consumeValue.
            m_attacker.setAttrValue("energy", 0);
            Util.CallMethod("Battle", "DoWeaponSkill");
        }
        foreach (SkillAction action in m_listAction) {
            action.OnReset();
        }
    }

    public float GetAnimDuration() {
        float duration = 0.2f;
        // Animator path: the clip is matched by name in the controller, and normal skills shorten
        // it by atk_speed, so a 1.2 s clip at atk_speed 1.5 lasts 0.8 s. Without a controller the
        // legacy Animation clip is used. If no clip matches, 0.2 s is returned.
        if (m_attacker.m_animator.m_animator.runtimeAnimatorController) {
            AnimationClip[] attackAnimationClips = m_attacker.m_animator.m_animator.runtimeAnimatorController.animationClips;
            foreach (AnimationClip clip in attackAnimationClips) {
                if (clip.name == m_animName) {
                    duration = clip.length;
                    if (m_bNormalSkill) {
                        duration /= m_attacker.getAttrValue("atk_speed");
                    }
                    break;
                }
            }
        } else {
            Animation anim = m_attacker.GetComponent<Animation>();
            if (anim && anim.GetClip(m_animName)) {
                duration = anim.GetClip(m_animName).length;
            }            
        }
        return duration;
    }

    public virtual void Play() {
        m_startTime = Time.realtimeSinceStartup;
        m_attacked = m_attacker.m_target;
        m_actionDuration = GetAnimDuration();
        Util.CallMethod("Battle", "onUseSkill", m_skillID, m_attacker);
    }

    public bool UpdateAction(float deltaTime) {
        int count = 0;
        foreach (SkillAction action in m_listAction) {
            if (!action.m_start) {
                // OnPlay is called on every pass while m_start is false, so each action must set
                // that flag itself.
                action.OnPlay();
            }
            if (!action.m_finish) {
                action.OnUpdate(deltaTime);
            } else {
                count++;
            }
        }
        // An empty list counts as finished at once.
        if (count == m_listAction.Count) {
            return true;
        } else {
            return false;
        }
    }

    public bool isSkillEnd() {
        if (m_isPlaying) {
            // The skill ends once two actions other than SkillActionEffect have finished, however
            // many the list holds. A skill that is not playing always reports ended.
            int totalActionCount = 2;
            int already = 0;
            foreach (SkillAction action in m_listAction) {
                if (action.m_finish && action.GetType() != typeof(SkillActionEffect)) {
                    already++;
                }
            }
            return already >= totalActionCount;
        } else {
            return true;
        }
    }

    public bool canInterrput(int nextId) {
        // Normal skills and skill type 6 may be cut off; all others may not.
        if (m_bNormalSkill) {
            return true;
        }
        if (m_skillType == 6) {
            return true;
        }
        return false;
    }

    public void DoEnd() {
        // Clearing m_isPlaying first makes isSkillEnd report true before the attacker is told.
        m_isPlaying = false;
        foreach (SkillAction action in m_listAction) {
            action.OnRelease();
        }
        m_attacker.onSkillEnd(m_skillID);
    }
}
