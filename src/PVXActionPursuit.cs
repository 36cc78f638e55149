/*
 * Moves an actor toward a target GameObject along a Seeker path until it is within normal-skill
 * range, then switches to Attack or Idle. doStart stores the target and requests a path, whose
 * result arrives asynchronously through OnPathComplete; doUpdate checks range first, re-plans when
 * the target drifts, and otherwise steps along the waypoints. doEnd reports movement to the server
 * only if the pursuit did not start already in range.
 */
using UnityEngine;
using Pathfinding;
using System.Collections.Generic;

public class PVXActionPursuit : PVXActionMoveBase
{
	public Vector3 m_destination;                               //目标点
    public Seeker m_seekerPath;
    protected List<Vector3> m_path;
    protected bool m_finish = false;
    protected bool m_error = false;
    private  GameObject m_target = null;

    private Vector3 m_prePos = Vector3.zero;
    private Quaternion m_preRotation = Quaternion.identity;
    /// <summary>
    /// Cleared when the actor starts in range, so doEnd then skips the server move report.
    /// </summary>
    private bool m_bRequireSend2Ser = true;
    private float resetTime = 0;
    /// <summary>
    /// Re-plan threshold: after more than 1 second since the last request, a target that moved over
    /// 1.5 units from m_destination triggers resetPath.
    /// </summary>
    private float resetDis = 1.5f;
	public PVXActionPursuit(PVXActor actor, PVXActionType eActionType, params object[] param) : base(actor, eActionType, param)
	{
	}

	public override void doStart(params object[] param)
	{
        base.doStart(param);
		m_target = (GameObject)param [0];
       
        m_IsBeginSearch = false;
        m_IsTargetReached = false;
        m_masterActor.setTarget(m_target);
        if (inAttackRange()) {
            m_bRequireSend2Ser = false;
            return;
        }
        resetPath();
        CalcHeight();
        if (null != m_masterActor) {
            SetOnGround (m_masterActor.gameObject, this);
        }
	}
    public bool inAttackRange() {
        return m_masterActor.isInNormalSkillRange(m_target);
    }
    /// <summary>
    /// Clears the old path and error flags before requesting a new one, so doUpdate waits on a null
    /// m_path until the callback fills it.
    /// </summary>
    private void resetPath() {
        Vector3 tmpTarget = m_target.transform.position;
        m_destination = tmpTarget;
        m_path = null;
        m_currentWayPoint = 1;
        resetTime = 0;
        m_finish = false;
        m_error = false;
        
        if (m_seekerPath == null)
        {
            m_seekerPath = m_masterActor.gameObject.GetComponent<Seeker>();
            if (m_seekerPath == null)
            {
                m_seekerPath = m_masterActor.gameObject.AddComponent<Seeker>();
            }
        }
        m_IsBeginSearch = true;

        Path pathres = m_seekerPath.StartPath(m_masterActor.transform.position, m_destination,OnPathComplete);
        

        // A null request result abandons the pursuit immediately by switching to Idle.
        if (pathres == null)
        {
            m_masterActor.transSelfAction(PVXActionType.Idle);
            return;
        }
    }

    /// <summary>
    /// Callback from the Seeker, filling m_path with the waypoint list on success.
    /// </summary>
    private void OnPathComplete(Path path)
    {
        if (path == null || path.error) { 
        
            // m_path stays null, so doUpdate ends the pursuit in Idle.
            m_error = true;
        }
        else{ 
            m_path = path.vectorPath;
        }
        m_IsTargetReached = false;
    }
    public override void playAnim()
	{
        base.playAnim();
        if (inAttackRange()) {
            if (canAttack()) {
                doAttack();
            }
        }
        else {
            
            m_masterActor.m_animator.Play("run",-1,0);
            
        }
	}


	public override void doEnd()
	{
        base.doEnd();
		if (m_bRequireSend2Ser) {
			sendMoveData2Ser ();
		}
	}

    private bool canAttack() {
        return  m_masterActor.canUseNormalSkill();
    }
    private void doAttack() {
        int skillId = m_masterActor.m_normalSkillId;

        m_masterActor.transSelfAction(PVXActionType.Attack, skillId);
    }

	public override void doUpdate(float tk)
	{
        resetTime += tk;
        base.doUpdate(tk);
        // Range is checked before any movement, so a target that comes within reach ends the
        // pursuit this tick even mid-path.
        if (inAttackRange()) {
            if (canAttack())
            {
                doAttack();
            }
            else {
                m_masterActor.transSelfAction(PVXActionType.Idle, null);
            }
            return;
        }
        else if(resetTime > 1f &&  Vector3.Distance(m_destination, m_target.transform.position) > resetDis){
            resetPath();
            return;
        }else if(m_path == null){
             if (m_error) {
                 m_masterActor.transSelfAction(PVXActionType.Idle);
             }
             return;
        }

        if (m_currentWayPoint < m_path.Count)
        {
            if (m_IsBeginSearch == false) return;

            if (canMove() == false || Vector3.Distance(m_destination, m_masterActor.transform.position) <= 0.1f 
                || m_IsTargetReached == true)
            {
                m_masterActor.transSelfAction(PVXActionType.Idle);
            }
            
            m_prePos = m_masterActor.transform.position;
            Vector3 dir = this.CalculateVelocity(m_masterActor.transform.position, m_path);
            m_preRotation = m_masterActor.transform.rotation;

            this.RotateTowards(m_targetDirection);

            float speed = m_masterActor.m_attr.speed;
            PVXActionBase.Move(dir * tk * speed, true, m_masterActor.gameObject, this);
         
        }
        else
        {
            // Path exhausted: attack if the normal skill is usable, otherwise go Idle.
            m_finish = true;
            if (canAttack())
            {
                doAttack();
            
            }
            else
            {
                m_masterActor.transSelfAction(PVXActionType.Idle, null);
            }
        }
	}

    /// <summary>
    /// Treats the actor as stuck when it moved at most 0.001 units since the last recorded position
    /// (ignoring the initial zero position) and either its yaw changed by less than 1 degree or it
    /// is more than 0.2 units above m_GroudHeight.
    /// </summary>
    private bool canMove() {
        if (!m_prePos.Equals(Vector3.zero) && Vector3.Distance(m_masterActor.transform.position, m_prePos) <= 0.001f)
        {
            if (m_preRotation.eulerAngles.y - m_masterActor.transform.rotation.eulerAngles.y < 1f || m_masterActor.transform.position.y - m_GroudHeight > 0.2f)
            {
                return false;
            }

        }
        return true;
    }
}
