/*
 * Represents one cast of a skill by an actor. The constructor registers the cast as the actor's
 * current skill and reads cast and effect rows through Lua. It then starts the attack animation,
 * resets the skill's cooldown, and spawns bullets, a clown box or attached effects. For the
 * player's own actor it reports normal casts to Lua and pays the cost. doUpdate advances the cast
 * by dt until the action duration passes; interrupt ends it early. Both restore the animation
 * speed and clear m_curSkill. In loadParam, m_bNormalSkill must be set before getActionDuration
 * and playAnim, which scale by attack speed only for normal skills.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LuaFramework;
using LuaInterface;

public class PVXSkillBase
{
	public int m_skillId;
	public PVXActor m_master;
	private float m_dt;
	public int m_skillLv;
	public bool m_bNormalSkill;
	public float m_actionDuration;
	public bool m_bCanMove;
	public float m_moveStartTime;
	public float m_moveEndTime;
	private string m_strAtkName;
	public float m_actionStartMove;
	public float m_actionEndMove;
	public float m_actionMoveSpeed;
	private int m_consumeValue;
	private int m_consumeType;
	private Quaternion m_dir;

	private List<PVXSkillEffect> m_skillEffects = new List<PVXSkillEffect>();

	public PVXSkillBase( int skillId, PVXActor actor, Quaternion dir )
	{
		m_skillId = skillId;
		m_master = actor;
		m_master.m_curSkill = this;
		m_dir = dir;

		loadParam ();

		// Runs after loadParam, so m_bNormalSkill is known. The target id stays "0" when the actor
		// has no target.
		if (m_master.m_bSelfPlayer && m_bNormalSkill) {
			string m_targetId = "0";
			if (m_master.m_target) {
				m_targetId = m_master.m_target.GetComponent<PVXActor>().m_uniqueId;
			}
			Util.CallMethod ("PVXBattleModel", "playerUseSkill", skillId, m_targetId, m_master.transform.localPosition);
		}

		if (m_master.m_bSelfPlayer) {
			consume ();
		}
	}


	private void consume(){
		// Type 1 takes hp, 2 takes mp and 3 takes energy; any other type costs nothing. No lower
		// bound is applied here.
		if (m_consumeType == 1) {
			m_master.m_attr.hp -= m_consumeValue;
			Util.CallMethod ("PVXBattleModel", "refreshBlood");
		} else if (m_consumeType == 2) {
			m_master.m_attr.mp -= m_consumeValue;
			Util.CallMethod ("PVXBattleModel", "refreshMagic");
		} else if (m_consumeType == 3) {
			m_master.m_attr.energy -= m_consumeValue;
		}
	}

	//攻击动作需要配置攻击速度
	private void playAnim (string atkName)
	{
		// A direction other than identity always wins; Equals compares exactly. Otherwise a
		// non-entity actor with a target turns to face it, with pitch and roll zeroed.
		if ( !m_dir.Equals (Quaternion.identity) ) {
			m_master.transform.rotation = m_dir;
		} else if ( m_master.m_target && !m_master.isEntity() ) {
			Vector3 euler = Quaternion.LookRotation (m_master.m_target.transform.position - m_master.transform.position).eulerAngles;
			euler.x = 0;
			euler.z = 0;
			m_master.transform.rotation = Quaternion.Euler (euler);
		}

		if (m_master.m_animator) {
			// Only normal skills scale the Animator speed, while the legacy Animation path sets
			// the clip speed to atk_speed for every skill.
			if (m_bNormalSkill) {
				m_master.m_animator.speed = m_master.m_attr.atk_speed;
			}
			m_master.m_animator.Play (atkName, -1, 0);
		} else {
			Animation anim = m_master.GetComponent<Animation> ();
			if (anim && anim.GetClip (atkName)) {
				anim [atkName].speed = m_master.m_attr.atk_speed;
				anim.Play (atkName);
			}
		}
		LuaFramework.Util.CallMethod ("Battle", "PlayerSkillSound", m_skillId);
	}
	
	//得到动作的总时间
	private void getActionDuration (string atkName)
	{
		if (m_master.m_animator) {
			// Normal skills last less at higher attack speed, e.g. a 1.2 s clip at atk_speed 1.5
			// lasts 0.8 s. With neither an Animator nor a matching clip, m_actionDuration stays 0
			// and the first doUpdate ends the skill.
			m_actionDuration = m_master.m_animator.GetAnimLen (atkName);
			if (m_bNormalSkill) {
				m_actionDuration /= m_master.m_attr.atk_speed;
			}
		} else {
			Animation anim = m_master.GetComponent<Animation> ();
			if (anim && anim.GetClip (atkName)) {
				m_actionDuration = anim.GetClip (atkName).length;
				if (m_bNormalSkill) {
					m_actionDuration /= m_master.m_attr.atk_speed;
				}
			}
		}
	}

	private void loadParam ()
	{
		// Lua returns an array of results; the first is parsed as the level, which the formulas
		// below use as input.
		m_skillLv = int.Parse (Util.CallMethod ("Battle", "getSkillLevel", m_skillId) [0].ToString ());
		//判断是否是普通技能
		LuaTable t_cast = Util.CallMethod ("TableData", "getSkillCast", this, m_skillId) [0] as LuaTable;
		if (t_cast != null) {
			//得到技能的消耗类型,得到消耗值
			string strCType = t_cast.GetStringField ("skill_consume_type");
			if (strCType != null) {
				m_consumeType = int.Parse (strCType);
			}
			string strConsumeValue = t_cast.GetStringField ("skill_consume_value");
			if (strConsumeValue != null) {
				//酥油花和毒血
				if(m_skillId == 1018 || m_skillId == 10181)
				{
					// For skills 1018 and 10181 the cost formula takes the actor's current hp
					// instead of the skill level.
					object consumeValue = Util.CallMethod ("PVXBattleModel", "executionFormula", strConsumeValue, m_master.m_attr.hp) [0];
					m_consumeValue = Convert.ToInt32( consumeValue );
				}
				else
				{
					object consumeValue = Util.CallMethod ("PVXBattleModel","executionFormula", strConsumeValue, m_skillLv) [0];
					m_consumeValue = Convert.ToInt32( consumeValue );
				}
			}
			string strCast = t_cast.GetStringField ("skill_casttype");
			// skill_casttype 0 marks a normal skill; a missing field makes int.Parse throw.
			m_bNormalSkill = (int.Parse (strCast) == 0) ? true : false;

			// Cooldown uses the Battle module's formula with the skill level, and cd and maxCd
			// both start at the full value.
			float cd = float.Parse (Util.CallMethod ("Battle", "executionFormula", t_cast.GetStringField ("skill_cd"), m_skillLv) [0].ToString ());
			SkillData data;
			data = new SkillData ();
			data.skillId = m_skillId;
			data.cd = cd;
			data.maxCd = cd;
			m_master.resetSkillData (data);
		}
		//得到技能动作信息
		LuaTable t_skillEff = Util.CallMethod ("TableData", "getSkillEffect", this, m_skillId) [0] as LuaTable;
		if (t_skillEff != null) {
			string strAtkName = t_skillEff.GetStringField ("skill_action_name");
			// The action name is also kept in m_strAtkName so resetPlaySpeed can find the legacy
			// clip again.
			getActionDuration (strAtkName);
			playAnim (strAtkName);
			m_strAtkName = strAtkName;
			//是否行动中可位移
			string strMoveType = t_skillEff.GetStringField ("skill_move");
			m_bCanMove = ( int.Parse(strMoveType) == 1 ) ? true : false;
			string strMoveFrames = t_skillEff.GetStringField ("move_frame");
			if (strMoveFrames != null) {
				string[] arrMoveFrames = strMoveFrames.Split (new char[]{','});
				// Frames become seconds at 30 per second, e.g. "6,15" gives 0.2 to 0.5 s; these
				// two values are only stored here.
				m_moveStartTime = float.Parse (arrMoveFrames [0]) / 30;
				m_moveEndTime = float.Parse (arrMoveFrames [1]) / 30;
			}

			string strSkillActionMoveFrame = t_skillEff.GetStringField ("skill_action_move_frame");
			if (strSkillActionMoveFrame != null) {
				string[] arrSkillActionMoveFrame = strSkillActionMoveFrame.Split (new char[]{','});
				// This window drives the forward lunge in doUpdate. Without the field both bounds
				// stay 0, so the lunge runs only while m_dt is still 0.
				m_actionStartMove = float.Parse (arrSkillActionMoveFrame [0]) / 30;
				m_actionEndMove = float.Parse (arrSkillActionMoveFrame [1]) / 30;
			}
			string strSkillActionMoveVx = t_skillEff.GetStringField ("skill_action_move_vx");
			if (strSkillActionMoveVx != null) {
				m_actionMoveSpeed = float.Parse (strSkillActionMoveVx);
			}
			string strEffPath = t_skillEff.GetStringField ("skill_effect_name");       
			string strEffPoint = t_skillEff.GetStringField ("skill_effect_point");
			string strEffFollow = t_skillEff.GetStringField ("skill_effect_follow");
			bool bAttackRole = false;
			if (strEffFollow != null && strEffFollow.Equals ("1")) {
				bAttackRole = true;
			}
			string effect_type = t_skillEff.GetStringField ("effect_type");
			if (m_skillId == 4004) {
				Debug.Log( "=====" );
			}
			// A present effect_type makes a bullet and then also needs track_type and
			// effect_speed. Skills 1020 and 10201 without it use the clown box, and all others
			// attach effects.
			if (effect_type != null) {
				int track_type = int.Parse(t_skillEff.GetStringField ("track_type"));
				float effect_speed = float.Parse(t_skillEff.GetStringField ("effect_speed"));
				int eff_type = int.Parse(effect_type);
				createBullet(strEffPath, strEffPoint, eff_type, track_type, effect_speed);
			} else if( m_skillId == 1020 || m_skillId == 10201 ){
				createClownBox();
			} else {
				createEffect(strEffPath, strEffPoint, bAttackRole);
			}
		}
	}

	//用于小丑技能，创建特效盒子
	private void createClownBox(){
		new PVXSkillClownBox(){
			m_atkActor = m_master
		}.start();

	}

	private void createBullet( string effPath, string effPoint, int effect_type, int track_type, float effect_speed ){
		float oriHeight = 0;
		LuaTable t_skillEff = Util.CallMethod ("TableData", "getSkillDesc", this, m_skillId) [0] as LuaTable;
		// Only skill_type2 "3" gets a launch height from Lua; others start at height 0.
		if (t_skillEff != null && t_skillEff.GetStringField ("skill_type2").Equals ("3")) {
			oriHeight = float.Parse ( Util.CallMethod ("PVXBattleModel", "getHeightBySkillId", this, m_skillId) [0].ToString() );
		}
		// Up to three '|'-separated names fill the bullet's effect slots, and further names are
		// ignored; effPath must not be null here.
		string[] arrEffPath = effPath.Split (new char[]{'|'});
		PVXSkillBullet skillBullet = new PVXSkillBullet ();
		if (arrEffPath.Length > 0) {
			skillBullet.m_effectName1 = arrEffPath [0];
		}
		if (arrEffPath.Length > 1) {
			skillBullet.m_effectName2 = arrEffPath [1];
		}
		if (arrEffPath.Length > 2) {
			skillBullet.m_effectName3 = arrEffPath [2];
		}
		skillBullet.m_effType = effect_type;
		skillBullet.m_trackType = track_type;
		skillBullet.m_effSpeed = effect_speed;
		skillBullet.m_oriHeight = oriHeight;
		skillBullet.m_skillId = m_skillId;
		skillBullet.m_pointName1 = effPoint;
		skillBullet.m_atkActor = m_master;
		skillBullet.start ();
	}

	private void createEffect (string effPath, string effPoint, bool bAttackRole)
	{


		if (effPath != null) {
			string[] arrEffPath = effPath.Split (new char[]{'|'});
			string[] arrEffPoint;
			if (effPoint != null) {
				arrEffPoint = effPoint.Split (new char[]{'|'});
			} else {
				arrEffPoint = new string[3]{ string.Empty, string.Empty, string.Empty };
			}

			// Names and points pair by index, so the point list needs at least as many entries as
			// there are names. A missing point field supplies three empty points.
			int i = 0;
			foreach (string effect in arrEffPath) {
				PVXSkillEffect skillEffect = new PVXSkillEffect (effect, arrEffPoint [i], this);
				skillEffect.initParam (bAttackRole);
				m_skillEffects.Add (skillEffect);
				i++;
			}
		}
	}

	public void doUpdate (float dt)
	{
		m_dt += dt;

		//攻击移动(自己)
		if (m_dt >= m_actionStartMove && m_dt <= m_actionEndMove) {
			// Probes one unit ahead for walkable ground, then moves by forward * dt * speed, e.g.
			// speed 6 at dt 0.02 moves 0.12 units this frame.
			Vector3 nextPos = m_master.transform.forward + m_master.transform.position;
			if( LevelBattle.getInstance().canMove(nextPos) ){
				nextPos = m_master.transform.forward * dt * m_actionMoveSpeed;
				ActionBase.Move (nextPos, false, m_master.gameObject, (Actor)null);
			}
		}

		// Ending normally clears m_curSkill but leaves spawned effects running, whereas interrupt
		// destroys them.
		if (m_dt >= m_actionDuration) {
			resetPlaySpeed ();
			m_master.m_curSkill = null;
		}
	}

	public void interrupt ()
	{
		foreach (PVXSkillEffect skillEffect in m_skillEffects) {
			skillEffect.destroy ();
		}
		resetPlaySpeed ();
		m_master.m_curSkill = null;
	}

	private void resetPlaySpeed ()
	{
		if (m_master.m_animator) {
			m_master.m_animator.speed = 1;
		} else {
			Animation anim = m_master.GetComponent<Animation> ();
			if (anim && anim.GetClip (m_strAtkName)) {
				anim [m_strAtkName].speed = 1;
			}
		}
	}
}
