/*
 * Runs a monster's behaviour as a state machine whose six states sit at fixed indices in
 * m_arrState: 0 idle, 1 walk to m_destination, 2 skill, 3 chase m_target, 4 random patrol, 5
 * leashed pursuit. States switch by index, so the order built in Init is a contract every nested
 * class relies on. Idle chooses by priority between chasing a target, walking to a set destination
 * and patrolling; movement states fall back to idle when done or when pathing fails, and the chase
 * states enter the skill state on reaching the target. An m_destination equal to Vector3.zero
 * means no move order is pending.
 */
using System;
using UnityEngine;

public class FSMMonster : FSMActor
{
	MonsterController m_monster;
	public FSMMonster(MonsterController actor) : base(actor)
	{
		m_monster = actor;	
	}
	public override void Init () 
	{
		// Reordering these slots changes what every SwitchState(m_arrState[n]) call in the nested
		// states means.
		m_arrState = new FSM.State[6];
		
		m_arrState[0] = new StateMonsterIdle(this);
		m_arrState[1] = new StateMonsterMoveAStar(this);
		m_arrState[2] = new StateActorSkill(this);
		m_arrState[3] = new StateMonsterMoveToTargetAStar(this);
		m_arrState[4] = new StateMonsterPatrolRandom(this);
		m_arrState[5] = new StateMonsterPursue(this);
		
		SwitchState(m_arrState[0]);		
	}

	/// <summary>
	/// A refused skill request is dropped by clearing m_curSkillId, and the monster returns to
	/// idle.
	/// </summary>
	public override void toStateActorSkill()
	{
		if(m_monster.canUseSkill())
		{
			SwitchState(m_arrState[2]);
		}
		else
		{
			m_monster.m_curSkillId = 0;
			SwitchState(m_arrState[0]);
		}
	}

	public class StateMonsterIdle : FSMActor.StateActorIdle
	{
		public StateMonsterIdle(FSMActor fsm) : base (fsm){}

		private float m_lastPatrol = 0;
		private float m_internalPatrol = 1f;

		public override void OnEnter()
		{
			base.OnEnter();
			// Entering at t=10 with a random 0.3 sets m_lastPatrol to 10.3, so patrol starts after
			// 11.3; the wait varies between 1 and 2 seconds.
			m_lastPatrol = Time.realtimeSinceStartup + UnityEngine.Random.Range(0f,m_internalPatrol);
		}

		public override void OnUpdate(float deltaTime)
		{
			FSMActor fsm = (FSMActor)m_fsm;
			Actor actor = fsm.m_actor;
			// Priority: a target while a skill is usable, then a destination farther than 0.2,
			// then the patrol timer.
			if(actor.m_target != null && actor.canUseSkill())
			{
				fsm.SwitchState(fsm.m_arrState[3]);
				return;
			}			
			else if(actor.m_destination != Vector3.zero && Vector3.Distance(actor.m_destination,actor.transform.position) > 0.2f)
			{
				fsm.SwitchState(fsm.m_arrState[1]);
				return;
			}
			else if(m_lastPatrol + m_internalPatrol < Time.realtimeSinceStartup)
			{
				fsm.SwitchState(fsm.m_arrState[4]);
				return;
			}
			
		}
	}

	public class StateMonsterPatrolRandom : FSMActor.StateActorMoveAStar
	{
		/// <summary>
		/// Points visited per patrol; m_pointCount counts points started, including the first
		/// picked in OnEnter.
		/// </summary>
		public int m_pointNum = 5;
		private int m_pointCount = 0;
		private Vector3 m_posOrigin;
		public StateMonsterPatrolRandom(FSMActor fsm) : base(fsm)
		{
			//小怪游荡数据写死
			Actor actor = fsm.m_actor;
			// The origin is the actor's position when Init built the states, not when patrol
			// begins, so every patrol stays around that point.
			m_posOrigin = actor.transform.position;
			speed = 0.5f;
		}
		
		public override void OnEnter()
		{
			// Clears path state left by the base mover so the new path starts fresh.
			m_path = null;
			m_currentWayPoint = 1;
			m_finish= false;
			m_error= false;
			m_pointCount = 0;
			FSMActor fsm = (FSMActor)m_fsm;
			Actor actor = fsm.m_actor;
			actor.m_animator.CrossFade("run",m_fadeTime, -1 , float.NegativeInfinity);
			
			m_destination = RandomPosition(m_posOrigin);
			// The Seeker is looked up once and added if the actor has none, then reused for later
			// paths.
			if(m_seekerPath == null)
			{
				m_seekerPath = actor.gameObject.GetComponent<Seeker>();;
				if(m_seekerPath == null)
				{
					m_seekerPath = actor.gameObject.AddComponent<Seeker>();
				}
			}
			m_seekerPath.StartPath(actor.transform.position,m_destination,OnPathComplete);

			m_pointCount ++;
		}
		
		public override void OnUpdate(float deltaTime)
		{
			base.OnUpdate(deltaTime);
			FSMActor fsm = (FSMActor)m_fsm;
			Actor actor = fsm.m_actor;
			// Flattening height makes the 0.1 arrival check measure only horizontal distance.
			m_destination.y = actor.transform.position.y;
			// Any target ends patrol, without the canUseSkill check that idle applies.
			if(actor.m_target != null)
			{
				fsm.SwitchState(fsm.m_arrState[3]);
				return;
			}			
			else if(Vector3.Distance(m_destination,actor.transform.position) < 0.1f)
			{
				// With m_pointNum 5, arrivals at counts 1 to 4 pick a new point, and arrival with
				// count 5 returns to idle, so five points are visited.
				if(m_pointCount < m_pointNum)
				{
					m_path = null;
					m_currentWayPoint = 1;
					m_finish= false;
					m_error= false;

					m_destination = RandomPosition(m_posOrigin);
					if(m_seekerPath == null)
					{
						m_seekerPath = actor.gameObject.GetComponent<Seeker>();;
						if(m_seekerPath == null)
						{
							m_seekerPath = actor.gameObject.AddComponent<Seeker>();
						}
					}
					m_seekerPath.StartPath(actor.transform.position,m_destination,OnPathComplete);

					m_pointCount ++;
				}
				else
				{
					fsm.SwitchState(fsm.m_arrState[0]);
				}
				return;
			}
			else if(m_finish || m_error)
			{
				fsm.SwitchState(fsm.m_arrState[0]);
				return;
			}
			
		}

		public Vector3 RandomPosition(Vector3 origin)
		{
			// Offsets on x and z each lie in 0.5–2, so the points always fall on one side of the
			// origin; origin (0,0,0) might give (1.2,0,0.7).
			return origin + new Vector3(UnityEngine.Random.Range(0.5f,2f),0f,UnityEngine.Random.Range(0.5f,2f));
		}
	}

	public class StateMonsterMoveAStar : FSMActor.StateActorMoveAStar
	{
		public StateMonsterMoveAStar(FSMActor fsm) : base(fsm){}		
		
		public override void OnUpdate(float deltaTime)
		{		
			base.OnUpdate(deltaTime);
			FSMActor fsm = (FSMActor)m_fsm;
			Actor actor = fsm.m_actor;
			actor.m_destination.y = actor.transform.position.y;
			// A move order shifted by more than 0.5 restarts the state to path to the new spot.
			if(Vector3.Distance(m_destination,fsm.m_actor.m_destination) > 0.5f)
			{
				OnEnter();
				return;
			}
			else if(Vector3.Distance(actor.m_destination,actor.transform.position) < 0.2f)
			{
				// Resetting to Vector3.zero marks the move order done so idle does not re-enter
				// this state.
				actor.m_destination = Vector3.zero;
				fsm.SwitchState(fsm.m_arrState[0]);
				return;
			}
			else if(m_finish)
			{
				actor.m_destination = Vector3.zero;
				fsm.SwitchState(fsm.m_arrState[0]);
				return;
			}
			else if(m_error)
			{
				actor.m_destination = Vector3.zero;
				fsm.SwitchState(fsm.m_arrState[0]);
				return;
			}
		}
	}

	public class StateActorSkill : FSM.State
	{
		public StateActorSkill(FSMActor fsm) : base(fsm){}
		SkillBase m_skill;
		float m_duration;
		float m_curTime;

		public override void OnEnter()
		{
			FSMActor fsm = (FSMActor)m_fsm;
			Actor actor = fsm.m_actor;
			// The pending skill id is consumed on entry whether or not a skill is created.
			m_skill = actor.CreateCurSkill();
			actor.m_curSkillId = 0;
			// No skill means nothing to run, so the state leaves straight away.
			if(m_skill == null)
			{
				fsm.SwitchState(fsm.m_arrState[0]);
				return;
			}	
			m_duration = m_skill.m_actionDuration;
			m_skill.Reset();			
		}
		public override void OnExit()
		{
			FSMActor fsm = (FSMActor)m_fsm;
			Actor actor = fsm.m_actor;
			// Resetting here lets the next entry time the new skill from zero.
			m_curTime = 0;
		}
		public override void OnUpdate(float deltaTime)
		{
			m_curTime += deltaTime;
			// The state lasts exactly the skill's m_actionDuration, then returns to idle.
			if(m_curTime >= m_duration)
			{
				FSMActor fsm = (FSMActor)m_fsm;
				fsm.SwitchState(fsm.m_arrState[0]);
			}			
		}
	}

	public class StateMonsterSkillKeep : FSMActor.StateActorSkillKeep
	{
		public StateMonsterSkillKeep(FSMActor fsm) : base(fsm){}

		private void RotateTowards(Vector3 dir)
		{
			// LookRotation needs a non-zero direction, so a zero vector leaves rotation untouched.
			if(dir == Vector3.zero)
				return ;
			
			FSMActor fsm = (FSMActor)m_fsm;
			Actor actor = fsm.m_actor;
			Transform tr = actor.transform;
			Quaternion sourceRotation = tr.rotation;
			Quaternion destRotation = Quaternion.LookRotation(dir);
			// Turns a fraction 5×deltaTime of the way each call, e.g. 0.1 at 50 fps, easing in
			// toward the heading.
			sourceRotation = Quaternion.Slerp(sourceRotation,destRotation,5* Time.deltaTime);
			Vector3 vec = sourceRotation.eulerAngles;
			// Dropping pitch and roll keeps the actor upright, turning only about y.
			vec.z = 0;
			vec.x = 0;
			sourceRotation = Quaternion.Euler(vec);
			
			tr.rotation = sourceRotation;
		}

		public override void OnUpdate(float deltaTime)
		{				
			m_curTime += deltaTime;			
			FSMActor fsm = (FSMActor)m_fsm;
			Actor actor = fsm.m_actor;
			// m_curTime and m_duration come from the base StateActorSkillKeep; when time is up,
			// control returns to idle.
			if(m_curTime >= m_duration)
			{
				fsm.SwitchState(fsm.m_arrState[0]);
				return;
			}		
		}
	}
	
	public class StateMonsterMoveToTargetAStar : FSMActor.StateActorMoveAStar
	{
		public StateMonsterMoveToTargetAStar(FSMActor fsm) : base(fsm){}

		public override void OnEnter()
		{
			m_path = null;
			m_currentWayPoint = 1;
			m_finish= false;
			m_error= false;
			FSMActor fsm = (FSMActor)m_fsm;
			Actor actor = fsm.m_actor;
			actor.m_animator.CrossFade("run",m_fadeTime, -1 , float.NegativeInfinity);

			// Entry reads m_target, so it must be non-null; idle and patrol switch here only when
			// it is.
			m_destination = actor.m_target.transform.position;
			if(m_seekerPath == null)
			{
				m_seekerPath = actor.gameObject.GetComponent<Seeker>();;
				if(m_seekerPath == null)
				{
					m_seekerPath = actor.gameObject.AddComponent<Seeker>();
				}
			}
			m_seekerPath.StartPath(actor.transform.position,m_destination,OnPathComplete);
			
			Debug.Log("StateActorMoveAStar  Start");
		}
		
		public override void OnUpdate(float deltaTime)
		{
			base.OnUpdate(deltaTime);
			FSMActor fsm = (FSMActor)m_fsm;
			Actor actor = fsm.m_actor; 
			if(actor.m_target == null)
			{
				fsm.SwitchState(fsm.m_arrState[0]);
				return;
			}
			else if(Vector3.Distance(m_destination,actor.m_target.transform.position) > 0.4f)
			{
				// The target moving more than 0.4 from the pathed spot triggers a new path.
				OnEnter();
				return;
			}
			else if(Vector3.Distance(actor.m_target.transform.position,actor.transform.position) < 0.5f)
			{
				// Within 0.5 of the target the skill state is entered directly, without the
				// canUseSkill check in toStateActorSkill.
				fsm.SwitchState(fsm.m_arrState[2]);
				return;
			}
			
		}
	}

	public class StateMonsterPursue : FSMActor.StateActorMoveAStar
	{
		/// <summary>
		/// Maximum distance from m_posOrigin the monster may chase before giving up.
		/// </summary>
		public float m_pursueScope = 2f;
		protected Vector3 m_posOrigin;
		public StateMonsterPursue(FSMActor fsm) : base(fsm)
		{
			// Captured when Init builds the states, so the leash is anchored there, not where the
			// chase starts.
			m_posOrigin = fsm.m_actor.transform.position;
			speed = 1f;
		}
		
		public override void OnEnter()
		{
			m_path = null;
			m_currentWayPoint = 1;
			m_finish= false;
			m_error= false;
			FSMActor fsm = (FSMActor)m_fsm;
			Actor actor = fsm.m_actor;
			actor.m_animator.CrossFade("run",m_fadeTime, -1 , float.NegativeInfinity);
			
			m_destination = actor.m_target.transform.position;
			if(m_seekerPath == null)
			{
				m_seekerPath = actor.gameObject.GetComponent<Seeker>();;
				if(m_seekerPath == null)
				{
					m_seekerPath = actor.gameObject.AddComponent<Seeker>();
				}
			}
			m_seekerPath.StartPath(actor.transform.position,m_destination,OnPathComplete);
			
			Debug.Log("StateActorMoveAStar  Start");
		}
		
		public override void OnUpdate(float deltaTime)
		{
			base.OnUpdate(deltaTime);
			FSMActor fsm = (FSMActor)m_fsm;
			Actor actor = fsm.m_actor; 
			if(actor.m_target == null)
			{
				fsm.SwitchState(fsm.m_arrState[0]);
				return;
			}
			else if(Vector3.Distance(actor.transform.position,m_posOrigin) > m_pursueScope)
			{
				// Leash: from origin (0,0,0), standing at (1.5,0,1.5) is about 2.12 away, over the
				// 2 limit, so the target is dropped and the monster idles.
				actor.m_target = null;
				fsm.SwitchState(fsm.m_arrState[0]);
				return;
			}
			else if(Vector3.Distance(m_destination,actor.m_target.transform.position) > 1f)
			{
				// A looser 1-unit threshold than the plain chase before repathing.
				OnEnter();
				return;
			}
			else if(Vector3.Distance(actor.m_target.transform.position,actor.transform.position) < 0.5f)
			{
				// Within 0.5 of the target the skill state is entered directly.
				fsm.SwitchState(fsm.m_arrState[2]);
				return;
			}			
		}
		
	}
}
