//************************************************************
//                         华丽的分割线 
//************************************************************

using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// This is the path-following move. doStart parses the first three params, through ToString, as the
/// destination and asks the Seeker for a path. OnPathComplete stores the waypoints. Each doUpdate
/// then steers along them with CalculateVelocity, RotateTowards and the ground-checked Move, and
/// switches to Idle when the actor is stuck, has arrived, or has run out of waypoints.
/// </summary>
public class PVXActionMove : PVXActionMoveBase
{
    // 行为目标
    public Vector3 m_destination;   // 目的地坐标。

    public Seeker m_seekerPath;     // 寻路组件
    protected List<Vector3> m_path; // 路径

    protected bool m_finish;
    protected bool m_error;

    private Vector3 m_prePos = Vector3.zero;
    private Quaternion m_preRotation = Quaternion.identity;

    public PVXActionMove(PVXActor actor, PVXActionType eActionType, params System.Object[] param)
        : base(actor, eActionType, param) { }

    public override void  doStart(params System.Object[] param)
    {
        base.doStart(param);

        // 初始位置
        m_IsBeginSearch = false;
        m_IsTargetReached = false;
        // 此项保留不然在Action返回的时候会loop
        m_bCalPathEnd = false;

        float x = float.Parse(param[0].ToString());
        float y = float.Parse(param[1].ToString());
        float z = float.Parse(param[2].ToString());
        // 设置目的地
        m_destination = new Vector3(x, y, z);

        // 重置状态 
        resetPath();

        // 初始目标点的离地高度
        CalcHeight();

        if (null != m_masterActor)
        {
            PVXActionBase.SetOnGround(m_masterActor.gameObject, this);
        }
    }

    /// <summary>
    /// If the path has an error, m_path stays null from resetPath, so doUpdate keeps returning
    /// early and the actor does not move.
    /// </summary>
    private void OnPathComplete(Pathfinding.Path path)
    {
        if (!path.error)
        {
            m_path = path.vectorPath;
        }

        m_IsTargetReached = false;

        m_bCalPathEnd = true;
    }

    public override void playAnim()
    {
        base.playAnim();
        if (m_masterActor.m_animator != null)
        {
            m_masterActor.m_animator.Play("run", -1, 0.0f);
        }
    }

    private void resetPath()
    {
        // Index 1 is the first target, because a path's first point is its start. Steering follows
        // the segment from index i-1 to index i.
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

        // The flag is raised before StartPath. This lets doUpdate run its base height and
        // position-sync logic even if the callback arrives in a later frame.
        m_IsBeginSearch = true;
        m_seekerPath.StartPath(m_masterActor.transform.position, m_destination, this.OnPathComplete);
    }

    public override void doEnd()
    {
        base.doEnd();
        sendMoveData2Ser();
    }

    public override void doUpdate(float tk)
    {
        if (!m_IsBeginSearch)
        {
            return;
        }

        base.doUpdate(tk);

        if (m_path == null)
        {
            // 寻到目标点前异常
            return;
        }

        // check if we have a valid path left
        if (m_currentWayPoint < m_path.Count)
        {
            //检查是否可以移动
            if (!canMove() || m_IsTargetReached)
            {
                m_masterActor.transSelfAction(PVXActionType.Idle);
                return;
            }


            // store the old position
            m_prePos = m_masterActor.transform.position;


            Vector3 vel = CalculateVelocity(m_masterActor.transform.position, m_path);

            m_preRotation = m_masterActor.transform.rotation;

            RotateTowards(m_targetDirection);

            float speed = m_masterActor.m_attr.speed;

            // MyMove action
            PVXActionBase.Move(vel * tk * speed, true, m_masterActor.gameObject, this);
        }
        else
        {
            // The waypoint index has passed the end of the path, so the move is complete.
            m_finish = true;
            m_masterActor.transSelfAction(PVXActionType.Idle);

            var rb = m_masterActor.GetComponent<Rigidbody>();
            if (rb != null)
            {
                rb.velocity = Vector3.zero;
            }
           
        }
    }
    
    private bool canMove()
    {
        // On the first frame m_prePos is still zero, so the actor is allowed to move.
        if (!m_prePos.Equals(Vector3.zero))
        {
            // The actor counts as stuck when it moved at most 0.001 since the last frame and also
            // either turned less than 1 degree or stands more than 0.2 above the ground. For
            // example, a yaw of 90 then 90 gives a difference of 0, which returns false.
            if (Vector3.Distance(m_masterActor.transform.position, m_prePos) <= 0.001f)
            {
                if (m_preRotation.eulerAngles.y - m_masterActor.transform.rotation.eulerAngles.y < 1.0f || m_masterActor.transform.position.y - m_GroudHeight > 0.2f)
                {
                    return false;
                }

            }
        }
        return true;
    }

}
