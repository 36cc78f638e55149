/*
 * Switches an actor between attacking and its Out and Enter actions based on its target. From Idle
 * it attacks a live enemy-camp target with its first usable skill and clears a same-camp target.
 * It moves to Out when the target is missing or dead. From Idle2 a live target triggers Enter.
 */
using UnityEngine;
public class WormAI : BaseAI
{
    public WormAI(Actor actor)
        : base(actor)
    {
    }

    public override void doUpdate(float tk)
    {
        if (m_masterActor.getCurStatusType() == ActionType.Idle)
        {
            if (m_masterActor.m_target)
            {
                Actor targetActor = m_masterActor.m_target.GetComponent<Actor>();
                if (targetActor && !targetActor.m_death)
                {
                    // A same-camp target is dropped rather than attacked, so the next update that
                    // still finds the actor Idle sends it Out.
                    if (targetActor.m_actorCamp != m_masterActor.m_actorCamp)
                    {
                        int skillId = canAttack();
                        if (skillId != 0)
                        {
                            m_masterActor.transSelfAction(ActionType.Attack, skillId);
                        }
                    }
                    else
                    {
                        m_masterActor.SetTarget(null);
                    }
                }
                else
                {
                    m_masterActor.transSelfAction(ActionType.Out);
                }
            }
            else
            {
                m_masterActor.transSelfAction(ActionType.Out);
            }
        }
        else if (m_masterActor.getCurStatusType() == ActionType.Idle2)
        {
            if (m_masterActor.m_target)
            {
                Actor targetActor = m_masterActor.m_target.GetComponent<Actor>();
                if (targetActor && !targetActor.m_death)
                {
                    m_masterActor.transSelfAction(ActionType.Enter);
                }
            }
        }
    }

    int canAttack()
    {
        int skillId = 0;
        // Returns 0 for a missing target or one without an Actor, otherwise the first usable skill
        // in m_skill order; a 0 leaves the actor idle for this tick.
        if (m_masterActor.m_target == null || m_masterActor.m_target.GetComponent<Actor>() == null)
        {
            return 0;
        }
        foreach (SkillBase skill in m_masterActor.m_skill.Values)
        {
            if (skill.canUseSkill())
            {
                skillId = skill.m_skillID;
                break;
            }
        }

        return skillId;
    }
}
