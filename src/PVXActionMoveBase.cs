//************************************************************
//                         华丽的分割线 
//************************************************************

using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Shared steering for the path and joystick moves. It covers the ground height under the actor,
/// throttled position reports through Lua, waypoint velocity with look-ahead, and yaw-only turning.
/// </summary>
public class PVXActionMoveBase : PVXActionBase 
{
    protected int m_currentWayPoint = 1;

    public float speed = 1;

    /// <summary>
    /// m_forwardLook is how far ahead along the segment the steering aims. m_minMoveScale is the
    /// lowest forward factor when the actor faces away. A next-waypoint distance of 0.16 compares
    /// against a squared value of 0.0256.
    /// </summary>
    private float m_forwardLook = 1.0F;
    private float m_slowdownDistance = 0.01F;
    private float m_minMoveScale = 0.05F;
    private float m_pickNextWaypointDist = 0.16f;

    Vector3 m_lastFoundWaypointPosition;

    float m_lastFoundWaypointTime = -9999;
    protected Vector3 m_targetDirection;
    

    protected bool m_IsBeginSearch = false;    // 找到路径进入寻找中

    protected bool m_IsTargetReached = false;  // 寻到目标点

    // 上一个坐标 定时发送给服务器
    Vector3 m_lastPos;
    public PVXActionMoveBase(PVXActor actor, PVXActionType eActionType, params System.Object[] param)
        : base(actor, eActionType, param) 
    {
        // This runs after doStart has finished, because the base constructor calls doStart first.
        m_lastPos= actor.transform.position;
    }
    // 目标点所在的地面高度
    public void CalcHeight()
    {
        
        // The ray starts 10 above the actor's own position, not the destination, and is 20 long.
        // It therefore finds walkable ground within 10 units above or below the actor; otherwise
        // the unknown sentinel is stored.
        RaycastHit _hitInfo;
        Vector3 dir = new Vector3(0, -1, 0);
        dir.Normalize();
        Vector3 srcPos = Vector3.zero;  // 发射点位置 根据玩家或其他类型的个体计算发射点的位置, 线段检测的结果发生变化
        srcPos.Set(m_masterActor.transform.position.x, m_masterActor.transform.position.y + 10, m_masterActor.transform.position.z);  
        if (Physics.Raycast(srcPos, dir, out _hitInfo, 20, m_WalkLayer))
        {
            m_GroudHeight = _hitInfo.point.y;
        }
        else
        {
            m_GroudHeight = -10000.0f;
        }
    }

    public override void  doUpdate(float tk)
    {
        base.doUpdate(tk);
        // 实时计算高度
        CalcHeight();
        // Reports are throttled by distance. With speed 4, the position is sent each time the
        // actor has moved 1 unit since the last report.
        if (m_masterActor.m_bSelfPlayer
            && Vector3.Distance(m_lastPos, m_masterActor.transform.position) >= m_masterActor.m_attr.speed/4)
        {
            m_lastPos = m_masterActor.transform.position;
            sendMoveData2Ser();

        }
    }

    public void sendMoveData2Ser()
    {
        if (!m_masterActor.m_bSelfPlayer)
        
            return;

        var rt = m_masterActor.getCurRoomTransform();
        if (rt)
        {
            // The room transform's name must parse as an integer room id. The position is sent in
            // that room's local space, and the actor is then parented under the room.
            int rid = int.Parse(rt.name);
            var rp = rt.InverseTransformPoint(m_masterActor.transform.position);
            LuaFramework.Util.CallMethod("PVXBattleModel", "playerMoveTo", rid, rp);
            m_masterActor.transform.parent = rt;
        }
    }

    protected Vector3 CalculateVelocity(Vector3 currentPosition, List<Vector3> path)
    {
        if (path == null || path.Count == 0) return Vector3.zero;

        PVXActor master = m_masterActor;
        List<Vector3> fixedPath = path;

        // fixedPath is the same list object as path, so this insert also changes the caller's
        // list. It gives a one-point path a start segment.
        if (fixedPath.Count == 1)
        {
            fixedPath.Insert(0, currentPosition);
        }

        // Clamp the waypoint index in case the path has changed and the AI has not yet reacted to it in Update (e.g when a repath is done)
        if (m_currentWayPoint >= fixedPath.Count) m_currentWayPoint = fixedPath.Count - 1;
        if (m_currentWayPoint < 1) m_currentWayPoint = 1;

        //执行下下个点吧

        while (true)
        {
            // 检查是否往前移动
            if (m_currentWayPoint < fixedPath.Count - 1)
            {
                // XZSqrMagnitude includes y, so the 0.16 pick distance is measured in 3D. The loop
                // skips every waypoint already within that distance but never moves past the last
                // one.
                float dist = XZSqrMagnitude(fixedPath[m_currentWayPoint], currentPosition);
                if (dist < m_pickNextWaypointDist * m_pickNextWaypointDist)
                {
                    m_lastFoundWaypointPosition = currentPosition;
                    m_lastFoundWaypointTime = Time.time;
                    m_currentWayPoint++;
                }
                else
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }

        Vector3 waypoint = fixedPath[m_currentWayPoint] - fixedPath[m_currentWayPoint - 1];

        // 计算 因为碰撞的因此距离新的格子
        Vector3 targetPoint = CalculateTargetPoint(currentPosition, fixedPath[m_currentWayPoint - 1], fixedPath[m_currentWayPoint]);
        waypoint = targetPoint - currentPosition;
        waypoint.y = 0;

        float magn = waypoint.magnitude;

        // 给出速度值阻止过度修正
        float slowdown = Mathf.Clamp01(magn / m_slowdownDistance);

        // 存储方向
        m_targetDirection = waypoint;
        
        // Check if we should close in on the next point in
        // the path if close enough
        if (m_currentWayPoint == fixedPath.Count - 1 && magn <= 0.1f)
        {
            if (!m_IsTargetReached)
            {
                m_IsTargetReached = true;
                OnTargetReached();
            }
            return Vector3.zero;
        }
        
        // 因为目标进入误差范围故直接到达模型的意思 逻辑是当前位置所在网格的权值 以 当前玩家所在位置的
        // 前方的点距离当前角色的位置的距离影响（也就是前方方向向量） 所谓相差一度前方方向向量为1 相差180方向导致模型向新的网格走
        // 根据权值高低 来模拟 玩家当前位置处于新的网格位置时角色突然转向 否则角色直接向前跑
        Vector3 dir = master.transform.forward;

        float dot = Vector3.Dot(waypoint.normalized, dir);

        float speed = this.speed * Mathf.Max(dot, m_minMoveScale) * slowdown;

        //防止策划修改移动速度
        if (Time.deltaTime > 0)
        {
            // Speed is capped so one frame covers at most half the remaining distance. With 0.5
            // left and deltaTime 0.02, the cap is 12.5.
            speed = Mathf.Clamp(speed, 0, magn / (Time.deltaTime * 2));

        }
        return dir * speed;
    }
    //准备到达目标点了
    protected void OnTargetReached()
    {
    }
    protected float XZSqrMagnitude(Vector3 a, Vector3 b)
    {
        return Vector3.SqrMagnitude(a - b);

    }
    /// <summary>
    /// p is projected onto segment a-b, then the aim point is pushed further along by m_forwardLook
    /// minus the off-line distance. For example, with a=(0,0,0), b=(4,0,0) and p=(1,0,0.5), the
    /// projection factor is 0.25 and the distance 0.5, giving offset 0.375 and the point (1.5,0,0).
    /// Being 1 or more off the line aims at the projection itself.
    /// </summary>
    protected Vector3 CalculateTargetPoint(Vector3 p, Vector3 a, Vector3 b)
    {
        float magn = (a - b).magnitude;
        if (magn == 0) return a;


        float closest1 = Mathf.Clamp01(Pathfinding.AstarMath.NearestPointFactor(a, b, p));
        Vector3 point1 = (b - a) * closest1 + a;

        float distance = (point1 - p).magnitude;


        float closest = Mathf.Clamp(m_forwardLook - distance, 0.0F, m_forwardLook);

        float offset = closest / magn;
        offset = Mathf.Clamp(offset + closest1, 0, 1);
        return (b - a) * offset + a;
    }

    protected void RotateTowards(Vector3 dir)
    {
        if (dir.magnitude < 0.001f)
        {
            //No need to look if the direction is zero
            return;
        }

        PVXActor actor = m_masterActor;

        Transform trans = actor.transform;

        Quaternion rot = trans.rotation;
        Quaternion toTarget = Quaternion.LookRotation(dir);

        // Each frame turns 8*deltaTime of the way toward the target. Pitch and roll are then
        // zeroed, so only yaw changes.
        rot = Quaternion.Slerp(rot, toTarget, 8 * Time.deltaTime);

        Vector3 euler = rot.eulerAngles;
        euler.z = 0;
        euler.x = 0;
        rot = Quaternion.Euler(euler);

        trans.rotation = rot;
    }
}
