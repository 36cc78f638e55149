/*
 * Chases a target GameObject along A* Seeker paths. doStart stores the target and, unless it is
 * already in attack range, requests a path; OnPathComplete later fills m_path or sets m_error.
 * Each doUpdate first attacks or idles when in range, and idles if the target is gone or shares
 * the actor's camp. It re-requests a path once more than 1 second has passed and the target has
 * moved over 1.5 units from m_destination. Otherwise it steers along m_path. canMove compares
 * against the position and rotation stored on the previous frame to notice the actor being stuck.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding;
public class ActionPursuit : ActionMoveBase  {

	protected List<Vector3> m_path;
	public  Vector3 m_destination;

	protected bool m_finish = false;
	protected bool m_error = false;

	public Seeker m_seekerPath;
	
	//走到这里时记录的坐标
	private Vector3 m_prePos = Vector3.zero;
	private Quaternion m_preRotation = Quaternion.identity;

	private GameObject m_target = null;
	public ActionPursuit(Actor actor,ActionType eActionType, params object[] param) :base(actor,eActionType, param){
	}

	public override void doStart(params object[] param)
	{
		base.doStart(param);

		// The cast throws unless param[0] is a GameObject.
		this.m_target = (GameObject)(param[0]);//追击目标
		m_IsBeginSearch = false;
		m_IsTargetReached = false;

		//是否在攻击范围内
		if (this.inAttackRange()) {
				return;
		}
		resetPath();

		//计算当前的高度
		CalcHeight();
		
		if(null!=this.m_masterActor)
		{
			ActionBase.SetOnGround(this.m_masterActor.gameObject,this);	
		}
	}
	
	public bool inAttackRange() {
		if (m_target == null) 
			return false;
		return m_masterActor.isInRange();
	}

	private float resetTime = 0;
	private float resetDis = 1.5f;
	private void resetPath()
	{
		resetTime = 0;
		// This checks the actor's own m_target field, not the GameObject stored from param[0].
		if(this.m_masterActor.m_target==null)
		{
			this.m_masterActor.transSelfAction(ActionType.Idle);
			return;	
		}
		Vector3 destination = m_target.transform.position;
		// Monsters head for their attack point instead of the target's position.
		if(this.m_masterActor is MonsterController)
		{
			MonsterController mc = (MonsterController)this.m_masterActor;
			destination = mc.getAttackPoint();
		}

		Vector3 destinationVec = destination;

		m_destination = destinationVec;
		// While m_path is null, doUpdate only checks range and retargeting until the callback
		// arrives.
		m_path = null;//路径重置
		
		//StartPath是异步的
		//路径结果依赖于回调
		m_currentWayPoint = 1;
		m_finish = false;
		m_error = false;
		if(null==m_seekerPath)
		{
			m_seekerPath = m_masterActor.gameObject.GetComponent<Seeker>();
			if(null==m_seekerPath)
			{
				m_seekerPath = m_masterActor.gameObject.AddComponent<Seeker>();
			}
		}
		m_IsBeginSearch = true;
		Path path = m_seekerPath.StartPath(m_masterActor.transform.position,m_destination,OnPathComplete);
		if(null==path)
		{
			this.m_masterActor.transSelfAction(ActionType.Idle);
			return;
		}
	}
	
	private void OnPathComplete(Path path){
		if(path==null || path.error){
			m_error = true;
		} else {
			m_path = path.vectorPath;	
		}
		// Each new path clears the reached flag so CalculateVelocity can report arrival again.
		this.m_IsTargetReached = false;
	}
	
	public override void playAnim()
	{
		base.playAnim();
		if (this.inAttackRange()) {
			if (this.canAttack()) {
				//这里是攻击指令,也有可能是普通的攻击
				this.doAttack();
			}
		} else {
			this.m_masterActor.m_animator.Play("run", -1, 0f);
		}
	}
	
	public override void doEnd()
	{
		base.doEnd();
	}
	
	private bool canAttack()
	{
		// The bool cast is Unity's object check, false for destroyed objects. A target whose
		// EntityController is anything but ET_COMMON_DESTORY_ITEM refuses the attack here.
		if ((bool)this.m_target) {
			EntityController tmpEntity = m_target.GetComponent<EntityController>();
			if (tmpEntity && tmpEntity.m_EntityType != ENTITY_TYPE.ET_COMMON_DESTORY_ITEM)
				return false;
		}
		bool bCanNormal = this.m_masterActor.canUseNormalSkill();
		//加入对技能的判断
		bool bCanSkill = this.m_masterActor.canUseSkill();
		bool bCanAttack = (bCanNormal || bCanSkill);
		return bCanAttack;
	}
	
	private void doAttack()
	{
		int iNormalSkill = this.m_masterActor.m_normalSkillId;
		this.m_masterActor.transSelfAction(ActionType.Attack,iNormalSkill);
	}
	
	public override void doUpdate(float tk)
	{
		resetTime +=tk;
		base.doUpdate(tk);
		if(this.inAttackRange()){
			if (this.canAttack()) {
				doAttack();
			} else {
				this.m_masterActor.transSelfAction(ActionType.Idle, null);
			}
			
			return;
		}
		if(null == m_target){
			this.m_masterActor.transSelfAction(ActionType.Idle, null);
			return;
		}
		
		Actor otherActor = m_target.GetComponent<Actor>();
		if(otherActor && otherActor.m_actorCamp == m_masterActor.m_actorCamp)
		{
			m_masterActor.transSelfAction(ActionType.Idle, null);
			return;
		}
		
		//如果target位置在动并动的距离足够远，则重新获取一下路径
		//不是每帧去获取，当时间略超过1秒做一个重置
		if(resetTime>1&& Vector3.Distance(m_destination,m_target.transform.position)>resetDis)
		{
			resetPath();
			return ;
		}
				
				
		if(null==m_path){
			//一直在计算路线之中，e.g双方有障碍，永远到达不了指定位置
		} else {
			
			//超出了路径中最后一个点，进入attack
			if(m_currentWayPoint < m_path.Count) {
				// m_IsBeginSearch is set by resetPath, so without a request no steering happens.
				if (!m_IsBeginSearch)
					return;
				
				//修改判断逻辑，是操作角色靠近怪物时满足入侵逻辑
				if( !canMove() || Vector3.Distance(m_destination,this.m_masterActor.transform.position)<=0.1f || m_IsTargetReached) {
					//没有其他位移信号了，可以切换状态
					this.m_masterActor.transSelfAction(ActionType.Idle);
				}
				// The position is stored before moving and the rotation before turning, so the
				// next canMove call compares against this frame.
				m_prePos = m_masterActor.transform.position;
				Vector3 vMoveOffset = CalculateVelocity(m_masterActor.transform.position,m_path);
				m_preRotation = m_masterActor.transform.rotation;
				
				RotateTowards(m_targetDirection);
				float actorSpeed = this.m_masterActor.getAttrValue("speed");
				// The velocity already includes the speed field, which defaults to 1; it is scaled
				// again by tk and the "speed" attribute.
				ActionBase.Move(vMoveOffset*tk*actorSpeed,true,this.m_masterActor.gameObject,this);
			} else {
				// Reached when the waypoint index is not below the path length, e.g. an empty
				// path, or a fresh one-point path while the index is 1.
				m_finish = true;
				
				if (this.canAttack()) {
					//这里是攻击指令
					this.doAttack();
				} else {
					this.m_masterActor.transSelfAction(ActionType.Idle, null);
				}
			} //超出了路径中最后一个点，进入attack
		}
	}
	
	private bool canMove()
	{
		bool canWalk = true;
		// A zero m_prePos means nothing has been recorded yet, so movement is allowed.
		if(!m_prePos.Equals(Vector3.zero))
		{
			if(Vector3.Distance(m_masterActor.transform.position,m_prePos) <= 0.001f)
			{
				float flags = m_preRotation.eulerAngles.y - m_masterActor.transform.rotation.eulerAngles.y;
				// For a position change of at most 0.001, a yaw change below 1 (including any
				// negative difference) counts as stuck, as does standing more than 0.2 above
				// ground. Example: yaw 10 before and 10 now gives 0, so the actor is stuck.
				if(flags <1 || m_masterActor.transform.position.y - m_GroudHeight>0.2f)//离地距离
				{
					canWalk = false;
				}
			}
		}
		return canWalk;
	}
}
