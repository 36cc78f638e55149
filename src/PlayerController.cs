using UnityEngine;

// The local hero in a dungeon. It keeps the attack slots that monsters reserve around it, fights
// back on its own while idle or moving, and dies and revives through the action manager.
public class PlayerController : Actor
{
    // Slot offsets around the hero; MonsterController reserves one by writing itself into the
    // matching entry of m_attackPointTarget.
    public Vector3[] m_attackPoints = Ring(8, 1f);
    public MonsterController[] m_attackPointTarget = new MonsterController[8];
    // Seconds the guild boss has spent on this hero (GuildBossAI).
    public float m_iGuildBossTime;
    [SerializeField]
    private GameObject m_xunLuEff;

    private static Vector3[] Ring(int count, float radius)
    {
        Vector3[] points = new Vector3[count];
        for (int i = 0; i < count; i++)
        {
            float a = i * 360f / count * Mathf.Deg2Rad;
            points[i] = new Vector3(Mathf.Cos(a) * radius, 0, Mathf.Sin(a) * radius);
        }
        return points;
    }

    // Runs each frame in Idle and Move. A dead or hidden target is dropped and the first living
    // attacker takes its place. A target in range gets the normal attack (the action manager
    // refuses it while it cools down); from Idle a target out of range is pursued.
    public void useNormalSkill()
    {
        if (m_death || m_bBackCitying)
        {
            return;
        }
        if (m_target != null && (!m_target.activeSelf || isDead(m_target)))
        {
            SetTarget(null);
        }
        if (m_target == null)
        {
            m_BeAtks.RemoveAll(a => a == null || a.m_death || !a.gameObject.activeSelf);
            if (m_BeAtks.Count == 0)
            {
                return;
            }
            SetTarget(m_BeAtks[0].gameObject);
        }
        EntityController entity = m_target.GetComponent<EntityController>();
        bool canHit = entity == null || entity.m_EntityType == ENTITY_TYPE.ET_COMMON_DESTORY_ITEM;
        if (isInRange())
        {
            if (canHit && m_skill.ContainsKey(m_normalSkillId))
            {
                transSelfAction(ActionType.Attack, m_normalSkillId);
            }
        }
        else if (IsIdle())
        {
            transSelfAction(ActionType.Pursuit, m_target);
        }
    }

    private static bool isDead(GameObject go)
    {
        Actor actor = go.GetComponent<Actor>();
        return actor != null && actor.m_death;
    }

    // Shows or hides the auto-pathing marker under the hero.
    public void showXunLuEff(bool bShow)
    {
        if (m_xunLuEff)
        {
            m_xunLuEff.SetActive(bShow);
        }
    }

    public void Relive()
    {
        transSelfAction(ActionType.Relive);
    }

    // The hero enters Dead once and the camera turns grey; LevelBattle.RelivePlayer turns it
    // back.
    public override void OnDeath()
    {
        if (m_death)
        {
            return;
        }
        base.OnDeath();
        transSelfAction(ActionType.Dead);
        Camera cam = Camera.main;
        CameraGray gray = cam ? cam.GetComponent<CameraGray>() : null;
        if (gray)
        {
            gray.enabled = true;
        }
    }
}
