/*
 * Runs a combat pet that follows its player and fights the player's target. Each update it may
 * speak or Perform on an interval, and it teleports next to the player when 6 or more units away
 * and not attacking. While a skill 4010 attack runs it steers that attack every 7 seconds.
 * Otherwise it attacks, walks back when beyond m_disForPlayer, or closes on the target. Point
 * picking shares _angle and uses LevelBattle.canMove to reject unwalkable spots.
 */
using UnityEngine;
using System.Collections.Generic;

public class PetAI : BaseAI
{
    private Actor m_master;
    private Actor m_player;
    /// <summary>
    /// Starts at 10 so canAttack's 8 second hold on skill 4010 does not block its first use; each
    /// redirect in doUpdate resets it to 0.
    /// </summary>
    private float m_moveTime = 10;
    private float _performTime;
    private float _angle;

    public PetAI(Actor master , Actor player)
        : base(master)
    {
        m_master = master;
        m_player = player;
        m_master.m_actorCamp = m_player.m_actorCamp;
    }

    public override void doUpdate(float tk)
    {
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
                // Values run 1 to 99 inclusive: 50..99 speak, and 1..49 start a Perform and skip
                // the rest of this update.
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
        // Example: with m_disForPlayer at 3, a pet 4 units away walks back when idle with no
        // usable skill, and at 6 units it teleports instead unless it is attacking.
        float distance = Vector3.Distance(m_master.transform.position, m_player.transform.position);
        bool bFarAway = distance > ((PetController)m_master).m_disForPlayer ? true : false;

        //与玩家距离超过最小距离，瞬移
        if (distance >= 6 && m_master.getCurStatusType() != ActionType.Attack)
        {
            shunyi();
            return;
        }

        // While busy but not attacking, a usable skill is still requested, so moving does not hold
        // back attacks.
        if (m_master.getCurStatusType() != ActionType.Idle)
        {
            if (m_master.getCurStatusType() == ActionType.Attack)
            {
                if (((ActionAttack)m_master.m_curAction).m_skillId == 4010 &&
                    m_moveTime >= 7)
                {
                    m_moveTime = 0;
                    ((ActionAttack)m_master.m_curAction).setDestination(getPatralPos());
                }
            }
            else
            {
                int skillId2 = canAttack();
                if (skillId2 != 0)
                {
                    attack(skillId2);
                }
            }

            return;
        }

        int skillId = canAttack();
        if (skillId != 0)
        {
            attack(skillId);
        }
        else if (bFarAway)
        {
            moveToPlayer();
        }
        else
        {
            moveToTarget();
        }

	}

    void shunyi()
    {
        // Switches to Idle, then places the pet directly on a walkable point near the player
        // without walking there.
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
        // Anchored on the player's target: 2 units beyond it along the pet-to-target line, then 1
        // unit, then the target itself. Without a target it samples around the player in 12-step
        // angle increments and falls back to one unit from the player after 30 failures.
        Vector3 pos = randPos1(3,_angle);

        if (m_player.m_target != null)
        {
            pos = m_player.m_target.transform.position + (m_player.m_target.transform.position - m_master.transform.position).normalized * 2;
            if (!LevelBattle.getInstance().canMove(pos))
            {
                pos = m_player.m_target.transform.position + (m_player.m_target.transform.position - m_master.transform.position).normalized;
                if (!LevelBattle.getInstance().canMove(pos))
                {
                    pos = m_player.m_target.transform.position;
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
        // After 30 failed retries it falls back to one unit from the player toward the pet: a
        // player at (0,0,0) and a pet at (0,0,4) give (0,0,1).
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
        // Walks straight to the target's position rather than pursuing. It does so only when the
        // target's Actor is alive, no skill reaches it, and some skill has m_bRequireTarget set.
        if (m_player.m_target != null)
        {
         
            Actor actor = m_player.m_target.GetComponent<Actor>();
            if (null != actor && !actor.m_death)
            {
                if (!isInAttackRange() && haveNoramlSkill())
                {
                    m_masterActor.transSelfAction(ActionType.Move,

                        m_player.m_target.transform.position.x,
                        m_player.m_target.transform.position.y,
                        m_player.m_target.transform.position.z);
                }
            }

        }
    }

    bool haveNoramlSkill()
    {
        foreach (SkillBase skill in m_master.m_skill.Values)
        {
            if (skill.m_bRequireTarget == true)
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
        // The pet's target is overwritten with the player's on every call, including with null.
        m_master.m_target = m_player.m_target;
        // Skips 4003, 4016 and 4022, then checks usable skills in m_skill order. A usable
        // effect-10 skill ends the search with 0. Effect 11 waits for the player's hit count to
        // reach m_trigger_value1 and then resets it. Skill 4017 is returned only if getEnemy finds
        // an enemy within 2 units, otherwise 0.
        foreach (SkillBase skill in m_master.m_skill.Values)
        {
			//宠物不会使用
			if (skill.m_skillID == 4003 || skill.m_skillID == 4016 || skill.m_skillID == 4022)
			{
				continue;
			}
            if (skill.canUseSkill())
            {
                if (skill.m_trigger_effect == 10)
                {
                    return 0;
                }
                if (skill.m_trigger_effect == 11)
                {
                    if (m_player.m_beHitCount >= skill.m_trigger_value1)
                    {
                        m_player.m_beHitCount = 0;
                        skillId = skill.m_skillID;
                        break;
                    }
                }
                else if (skill.m_skillID == 4017)
                {//狸猫加攻击力aoe技能，需要范围有怪物
                    var enemy =  LevelBattle.getInstance().getEnemy(m_master.m_actorCamp,
                                                            m_master.transform.position, 2);

                    if (enemy.Count > 0)
                    {
                        return 4017;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    skillId = skill.m_skillID;
                    break;
                }
            }
        }

        // A chosen 4010 is dropped within 8 seconds of the last redirect; for example, m_moveTime
        // at 5 returns 0 and lets movement run instead.
        if (skillId == 4010 && m_moveTime < 8)
        {
            skillId = 0;
        }

        return skillId;
    }

    bool isInAttackRange()
    {
        //检测敌人是否进入攻击距离
        GameObject target = m_player.m_target;
        if (target == null)
        {
            return false;
        }

        bool ret = false;

        foreach (SkillBase skill in m_master.m_skill.Values)
        {
            // Uses full 3D distance, so a height difference counts; reaching any single skill's
            // m_skillDis is enough.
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
        m_master.transSelfAction(ActionType.Attack, skillId);
    }
}
