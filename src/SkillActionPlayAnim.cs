/*
 * Plays a skill's attack animation as one timed action of a SkillBase, and can slide the attacker
 * forward during part of it. OnPlay reads the duration from the owning skill and starts the
 * animation: legacy Animation for traps, the Animator otherwise. It also turns the attacker to
 * face its target and parses the move window. OnUpdate advances elapsed time, moves the attacker
 * inside the window and sets m_finish once the duration passes. For skills 1021 and 10211, flash
 * moves the attacker beside its target and spawns a loaded effect; Interrupt ends the action early
 * and returns the animator to idle.
 */
using UnityEngine;
using LuaInterface;
using LuaFramework;

public class SkillActionPlayAnim : SkillAction {
    protected float m_fadeTime;
    public string m_animName;
    float m_startTime;
    float m_length;
    float m_startMoveTime;
    float m_endMoveTime;
    public string m_moveParam;
    public float m_moveSpeed;

    public SkillActionPlayAnim() {
    }

    public void SetAnim(string animName) {
        m_animName = animName;
    }

    public override void OnInit() {
        base.OnInit();
    }

    public override void OnPlay() {
        // The duration comes from the skill's clip length, already divided by atk_speed for normal
        // skills to match the animator speed set below. OnUpdate finishes once elapsed time
        // reaches it.
        m_length = m_skill.GetAnimDuration();
        base.OnPlay();

        flash();

        if (m_skill.m_attacker.m_animator) {
            if (m_skill.m_attacker.m_actorType == ActorType.Trap) {
                Animation anim = m_skill.m_attacker.GetComponent<Animation>();
                if (anim && anim.GetClip(m_animName)) {
                    anim.Play(m_animName);
                }
            } else {
                if (m_skill.m_bNormalSkill) {
                    // Normal attacks play at the attacker's atk_speed; OnUpdate and Interrupt set
                    // the speed back to 1.
                    m_skill.m_attacker.m_animator.speed = m_skill.m_attacker.getAttrValue("atk_speed");
                }
                m_skill.m_attacker.m_animator.Play(m_animName, -1, 0f);
            }
        }
        m_startTime = 0f;
        if (m_skill.m_attacker.m_target) {
            if (m_skill.m_attacker.m_actorType != ActorType.Trap) {
                // Only the yaw is kept: zeroing x and z stops the attacker from tilting when the
                // target stands higher or lower.
                Quaternion hitUp = Quaternion.LookRotation(m_skill.m_attacker.m_target.transform.position - m_skill.m_attacker.transform.position);
                Vector3 hup = hitUp.eulerAngles;
                hup.x = 0;
                hup.z = 0;
                m_skill.m_attacker.transform.rotation = Quaternion.Euler(hup);
            }
        }

        // m_moveParam is "start,end", each divided by 30 onto the seconds scale of m_startTime, so
        // "15,45" gives a window of 0.5 to 1.5. With fewer than two parts it throws. When null,
        // both stay 0, so a positive delta never falls inside the window.
        if (m_moveParam != null) {
            string[] movep = m_moveParam.Split(',');
            m_startMoveTime = (float.Parse(movep[0])) / 30f;
            m_endMoveTime = (float.Parse(movep[1])) / 30f;
        }

        // For these two skill ids the attacker drops its target and clears m_BeAtks, after the
        // facing turn above has already used the target.
        if (m_skill.m_skillID == 1015 || m_skill.m_skillID == 10151) {
            m_skill.m_attacker.m_target = null;
            m_skill.m_attacker.m_BeAtks.Clear();
        }
    }

    void flash() {
        if (m_skill.m_skillID == 1021 || m_skill.m_skillID == 10211) {
            AssetLoader assetloader = LevelBattle.getInstance().m_assetLoader;
            AssetLoader.LoadAssetSubCallback cb = new AssetLoader.LoadAssetSubCallback(LoadCallBack);
            // LoadCallBack places the effect at the attacker's position at the moment the callback
            // runs.
            assetloader.LoadAssetSub("Arts/FX/Prefab/skillhuman01/human@skill17_01", cb);
            
            GameObject target = m_skill.m_attacker.m_target;
            if (target) {
                // The spot one unit behind the target is tried first. If there is no walkable
                // ground under it, the attacker goes to one unit in front without checking that
                // spot.
                Vector3 pos = target.transform.position - target.transform.forward;
                if (canMove(pos)) {
                    m_skill.m_attacker.transform.position = pos;
                } else {
                    pos = target.transform.position + target.transform.forward;
                    m_skill.m_attacker.transform.position = pos;
                }
            }
        }
    }

    void LoadCallBack(string name, UnityEngine.Object obj) {
        GameObject effectObj = Object.Instantiate(obj) as GameObject;
        effectObj.transform.parent = m_skill.m_attacker.transform.parent;
        effectObj.transform.localPosition = m_skill.m_attacker.transform.localPosition;
        // The spawned effect is removed after 2 seconds, whatever its own length.
        Object.Destroy(effectObj, 2f);
    }

    public override void Interrupt() {
        base.Interrupt();
        m_startTime = 0f;
        // Marking the action finished lets the skill's UpdateAction count it as done.
        m_finish = true;
        if (m_skill.m_attacker && m_skill.m_attacker.m_animator) {
            m_skill.m_attacker.m_animator.speed = 1;
        }

        if (m_skill.m_attacker && m_skill.m_attacker.m_animator && !m_skill.m_attacker.m_death) {
            // Skipped for dead attackers so that a death animation is not replaced by idle.
            m_skill.m_attacker.m_animator.Play("idle", -1, 0f);
        }
    }

    public override void OnUpdate(float deltaTime) {
        m_startTime += deltaTime;
        // The window is inclusive at both ends.
        if (m_startTime >= m_startMoveTime && m_startTime <= m_endMoveTime) {
            Vector3 dis = m_skill.m_attacker.transform.forward * deltaTime * m_moveSpeed;
            // A frame's step is skipped if the next position has no walkable ground, so the
            // attacker halts at edges instead of stepping off.
            if (canMove(dis + m_skill.m_attacker.transform.position)) {
                ActionBase.Move(dis, false, m_skill.m_attacker.gameObject, (Actor)null);
            }
        }
        if (m_startTime >= m_length) {
            m_finish = true;
            if (m_skill.m_attacker.m_animator) {
                m_skill.m_attacker.m_animator.speed = 1;
            }
        } else {
            // base.OnUpdate runs only while the animation is still playing; the finishing frame
            // does not call it.
            base.OnUpdate(deltaTime);
        }
    }

    bool canMove(Vector3 pos) {
        // The ray starts 5 units above pos and reaches 10 units down, hitting only the walkable
        // layer. Ground from 5 above to 5 below pos therefore counts.
        pos.y += 5;
        RaycastHit hitInfo;
        if (!Physics.Raycast(pos, Vector3.down, out hitInfo, 10, 1 << LayerMask.NameToLayer("walkable"))) {
            return false;
        }
        return true;
    }
}
