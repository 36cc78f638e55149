using UnityEngine;

// A trap: a monster without AI that strikes with its normal skill at an enemy inside its trigger
// (and within _triggerRange when that is above 0). m_contextId and m_deadAndAppear are kept for
// Lua, which reads and writes them through TrapControllerWrap.
public class TrapController : MonsterController
{
    public int m_contextId;
    public int m_deadAndAppear;
    public float _triggerRange;

    public override void Init()
    {
        m_actorType = ActorType.Trap;
        base.Init();
    }

    void OnTriggerEnter(Collider c)
    {
        onTriggerEnter(c);
    }

    void OnTriggerStay(Collider c)
    {
        onTriggerStay(c);
    }

    void OnTriggerExit(Collider c)
    {
        onTriggerExit(c);
    }

    public void onTriggerEnter(Collider c)
    {
        onTriggerStay(c);
    }

    // The first enemy inside becomes the target (set directly, so no attack slot is taken on
    // the hero). While idle the trap strikes it again each time the skill is ready.
    public void onTriggerStay(Collider c)
    {
        Actor actor = c.GetComponent<Actor>();
        if (m_death || !isEnemy(actor))
        {
            return;
        }
        if (m_target == null)
        {
            m_target = actor.gameObject;
        }
        if (m_target == actor.gameObject && IsIdle() && m_skill.ContainsKey(m_normalSkillId))
        {
            transSelfAction(ActionType.Attack, m_normalSkillId);
        }
    }

    public void onTriggerExit(Collider c)
    {
        if (m_target != null && m_target == c.gameObject)
        {
            m_target = null;
        }
    }

    private bool isEnemy(Actor actor)
    {
        if (actor == null || actor.m_death || actor.m_actorType == ActorType.Pet || actor.m_actorCamp == m_actorCamp)
        {
            return false;
        }
        Vector3 p = actor.transform.position - transform.position;
        p.y = 0;
        return _triggerRange <= 0 || p.magnitude <= _triggerRange;
    }
}
