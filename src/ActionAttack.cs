/*
 * Runs one skill cast as a timed actor action. Starting it makes sure the skill exists, asking
 * Lua's Battle.createSkill if it does not, then starts playback through playSkill and copies the
 * skill's movement window. Each update advances a clock and returns the actor to Idle once the
 * duration from playSkill has passed. For skills allowed to move, it also steers the actor toward
 * m_destination inside that window, using ActionBase's ground-checked movement.
 */
using UnityEngine;

public class ActionAttack : ActionMoveBase
{
    public int          m_skillId;
    private float       m_actionDur;
    private float       m_curTime;
    private bool        m_bCanMove;
    private float       m_moveStartTime;
    private float       m_moveEndTime;
    public bool         m_bNormalSkill;

    /// <summary>
    /// Vector3.zero means no destination. setDestination supplies one, and doUpdate resets it to
    /// zero to stop moving for the rest of the cast.
    /// </summary>
    public Vector3 m_destination = Vector3.zero;

    public ActionAttack(Actor actor, ActionType eActionType, params object[] param) : base(actor, eActionType, param)
    {
    }

    public override void doStart(params object[] param)
    {
        base.doStart(param);
        m_IsBeginSearch = false;
        m_IsTargetReached = false;
        
        // This runs from ActionBase's constructor, so param[0] is the first extra constructor
        // argument. It is parsed through its string form, so a boxed int and a numeric string both
        // work.
        m_skillId = int.Parse(param[0].ToString());
        if(false == m_masterActor.m_skill.ContainsKey(m_skillId))//创建技能
        {
             LuaFramework.Util.CallMethod("Battle", "createSkill",m_skillId, m_masterActor);
        }
        
        // The dictionary reads below throw if the Lua call did not add the skill.
        m_bNormalSkill  =  m_masterActor.m_skill[m_skillId].m_bNormalSkill;
        m_actionDur      =  m_masterActor.playSkill(m_skillId);
        m_curTime        =  0.0f;
        m_bCanMove       =  m_masterActor.m_skill[m_skillId].m_bCanMove;
        m_moveStartTime  =  m_masterActor.m_skill[m_skillId].m_moveStartTime;
        m_moveEndTime    =  m_masterActor.m_skill[m_skillId].m_moveEndTime;
        m_masterActor.m_bAutoOpenDoor = false;
    }

    public override void playAnim()
    {
        base.playAnim();
    }

    public override void doEnd()
    {
        base.doEnd();
    }

    public void setDestination(Vector3 des)
    {
        m_destination = des;
    }

    public override void doUpdate(float tk)
    {
        base.doUpdate(tk);
        m_curTime += tk;
        if(m_masterActor.m_actorType == ActorType.Player)
        {
            // For these two skill ids, the player's target and m_BeAtks list are cleared on every
            // frame of the cast, not just once.
            if (m_skillId == 1015 || m_skillId == 10151)
            {
                m_masterActor.SetTarget(null);
                m_masterActor.m_BeAtks.Clear();
            }
        }
        // Ends the action on the frame the accumulated time reaches the duration playSkill
        // returned; the move step is skipped on that frame.
        if(m_curTime >= m_actionDur)
        {
            m_masterActor.transSelfAction(ActionType.Idle, null);
            return;
        }

        if (m_bCanMove && !m_destination.Equals(Vector3.zero))
        {
            if (m_curTime >= m_moveStartTime && m_curTime <= m_moveEndTime)
            {
                Vector3 toTarget = m_destination - m_masterActor.transform.position;
                // Only the yaw of the look direction is kept, so the actor turns flat and never
                // tilts toward a destination above or below it.
                Vector3 toTargetEuler = Quaternion.LookRotation(toTarget).eulerAngles;
                toTargetEuler.x = 0;
                toTargetEuler.z = 0;
                m_masterActor.transform.localRotation = Quaternion.Euler(toTargetEuler);

                float move_speed = m_masterActor.getAttrValue("speed");
                // Step length is speed times frame time: speed 5 at tk 0.02 moves 0.1 units
                // forward.
                Vector3 translation = m_masterActor.transform.forward * tk * move_speed;
                 // Moving stops for the rest of the cast, because the destination is cleared, when
                 // the next spot is not walkable for LevelBattle or the actor is within 0.2 units
                 // of the destination.
                 if ( canMove(translation + m_masterActor.gameObject.transform.position) && Vector3.Distance(m_destination, m_masterActor.transform.position) > 0.2f)
                {
                    // Passing this picks the Move overload that runs RealMove3, whose height
                    // checks use this action's m_GroudHeight.
                    SetOnGround(m_masterActor.gameObject, this);
                    Move(translation, true, m_masterActor.gameObject, this);
                }
                else
                    m_destination = Vector3.zero;
            }
            else if (m_curTime >= m_moveEndTime)
                m_destination = Vector3.zero;
       }
    }

    private bool canMove(Vector3 targetPos)
    {
        return LevelBattle.getInstance().canMove(targetPos);
    }
}
