/*
 * Drives the player character with a seven-state machine indexed in m_arrState: 0 idle, 1 walk to
 * m_destination, 2 skill keep, 3 chase m_target, 4 skill, 5 face target, 6 die. A non-zero
 * m_curSkillId is a pending skill request that the idle, move, chase and facing states check first
 * and hand to toStateActorSkill; a non-zero m_destination is a move order and m_target a chase
 * order. Chasing ends in the facing state, which starts the skill once the target lies within 10°
 * of forward; skills return to idle when their time runs out or when new orders cut them short.
 */
using System;
using UnityEngine;

public class FSMPlayer : FSMActor
{
	PlayerController m_player;
	public FSMPlayer(PlayerController actor) : base(actor)
	{
		m_player = actor;	
	}
	
	public override void Init()
	{
		m_arrState = new FSM.State[7];
		m_arrState[0] = new StatePlayerIdle(this);
		m_arrState[1] = new StatePlayerMoveAStar(this);
		m_arrState[2] = new StatePlayerSkillKeep(this);
		m_arrState[3] = new StatePlayerMoveToTargetAStar(this);
		m_arrState[4] = new StateActorSkill(this);
		m_arrState[5] = new StatePlayerForward(this);
		m_arrState[6] = new FSMActor.StateActorDie(this);
		SwitchState(m_arrState[0]);
	}
	
	/// <summary>
	/// A refused request only clears m_curSkillId; unlike the monster version, the player stays in
	/// its current state.
	/// </summary>
	public override void toStateActorSkill()
	{
		if(m_player.canUseSkill())
		{
			SwitchState(m_arrState[4]);
		}
		else
		{
			m_player.m_curSkillId = 0;
		}
	}

	public class StatePlayerIdle : FSMActor.StateActorIdle
	{
		public StatePlayerIdle(FSMActor fsm) : base (fsm){}

		public override void OnUpdate(float deltaTime)
		{
			FSMActor fsm = (FSMActor)m_fsm;
			Actor actor = fsm.m_actor;
			// No decisions while layer 0 of the animator is blending, so a crossfade finishes
			// before a new state begins.
			if(actor.m_animator.m_animator.IsInTransition(0))
			{
				return;
			}
			// Priority: a pending skill, then a reachable target, then a move order farther than
			// 0.2; a closer order is left pending.
			if(actor.m_curSkillId != 0)
			{
				fsm.toStateActorSkill();
				return;
			}
			else if(actor.canMove2Target())
			{
				fsm.SwitchState(fsm.m_arrState[3]);
				return;
			}
			else if(actor.m_destination != Vector3.zero)
			{
				if(Vector3.Distance(actor.m_destination,actor.transform.position) > 0.2f)
				{
					fsm.SwitchState(fsm.m_arrState[1]);
				}				
				return;
			}
			
		}
	}

	public class StatePlayerSkillKeep : FSMActor.StateActorSkillKeep
	{
		public StatePlayerSkillKeep(FSMActor fsm) : base(fsm){}

		public override void OnUpdate(float deltaTime)
		{
			// m_skill and m_target come from the base state; the checks below run only on updates
			// where UpdateAction returns true.
			if(m_skill.UpdateAction(deltaTime))			
			{
				FSMActor fsm = (FSMActor)m_fsm;
				Actor actor = fsm.m_actor;
				if(actor.m_curSkillId != 0)
				{
					fsm.toStateActorSkill();
					return;
				}else if(actor.m_target == null)
				{
					fsm.SwitchState(fsm.m_arrState[0]);
					return;
				}
				else if(actor.m_destination != Vector3.zero)
				{
					fsm.SwitchState(fsm.m_arrState[1]);
					return;
				}
				else if(actor.m_target != m_target)
				{
					fsm.SwitchState(fsm.m_arrState[3]);
					return;
				}
				else if(Vector3.Distance(actor.m_target.transform.position,actor.transform.position) > 1.6f)
				{
					fsm.SwitchState(fsm.m_arrState[3]);
					return;
				}

				// Below 0.1 units the direction is too short to give a meaningful angle, so the
				// facing check is skipped.
				if(Vector3.Distance(actor.m_target.transform.position,actor.transform.position) > 0.1f)
				{
					Vector3 selfToTarget = actor.m_target.transform.position - actor.transform.position;
					// Copying forward's y removes height from the comparison; a target 90° to the
					// right gives 90, over the 10° limit, and sends the player back to the chase
					// state.
					selfToTarget.y = actor.transform.forward.y;
                    float selfToTargetAngle = Vector3.Angle(selfToTarget, actor.transform.forward);
					if(selfToTargetAngle > 10)
					{
						fsm.SwitchState(fsm.m_arrState[3]);
						return;
					}
				}
				
			}
		}
	}

	/// <summary>
	/// 主角使用技能过程中
	/// </summary>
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
			// The pending skill id is consumed on entry; a null skill goes straight back to idle.
			m_skill = actor.CreateCurSkill();
			actor.m_curSkillId = 0;
			if(m_skill == null)
			{
				fsm.SwitchState(fsm.m_arrState[0]);
				return;
			}	
			m_duration = m_skill.m_actionDuration;
			m_skill.Reset();			
		}
		/// <summary>
		/// Resetting here lets the next entry time the new skill from zero.
		/// </summary>
		public override void OnExit()
		{
			FSMActor fsm = (FSMActor)m_fsm;
			Actor actor = fsm.m_actor;
			m_curTime = 0;
		}
		public override void OnUpdate(float deltaTime)
		{
			m_curTime += deltaTime;
			FSMActor fsm = (FSMActor)m_fsm;
			// The timeout is checked before the interrupt tests, so an interrupt takes effect on
			// the next update.
			if(m_curTime >= m_duration)
			{				
				fsm.SwitchState(fsm.m_arrState[0]);
				return;
			}	
			
			// A move order cuts short a normal skill: after InterruptSkill, jumping the clock to
			// m_duration makes the next update return to idle.
			if(!fsm.m_actor.m_destination.Equals(Vector3.zero) && m_skill.m_bNormalSkill)
			{
				m_skill.InterruptSkill();
				m_curTime = m_duration;
			}

			// A newly queued skill interrupts a normal skill the same way.
			if(fsm.m_actor.m_curSkillId != 0 && m_skill.m_bNormalSkill)
			{
				m_skill.InterruptSkill();
				m_curTime = m_duration;
			}
		}
	}

	public class StatePlayerMoveAStar : FSMActor.StateActorMoveAStar
	{
		/// <summary>
		/// Walk speed 3, versus 0.5 and 1 for the monster's patrol and pursuit.
		/// </summary>
		public StatePlayerMoveAStar(FSMActor fsm) : base(fsm){	speed = 3f;}		

		public override void OnEnter()
		{
			FSMActor fsm = (FSMActor)m_fsm;
			Actor actor = fsm.m_actor;
			// Copies the actor's move order into the state's m_destination before the shared base
			// entry runs.
			m_destination = actor.m_destination;
			
			base.OnEnter();
		}
		
		public override void OnUpdate(float deltaTime)
		{		
			base.OnUpdate(deltaTime);
			FSMActor fsm = (FSMActor)m_fsm;
			Actor actor = fsm.m_actor;
			// Priority while walking: a pending skill, then a target, then a changed order, then
			// arrival or path end.
			if(actor.m_curSkillId != 0)
			{
				fsm.toStateActorSkill();	
				return ;
			}
			else if(actor.m_target != null)
			{
				fsm.SwitchState(fsm.m_arrState[3]);
				return;
			}
			else if(Vector3.Distance(m_destination,fsm.m_actor.m_destination) > 0.5f)
			{
				OnEnter();
				return;
			}
			else if(Vector3.Distance(actor.m_destination,actor.transform.position) < 0.3f)
			{
				// Arriving within 0.3 clears the move order so idle does not restart the walk.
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
	
	public class StatePlayerMoveToTargetAStar : FSMActor.StateActorMoveAStar
	{
		public StatePlayerMoveToTargetAStar(FSMActor fsm) : base(fsm){speed = 3f;}
		
		public override void OnEnter()
		{
			FSMActor fsm = (FSMActor)m_fsm;
			Actor actor = fsm.m_actor;
			// Entry reads m_target, so it must be non-null; idle reaches this state through
			// canMove2Target and the walk state when a target exists.
			m_destination = actor.m_target.transform.position;
			base.OnEnter();
		}
		
		public override void OnUpdate(float deltaTime)
		{		
			base.OnUpdate(deltaTime);
			FSMActor fsm = (FSMActor)m_fsm;
			Actor actor = fsm.m_actor;
			if(actor.m_curSkillId != 0)
			{
				fsm.toStateActorSkill();
				return ;
			}
			else if(actor.m_target == null)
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
			else if(Vector3.Distance(actor.m_target.transform.position,actor.transform.position) < 1.2f)
			{
				// Within 1.2 units the chase hands over to the facing state to line up the skill.
				fsm.SwitchState(fsm.m_arrState[5]);
				return;
			}
			else if(actor.m_destination != Vector3.zero)
			{
				// A move order set during the chase takes over.
				fsm.SwitchState(fsm.m_arrState[1]);
				return;
			}
		}
	}

	public class StatePlayerForward : FSMActor.StateActorForward
	{
		public StatePlayerForward(FSMActor fsm) : base(fsm){}
		
		/// <summary>
		/// Entry and exit are emptied so that only the checks in OnUpdate run here.
		/// </summary>
		public override void OnEnter()
		{
			FSMActor fsm = (FSMActor)m_fsm;
			Actor actor = fsm.m_actor;
		}
		public override void OnExit()
		{
			
		}
		public override void OnUpdate(float deltaTime)
		{
			FSMActor fsm = (FSMActor)m_fsm;
			Actor actor = fsm.m_actor;
			if(actor.m_curSkillId != 0)
			{
				fsm.toStateActorSkill();
				return ;
			}
			if(actor.m_target == null)
			{
				fsm.SwitchState(fsm.m_arrState[0]);
				return;
			}
			// Within 0.1 units the angle is unreliable, so the skill state is entered directly
			// without the canUseSkill check.
			if(Vector3.Distance(actor.m_target.transform.position,actor.transform.position) < 0.1f)
			{
				fsm.SwitchState(fsm.m_arrState[4]);
				return;
			}
			Vector3 selfToTarget = actor.m_target.transform.position - actor.transform.position;
			// Matching forward's y compares horizontal headings only; a target 5° off forward
			// gives 5, under 10, and triggers the skill request.
			selfToTarget.y = actor.transform.forward.y;
            float selfToTargetAngle = Vector3.Angle(selfToTarget, actor.transform.forward);
			if(selfToTargetAngle < 10)
			{
				// If canUseSkill refuses, the request is only cleared and this state keeps running
				// its checks on each update.
				fsm.toStateActorSkill();
				return;
			}
			// Until the target is within 10°, the base StateActorForward update runs each frame.
			base.OnUpdate(deltaTime);
		}
	}	
}
