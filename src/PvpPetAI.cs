/*
 * Runs a pet in a PvP battle that shares its owner's camp and fights a fixed target. That target
 * is an object named Pvp for camp A and the owner's target for camp B, and it falls back to Pvp
 * whenever the target is lost. Each update the pet idles if the owner is dead and only attacks
 * while moving or pursuing. Otherwise it walks to a random diagonal offset near an owner more than
 * 2 units away, then attacks once any skill reaches the target.
 */
using UnityEngine;

public class PvpPetAI : BaseAI
{
    private Actor m_master;
    private Actor m_player;
    private float timer;
    /// <summary>
    /// The pet's fixed fight target; isInAttackRange measures against this field rather than
    /// m_master.m_target.
    /// </summary>
    GameObject target;

    public PvpPetAI(Actor master, Actor player)
        : base(player)
    {
        m_master = master;
        m_player = player;
        m_master.m_actorCamp = m_player.m_actorCamp;

        //根据宠物主人的阵营设置以自己主人为阵营的外部建筑为目标,如Pvp战斗，则目标为目标阵营
        if (m_player.m_actorCamp == ActorCamp.Camp_A)
        {
            target = GameObject.Find("Pvp");
            m_master.m_target = target;
        }
        else if (m_player.m_actorCamp == ActorCamp.Camp_B)
        {
            target = m_player.m_target;
            m_master.m_target = target;
        }
    }

    public override void doUpdate(float tk)
    {
        // GameObject.Find returns null when no active object is named Pvp, so the lookup repeats
        // each update until one exists.
        if(target == null)
        {
            target = GameObject.Find("Pvp");
            m_master.m_target = target;
        }

        //死亡时不行动
        if(m_player.GetComponent<Actor>().m_death)
        {
            m_master.transSelfAction(ActionType.Idle);
            return;
        }
        //攻击状态下的处理
        if(m_master.getCurStatusType() == ActionType.Pursuit || m_master.getCurStatusType() == ActionType.Move)
        {
            // While moving or pursuing, the pet never re-plans movement; it only attacks if a
            // skill is usable and the target is within reach.
            if(canAttack() != 0)
            {
                if (isInAttackRange())
                {
                    int skillId = canAttack();
                    if (skillId != 0)
                    {
                        m_master.m_target = target;
                        attack(skillId);
                    }
                }

                return;
            }
            return;
        }

        
        if (Vector3.Distance(m_player.transform.position, m_master.transform.position) > 2
            && m_master.getCurStatusType() != ActionType.Attack)
        {
            // Random.Range(0, 2) gives 0 or 1. A 0 offsets both x and z by +0.4 to +0.7 and a 1 by
            // -0.7 to -0.4, so the pet settles diagonally beside the owner.
            int rand = Random.Range(0, 2);
            if (rand == 0)
            {
                m_master.transSelfAction(ActionType.Move, m_player.transform.position.x +
                    UnityEngine.Random.Range(0.4f, 0.7f),
                    m_player.transform.position.y, m_player.transform.position.z +
                    UnityEngine.Random.Range(0.4f, 0.7f));
            }
            else
            {
                m_master.transSelfAction(ActionType.Move, m_player.transform.position.x +
                    UnityEngine.Random.Range(-0.7f, -0.4f),
                    m_player.transform.position.y, m_player.transform.position.z +
                    UnityEngine.Random.Range(-0.7f, -0.4f));
            }
        }
        

        // Restores the fight target before checking range, because canAttack reads
        // m_master.m_target.
        m_master.m_target = target;
        if(isInAttackRange())
        {
            int skillId = canAttack();
            if(skillId != 0)
            {
                attack(skillId);
            }
        }
        
    }

    void moveToPlayer()
    {
        if (m_master.getCurStatusType() == ActionType.Idle || m_master.getCurStatusType() == ActionType.Move)
        {
            Vector3 pos = getPlayerPos();
            m_master.transSelfAction(ActionType.Move, new object[] { pos.x, pos.y, pos.z });
        }
        
    }

    Vector3 getPlayerPos()
    {
        Vector3 pos = randPos();

        int time = 0;
        while (!LevelBattle.getInstance().canMove(pos))
        {
            pos = randPos();
            ++time;
            if (time > 30)
            {//随机30次都找不到点时 再找个目标点
                pos = m_player.transform.position - (m_player.transform.position - m_master.transform.position).normalized;

                break;
            }
        }

        return pos;
    }

    Vector3 randPos()
    {
        float raduis = 0.6f;
        // The integer angle is in degrees and converted with Deg2Rad, giving a point 0.6 units
        // from the owner. getPlayerPos retries this up to 30 times before using the one-unit
        // fallback toward the pet.
        int angle = Random.Range(0, 360);
        Vector3 pos2 = m_player.transform.position;
        float x1 = pos2.x + raduis * Mathf.Cos(angle * Mathf.Deg2Rad);
        float z2 = pos2.z + raduis * Mathf.Sin(angle * Mathf.Deg2Rad);
        Vector3 pos1 = new Vector3(x1, pos2.y, z2);
        return pos1;
    }

	void moveToTarget()
	{
        if (m_player.m_target != null)
        {
            if (!isInAttackRange())
            {
                m_masterActor.transSelfAction(ActionType.Pursuit, m_player.m_target);
            }
        }
 	}

	void idle()
	{
      	if(m_master.getCurStatusType() != ActionType.Idle)
       		m_master.transSelfAction(ActionType.Idle);
	}

    int canAttack()
    {
        // Targets that are missing, have no Actor, or are of type Trap yield 0 and are never
        // attacked.
        int skillId = 0;

        //for 建筑物
        if(m_master.m_target == null || 
            m_master.m_target.GetComponent<Actor>() == null||
            m_master.m_target.GetComponent<Actor>().m_actorType == ActorType.Trap)
        {
            return 0;
        }

        foreach(SkillBase skill in m_master.m_skill.Values)
        {
            if(skill.canUseSkill())
            {
                skillId = skill.m_skillID;
                break;
            }
        }

        return skillId;
    }

    bool isInAttackRange()
    {
        //检测敌人是否进入攻击距离
        if (target == null)
        {
            return false;
        }

        bool ret = false;

        foreach (SkillBase skill in m_master.m_skill.Values)
        {
            if (Vector3.Distance(m_master.transform.position, target.transform.position) <= skill.m_skillDis)
            {
                //最小攻击距离以外并小于最大距离就返回正确
                ret = true;
                break;
            }
        }

        return ret;
    }

    void attack(int skillId)
    {
        // Relies on canAttack having confirmed that m_target carries an Actor; a dead target is
        // skipped.
        if (m_master.m_target.GetComponent<Actor>().m_death)
            return;

        m_master.transSelfAction(ActionType.Attack, skillId);
    }
}
