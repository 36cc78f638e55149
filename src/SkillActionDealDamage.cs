/*
 * Applies a skill's damage at configured hit frames and shakes the camera on hits. OnPlay turns
 * the comma-separated frame list into times scaled by attack speed, and OnUpdate fires one due hit
 * per frame as a coroutine on GameApp.self, finishing when none remain. Each hit collects target
 * actors, either the skill's single attacked object or everything in a sector around the linked
 * effect, hands them to the Lua Battle.calSkillDamage, and after 0.04 s plays a matching camera
 * shake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkillActionDealDamage : SkillAction 
{
	public string m_hitFrame;
	public int m_aoeType;					// 自定义范围/特效范围
	public string m_aoeRange;				// 攻击范围
	public SkillAction m_effectAction;		// 挂靠的特效
	private float m_curTime;

	private List<float> 	m_hitTime = new List<float>();
	private float 			attackDis;
	private float 			attackAngle;
	public int				damageType;
	public string    		m_damageFunc;
	public bool				bAttackRole;
	public bool 			bShowRange;
    public int              skill_casttype = 0;

    private float m_scale = 1.0f;
	/// <summary>
	/// A camera shake entry whose frame holds a time in seconds once added, matched against hit
	/// times in onShake.
	/// </summary>
	private struct shakeParam
	{
		public int key;
		public float frame;
		public float x;
		public float y;
		public float time;
	};

	/// <summary>
	/// shakeParams2 keeps the configured shakes; shakeParams is the working copy that onShake
	/// consumes, refilled from it on each OnPlay.
	/// </summary>
	private List<shakeParam> shakeParams = new List<shakeParam>();
	private List<shakeParam> shakeParams2 = new List<shakeParam>();

	/// <summary>
	/// Converts a frame at 30 frames per second into seconds, divided by atk_speed when bAttackRole
	/// is set, e.g. frame 15 at atk_speed 1.5 gives 0.333 s.
	/// </summary>
	public void addShakeParam(int key, float frame, float x, float y, float time)
	{
		float speed = 1.0f;
		if (bAttackRole) {
			speed *= m_skill.m_attacker.getAttrValue("atk_speed");
		}
		shakeParam param = new shakeParam();
		param.key = key;
		param.frame = frame / 30.0f / speed;
		param.x = x;
		param.y = y;
		param.time = time;
		shakeParams2.Add(param);
	}

	public override void OnPlay()
	{
		base.OnPlay();
        // The attacker's x scale read here stretches both range values below.
        m_scale = m_skill.m_attacker.transform.localScale.x;
		m_curTime = 0f;
		shakeParams.Clear();
		foreach(shakeParam param in shakeParams2) {
			shakeParams.Add(param);
		}
		if(m_hitFrame != null)
		{
			string[] hitFrames = m_hitFrame.Split(',');
			foreach(string hitFrame in hitFrames)
			{
				float speed = 1.0f;
				if (bAttackRole) {
					speed *= m_skill.m_attacker.getAttrValue("atk_speed");
				}
				// Each entry must be an integer or Convert.ToInt32 throws; frame 15 at atk_speed
				// 1.5 becomes 0.333 s, the same value addShakeParam produces, which lets onShake
				// pair them by equality.
				m_hitTime.Add(System.Convert.ToInt32(hitFrame) / 30.0f / speed);
			}
		}
		if(m_aoeRange != null)
		{
			string[] range = m_aoeRange.Split(',');
			// m_aoeRange holds distance then angle, both scaled, so "5,60" at scale 2 gives radius
			// 10 and a 120 degree limit.
			attackDis = float.Parse(range[0]) * m_scale;
			attackAngle = float.Parse(range[1]) * m_scale;
		}

		showKuang();
	}

    public override void Interrupt()
    {
        base.Interrupt();
        m_curTime = 0f;
        m_hitTime.Clear();
		m_finish = true;
    }

	/// <summary>
	/// Draws the sector only when bShowRange is set and the linked effect is a SkillActionEffect
	/// with a live object.
	/// </summary>
	void showKuang()
	{
		if(!bShowRange)
			return;
		if(m_effectAction != null)
		{
			var m_effect = m_effectAction as SkillActionEffect;
			if(m_effect != null && m_effect.m_effectObj)
				DrawTool.DrawSector(m_effect.m_effectObj.transform,m_effect.m_effectObj.transform.position,attackAngle , attackDis);
		}
	}
	
	public override void OnUpdate(float deltaTime)
	{
		m_curTime += deltaTime;

		// At most one hit fires per update, and the break keeps the foreach from going on after
		// Remove changes the list.
		foreach(float hitTime in m_hitTime)
		{
			if(hitTime <= m_curTime)
			{
				GameApp.self.StartCoroutine(onDamage(hitTime));
				m_hitTime.Remove(hitTime);
				break;
			}
		}
		// NOTICE: 没有结束时间的动作
		if(m_hitTime.Count <= 0)
		{
			m_finish = true;
		}
	}

	IEnumerator onDamage(float hitTime)
	{
        List<Actor> defActors = new List<Actor>();
        var atkActor = m_skill.m_attacker;
		bool bHit = false;
        //bullet skill and no Range
		if(m_aoeType == 0)
		{
#region bullet skill
            // A target with an EntityController takes the damage itself and the coroutine ends,
            // skipping the Lua call and the shake.
            if (null != m_skill.m_attacked)
			{
				EntityController _EntityController_ = m_skill.m_attacked.GetComponent<EntityController>();
				if(_EntityController_)
				{
					_EntityController_.OnDamage();
					yield break;
				}
			}

            if (m_skill.m_attacked &&
                m_skill.m_attacked.GetComponent<Actor>() &&
                !(m_skill.m_attacked.GetComponent<Actor>().m_death))
            {
                defActors.Add(m_skill.m_attacked.GetComponent<Actor>());
            }
#endregion
		}
		//aoe skill and have range
		else
		{
#region aoe damage
            var effobj = (m_effectAction as SkillActionEffect).m_effectObj;
            if (effobj)
            {
                // Actors are kept when alive, of another camp, not pets and within attackAngle of
                // the attacker's facing; the id check drops repeats from actors with several
                // colliders.
                Collider[] cols = Physics.OverlapSphere(effobj.transform.position, attackDis);
                foreach (Collider groupObj in cols)
                {
                    var actor = groupObj.gameObject.GetComponent<Actor>();
                    if (actor && !actor.m_death &&
                        actor.m_actorCamp != atkActor.m_actorCamp &&
                        actor.m_actorType != ActorType.Pet)
                    {
                        Vector3 vec = groupObj.gameObject.transform.position - effobj.transform.position;
                        Quaternion rot = Quaternion.LookRotation(vec);
                        if (Quaternion.Angle(rot, atkActor.transform.rotation) <= attackAngle)
                        {
                            bool bHave = false;
							foreach(Actor ac in defActors)
                            {
								if(ac.m_uniqueId.Equals(actor.m_uniqueId))
                                {
                                    bHave = true;
                                    break;
                                }
                            }
                            if (!bHave)
                            {
                                defActors.Add(actor);
                            }
                        }
                    }
                }

                // This Entity-layer pass acts only for Hero attackers: type 4 objects are always
                // damaged, type 5 only by the skill id they name, and each uid is handled once.
                Collider[] cols2 = Physics.OverlapSphere(effobj.transform.position, attackDis,
                                                                 1 << LayerMask.NameToLayer("Entity"));
                List<string> entityUids = new List<string>();
                foreach (Collider groupObj in cols2)
                {
                    Vector3 vec = groupObj.gameObject.transform.position - effobj.transform.position;
                    Quaternion rot = Quaternion.LookRotation(vec);
                    if (Quaternion.Angle(rot, atkActor.transform.rotation) <= attackAngle &&
                        atkActor.m_actorType == ActorType.Hero)
                    {
                        EntityController _EntityController_ = groupObj.gameObject.GetComponent<EntityController>();
                        if (_EntityController_)
                        {
                            bool bHave = false;
                            foreach (string uid in entityUids)
                            {
                                if (uid.Equals(_EntityController_.m_uniqueId))
                                {
                                    bHave = true;
                                    break;
                                }

                            }
                            if (!bHave)
                            {
                                if (_EntityController_.iObjectType == 4)
                                {
                                    _EntityController_.OnDamage();
                                }
                                else if(_EntityController_.iObjectType == 5 &&
                                    m_skill.m_skillID == _EntityController_.beAtkSkillId)   //only can attack one skill
                                {
                                    _EntityController_.OnDamage();
                                }
                                entityUids.Add(_EntityController_.m_uniqueId);
                            }
                        }
                    }
                }
            }
#endregion
		}
        if (defActors.Count > 0)
        {
            bHit = true;
        }
        // The Lua damage call runs even when defActors is empty.
        LuaFramework.Util.CallMethod("Battle", "calSkillDamage", atkActor, defActors, m_skill.m_skillID);
        yield return new WaitForSeconds(0.04f);
        this.onShake(hitTime, bHit);
	}

	/// <summary>
	/// Plays the first shake whose time equals hitTime. A key 1 shake needs a hit and is discarded
	/// on a miss; any other is removed once played, and left in place when the main camera has no
	/// CameraShake.
	/// </summary>
	void onShake(float hitTime, bool bHit)
	{
		foreach (shakeParam param in shakeParams)
		{
			float frame = param.frame;
			if(frame == hitTime)
			{
				if (param.key == 1 && (bHit == false)) {
					shakeParams.Remove(param);
					return;
				}
				CameraShake cameraShake = Camera.main.GetComponent<CameraShake>();
				if(cameraShake != null)
				{
					cameraShake.Shake(param.x, param.y, param.time);
					shakeParams.Remove(param);
				}
				break;
			}
		}
	}
}
