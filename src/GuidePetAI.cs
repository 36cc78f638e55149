/*
 * Holds two actor brains. GuidePetAI runs a pet in its player's camp: on an interval it speaks or
 * starts a Perform, and while a skill 4010 attack runs it redirects that attack at most every 7
 * seconds. Otherwise it fires its first usable skill or pursues its target. GuildBossAI attacks or
 * chases its target. Once a player has spent over 30 seconds on the boss, it clears its own buffs,
 * adds one through Lua and attacks with skill 2057.
 */
using UnityEngine;

public class GuidePetAI : BaseAI
{
    private Actor m_master;
    private Actor m_player;
    private float m_moveTime = 10;
    private float _performTime;
    private float _angle;

    public GuidePetAI(Actor master , Actor player)
        : base(master)
    {
        m_master = master;
        m_player = player;
        m_master.m_actorCamp = m_player.m_actorCamp;
    }

    public override void doUpdate(float tk)
    {
        // Both timers are frozen as well, because this return comes before either is advanced.
        if(m_player!=null && m_player.m_death)return;
        //死亡时不行动

        m_moveTime += tk;

        if (m_master.getCurStatusType() == ActionType.Perform)
        {
            return;
        }

        _performTime += tk;
        PetController master = (PetController)m_master;
        if (_performTime >= master.m_performInterval)
        {
            _performTime = 0;
            if (m_master.getCurStatusType() != ActionType.Idle)
            {
                master.showSpeak();
            }
            else
            {
                // Random.Range(1,100) yields 1 to 99, so 50..99 (50 of 99 values) speak and 1..49
                // start a Perform; a pet that is busy always speaks instead.
                int rand = Random.Range(1,100);
                if (rand >= 50)
                {//喊叫
                    master.showSpeak();
                }
                else
                {//搞怪
                    m_master.transSelfAction(ActionType.Perform);
                    return;
                }
            }
        }

        if (m_master.getCurStatusType() != ActionType.Idle)
        {
            if (m_master.getCurStatusType() == ActionType.Attack)
            {
                // A running skill 4010 attack is pointed at a fresh patrol point at most once
                // every 7 seconds; m_moveTime starts at 10, so the first such attack qualifies at
                // once. Any other busy state just waits.
                if (((ActionAttack)m_master.m_curAction).m_skillId == 4010 &&
                    m_moveTime >= 7)
                {
                    m_moveTime = 0;
                    ((ActionAttack)m_master.m_curAction).setDestination(getPatralPos());
                }
            }
            return;
        }

        int skillId = canAttack();
        if (skillId != 0)
        {
            attack(skillId);
        }
        else
        {
            moveToTarget();
        }

	}

    void shunyi()
    {
        m_master.transSelfAction(ActionType.Idle);
        Vector3 pos = getPlayerPos();
        m_master.transform.position = pos;
    }

    void farAway()
    {
        Vector3 pos = getPlayerPos();
        m_master.transSelfAction(ActionType.Move, new object[] { pos.x, pos.y, pos.z });
    }

    void moveToPlayer()
    {
        Vector3 pos = getPlayerPos();
        m_master.transSelfAction(ActionType.Move, new object[] { pos.x, pos.y, pos.z });
    }

    //获取巡逻点
    Vector3 getPatralPos()
    {
        // With a target, it aims 2 units past the target along the pet-to-target line, then 1 unit
        // past, then the target itself, taking the first walkable one. Without a target, it steps
        // _angle by 12 and samples around the player until a point is walkable, wrapping _angle to
        // 0 above 360. After 30 failed samples it falls back to one unit from the player toward
        // the pet.
        Vector3 pos = randPos1(3,_angle);

        if (m_master.m_target != null)
        {
            pos = m_master.m_target.transform.position + (m_master.m_target.transform.position - m_master.transform.position).normalized * 2;
            if (!LevelBattle.getInstance().canMove(pos))
            {
                pos = m_master.m_target.transform.position + (m_master.m_target.transform.position - m_master.transform.position).normalized;
                if (!LevelBattle.getInstance().canMove(pos))
                {
                    pos = m_master.m_target.transform.position;
                }
            }
        }
        else
        {
            _angle += 12;
            int time = 0;
            while (!LevelBattle.getInstance().canMove(pos))
            {
                pos = randPos1(3,_angle);
                _angle += 12;
                ++time;
                if (_angle > 360)
                {
                    _angle = 0;
                }

                if (time > 30)
                {//随机30次都找不到点时 再找个目标点
                    pos = m_player.transform.position - (m_player.transform.position - m_master.transform.position).normalized;

                    break;
                }
            }
        }

        return pos;
    }

    Vector3 getPlayerPos()
    {
        // The first candidate uses the current _angle before it is re-randomised. After 30 failed
        // retries the result is one unit from the player toward the pet: a player at (0,0,0) and a
        // pet at (5,0,0) give (1,0,0).
        Vector3 pos = randPos();
        _angle = Random.Range(0, 360);
        int time = 0;
        while (!LevelBattle.getInstance().canMove(pos))
        {
            pos = randPos();
            ++time;
         
            _angle = Random.Range(0, 360);
            
            if (time > 30)
            {//随机30次都找不到点时 再找个目标点
                pos = m_player.transform.position - (m_player.transform.position - m_master.transform.position).normalized;

                break;
            }
            
        }

        return pos;
    }
    //在2-3米内随机对方
    Vector3 randPos1(float raduis, float angle)
    {
        // raduis is a float, so the float overload applies and the distance lies between 2 and
        // raduis inclusive.
        float radius = Random.Range(2, raduis);
        Vector3 pos2 = m_player.transform.position;
        float x1 = pos2.x + radius * Mathf.Cos(angle);
        float z2 = pos2.z + radius * Mathf.Sin(angle);
        Vector3 pos1 = new Vector3(x1, pos2.y, z2);
        return pos1;
    }

    Vector3 randPos()
    {
        float raduis = 0.8f;
        float angle = _angle;
        Vector3 pos2 = m_player.transform.position;
        float x1 = pos2.x + raduis * Mathf.Cos(angle);
        float z2 = pos2.z + raduis * Mathf.Sin(angle);
        Vector3 pos1 = new Vector3(x1, pos2.y, z2);
        return pos1;
    }

	void moveToTarget()
	{
		// Pursues only when a target exists, the pet owns a skill flagged m_bNormalSkill, and no
		// skill reaches the target yet.
		if(m_master.m_target != null)
		{
			if(haveNoramlSkill() && !isInAttackRange())
			{
				m_masterActor.transSelfAction(ActionType.Pursuit, m_master.m_target);
			}
		}
    }

    bool haveNoramlSkill()
    {
        foreach (SkillBase skill in m_master.m_skill.Values)
        {
            if (skill.m_bNormalSkill == true)
            {
                return true;
            }
        }

        return false;
    }
	void idle()
	{
      	if(m_master.getCurStatusType() != ActionType.Idle)
       		m_master.transSelfAction(ActionType.Idle);
	}

    int canAttack()
    {
        int skillId = 0;
        // Borrows the player's target only when the pet has none, so once set the pet keeps its
        // own target.
        if (m_master.m_target == null && m_player.m_target != null)
        {
            m_master.m_target = m_player.m_target;
        }
        // Takes the first usable skill in m_skill's iteration order. Effect 10 fires once the
        // player's kill count reaches m_trigger_value1, and effect 11 once the player's hit count
        // does; each resets its counter when it fires. A usable skill whose counter falls short is
        // passed over.
        foreach (SkillBase skill in m_master.m_skill.Values)
        {
            if (skill.canUseSkill())
            {
                if (skill.m_trigger_effect == 10)
                {
                    if (m_player.m_KillNum >= skill.m_trigger_value1)
                    {
                        
                        m_player.m_KillNum = 0;
                        skillId = skill.m_skillID;
                        break;
                    }
                }
                else if (skill.m_trigger_effect == 11)
                {
                    if (m_player.m_beHitCount >= skill.m_trigger_value1)
                    {
                        m_player.m_beHitCount = 0;
                        skillId = skill.m_skillID;
                        break;
                    }
                }
                else
                {
                    skillId = skill.m_skillID;
                    break;
                }
            }
        }

        return skillId;
    }

    bool isInAttackRange()
    {
        //检测敌人是否进入攻击距离
        GameObject target = m_master.m_target;
        if (target == null)
        {
            return false;
        }

        bool ret = false;

        foreach (SkillBase skill in m_master.m_skill.Values)
        {
            Vector3 v3 = target.transform.position;
            Vector3 t2my = m_master.transform.position;

            // The target is flattened to the pet's height, so only horizontal distance counts;
            // being within reach of any one skill is enough.
            float dis = Vector3.Distance(t2my, new Vector3(v3.x, t2my.y, v3.z));
            if (dis <= skill.m_skillDis)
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
        m_master.transSelfAction(ActionType.Attack, skillId);
    }
}


/// <summary>
/// Guild boss brain: enforces a 30 second per-player limit and otherwise attacks or chases its
/// target on the think interval.
/// </summary>
public class GuildBossAI : BaseAI
{
    public GuildBossAI(Actor actor)
        : base(actor)
    {
    }

    public override void doUpdate(float tk)
    {
        GameObject owner = m_masterActor.m_target;
        if (owner == null)
        {
            return;
        }

        Actor ownerActor = owner.GetComponent<Actor>();
        if (ownerActor.m_death)
        {
            return;
        }

        PlayerController player = ownerActor as PlayerController;

        if (player != null)
        {
            // The limit runs on the player's own counter. Resetting it to 26 makes the forced
            // attack repeat after a bit over 4 more seconds, for example when 26 plus 4.1 seconds
            // of tk passes 30 again.
            player.m_iGuildBossTime += tk;
            if (player.m_iGuildBossTime > 30)
            {
                m_masterActor.m_bPriority = true;
                m_masterActor.cleanBuff();
                LuaFramework.Util.CallMethod("Battle", "addBuff", new object[] { m_masterActor, null, 10029, false, 2057 });

                killTarget();
                player.m_iGuildBossTime = 26;
                return;
            }
        }
        // Decisions happen only while idle and at most once per m_thinkTime. Within 2 units
        // horizontally a random usable skill is chosen; farther away, or when no skill is usable,
        // the boss pursues.
        if (m_masterActor.getCurStatusType() != ActionType.Idle)
        {
            return;
        }

        m_curTime += tk;
        if (m_curTime >= this.m_thinkTime)
        {
            m_curTime = 0;

            Vector3 v3 = m_masterActor.transform.position;

            Vector3 ownerPos = owner.transform.position;


            float dis = Vector3.Distance(v3, new Vector3(ownerPos.x, v3.y, ownerPos.z));

            if (dis <= 2)
            {
                m_masterActor.m_think_skillId = m_masterActor.getCanUseRandomSkillId();
                if (m_masterActor.m_think_skillId != 0)
                {
                    this.doAttack(m_masterActor.m_think_skillId);
                }
                else
                {
                    this.doPursuit();
                }
            }
            else
            {
                base.doPursuit();
            }
        }
    }

    private void killTarget()
    {
        m_masterActor.transSelfAction(ActionType.Attack, 2057);
    }
}
