/*
 * Runs a skill as an actor action and can move the actor while it plays. doStart creates the skill
 * through the master actor and copies the skill's action length and movement window. doUpdate
 * advances m_curTime and switches the actor to Idle once the action length is reached. Inside the
 * movement window the actor either slides along a joystick direction or follows a path that
 * resetPath requests from a Seeker. setDestination feeds both modes, and m_bResetPathComp holds
 * off new path targets until OnPathComplete reports that the last search has finished.
 */
using UnityEngine;
using Pathfinding;
using System.Collections.Generic;

public class PVXActionAttack:PVXActionMoveBase
{
    public PVXActionAttack(PVXActor actor, PVXActionType eActionType, params object[] param) : base(actor, eActionType, param)
    {

    }

	/// <summary>
	/// Skill parameters copied in doStart. The move times are compared against m_curTime, the
	/// seconds elapsed since the action started.
	/// </summary>
	int m_skillId;
	float m_actionDur;
	float m_curTime;
	float m_moveStartTime;
	float m_moveEndTime;

    bool m_bMoveJoy = false;
    public bool m_bNormalSkill = false;
    /// <summary>
    /// Starts true so the first path destination is accepted. Cleared when a destination is taken,
    /// and set again only by OnPathComplete.
    /// </summary>
    private bool m_bResetPathComp = true;
    public Vector3 m_destination = Vector3.zero;

    Vector3 m_Forward;
    public Seeker m_seekerPath;
    protected  List<Vector3> m_path;
    protected bool m_finish = false; 
    protected bool m_error = false; 

    public override void doStart(params object[] param)
	{
        base.doStart(param);
        m_IsBeginSearch = false;
        m_IsTargetReached = false;

		// param[0] is parsed from its string form, so it can be an int or a numeric string. If
		// param[1] is present, it must be a Quaternion or the cast throws.
		m_skillId = int.Parse(param[0].ToString());
        PVXSkillBase pskill = null;
        if (param.Length > 1)
        {
            Quaternion rot = (Quaternion)param[1];
            pskill = m_masterActor.createSkill(m_skillId, rot);
        }
        else
        {
            pskill = m_masterActor.createSkill(m_skillId, Quaternion.identity);
        }

        m_bNormalSkill = pskill.m_bNormalSkill;

		m_actionDur = pskill.m_actionDuration;
		m_curTime = 0;
        m_moveStartTime = pskill.m_moveStartTime;
        m_moveEndTime = pskill.m_moveEndTime;
    }

	public override void playAnim()
	{ 
        base.playAnim();
	}


	public override void doEnd()
	{ 
        base.doEnd();
	}

    public void setDestination(Vector3 des, bool bJoy)
    {
        m_bMoveJoy = bJoy;
        // In joystick mode every call replaces the destination and recomputes the unit direction
        // m_Forward from the actor's current position.
        if (bJoy)
        {
            m_destination = des;
            m_Forward = m_destination - m_masterActor.transform.position;
            m_Forward.Normalize();
        } 
        else
        {
          
            if (m_bResetPathComp)
            {
                m_destination = des;
                m_bResetPathComp = false;
            }
           
        }
        
    }
	public override void doUpdate(float tk)
	{
        base.doUpdate(tk);
        m_curTime += tk;
       
		// Example: with m_actionDur 1.0 and ticks of 0.4, the third tick brings m_curTime to 1.2,
		// and the action ends before any movement happens that tick.
		if (m_curTime >= m_actionDur)
		{ 
            m_masterActor.transSelfAction(PVXActionType.Idle, null);
            return;
		}
        
        // A zero destination means no move is pending, so the world origin itself can never be
        // used as a target.
        if (!m_destination.Equals(Vector3.zero)) //虚拟摇杆
        {
            if (m_bMoveJoy)
            {
                if (m_curTime >= m_moveStartTime && m_curTime <= m_moveEndTime)
                {
                    float delta = m_masterActor.m_attr.speed;

                    // The step is direction × tick × speed. For example, speed 5 and tk 0.02 move
                    // the actor 0.1 units.
                    Vector3 delte = m_Forward * tk * delta;
                    if (LevelBattle.getInstance().canMove(m_destination))
                    {
                        Move(delte, true, m_masterActor.gameObject, this);
                    }
                    return;
                }
                if (m_curTime > m_moveEndTime)
                {
                    // Clearing the destination after the window stops later ticks from entering
                    // the joystick branch.
                    m_destination = Vector3.zero;
                }
            }
            else
            {
                if (!m_bResetPathComp)
                { 
                    if (m_curTime >= m_moveStartTime && m_curTime <= m_moveEndTime)
                    {
                        // The destination is cleared right after the request, so one
                        // setDestination produces one path search.
                        resetPath();
                        m_destination = Vector3.zero;
                    } 
                }
            }
        }
        if (m_path == null) return;
        if (m_currentWayPoint < m_path.Count)
        {
            // No path following happens until resetPath has started a search.
            if (!m_IsBeginSearch) return;

            if (m_curTime >= m_moveStartTime && m_curTime <= m_moveEndTime)
            {
                Vector3 vel = CalculateVelocity(m_masterActor.transform.position, m_path);
                RotateTowards(m_targetDirection);
                ActionBase.Move(vel * tk * 3, false, m_masterActor.gameObject, (Actor)null);
            }

        }
    }

    void resetPath()
    {
        // Starting at index 1 skips vectorPath[0].
        m_currentWayPoint = 1;
        m_finish = false;
        m_error = false;
        m_path = null;
        if (m_seekerPath == null)
        {
            m_seekerPath = m_masterActor.gameObject.GetComponent<Seeker>();
            if (m_seekerPath == null)
            {
                m_seekerPath = m_masterActor.gameObject.AddComponent<Seeker>();
            }
        }
        m_IsBeginSearch = true;
        // The search runs asynchronously. m_path stays null until OnPathComplete fills it, so
        // doUpdate returns early at the null check until then.
        m_seekerPath.StartPath(m_masterActor.transform.position, m_destination, OnPathComplete);

    }

    private void OnPathComplete(Path path)
    {
        
        // On error m_path stays null, but m_bResetPathComp is still reset, so a new destination
        // can be accepted.
        if (!path.error)
        {
            m_path = path.vectorPath;
        }
        m_IsTargetReached = false;
        m_bResetPathComp = true;
    }
    
}
