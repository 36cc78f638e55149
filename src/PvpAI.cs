/*
 * Runs an opponent actor in player-versus-player battle that always targets the given player.
 * While idle and neither paused nor attracted, it attacks with a random usable skill when within 2
 * units and otherwise pursues. After each decision it asks Lua to refresh the PvP UI. Under the
 * sheep buff it patrols instead.
 */
using UnityEngine;

public class PvpAI : BaseAI
{
    public Actor m_master;
	public Actor m_player;
	private float timer;

	public PvpAI(Actor master , Actor player)
        : base(master)
    {
        m_master = master;
        m_player = player;
        // The target is set here and set again every update, so any other change to it is
        // overridden on the next tick.
        m_masterActor.SetTarget(m_player.gameObject);
    }

    public override void doUpdate(float tk)
    {
        if (m_bPause)
            return;

		if (m_masterActor.getCurStatusType() != ActionType.Idle)
            return;

		if (m_masterActor.m_bAttract)
			return;
		
        if(m_master.isSheepBuff())
        {//被变羊后继续巡逻
            _curSheepTime += tk;
            // Patrol only begins after 2 seconds of accumulated sheep time; until then the actor
            // stands still.
            if (_curSheepTime >= 2f)
            {
                doPatrol();
            }
            return;
        }
		
		timer -= tk;
		
        m_masterActor.SetTarget(m_player.gameObject);
        if (m_master.getCurStatusType() == ActionType.Pursuit)
        {
            return;
        }
       //死亡时不行动
        if (!m_player.m_death)
        {
            m_curTime += tk;

            {
                m_curTime = 0;
                float Monster2Player = Vector3.Distance(m_masterActor.transform.position, m_player.transform.position);
                
                if (Monster2Player <= 2)
                {
                    m_masterActor.m_think_skillId = m_masterActor.getCanUseRandomSkillId();
                    if (m_masterActor.m_think_skillId != 0)
                    {
                        base.doAttack(m_masterActor.m_think_skillId);
                       
                        RefreshUI();
                    }
                    else
                    {
                        base.doPursuit();
                       
                        RefreshUI();
                    }
                }
                else
                {
                    doPursuit();
                   
                    RefreshUI();
                }
            }
        }
    }

	void RefreshUI()
	{
        LuaFramework.Util.CallMethod("Battle", "refreshPvpUI");
	}
}
