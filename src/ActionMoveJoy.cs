/*
 * Walks the actor in a straight line toward a destination given as three numeric params. doStart
 * drops combat state, grounds the actor and faces it toward the destination. AjustTargetPoint then
 * checks the straight route and, if it is blocked early, searches rotated alternatives. The
 * resulting unit direction m_Forward stays fixed for the whole action. Each doUpdate re-grounds
 * the actor and moves it by m_Forward times tk times the "speed" attribute. Movement only happens
 * while IsCanWalk accepts the stored destination.
 */
using UnityEngine;

public class ActionMoveJoy:ActionBase {

	private Vector3 m_destination;

	private Vector3 m_Forward;

	public ActionMoveJoy(Actor actor, ActionType eActionType, params object[] param) :base(actor,eActionType, param){
	}
	
	public override void doStart(params object[] param)
	{
		base.doStart(param);

		//移除战斗状态
		this.m_masterActor.m_BeAtks.Clear();
		this.m_masterActor.SetTarget(null);

		// Needs at least three params; each is turned to text and parsed, so boxed numbers and
		// numeric strings both work.
		float new_x = float.Parse(param[0].ToString());
		float new_y = float.Parse(param[1].ToString());
		float new_z = float.Parse(param[2].ToString());
		
		m_destination = new Vector3(new_x,new_y,new_z);

		//计算当前的高度
		CalcHeight();
		
		if(null!=this.m_masterActor)
		{
			ActionBase.SetOnGround(this.m_masterActor.gameObject,this);	
		}

		// Facing is set before AjustTargetPoint, whose FindTarget temporarily rotates the same
		// transform and puts its forward back.
		CalcForward();
		
		Vector3 curPos = this.m_masterActor.transform.position;
		m_destination = this.AjustTargetPoint(m_destination,curPos);
		
		// Computed after adjustment and keeps the y difference; a zero vector normalizes to zero,
		// so the actor would not move.
		m_Forward = m_destination - curPos;
		m_Forward.Normalize();
	}

	/// <summary>
	/// Casts from 10 units above for 20 units, a shorter window than ActionMoveBase's 20/30 ray.
	/// </summary>
	private void CalcHeight(){
		RaycastHit hit;
		Vector3 gravity = new Vector3(0, -1, 0);
		gravity.Normalize();

		Vector3 pos = Vector3.zero;
		pos.Set(this.m_masterActor.transform.position.x, this.m_masterActor.transform.position.y+10, this.m_masterActor.transform.position.z);
		if(Physics.Raycast(pos, gravity, out hit,20,ActionBase.m_WalkLayer))
		{
			m_GroudHeight = hit.point.y;
		}
		else
		{
			m_GroudHeight = -10000;
		}
	}
	
	public override void playAnim()
	{
		base.playAnim();

		m_masterActor.m_animator.Play("run", -1, 0f);
	}
	
	public override void doEnd()
	{
		base.doEnd();
	}

	private void CalcForward()
	{
		Vector3 targetDir = this.m_destination - this.m_masterActor.transform.position;
		// Only the yaw of the look rotation is kept, so the actor turns without tilting toward a
		// higher or lower destination.
		Vector3 transDir = Quaternion.LookRotation(targetDir).eulerAngles;
		transDir.x = 0;
		transDir.z = 0;

		this.m_masterActor.transform.localRotation = Quaternion.Euler(transDir);
	}
	
	public override void doUpdate(float tk)
	{
		base.doUpdate(tk);
		
		CalcHeight();
		ActionBase.SetOnGround(this.m_masterActor.gameObject,this);	

		float speed = this.m_masterActor.getAttrValue("speed");

			Vector3 v3MoveOffset = m_Forward * tk * speed;
			
			// Tests the fixed destination rather than the next step, so if that spot stops being
			// walkable the actor stands still while the action stays active.
			if(IsCanWalk(m_destination))
			{
				ActionBase.Move(v3MoveOffset,true,this.m_masterActor.gameObject,this);
			}
	}

	/// <summary>
	/// Casts down onto the walk and entity layers. A miss is unwalkable, and a hit without an
	/// EntityController is walkable. A hit on an EntityController counts only when its
	/// m_IsDisableWalk is set and the collider is a trigger; any other entity hit returns false.
	/// </summary>
	private bool IsCanWalk(Vector3 target)
	{
		bool isSuccess = false;
		
		RaycastHit hit;
		Vector3 gravity = new Vector3(0, -1, 0);
		gravity.Normalize();
		
		Vector3 pos = Vector3.zero;
		pos.Set(target.x, target.y+10, target.z);
		if(Physics.Raycast(pos, gravity, out hit,20,ActionBase.m_WalkLayer|ActionBase.m_EntityLayer))
		{
			EntityController otherEntity = hit.collider.gameObject.GetComponent<EntityController>();
			if(null==otherEntity)
			{
				isSuccess = true;
			}
			else
			{
				if(otherEntity.m_IsDisableWalk)
				{
					//如果是个触发器
					if(hit.collider.isTrigger)
					{
						isSuccess = true;
					}
					else
					{
						isSuccess = false;
					}
				}
			}
		}
		else
		{
			isSuccess = false;
		}
		return isSuccess;
	}

	/// <summary>
	/// Samples every 0.4 units, e.g. a distance of 1.0 gives samples at 0.4 and 0.8, then the
	/// target itself. The first failing sample stores its 1-based index in iStep and returns the
	/// last good sample, or curPos if none passed. isCan is true only when every sample and the
	/// target pass; iStep stays 0 if only the target fails.
	/// </summary>
	private Vector3 IsCanStraight(ref bool isCan,ref int iStep,Vector3 target,Vector3 curPos)
	{
		isCan = false;
		float stepLen = 0.4f;
		float dis = (target-curPos).magnitude;
		int iStepNum = (int)(dis/stepLen);	
		Vector3 forward = target-curPos;
		forward.Normalize();
		
		Vector3 actualTargetPos = curPos;
		for(int i=1;i<=iStepNum;i++)
		{
			Vector3 curTarget = curPos + forward*i*stepLen;
			if(IsCanWalk(curTarget))
			{
				actualTargetPos = curTarget;
			}
			else
			{
				iStep = i;
				isCan = false;
				return actualTargetPos;
			}
		}
		
		if(IsCanWalk(target))
		{
			isCan = true;
			return target;
		}
		else
		{
			isCan = false;
			return actualTargetPos;
		}
	}

	private Vector3 AjustTargetPoint(Vector3 target,Vector3 curPos)
	{
		int iStep = 0;
		bool isCan = false;
		Vector3 resultPos = this.IsCanStraight(ref isCan,ref iStep,target,curPos);
		if(isCan)
		{
			return resultPos;
		}
		else
		{
			// iStep above 1 means at least one sample passed, so that partial point is accepted; a
			// block at the first sample, or iStep 0, falls through to the angle search.
			if(iStep>1)
			{
				return resultPos;
			}
		}
		
		//寻找备用方案
		Transform playerTrans = this.m_masterActor.transform;
		// Tries 14 angles, 0 to 65 degrees in 5-degree steps, each first as +angle then as -angle
		// around world up. The first walkable point wins; if none is walkable, the original target
		// is returned.
		float stepAngle = 5;//步进角度
		float angle = 70;
		int iAngleNum = (int)(angle/stepAngle);
		for(int k=0;k<iAngleNum;k++)
		{
			bool isSuccess = false;
			float i = stepAngle*k;
			
			Vector3 ret = this.FindTarget(ref isSuccess,playerTrans,i,target,curPos);
			
			if(isSuccess)
			{
				return ret;
			}
			
			ret = this.FindTarget(ref isSuccess,playerTrans,-i,target,curPos);
			
			if(isSuccess)
			{
				return ret;
			}
		}
		

		return target;
	}
	
	/// <summary>
	/// Points the transform along dir, yaws it by angle, takes a point at half the distance from
	/// the transform position, then restores the previous forward. On failure it returns
	/// Vector3.zero with isSuccess false.
	/// </summary>
	private Vector3 FindTarget(ref bool isSuccess,Transform playerTrans,float angle,Vector3 target,Vector3 curPos)
	{
		isSuccess = false;
		
		Vector3 dir = target-curPos;
		Vector3 normalizedDir = dir;
		normalizedDir.Normalize();
		Vector3 oldDir = playerTrans.forward;
		playerTrans.forward = normalizedDir;
		
		playerTrans.Rotate(new Vector3(0,angle,0),Space.World);
		
		
		float scale = 0.5f;
		Vector3 destPos = playerTrans.position + playerTrans.forward*dir.magnitude*scale;
		
		playerTrans.forward = oldDir;
		
		bool isBin = this.IsCanWalk(destPos);
		
		isSuccess = isBin;
		if(isBin)
		{
			return destPos;
		}
		return Vector3.zero;
	}

	private bool canMove(Vector3 targetPos){
		return LevelBattle.getInstance().canMove(targetPos);
	}
}
