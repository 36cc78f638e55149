/*
 * Actor states built on the FSM base. Idle and die cross-fade an animation on entry, and
 * skill-keep creates and plays the actor's current skill. Move-A* requests a path from a Seeker,
 * then steers the actor along its waypoints on each update. Forward keeps turning the actor toward
 * its target. Every state reaches its Actor by casting m_fsm back to FSMActor, so each must be
 * built with an FSMActor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FSM;
using Pathfinding;

public class FSMActor : FSM.FSM
{
    public Actor m_actor;  //引用了角色

    public FSMActor(Actor actor)
    {
        this.m_actor = actor;
    }


    public override void Init()
    {
    }

    public class StateActorIdle : State
    {

        public StateActorIdle(FSMActor fsm)
            : base(fsm)
        {
           
        }

        public override void OnEnter()
        {
            FSMActor fsm = (FSMActor)m_fsm;
            Actor ator = (Actor)(fsm.m_actor);
            // m_fadeTime is a normalized transition duration, a fraction of the target state's
            // length, not seconds.
            ator.m_animator.CrossFade("idle", m_fadeTime, -1, float.NegativeInfinity);
        }

        public override void OnExit()
        {

        }

        protected float m_fadeTime = 0.05f;

    }

    public class StateActorDie : State
    {
        public StateActorDie(FSMActor fsm)
            : base(fsm)
        {

        }

        public override void OnEnter()
        {
            FSMActor fsm = (FSMActor)m_fsm;
            Actor ator = (Actor)(fsm.m_actor);
            ator.m_animator.CrossFade("die", m_fadeTime, -1, float.NegativeInfinity);
        }

        public override void OnExit()
        {

        }

        protected float m_fadeTime = 0.05f;

    }

    public class StateActorSkillKeep : State
    {
        protected SkillBase m_skill;
        protected UnityEngine.GameObject m_target;
        protected float m_duration;
        protected float m_curTime;
        public StateActorSkillKeep(FSMActor fsm)
            : base(fsm)
        {
        }

        public override void OnEnter()
        {
            FSMActor fsm = (FSMActor)m_fsm;
            Actor ator = (Actor)(fsm.m_actor);
            m_skill = ator.CreateCurSkill();
            //如果没有攻击有效的目标， 直接回到空闲状态
            if (m_skill == null)
            {
                // Switching from inside OnEnter works because SwitchState exits this state and
                // enters slot 0 at once. The inline comment treats that slot as idle.
                fsm.SwitchState(fsm.m_arrState[0]);
                return;
            }
            m_duration = m_skill.m_actionDuration;
            m_target = ator.m_target;

            m_skill.Play();
        }

        public override void OnExit()
        {
            // Resets elapsed time so the next entry starts from zero.
            m_curTime = 0;
        }

        protected float m_fadeTime = 0.05f;
    }

    public class StateActorMoveAStar : State
    {
        /// <summary>
        /// Set by the caller before switching to this state. OnExit resets it to zero.
        /// </summary>
        public Vector3 m_destination;
        public Seeker m_seekerPath;

        protected List<Vector3> m_path;
        protected bool m_finish = false;
        protected bool m_error = false;
        protected float m_fadeTime = 0.05f;
        public float speed = 1;

        /// <summary>
        /// Starts at 1 because steering uses the segment from waypoint index-1 to index.
        /// </summary>
        protected int m_currentWayPoint = 1;

        protected Vector3 m_targetDirection;// Look towards position. Relative to the agents position
        /** Amount of world units to look ahead along the path. 
* If the closest point on the path is a long distance in front  of the agent, the agent will move towards that point instead, 
* but if it is closer than this value, the end of the segment will be used.
*/
        private float m_forwardLook = 1;

        /** Distance from the end of the path where the character starts to slow down */
        private float m_slowdownDistance = 0.6F;

        /** Minimum velocity while following the path (units/s) */
        private float m_minMoveScale = 0.05f;

        private Vector3 m_lastFoundWaypointPosition;
        /** Distance from the ai's current waypoint to the next point along the path will to attempt to move to it (also depends on #forwardLook) */
        private float m_pickNextWaypointDist = 2;

        /** Time since a waypoint was last seen to be near the character.
         * This is used to speed up calculations a bit since we can cache a bit. */
        private float m_lastFoundWaypointTime = -9999;

        public StateActorMoveAStar(FSMActor fsm)
            : base(fsm)
        {
        }

        public override void OnEnter()
        {
            m_path = null;
            // Resets the per-path state, since the same state object is reused on every entry.
            m_currentWayPoint = 1;
            m_finish = false;
            m_error = false;
            FSMActor fsm = (FSMActor)m_fsm;
            Actor ator = (Actor)(fsm.m_actor);
            ator.m_animator.CrossFade("run", m_fadeTime, -1, float.NegativeInfinity);
            if (m_seekerPath == null)
            {
                // The Seeker is looked up, or added, once and then cached for later entries.
                m_seekerPath = ator.gameObject.GetComponent<Seeker>();
                if (m_seekerPath == null)
                {
                    m_seekerPath = ator.gameObject.AddComponent<Seeker>();
                }
            }
            // Path search is asynchronous, so OnUpdate does nothing until OnPathComplete sets
            // m_path.
            m_seekerPath.StartPath(ator.transform.position, m_destination, OnPathComplete);
        }

        public override void OnExit()
        {
            FSMActor fsm = (FSMActor)m_fsm;
            Actor ator = (Actor)(fsm.m_actor);
            m_destination = Vector3.zero;
        }

        public override void OnUpdate(float deltaTime)
        {
            FSMActor fsm = (FSMActor)m_fsm;
            Actor ator = (Actor)(fsm.m_actor);

            if (m_path == null) 
            {
                return; 
            }

            // A one-point path finishes at once. m_finish and m_error are only flags; this state
            // never switches by itself.
            if (m_currentWayPoint >= m_path.Count)
            {
                m_finish = true;
                return;
            }
            Vector3 vel = CalculateVelocity(ator.transform.position);
            // Velocity is computed, then the actor turns, then velocity is recomputed so speed
            // reflects the new facing.
            RotateTowards(m_targetDirection);
            vel = CalculateVelocity(ator.transform.position);
            ActionBase.Move(vel * deltaTime, false, ator.gameObject, (Actor)null);
        }

        public void OnPathComplete(Path path)
        {
            if (path == null || path.error)
            {
                m_error = true;
                return;
            }

            m_path = path.vectorPath;
        }

        protected void RotateTowards(Vector3 dir)
        {
            if(dir == Vector3.zero)
            {
                return;
            }
            FSMActor fsm = (FSMActor)m_fsm;
            Actor ator = (Actor)(fsm.m_actor);
            Transform tran = ator.transform;
            Quaternion rotation = tran.rotation;

            Quaternion targetDic = Quaternion.LookRotation(dir);
            // Uses Time.deltaTime, not the deltaTime passed to OnUpdate. At 60 fps it closes about
            // 8% of the remaining angle each frame.
            rotation = Quaternion.Slerp(rotation, targetDic, 5 * Time.deltaTime);

            //强制x,z方向不进行改变， 只允许平面旋转
            Vector3 euler = rotation.eulerAngles;
            euler.z = 0;
            euler.x = 0;
            rotation = Quaternion.Euler(euler);

            tran.rotation = rotation;
        }

        protected Vector3 CalculateVelocity(Vector3 currentPosition)
        {
            FSMActor fsm = (FSMActor)m_fsm;
            Actor ator = (Actor)(fsm.m_actor);

            // Move to next point in path if we are close to the first point in the path
			while (m_currentWayPoint < m_path.Count - 1)
            {
                float sqrDist = XZSqrMagnitude(m_path[m_currentWayPoint], currentPosition);
                if (sqrDist < (m_pickNextWaypointDist * m_pickNextWaypointDist))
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

            // Direction to the next waypoint
            Vector3 dir = m_path[m_currentWayPoint] - ator.transform.position;
            // Calculate the best target point to move towards
			Vector3 targetPoint = CalculateTargetPoint(currentPosition, m_path[m_currentWayPoint-1], m_path[m_currentWayPoint]);
            dir = targetPoint - currentPosition;
            dir.y = 0;
            // Horizontal distance to the target point.
            float speedFactor = dir.magnitude;

            // Scales speed down near the target: at 0.3 units it is 0.5, and from 0.6 units on it
            // is 1.
            float slowdown = Mathf.Clamp01(speedFactor / m_slowdownDistance);

            m_targetDirection = dir;

            // Calculate the velocity
            // Takes rotation into account
            // Will respect maximum speed
            Vector3 forward = ator.transform.forward;
            float dot = Vector3.Dot(dir.normalized, forward);
            // Facing away gives a negative dot, so m_minMoveScale keeps a crawl of 5% instead of
            // stopping. For example, speed 1 facing the target at distance 0.3 gives 1 × 1 × 0.5 =
            // 0.5.
            float sp = speed * Mathf.Max(dot, m_minMoveScale) * slowdown;
            if (Time.deltaTime > 0)
            {
                // Caps the speed so one frame covers at most half the remaining distance. At dt
                // 0.02 and distance 0.3 the cap is 7.5.
                sp = Mathf.Clamp(sp, 0, speedFactor / (Time.deltaTime * 2));
            }
            // Moves along the current facing rather than dir, so path following relies on
            // RotateTowards.
            return forward * sp;
        }

        /** Calculates a position to move towards */
        protected Vector3 CalculateTargetPoint (Vector3 p, Vector3 a, Vector3 b) {
			// Flattens the segment to the agent's height so only horizontal offsets count.
			a.y = p.y;
			b.y = p.y;
			
			float magn = (a-b).magnitude;
			if ( magn == 0 ) {
				return a;
			}
			
			// Projection factor of p onto segment ab, clamped to the segment.
			float closest = AstarMath.Clamp01 ( AstarMath.NearestPointFactor (a,b,p));
			Vector3 point = (b-a)*closest + a;
			float distance = (point - p).magnitude;
			
			// Looks further ahead the closer the agent is to the path. With a=(0,0,0), b=(4,0,0)
			// and p=(1,0,0.5): closest is 0.25, distance 0.5, lookAhead 0.5, offset 0.375, so the
			// target is (1.5,0,0).
			float lookAhead = Mathf.Clamp(m_forwardLook - distance,0,m_forwardLook);
			
			float offset = lookAhead / magn;
			offset = Mathf.Clamp(offset + closest, 0.0f, 1.0f);
			return (b-a)*offset + a;
		}

        protected float XZSqrMagnitude(Vector3 a, Vector3 b)
        {
            float dx = b.x - a.x;
            float dz = b.z - a.z;
            // Squared horizontal distance; y is ignored and no square root is needed.
            return dx * dx + dz * dz;
        }
    }



    public class StateActorForward : State
    {
        /// <summary>
        /// Used as the Slerp factor per second. Slerp clamps t to 1, so at normal frame rates the
        /// turn completes in a single frame.
        /// </summary>
        public float m_speed = 720; 

        public StateActorForward(FSMActor fsm)
            : base(fsm)
        {
           
        }

        public override void OnEnter()
        {
            FSMActor fsm = (FSMActor)m_fsm;
            Actor ator = (Actor)(fsm.m_actor);
            
        }

        public override void OnExit()
        {
           
        }

        public override void OnUpdate(float deltaTime)
        {
            FSMActor fsm = (FSMActor)m_fsm;
            Actor ator = (Actor)(fsm.m_actor);
            // Requires m_target to be set for as long as this state is active.
            RotateTowards(ator.m_target.transform.position - ator.transform.position);
        }

        protected void RotateTowards(Vector3 dir)
        {
            if (dir == Vector3.zero)
            {
                return;
            }
            FSMActor fsm = (FSMActor)m_fsm;
            Actor ator = (Actor)(fsm.m_actor);
            Transform tran = ator.transform;
            Quaternion rotation = tran.rotation;

            Quaternion targetDic = Quaternion.LookRotation(dir);
            rotation = Quaternion.Slerp(rotation, targetDic, m_speed * Time.deltaTime);

            //强制x,z方向不进行改变， 只允许平面旋转
            Vector3 euler = rotation.eulerAngles;
            euler.z = 0;
            euler.x = 0;
            rotation = Quaternion.Euler(euler);

            tran.rotation = rotation;
        }
    }
}
