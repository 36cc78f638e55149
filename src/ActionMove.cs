/*
 * Walks an actor to a point given as three numeric params, following a path computed
 * asynchronously by the A* Pathfinding Seeker. Starting the action requests the path and snaps the
 * actor to ground. OnPathComplete stores the waypoints, and for the player with the minimap open
 * sends a dotted route to Lua, or falls back to Idle on error. Each update steers along the
 * waypoints through ActionMoveBase and detours around obstacles ahead. It returns to Idle once the
 * last waypoint is passed, the destination is within 0.1, or the actor stalls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActionMove : ActionMoveBase
{
    public Vector3 m_destination;
    public Seeker m_seekerPath;

    /// <summary>
    /// Null until the path callback arrives; movement is skipped while it is null.
    /// </summary>
    protected List<Vector3> m_path;
    
    protected bool m_finish;
    protected bool m_error;
    /// <summary>
    /// Position and rotation from the previous update, used by canMove to detect a stalled actor; a
    /// zero position means not yet recorded.
    /// </summary>
    private Vector3 m_prePos = Vector3.zero;
    private Quaternion m_preRotation = Quaternion.identity;
  
    public ActionMove(Actor actor, ActionType eActionType, params object[] param)
        : base(actor, eActionType, param)
    {
    }

    public override void doStart(params object[] param)
    {
        base.doStart(param);
        m_IsBeginSearch = false;
        m_IsTargetReached = false;
        if (m_masterActor.m_actorType == ActorType.Player)
        {
             // Each move start clears the player's m_BeAtks list.
             m_masterActor.m_BeAtks.Clear();//删除跟随怪物列表
        }
        // The three params are parsed via their string form into the target x, y and z.
        float targetX = float.Parse(param[0].ToString());
        float targetY = float.Parse(param[1].ToString());
        float targetZ = float.Parse(param[2].ToString());
        m_destination = new Vector3(targetX, targetY, targetZ); 

        resetPath();
        // SetOnGround uses m_GroudHeight and does nothing while it is still below -100.
        CalcHeight();
        if (null != m_masterActor)
        {
            SetOnGround(m_masterActor.gameObject, this);
        }
    }

    private void OnPathComplete(Pathfinding.Path path)
    {
        // Lets resetPath issue another request now that this one has returned, whether or not it
        // failed.
        m_IsCanSearchAgain = true;
        if (!path.error)
        {
            m_path = path.vectorPath;
            
            m_masterActor.gameObject.SendMessage("PrintPath", m_path, SendMessageOptions.DontRequireReceiver);

            if (m_masterActor.m_bOpenMinimap && m_masterActor.m_actorType == ActorType.Player)
            {
                GameObject map1 = GameObject.Find("map1");
                if (map1)
                {
                    List<Vector3> newPath = new List<Vector3>();

                    Transform trans = map1.transform;
                    // Helper dots are spaced 16 minimap units apart along each segment.
                    float sub = 2*8;//保证两个点直线位置上一定有至少一个辅助点
                    float sx = 0, sy = 0;
                    int index = 0;
                    Vector3 vec = Vector3.one;
                    foreach (var pos in m_path)
                    {
                        Vector3 actpos = trans.InverseTransformPoint(pos);
                        // Path points are taken into map1's local space, and their x and z, scaled
                        // by 8, become the minimap's x and y.
                        float x = actpos.x * 8, y = actpos.z * 8;
                        if (index > 0)
                        { 
                            float dx = x - sx;
                            float dy = y - sy;
                             
                            float adx = (Mathf.Abs(dx));
                            float ady = (Mathf.Abs(dy));
                            float f = Mathf.Pow(adx, 2);
                            float f2 = Mathf.Pow(ady, 2);
                            float power = Mathf.Sqrt(f + f2);                 
                            // c dots are placed every 16 units, counting back from the current
                            // point. From (0,0) to (40,0), power is 40 and c is 2; percent is 0.6
                            // then 0.2, giving dots at x 16 and 32.
                            int c = (int)(power / sub);

                            for (int i = 0; i < c; i++)
                            {
                                float percent = (power - sub * (1 + i)) / power;
                                float mbx = x - dx * percent;
                                float mby = y - dy * percent;                                
                                vec = new Vector3(mbx, mby, 0);
                                newPath.Add(vec);
                            }
                        }

                        sx = x;
                        sy = y;

                        if (index > 0)
                        {
                            Vector3 newPoint = new Vector3(sx, sy, 0);
                            // The point itself is added only if it lies more than 12 from the last
                            // dot made; in the example, (40,0) is 8 from (32,0) and is skipped.
                            // vec keeps its value across segments, so when a segment makes no dots
                            // the comparison uses an earlier one.
                            if (Vector3.Distance(vec, newPoint) > 12f)
                            {
                                newPath.Add(newPoint);
                            }
                        }
                        else
                        {
                            // The first path point is always added.
                            newPath.Add(new Vector3(sx, sy, 0));
                        }

                        index++;
                    }
                    LuaFramework.Util.CallMethod("Battle", "setMinimapDot", newPath);
                }

                
            }
        }
        else
        {
            // A failed search ends the move and asks Lua's GuideManager to pause route drawing for
            // 3 seconds.
            m_masterActor.transSelfAction(ActionType.Idle);
            LuaFramework.Util.CallMethod("GuideManager", "PauseDrawRoad", 3.0f);
        }
        m_IsTargetReached = false;
    }

    public override void playAnim()
    {
        base.playAnim();
        m_masterActor.m_animator.Play("run", -1, 0.0f);
    }


    private void resetPath()
    {
        // Only one request may be outstanding; a call while one is pending changes nothing.
        if (!m_IsCanSearchAgain)
            return;

        // Starts at index 1, so the first entry of the returned path is not used as a target.
        m_currentWayPoint = 1;
        m_finish = false;
        m_error = false;
        m_path = null;
        if (m_seekerPath == null)
        {
            // Reuses the actor's Seeker, or adds one on first use.
            m_seekerPath = m_masterActor.gameObject.GetComponent<Seeker>();
            if (m_seekerPath == null)
            {
                m_seekerPath = m_masterActor.gameObject.AddComponent<Seeker>();
            }
        }
        m_masterActor.gameObject.SendMessage("ResetAllSphere", SendMessageOptions.DontRequireReceiver);
        m_IsBeginSearch = true;
        m_IsCanSearchAgain = false;
        // The result arrives later through OnPathComplete, not within this call.
        m_seekerPath.StartPath(m_masterActor.transform.position, m_destination, OnPathComplete);
    }

    public override void doEnd()
    {
        base.doEnd();
        if (m_masterActor.m_actorType == ActorType.Player)
        {
            ((PlayerController)m_masterActor).showXunLuEff(false);
            LuaFramework.Util.CallMethod("UI.UIBattle", "ShowAutoDescribe1", false);
        }
    }

    public override void doUpdate(float tk)
    {
        // The player's normal attack is tried every frame, even before a path exists.
        if (m_masterActor.m_actorType == ActorType.Player)
        { 
             ((PlayerController)m_masterActor).useNormalSkill();
        }
        if (!m_IsBeginSearch)
            return;

        base.doUpdate(tk);

        if (m_path == null)
        {
            return;
        }

        if (m_currentWayPoint < m_path.Count)
        {
            // Stops when canMove reports a stall, the destination is within 0.1, or
            // m_IsTargetReached is set.
            if (!canMove() || (Vector3.Distance(m_masterActor.transform.position, m_destination) < 0.1) || m_IsTargetReached == true)
            {
                m_masterActor.transSelfAction(ActionType.Idle);
                return;
            }
      
            // Recorded before moving, so the next frame's canMove can tell whether this step moved
            // the actor.
            m_prePos = m_masterActor.transform.position;
            Obstacles obstacle = GetObstacleInRange();
            // An obstacle in range adds a detour waypoint at the current index before the velocity
            // is computed.
            if (obstacle != null)
                InsertPath(obstacle, GetObstacleVector(obstacle));
            Vector3 targetVelocity = CalculateVelocity(m_masterActor.transform.position, m_path);

            //////两个角色的旋转方向
            m_preRotation = m_masterActor.transform.rotation;

            // m_preRotation was saved before this turn, so next frame's canMove compares the yaw
            // from before and after it.
            RotateTowards(m_targetDirection);

            float move_speed = m_masterActor.getAttrValue("speed");
            Vector3 translation = targetVelocity * tk * move_speed;
            // Passing this selects RealMove3, so steps are checked against m_GroudHeight and may
            // be pushed forward onto walkable ground.
            ActionBase.Move(translation, true, m_masterActor.gameObject, this);
        }
        else
        {
            // Past the last waypoint the move is complete, and the rigidbody is also stopped.
            m_finish = true;
            m_masterActor.transSelfAction(ActionType.Idle);
            Rigidbody b = m_masterActor.GetComponent<Rigidbody>();
            if (b != null)
            {
                b.velocity = Vector3.zero;
            }
        }
    }

    private bool canMove()
    {
        // If the actor moved no more than 0.001 since the previous update, it counts as stuck when
        // the yaw before the last turn minus the current yaw is under 1 degree, or when it stands
        // more than 0.2 above the ground height.
        if (!m_prePos.Equals(Vector3.zero))
        {
            if (Vector3.Distance(m_masterActor.transform.position, m_prePos) <= 0.001f)
            { 
                if (m_preRotation.eulerAngles.y - m_masterActor.transform.rotation.eulerAngles.y < 1 || m_masterActor.transform.position.y - m_GroudHeight > 0.2f)
                {
                    return false;
                }
            }
        }

        return true;
    }

    public Vector3[] Path
    {
        get
        {
            if (m_path == null)
            {
                return null;
			}
            // Returns a copy, so callers cannot alter the path being followed.
            return m_path.ToArray();
        }
    }

    private Vector3 GetObstacleVector(Obstacles obstacle)
    {
        Vector3 vector = Vector3.zero;
        Vector3 vFPos = m_masterActor.transform.InverseTransformPoint(obstacle.transform.position);
        Vector3 h = Vector3.zero;
        // An obstacle on the actor's left (local x below 0) gives a push to its right, one on the
        // right gives left, and one dead ahead gives right; the result is turned into a world
        // direction.
        if (vFPos.x < 0)
            h = new Vector3(1, 0, 0);
        else if (vFPos.x > 0)
            h = new Vector3(-1, 0, 0);
        else
            h = new Vector3(1, 0, 0);
        vector += m_masterActor.transform.TransformDirection(h);
        return vector;
    }

    private Obstacles GetObstacleInRange()
    {
        Obstacles o = null;
        float dist = float.PositiveInfinity;
        List<Obstacles> list = LevelBattle.getInstance().obstacleList;
        // Keeps only obstacles that pass CheckObstacleState, lie ahead (local z at least 0), are
        // within their radius sideways, and report the actor in range, then picks the nearest by
        // distance.
        foreach (Obstacles obstacle in list)
        {
            if (CheckObstacleState(obstacle) == false)
                continue;

            Vector3 vFPos = m_masterActor.transform.InverseTransformPoint(obstacle.transform.position);
            if (vFPos.z < 0)
                continue;
            if (Mathf.Abs(vFPos.x) > obstacle.Radious)  //障碍物的半径，在前方的时候，横向的距离，在障碍物范围外么？
                continue;

            float tmpdist = Vector3.Distance(obstacle.transform.position, m_masterActor.transform.position);
            if (obstacle.InRange(m_masterActor.transform.position) && tmpdist < dist)
            {
                dist = tmpdist;
                o = obstacle;
            }
        }
        return o;
    }

    private bool CheckObstacleState(Obstacles obstacle)
    {
        // Only obstacles targeting ObstacleTarget.One count, and only for the player.
        if (obstacle.mTarget == ObstacleTarget.One && m_masterActor.m_actorType == ActorType.Player)
        {
            return true;
        }
        return false;
    }

    private void InsertPath(Obstacles obstacle, Vector3 direction)
    {
        // The detour point lies radius plus Offset to the chosen side of the obstacle centre, then
        // Offset further along the actor's forward. It is inserted at m_currentWayPoint so it is
        // visited next.
        if (m_path == null)
            return;
        // No detour is added when the final waypoint itself is inside the obstacle.
        if (obstacle.InRange(m_path[m_path.Count - 1]))
            return;
        //方向 * 半径 = 离障碍物的距离 + 障碍物附加的点向前10
        m_path.Insert(m_currentWayPoint, obstacle.transform.position + direction * (obstacle.Radious + Obstacles.Offset) + m_masterActor.transform.forward * Obstacles.Offset);
    }
}
