/*
 * Steers an actor along a waypoint list in the horizontal plane. CalculateVelocity moves
 * m_currentWayPoint past points already within reach and picks a look-ahead point on the current
 * segment through CalculateTargetPoint. It returns a velocity along the actor's facing, scaled by
 * how well that facing matches the way to go and by the distance left. It also leaves
 * m_targetDirection for RotateTowards to turn toward. m_currentWayPoint persists between calls, so
 * it must be reset whenever a new path replaces the old one. doUpdate refreshes the ground height
 * each frame.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding;
//抽象种：与A*地图结合，相对简单的实现了移动控制逻辑
public class ActionMoveBase : ActionBase {
	protected Vector3 m_targetDirection;

	public float speed = 1;
	protected int m_currentWayPoint = 1;

	private float m_forwardLook = 1;
	private float m_slowdownDistance = 0.01f;
	private float m_minMoveScale = 0.05f;
	private float m_pickNextWaypointDist = 0.16f;
	private Vector3 m_lastFoundWaypointPosition;

	private float m_lastFoundWaypointTime = -9999;

	protected bool m_IsBeginSearch = false;
	protected bool m_IsCanSearchAgain = true;

	protected bool m_IsTargetReached = false;

	public ActionMoveBase(Actor actor,ActionType eActionType, params object[] param) :base(actor,eActionType, param){
	}

	/// <summary>
	/// Casts down from 20 units above the actor for 30 units on the walk layer, so ground up to 10
	/// units below the actor is found; a miss stores -10000 in m_GroudHeight.
	/// </summary>
	public void CalcHeight(){
		RaycastHit hit;
		Vector3 gravity = new Vector3(0, -1, 0);
		gravity.Normalize();
		
		Vector3 pos = Vector3.zero;
		pos.Set(m_masterActor.transform.position.x, m_masterActor.transform.position.y+20, m_masterActor.transform.position.z);
		if(Physics.Raycast(pos, gravity, out hit,30,ActionBase.m_WalkLayer))
		{
			m_GroudHeight = hit.point.y;
		}
		else
		{
			m_GroudHeight = -10000;
		}
	}
	
	public override void doUpdate(float tk)
	{
		base.doUpdate(tk);
		
		CalcHeight();
	}

	protected Vector3 CalculateVelocity (Vector3 currentPosition,List<Vector3> path) {
		//没有路径
		if (path == null || path.Count == 0) {
			return Vector3.zero;
		}
		Actor actor = m_masterActor;
		List<Vector3> vectorPath = path;
		// vectorPath is the caller's list, so a one-point path gets the current position inserted
		// in place; there is then always a segment from index 0 to 1.
		if (vectorPath.Count == 1) {
			vectorPath.Insert(0,currentPosition);
		}
		// Clamps the index to the range 1 to Count-1, so both ends of the current segment exist.
		if (m_currentWayPoint >= vectorPath.Count) {
			m_currentWayPoint = vectorPath.Count-1;
		}
		if (m_currentWayPoint <= 1) {
			m_currentWayPoint = 1;
		}
		// Skips waypoints closer than 0.16 units horizontally, e.g. one 0.1 away gives 0.01 <
		// 0.0256 and is passed; the last point is never skipped this way.
		while (true) {//找下一个要去的点
			if (m_currentWayPoint < vectorPath.Count-1) {
				float dist2 = XZSqrMagnitude(vectorPath[m_currentWayPoint], currentPosition);
				if (dist2 < m_pickNextWaypointDist*m_pickNextWaypointDist) {
					m_lastFoundWaypointPosition = currentPosition;
					m_lastFoundWaypointTime = Time.time;
					m_currentWayPoint++;
					continue;
				}
			}
			break;
		}
		Vector3 dir = vectorPath[m_currentWayPoint] - vectorPath[m_currentWayPoint-1];
		Vector3 targetPoint = CalculateTargetPoint(currentPosition, vectorPath[m_currentWayPoint-1], vectorPath[m_currentWayPoint]);
		
		dir = targetPoint-currentPosition;
		dir.y = 0;
		float targetDist = dir.magnitude;
		
		// With m_slowdownDistance at 0.01 this stays 1 until the actor is within 0.01 units of the
		// target point; at 0.005 it is 0.5.
		float slowdown = Mathf.Clamp01(targetDist / m_slowdownDistance);
		
		m_targetDirection = dir;
		
		//到终点了
		if (m_currentWayPoint == vectorPath.Count-1 && targetDist<=0.1f) {
			if (!m_IsTargetReached) {
				m_IsTargetReached = true;
				OnTargetReached ();
			}
			return Vector3.zero;
		}

		Vector3 forward = actor.transform.forward;
		float dot = Vector3.Dot(dir.normalized, forward);
		// Facing away still gives 5% speed, so the actor creeps while turning; e.g. speed 1, dot
		// 0.5, slowdown 1 gives 0.5.
		float speed = this.speed * Mathf.Max(dot, m_minMoveScale) * slowdown;
		// Caps the speed at targetDist/(2*deltaTime), e.g. 0.2 units left at deltaTime 0.02 caps
		// it at 5.
		if (Time.deltaTime > 0) speed = Mathf.Clamp(speed, 0, targetDist / (Time.deltaTime*2));
		return forward * speed;
	}
	
	protected void OnTargetReached()
	{
	}
	
	/// <summary>
	/// Squared distance on x and z only, so height differences never affect waypoint picking.
	/// </summary>
	protected float XZSqrMagnitude (Vector3 a, Vector3 b) {
		float dx = b.x-a.x;
		float dz = b.z-a.z;
		return dx*dx + dz*dz;
	}

	/// <summary>
	/// Projects p onto segment a-b at p's height, then looks ahead along the segment by
	/// m_forwardLook minus the sideways gap. Example: segment length 4, p on the line at 25%,
	/// lookAhead 1, offset 0.25+0.25 gives the midpoint. A gap of 1 or more gives the nearest
	/// point, and a zero-length segment returns a.
	/// </summary>
	protected Vector3 CalculateTargetPoint (Vector3 p, Vector3 a, Vector3 b) {
		a.y = p.y;
		b.y = p.y;
		float magn = (a-b).magnitude;
		if (magn == 0) return a;
		
		float closest = AstarMath.Clamp01(AstarMath.NearestPointFactor(a, b, p));
		Vector3 point = (b-a)*closest + a;
		float distance = (point - p).magnitude;

		float lookAhead = Mathf.Clamp(m_forwardLook - distance, 0.0f, m_forwardLook);
		float offset = lookAhead / magn;
		offset = Mathf.Clamp(offset + closest, 0.0f, 1);
		return (b-a) * offset + a;
	}

	/// <summary>
	/// Slerps by ACTOR_ROTATE_SPEED*deltaTime, then zeroes pitch and roll so only yaw changes;
	/// near-zero directions are ignored.
	/// </summary>
	protected void RotateTowards (Vector3 dir) {
		if (dir.magnitude < 0.001f) return;
		
		Actor acotr = m_masterActor;
		Transform tran = acotr.transform;
		Quaternion rotation = tran.rotation;
		Quaternion targetRotation = Quaternion.LookRotation(dir);
		rotation = Quaternion.Slerp(rotation, targetRotation,LevelBattle.getInstance().ACTOR_ROTATE_SPEED * Time.deltaTime);
		
		Vector3 euler = rotation.eulerAngles;
		euler.z = 0;
		euler.x = 0;
		rotation = Quaternion.Euler(euler);
		
		tran.rotation = rotation;
	}
}
