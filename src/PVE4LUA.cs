/*
 * Collects helper routines exposed to Lua through a static instance that Awake sets: character
 * movement with ground checks, downward raycasts against the "walkable" layer, A* path requests
 * that report back to a Lua function, a look-ahead steering point, and retiming or rescaling of
 * effect particle systems. RealMove3 tries a CharacterController move and relies on
 * MoveSuccessCheck to reject it, restoring the old position on any failure, so the caller sees
 * either a kept move or no change. getInstance returns null until an instance has run Awake, and a
 * later Awake replaces the earlier instance.
 */
using UnityEngine;
using Pathfinding;
using LuaInterface;

public class PVE4LUA : MonoBehaviour
{

	public static PVE4LUA _instance;

	public PVE4LUA ()
	{
	}

	public static PVE4LUA getInstance ()
	{
		return _instance;
	}

	void Awake ()
	{
		_instance = this;
	}
	
	/// <summary>
	/// Tries one CharacterController step of vel with gravity added. vel goes to Move as a
	/// displacement and is not scaled by deltaTime here. The step is kept only if the controller
	/// touched ground below, did not hit a side when slide is false, and MoveSuccessCheck accepts
	/// the heights. Otherwise the transform is set back to its start and false is returned. Returns
	/// false without moving when obj has no CharacterController.
	/// </summary>
	public bool RealMove3 (Vector3 vel, bool slide, GameObject obj, float m_GroudHeight)
	{		
		Transform Trans = obj.transform;
		CharacterController cc = obj.GetComponent<CharacterController> ();
		
		if (null == cc) {
			return false;
		}
		
		var old = Trans.position;
		// Lifts the transform by 0.1 per second of frame time before moving, so the controller
		// starts just above the surface; every restore below also undoes this lift.
		Trans.position += Vector3.up * Time.deltaTime * 0.1f;
		// Gravity is 9 per second on the vertical part, e.g. at deltaTime 0.02 this takes 0.18 off
		// vel.y for this step.
		vel.y -= 9 * Time.deltaTime;
		var flags = cc.Move (vel);

		if (!slide && (flags & CollisionFlags.CollidedSides) != 0) {
			Trans.position = old;
			return false;
		}		
		if ((flags & CollisionFlags.CollidedBelow) == 0) {
			Trans.position = old;
			return false;
		}		
		if (flags == CollisionFlags.None) {
			Trans.position = old;
			return false;
		}

		bool trueMove = MoveSuccessCheck (Trans, old, m_GroudHeight, flags);
		if( !trueMove ){
			Trans.position = old;
			return false;
		}

		return true;
	}
	

	//判断移动成功的几个条件
	//1. 当地面高度小于-100时，flags包含Below即成功，否则失败
	//2. 角色上升的高度不能大于0.2f
	//3. 角色高出地面的距离不能大于0.2f
	private bool MoveSuccessCheck (Transform Trans, Vector3 old, float m_GroudHeight, CollisionFlags flags)
	{
		// A ground height below -100, such as the -10000 getGroundHeight returns on a miss, skips
		// the height checks: success then depends only on CollidedBelow, which RealMove3 has
		// already required.
		if ( m_GroudHeight < -100f && (flags & CollisionFlags.CollidedBelow) != 0) {
			return true;
		}
		
		if ( m_GroudHeight < -100f ) {
			return false;
		}

		// Rejects a rise of more than 0.2 since the start, or ending more than 0.2 above ground.
		// E.g. old.y 1.0 and ground 1.0: a new y of 1.15 passes, while 1.25 fails both tests.
		if ((Trans.position.y - old.y) > 0.2f || (Trans.position.y - m_GroudHeight) > 0.2f) {
			return false;
		}
		
		return true;
	}
    /// <summary>
    /// 得到地面高度
    /// </summary>
    /// <param name="transform"></param>
    /// <returns></returns>
	public float getGroundHeight (Transform transform)
	{
		// Casts from 20 above the transform for 30 units, hitting only the walkable layer, so it
		// finds ground from 20 above to 10 below the position. It returns -10000 when nothing is
		// hit.
		float height = -10000f;
		RaycastHit hit;
		
		Vector3 direction = new Vector3(0.0f, -1.0f,0.0f);
		direction.Normalize ();
		
		Vector3 v3Position = Vector3.zero;
		v3Position.Set (transform.position.x, transform.position.y + 20, transform.position.z);
		LayerMask mask = 1 << LayerMask.NameToLayer ("walkable");
		if (Physics.Raycast (v3Position, direction, out hit, 30f, mask)) {
			height = hit.point.y;
		} else {
			height = -10000f;
		}	
		
		return height;
	}
    /// <summary>
    /// 计算寻路路径
    /// </summary>
    /// <param name="master"></param>
    /// <param name="curPos"></param>
    /// <param name="targetPos"></param>
    /// <param name="callBack"></param>
	public void calMovePath (GameObject master, Vector3 curPos, Vector3 targetPos, LuaFunction callBack)
	{
		// Reuses the master's Seeker or adds one, then starts a path search. The result arrives
		// later through the delegate, which passes the path's error flag and waypoint list to the
		// Lua function. A null callBack still starts the search but drops its result.
		Seeker seeker = master.GetComponent<Seeker> ();
		if (seeker == null) {
			seeker = master.AddComponent<Seeker> ();
		}
		seeker.StartPath (curPos, targetPos, delegate(Path path) {
			if (callBack != null) {
				callBack.Call (path.error, path.vectorPath);
			}
		});
	}

    /// <summary>
    /// AI相关
    /// 计算沿a到b方向前进forwardLook距离的目标点，如果超过了b，则直接返回b
    /// </summary>
    /// <param name="p">actor位置点</param>
    /// <param name="a">线段起点</param>
    /// <param name="b">线段终点</param>
    /// <param name="forwardLook">向前展望的距离</param>
    /// <returns></returns>
	public Vector3 calculateTargetPoint (Vector3 p, Vector3 a, Vector3 b, float forwardLook)
	{
		// Flattens the segment to the actor's height so all distances are horizontal; a
		// zero-length segment returns a.
		a.y = p.y;
		b.y = p.y;
		float magnitude = (a - b).magnitude;
		if (magnitude == 0f) {
			return a;
		}
		// num2 is p's projection onto a→b as a 0..1 fraction; vector2 is the nearest point on the
		// segment and num3 the actor's distance from it. The part of forwardLook left after that
		// distance is turned into a fraction of the segment and added. E.g. a=(0,0,0), b=(10,0,0),
		// p=(2,0,1), forwardLook 4: num2 0.2, num3 1, num4 3, num5 0.5, result (5,0,0). An actor
		// farther away than forwardLook gets the nearest point.
		float num2 = AstarMath.Clamp01 (AstarMath.NearestPointFactor (a, b, p));
		Vector3 vector2 = ((b - a) * num2) + a;
		float num3 = (vector2 - p).magnitude;
		float num4 = Mathf.Clamp (forwardLook - num3, 0f, forwardLook);
		float num5 = num4 / magnitude;
		num5 = Mathf.Clamp (num5 + num2, 0f, 1f);
		return ((b - a) * num5) + a;
	}
	
    /// <summary>
    /// 是否站在可行走的地方
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
	public bool canMove (Vector3 pos)
	{
		// Starts the ray 5 above pos and casts 10 down, so ground from 5 above to 5 below the
		// point counts as walkable.
		pos.y += 5;
		RaycastHit hit;
		if (!Physics.Raycast (pos, Vector3.down, out hit, 10, 1 << LayerMask.NameToLayer ("walkable"))) {
			return false;
		}
		return true;
	}
	
    /// <summary>
    /// 改变特效速度
    /// </summary>
    /// <param name="eff"></param>
    /// <param name="atkSpeed"></param>
	public void changeEffectSpeed (GameObject eff, float atkSpeed)
	{
		// A speed of exactly 1 leaves the effect as it is. Otherwise each start delay is divided,
		// e.g. atkSpeed 2 turns 0.4 s into 0.2 s. The delays are divided from their current
		// values, so calling again compounds the change.
		if (atkSpeed == 1) {
			return;
		}
		ParticleSystem[] psArr = eff.GetComponentsInChildren<ParticleSystem> ();
		foreach (ParticleSystem ps in psArr) {
			ps.startDelay /= atkSpeed;
			ps.playbackSpeed = atkSpeed;
		}
		NcCurveAnimation[] ncArr = eff.GetComponentsInChildren<NcCurveAnimation> ();
		foreach (NcCurveAnimation nc in ncArr) {
			// Besides OnUpdateEffectSpeed, only ROTATION and POSITION curve entries get their
			// value scale multiplied by the speed.
			nc.OnUpdateEffectSpeed (atkSpeed, false);
			for (int i = 0; i < nc.m_CurveInfoList.Count; i ++) {
				//需要根据赋值类型来配置
				if (nc.m_CurveInfoList [i].m_ApplyType == NcCurveAnimation.NcInfoCurve.APPLY_TYPE.ROTATION || nc.m_CurveInfoList [i].m_ApplyType == NcCurveAnimation.NcInfoCurve.APPLY_TYPE.POSITION) {
					nc.m_CurveInfoList [i].m_fValueScale *= atkSpeed;
				}
			}
		}
	}

    /// <summary>
    /// 改变特效缩放
    /// </summary>
    /// <param name="eff"></param>
    /// <param name="scale"></param>
	public void changeEffScale (GameObject eff, float scale)
	{
		// Each value is multiplied by its current value, so repeated calls stack: two calls with 2
		// scale size, speed, rotation, gravity and the root's local scale by 4.
		ParticleSystem[] particleSystems = eff.GetComponentsInChildren<ParticleSystem> ();
		foreach (ParticleSystem ps in particleSystems) {
			ps.startSize = scale * ps.startSize;
			ps.startSpeed = scale * ps.startSpeed;
			ps.startRotation = scale * ps.startRotation;
			ps.gravityModifier = scale * ps.gravityModifier;
		}
		eff.transform.localScale = eff.transform.localScale * scale;
	}
	
    /// <summary>
    /// 改变角色技能预设
    /// </summary>
    /// <param name="eff"></param>
    /// <param name="atk_speed"></param>
	public void changePlayerNormalSkillSpeed (GameObject eff, float atk_speed)
	{
		// Sets each prefab speed to atk_speed and divides its delay by it, e.g. atk_speed 1.5
		// turns a 0.3 delay into 0.2.
		NcAttachPrefab[] ap = eff.GetComponentsInChildren<NcAttachPrefab> ();
		foreach (NcAttachPrefab np in ap) {
			np.m_fPrefabSpeed = atk_speed;
			np.m_fDelayTime /= atk_speed;
		}
	}

    /// <summary>
    /// 得到预加载时间
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
	public float getDelayTime (GameObject obj)
	{
		// Returns the largest particle start delay. Only when that is 0 (no systems, or all zero)
		// does it fall back to the largest NcCurveAnimation delay. An object with neither returns
		// 0.
		float delayTime = 0;
		ParticleSystem[] psArr = obj.GetComponentsInChildren<ParticleSystem> ();
		foreach (ParticleSystem ps in psArr) {
			float fstartDelay = 0;
			if( ps.emissionRate <= 0 ){
				fstartDelay = ps.startDelay;
			}else{
				fstartDelay = ps.startDelay;
			}

			if (fstartDelay > delayTime) {
				delayTime = fstartDelay;
			}
		}
		if (delayTime == 0) {
			NcCurveAnimation[] ncArr = obj.GetComponentsInChildren<NcCurveAnimation> ();
			foreach (NcCurveAnimation nc in ncArr) {
				if (nc.m_fDelayTime > delayTime) {
					delayTime = nc.m_fDelayTime;
				}
			}
		}
		return delayTime;
	}

    /// <summary>
    /// 得到UI坐标系下的坐标
    /// </summary>
    /// <param name="transform"></param>
    /// <returns></returns>
	public Vector3 getUIPosByWorldPos (Transform transform)
	{
		// Maps the world position to screen pixels with the main camera, then back into world
		// space through the UI camera. The z of the screen point, its depth from the main camera,
		// becomes the distance in front of the UI camera.
		Vector3 screenPos = Camera.main.WorldToScreenPoint (transform.position);
		screenPos = UIController.getInstance ().m_camera.GetComponent<Camera> ().ScreenToWorldPoint (screenPos);
		return screenPos;
	}
}
