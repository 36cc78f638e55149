/*
 * Runs one battle actor each frame: it counts down skill cooldowns, keeps the floating blood bar,
 * title and selection ring aligned to the actor on screen, ticks buffs, then advances the current
 * action and skill. Server messages for moves, skills, buffs, damage and repositioning become
 * either actions queued through PVXActionMrg or direct changes to m_attr, m_buffs and m_target.
 * initParams must run before any action is queued, because it creates the action manager and the
 * idle action, starts the blood bar load and registers the actor with LevelBattle. Damage goes
 * through dealDamage (facing, miss, auto-targeting) into OnDamage (stats, blood bar, labels, Lua
 * refreshes).
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;

/// <summary>
/// 该类为Character的扩展
/// </summary>
public class PVXActor : MonoBehaviour {

   
    /// <summary>
    /// Action advanced every frame in Update; initParams sets it to an Idle action, and
    /// getCurStatusType reads its type, so it must be set before status checks run.
    /// </summary>
    public PVXActionBase m_curAction;
    public AnimatorBehaviour m_animator;
    public PVXActorType m_actorType = PVXActorType.NormalMonster;    
    public ActorAttr m_attr;
    /// <summary>
    /// Active buffs ticked every frame; several entries may share a buff id, and onDelBuffMsg and
    /// onUpdateBuff act only on the first match.
    /// </summary>
    public List<PVXBuff> m_buffs = new List<PVXBuff>();
    [HideInInspector]
    public int m_monsterId;
    [HideInInspector]
    public string m_uniqueId;    
    [HideInInspector]
    public int m_normalSkillId;
    [HideInInspector]
    public bool m_death = false;
    [HideInInspector]
    public GameObject m_target;
    [HideInInspector]
    public bool _bCanBeHit = true;
    [HideInInspector]
    public bool m_bSelfPlayer = false;
    [HideInInspector]
    public bool m_bTeammate = false;

    /// <summary>
    /// Skill advanced every frame in Update; set by createSkill and checked by canAttack to block a
    /// different non-normal skill while one is running.
    /// </summary>
    public PVXSkillBase m_curSkill;
    /// <summary>
    /// Per-skill cooldown entries keyed by skillId; cd counts down in updateSkillCD and canAttack
    /// treats any cd above zero as still cooling.
    /// </summary>
    public List<SkillData> m_skillData = new List<SkillData>();

    private PVXActionMrg m_actionMrg;
    [HideInInspector]
    public GameObject m_bloodPrefab;
    [HideInInspector]
	public float m_bloodPrefabHeight = 0f;

    [HideInInspector]
    public string m_status = "0";

    [HideInInspector]
    public int team_id = 0;

    /// <summary>
    /// attacked表示自动攻击，无视其他角色攻击
    /// normal表示只攻击对方
    /// </summary>
    [HideInInspector]
    public bool m_bAttackModel = true;

    /// <summary>
    /// Found only for the self player in initParams, so showSelectEffect does nothing on other
    /// actors.
    /// </summary>
    private GameObject m_selectMonsterEffect;

    [HideInInspector]
    public bool m_bOpenMinimap = false;

    /// <summary>
    /// 角色标题
    /// </summary>
    [HideInInspector]
    public GameObject m_TitleSp;

    public ActorCamp m_actorCamp = ActorCamp.Camp_B;

	/// <summary>
	/// 一些子系统运行逻辑
	/// </summary>
	void Start()
	{
        // The shadow load is asynchronous, so the shadow appears a few frames after Start rather
        // than at once.
        ShowShadow();
	}

	/// <summary>
	/// 刷新该角色
	/// </summary>
	void Update ()
	{	
        // Cooldowns and UI positions are refreshed before the action and skill update, so this
        // frame's action logic sees cooldowns already reduced by Time.deltaTime.
        updateSkillCD();

        updateBloodPos();

        updateBuff();

        showSelectEffect();

        updateTitlePos();

        if (m_curAction != null)
        {
            m_curAction.doUpdate(Time.deltaTime);
        }

        if (m_curSkill != null)
        {
            m_curSkill.doUpdate(Time.deltaTime);
        }
    }

    //刷新角色标题
    private void updateTitlePos()
    {
        if(m_TitleSp != null)
        {
            // The self player's title is positioned in local space and grows 100 units per unit of
            // scale above 1, so a scale of 1.5 gives a local y of 155.
            if (m_bSelfPlayer)
            {
                m_TitleSp.transform.localPosition = new Vector3(0, 105 + (transform.localScale.x - 1) * 100, 0);
            }
            else
            {
                // Other actors map world position to screen through the main camera, then back
                // into the UI camera's world space; z is zeroed to stay on the UI plane. A scale
                // of 1.5 lifts the title by 0.4*(4+1)/10 = 0.2.
                Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position);
                screenPos = UIController.getInstance().m_camera.GetComponent<Camera>().ScreenToWorldPoint(screenPos);
                screenPos.z = 0;
                screenPos.y = screenPos.y + 0.4f*(4 + (transform.localScale.x - 1) * 2) / 10f;
                m_TitleSp.transform.position = screenPos;
            }
        }
    }

    /// <summary>
    /// 显示选择怪物的特有特效
    /// </summary>
    private void showSelectEffect()
    {
        if(m_selectMonsterEffect != null)
        {
            // The ring follows the target only while it is alive; a dead or cleared target hides
            // it, and SetActive is called only on a state change.
            if (m_target != null && m_target.GetComponent<PVXActor>().m_death == false)
            {
                if (m_selectMonsterEffect.activeSelf == false)
                {
                    m_selectMonsterEffect.SetActive(true);
                }

                // Raised 0.05 above the target's feet so the ring sits just over the ground.
                m_selectMonsterEffect.transform.position = new Vector3(m_target.transform.position.x, m_target.transform.position.y + 0.05f,
                    m_target.transform.position.z);
            }
            else
            {
                if (m_selectMonsterEffect.activeSelf == true)
                {
                    m_selectMonsterEffect.SetActive(false);
                }
            }
        }
        
    }

  

	/// <summary>
	/// 显示影子
	/// </summary>
	public void ShowShadow()
	{
        // The loaded object is parented to the actor and raised 0.01, which keeps it just above
        // the ground under the actor; the -90 degree x rotation lays it flat.
        LevelBattle.getInstance().m_assetLoader.LoadAssetSubAsync("Arts/Battle/Shadow/Show", delegate (string assetName, Object obj)
        {
            GameObject gobj = Instantiate(obj) as GameObject;
            gobj.transform.parent = transform;
            gobj.transform.localPosition = new Vector3(0.0f, 0.01f, 0.0f);

            Quaternion rotation = Quaternion.identity;
            rotation.eulerAngles = new Vector3(-90, 0, 0);
            gobj.transform.localRotation = rotation;
            gobj.transform.localScale = Vector3.one;
        });
	}
	
    /// <summary>
    /// buff持续效果刷新
    /// </summary>
    private void updateBuff()
    {
        foreach (PVXBuff buff in m_buffs)
        {
            buff.doUpdate(Time.deltaTime);
        }
    }

    private void updateBloodPos()
    {
        if (m_bloodPrefab != null)
        {
            // Positions are recalculated only while the bar is visible; RefreshBloodBar shows it
            // on a hit and hides it after three seconds.
            if (m_bloodPrefab.activeSelf == true)
            {
                Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position);
                screenPos = UIController.getInstance().m_camera.GetComponent<Camera>().ScreenToWorldPoint(screenPos);
                screenPos.z = 0;
                screenPos.y = screenPos.y + m_bloodPrefabHeight / 10;

                m_bloodPrefab.transform.position = screenPos;
            }            
        }        
    }

    private void updateSkillCD()
    {
        // Only positive cooldowns are reduced; one at 0.5 with a frame of 0.016 becomes 0.484, and
        // once it drops to or below zero it is no longer touched or reported.
        for (int i = 0; i < m_skillData.Count; i++)
        {
            SkillData skillData = m_skillData[i];
            float cd = skillData.cd;

            if (cd > 0)
            {
                cd -= Time.deltaTime;
                skillData.cd = cd;

                // Writing the entry back by index keeps the list holding the new cd whether
                // SkillData is a struct or a class.
                m_skillData[i] = skillData;

                if (m_bSelfPlayer == true)
                {
                    // The self player pushes the remaining and maximum cooldown to the Lua battle
                    // model every frame while a skill cools down.
                    LuaFramework.Util.CallMethod("PVXBattleModel", "refreshSkillCd", skillData.skillId, cd,skillData.maxCd);
                }
            }
        }        
    }


    /// <summary>
    /// Restarts a known skill's cooldown at the maxCd of the passed data, or appends the passed
    /// entry unchanged (with its own cd) when the id is new; ids therefore stay unique in
    /// m_skillData.
    /// </summary>
    public void resetSkillData(SkillData skillData)
    {
        int skillId = skillData.skillId;

        bool bFind = false;

        for (int i = 0; i < m_skillData.Count; ++i)
        {
            SkillData skillTmp = m_skillData[i];
            if (skillTmp.skillId == skillId)
            {
                float cd = skillTmp.cd;
                cd = skillData.maxCd;
                skillTmp.cd = cd;
                m_skillData[i] = skillTmp;
                bFind = true;
                break;
            }
        }

        if (bFind == false)
        {
            m_skillData.Add(skillData);
        }
    }

	/// <summary>
	/// Entity types are static or interactive objects; initParams gives them no AnimatorBehaviour
	/// unless one is already attached, and dealDamage never turns them to face an attacker.
	/// </summary>
	public bool isEntity()
	{
		if (m_actorType == PVXActorType.Box || m_actorType == PVXActorType.BoxSkill
		    || m_actorType == PVXActorType.Businessman || m_actorType == PVXActorType.Chest
		    || m_actorType == PVXActorType.CrystalTower
		    || m_actorType == PVXActorType.DimondChest || m_actorType == PVXActorType.Enchant
		    || m_actorType == PVXActorType.PropertyCrystal || m_actorType == PVXActorType.SoulBind
		    || m_actorType == PVXActorType.Trap || m_actorType == PVXActorType.TransferGate 
		    || m_actorType == PVXActorType.ProtectCrystalTower)
		{
			return true;
		}

		return false;
	}

    public bool isTrap()
    {
        if (m_actorType == PVXActorType.Trap)
        {
            return true;
        }

        return false;
    }



	protected void loadBloodPrefab()
	{
		string prefab = "Battle/UIBlood";

        // Traps use a separate blood bar prefab; every other caller gets the default one.
        if(m_actorType == PVXActorType.Trap)
        {
            prefab = "Battle/UIBloodTrap";
        }
		
		// The bar arrives through a callback, so m_bloodPrefab stays null until the UI finishes
		// opening and every blood bar method checks for null first.
		UIController.getInstance().Open(prefab, delegate(GameObject ui)
		{
			m_bloodPrefab = ui;
			m_bloodPrefab.SetActive(false);
			//头顶头像先隐藏，添加队友头像时再打开
			m_bloodPrefab.transform.Find("IconSprite").gameObject.SetActive(false);

            // Called after each bar is stored so that LevelBattle can reparent it.
            LevelBattle.getInstance().setPvxActorBloodParent();
		});
	}


	/// <summary>
	/// 血条
	/// </summary>
	public virtual void initBloodPrefab()
	{
        // Only Boss, EliteMonster and NormalMonster get a bar here; subclasses may override this
        // to load one for other types.
        if (m_actorType == PVXActorType.Boss || m_actorType == PVXActorType.EliteMonster || m_actorType == PVXActorType.NormalMonster)
        {
            loadBloodPrefab();
        }
	}

	/// <summary>
	/// 初始化角色
	/// 主要包括动作的初始化
	/// </summary>
	public void initParams()
	{
		// The blood bar load starts first because it completes later through a callback.
		this.initBloodPrefab();

        m_animator = this.gameObject.GetComponent<AnimatorBehaviour>();

        // Entity types without an AnimatorBehaviour are left with a null m_animator, so later code
        // must tolerate a missing animator.
        if (m_animator == null && isEntity() == false)
        {
            m_animator = this.gameObject.AddComponent<AnimatorBehaviour>();
        }

        if (m_animator)
        {
            m_animator.m_animator = this.GetComponent<Animator>();
        }

        // The action manager is created here, so calling transSelfAction before initParams would
        // dereference a null manager.
        m_actionMrg = new PVXActionMrg();

        m_curAction = new PVXActionIdle(this, PVXActionType.Idle); 
        m_curAction.playAnim();

        initActorPos();

        // Registration lets LevelBattle find this actor by uid, as onUseSkill does for targets.
        LevelBattle.getInstance().addPvxActor2Dic(this);

        if (m_bSelfPlayer)
        {
            m_selectMonsterEffect = GameObject.Find("jiaodiguangquan");
        }
	}

    private void initActorPos()
    {
        //角色的位置考虑到了在上下坡、落差等情况下水平状态是正常的
        RaycastHit hit;
        Vector3 ldir = new Vector3(0, -1, 0);
        ldir.Normalize();

        Vector3 pos = Vector3.zero;
        // The ray starts 10 units above the actor and reaches 20 units down, so ground within 10
        // units above or below is found; with no walkable hit the position is left unchanged.
        pos.Set(transform.position.x, transform.position.y + 10, transform.position.z);

        if (Physics.Raycast(pos, ldir, out hit, 20, PVXActionBase.m_WalkLayer))
        {
            transform.position = new Vector3(transform.position.x, hit.point.y, transform.position.z);
        }

    }
	/// <summary>
	/// 动作请求
	/// 外部驱动角色的载体
	/// </summary>
	public void transSelfAction(PVXActionType eType, params object[] param)
	{
        m_actionMrg.addAction(this, eType, param);
	}

    /// <summary>
    /// A single int argument binds to this overload instead of the params one; a skill id plus a
    /// direction, as in onReceiveSkillMsg, goes through the params overload.
    /// </summary>
    public void transSelfAction(PVXActionType eType, int skillId)
    {
        m_actionMrg.addAction(this, eType, skillId);
    }

    public bool isVertigoBuff()
    {
        return false;
    }
	/// <summary>
	/// 沉默buff
	/// </summary>
	/// <returns></returns>
	public bool isSilentBuff()
	{
		return false;
	}
	/// <summary>
    /// 免疫buff
    /// 可显示免疫状态，在内部屏蔽dealDamage
	/// </summary>
	/// <returns></returns>
    public bool isImmuneBuff()
    {
        return false;
    }

	/// <summary>
	/// 得到当前状态
	/// </summary>
	/// <returns></returns>
	public PVXActionType getCurStatusType()
	{
		// Throws if called before initParams has set m_curAction.
		return m_curAction.m_actionType;
	}

	/// <summary>
	/// 是否可以移动
	/// </summary>
	/// <returns></returns>
	public bool canMove()
	{
		if (isVertigoBuff() == true)
		{
			return false;
		}

		return true;
	}


	/// <summary>
	/// 是否可以攻击
	/// </summary>
	/// <returns></returns>
	public int canAttack(int skillId)
	{
        // Result codes: 0 can cast, 1 and 2 blocked by buffs, 10 on cooldown, 3 another non-normal
        // skill is running, 4/5/6 not enough hp/mp/energy, 7 needs a target but has none, 8 target
        // out of range, 9 no cast data.
        if (isVertigoBuff() == true)
		{
            return 1;
		}

		if (isSilentBuff() == true)
        {
			return 2;
        }
         
        //检测skillId技能是否在cd内        
        foreach (SkillData item in m_skillData)
        {
            if (item.skillId == skillId)
            {
                if (item.cd > 0)
                {
                    return 10;
                }
                break;
            }
        }

        // A running normal skill or the same skill id does not block, so only switching to a
        // different special skill mid-cast is refused.
        if(m_curSkill != null && m_curSkill.m_bNormalSkill == false && m_curSkill.m_skillId != skillId)
        {
            return 3;
        }

        // The first value returned by the Lua table lookup is the skill's cast data; a null result
        // gives code 9.
        LuaTable skillLt = LuaFramework.Util.CallMethod("TableData", "getSkillCast", this, skillId)[0] as LuaTable;

        if (skillLt != null)
        {
            float consume = 0f;
            //扣除血量或者魔法可施放技能
            string consumeType = skillLt.GetStringField("skill_consume_type");

            if (null != consumeType)
            {
                // int.Parse throws FormatException if the consume type field is not an integer
                // string.
                int nConsumeType = int.Parse(consumeType);

                // These two skill ids evaluate their cost formula with maximum hp as input; every
                // other skill uses its level from the Lua battle module.
                if (skillId == 1018 || skillId == 10181)
                {
                    consume = float.Parse(LuaFramework.Util.CallMethod("PVXBattleModel", "executionFormula", skillLt.GetStringField("skill_consume_value"), m_attr.upper_hp)[0].ToString());
                }
                else
                {
                    int skillLevel = int.Parse(LuaFramework.Util.CallMethod("Battle", "getSkillLevel", skillId)[0].ToString());
                    consume = float.Parse(LuaFramework.Util.CallMethod("PVXBattleModel", "executionFormula", skillLt.GetStringField("skill_consume_value"), skillLevel)[0].ToString());
                }

                // Type 1 checks hp, type 2 mp and any other value energy; for example type 2 with
                // a cost of 30 and mp 20 returns 5.
                if (nConsumeType == 1)
                {
                    if (consume > m_attr.hp)
                    {
                        return 4;
                    }
                }
                else if (nConsumeType == 2)
                {
                    if (consume > m_attr.mp)
                    {
                        return 5;
                    }
                }
                else
                {
                    if (consume > m_attr.energy)
                    {
                        return 6;
                    }
                }
            }

                
            //是否需要选中目标
            string skillTarget = skillLt.GetStringField("skill_target");

            // Only the string "1" marks a skill as needing a target; with a distance field of "5"
            // and a target 6.2 away the result is 8.
            if (null != skillTarget && skillTarget.Equals("1"))
            {
                if (m_target == null)
                {
                    return 7;
                }
                else
                {
                    string skillDistance = skillLt.GetStringField("skill_distance");
                    if (null != skillDistance)
                    {
                        if (Vector3.Distance(transform.position, m_target.transform.position) > float.Parse(skillDistance))
                        {
                            return 8;
                        }
                    }                    
                }
            }
        }
        else {
            return 9;//系统错误
        }

        return 0;
	}

	public bool canPursuit()
	{
		if (isVertigoBuff() == true)
		{
			return false;
		}

		// Pursuit may start only from Idle or Move, so an attacking or dead actor keeps its
		// current action.
		if (getCurStatusType() != PVXActionType.Idle
		    && getCurStatusType() != PVXActionType.Move)
		{
			return false;
		}

		return true;
	}

	public bool canBeHit()
	{
		return true;
	}

	public void interruptCurSkill(int newSkillId)
	{
		if (m_curSkill != null)
		{
            m_curSkill.interrupt();
		}
	}

    /// <summary>
    /// 主动清除正在执行的技能
    /// </summary>
    public void cleanSkill()
    {
        if (m_curSkill != null)
        {
            m_curSkill.interrupt();
        }
    }

	/// <summary>
	/// 角色死亡
	/// </summary>
	public virtual void onDead(bool bSuicide)
	{       
        // m_death is set first so that other actors' showSelectEffect and target checks treat this
        // actor as dead from now on.
        m_death = true;

        //清除buff，此处没有注销指向自己攻击的命令,注意在死亡状态下的应用         
        foreach (PVXBuff buff in m_buffs)
        {
            // Each buff ends before the list is cleared, so its end effects run exactly once here.
            buff.doEnd();
        }  

        if (m_bloodPrefab)
        {
            Destroy(m_bloodPrefab);
            m_bloodPrefab = null;
        }

        m_buffs.Clear();

		cleanSkill();

        // The Dead action is queued last, after buffs, blood bar and the current skill are gone.
        this.transSelfAction(PVXActionType.Dead, bSuicide);
	}

    public void relive()
    {
        this.transSelfAction(PVXActionType.Relive);
    }

	public void setTarget(GameObject actor)
	{
		m_target = actor;
	}
	
	public bool canBePursuit()
	{
		// Box, Trap and ProtectCrystalTower are entities yet stay pursuable; a Trap only while it
		// can be hit.
		if (m_actorType == PVXActorType.BoxSkill || m_actorType == PVXActorType.Businessman
			|| m_actorType == PVXActorType.Chest || m_actorType == PVXActorType.CrystalTower
			|| m_actorType == PVXActorType.DimondChest || m_actorType == PVXActorType.Enchant
			|| m_actorType == PVXActorType.PropertyCrystal || m_actorType == PVXActorType.SoulBind
			|| m_actorType == PVXActorType.TransferGate)
		{
			return false;
		}

        if (m_actorType == PVXActorType.Trap && (_bCanBeHit == false))
        {
            return false;
        }

		return true;
	}

	public bool isInNormalSkillRange(GameObject target)
	{
		// The check passes at a distance of exactly 1.0; anything farther means the caller should
		// chase first.
		float dis = Vector3.Distance(transform.position, target.transform.position);
		
		//目标超出最大攻击距离则先追赶目标
		if (dis > 1.0f)
		{
			return false;
		}

		return true;
	}

	public bool canUseNormalSkill()
	{
        return true;
	}

    public PVXSkillBase createSkill(int skillId, Quaternion dir)
    {
        // Becomes m_curSkill at once, so the next Update drives it and canAttack sees it as
        // running.
        PVXSkillBase skill = new PVXSkillBase(skillId, this, dir);

        m_curSkill = skill;

        return skill;
    }

	public void onReceiveMoveMsg(int nodeId, Vector3 localPos)
	{
		//转化为世界坐标，世界坐标不会因为网络延迟而丢失位置
        //角色位置
        
        Vector3 destPos;

        Transform roomTransform = getRoomTransformById(nodeId);

        // Positions arrive relative to a room; if no room child matches the id, the actor's own
        // parent serves as the reference frame.
        if (roomTransform)
        {
            destPos = roomTransform.TransformPoint(localPos);
        }
        else
        {
            destPos = transform.parent.TransformPoint(localPos);
        }        

        //可以提前转换的动作写这边
        if (getCurStatusType() == PVXActionType.Attack && m_curSkill.m_bNormalSkill == false)
        {
            ((PVXActionAttack)m_curAction).setDestination(destPos,false);          
        }
        else
        {
            // Outside a special-skill attack, a new Move action is queued with the world
            // coordinates as three separate arguments.
            this.transSelfAction(PVXActionType.Move, destPos.x, destPos.y, destPos.z);    
        }

        //如果是本体手动操作点击，会在PVXPlayerSelfCtrller类里调用，
        //长连接下移动也走这个协议，会导致流程取消选择目标。
        setTarget(null);
	}

	//收到攻击
	public void onReceiveSkillMsg(int skillId, Quaternion dir)
	{
        transSelfAction(PVXActionType.Attack, skillId, dir);
	}

    public void onAddBuffMsg(int buffId, float curTime)
    {
        // This buff id is built as PVXBuff2Sheep, every other id as a plain PVXBuff; doStart runs
        // before the buff joins the list, so it is not ticked before starting.
        if (buffId == 40022) {
            PVXBuff2Sheep buff = new PVXBuff2Sheep();
            buff.doStart(this, buffId, curTime);
            m_buffs.Add(buff);
        }
        else {
            PVXBuff buff = new PVXBuff();
            buff.doStart(this, buffId, curTime);
            m_buffs.Add(buff);
        }
    }

    public void onDelBuffMsg(int buffId)
    {
        foreach (PVXBuff buff in m_buffs)
        {
            if (buff.m_buffId == buffId)
            {
                // The loop breaks right after Remove, because advancing a List enumerator after
                // the list changes throws InvalidOperationException.
                m_buffs.Remove(buff);
                buff.doEnd();
                break;
            }
        }
    }

    //刷新buff
    public void onUpdateBuff(int buffId, float curTime)
    {
        PVXBuff buff = null;

        foreach (PVXBuff tmp in m_buffs)
        {
            if (tmp.m_buffId == buffId)
            {
                buff = tmp;
                break;
            }
        }

        if (buff != null)
        {
            buff.updateParam(curTime);
        }
    }

    /// <summary>
    /// 通过传送或者其他方式直接传送过去
    /// </summary>
    /// <param name="roomId"></param>
    /// <param name="localPos"></param>
    public void onBackPosition(int roomId, Vector3 localPos)
    {        
        Transform roomTransform = getRoomTransformById(roomId);
        
        // If no room matches the id, the actor is not moved at all.
        if (roomTransform)
        {
            Vector3 position = roomTransform.TransformPoint(localPos);
            
            //角色的位置考虑到了在上下坡、落差等情况下水平状态是正常的
            RaycastHit hit;
            Vector3 ldir = new Vector3(0, -1, 0);
            ldir.Normalize();

            Vector3 pos = Vector3.zero;
            pos.Set(position.x, position.y + 10, position.z);

            // Same 10-up, 20-down ground probe as initActorPos, applied to the target position
            // before moving there.
            if (Physics.Raycast(pos, ldir, out hit, 20, PVXActionBase.m_WalkLayer))
            {
                position.y = hit.point.y;
            }
            
            transform.position = position;
        }
        
    }

    public Transform getRoomTransformById(int roomId)
    {
		GameObject map = GameObject.Find ("map1");
        
        if (map)
		{				
			// Only direct children of the map object are searched, matched by the decimal id
			// string, so room 3 matches a child named "3".
			foreach (Transform child in map.transform)
			{				
				if(child.name == roomId.ToString())
				{
                    return child;
				}
			}
		}

        return null;
    }

    /// <summary>
    /// 使用技能
    /// </summary>
    /// <param name="defId">攻击目标唯一id</param>
    /// <param name="skillId">技能id</param>
    /// <param name="node_id">角色所在房间</param>
    /// <param name="localPos">角色位置</param>
    public void onUseSkill(string defId, int skillId, int node_id, Vector3 localPos)
    {
        PVXActor target = LevelBattle.getInstance().getPvxActorByUid(defId);

        // An unknown uid leaves the previous m_target in place; the actor is snapped to the
        // reported position before the Attack action is queued.
        if (target)
        {
            m_target = target.gameObject;
        }

        onBackPosition(node_id, localPos);
        transSelfAction(PVXActionType.Attack, skillId);
    }

    public Transform getCurRoomTransform()
    {
        RaycastHit hit;
        Vector3 ldir = new Vector3(0, -1, 0);
        ldir.Normalize();

        Vector3 pos = Vector3.zero;
        pos.Set(transform.position.x, transform.position.y + 10, transform.position.z);

        if (Physics.Raycast(pos, ldir, out hit, 20, PVXActionBase.m_WalkLayer))
        {
            // The room is taken to be the parent of whichever walkable collider lies under the
            // actor.
            return hit.collider.transform.parent;
        }

        return null;
    }
	
	/// <summary>
	/// gameLo调用
	/// </summary>
	public virtual void dealDamage(PVXActor atk, bool bMiss, bool bCrit, bool isBlock, float damage, int damageType, int skillId, int curHp, int curMp)
	{        
        //翻转

        if (_bCanBeHit == false)
        {
            return;
        }


        // With a living target the actor turns toward it; otherwise it turns toward the attacker.
        // Without any target it turns only when it is not moving or pursuing, so player movement
        // is not overridden.
        if(m_target)
        {
            //dealDamage函数只适合掉血的转向，暂且增加掉蓝的转向处理
            PVXActor tmpActor = m_target.GetComponent<PVXActor>();

            if (tmpActor!=null && tmpActor.m_death == false && this.isEntity() == false)
            {              
                Quaternion rotation = Quaternion.LookRotation(tmpActor.transform.position - this.transform.position);
                Vector3 euler = rotation.eulerAngles;
                // Zeroing x and z keeps only the yaw, so the actor turns on the spot without
                // tilting toward targets on slopes.
                euler.x = 0;
                euler.z = 0;            
                transform.rotation = Quaternion.Euler(euler); 
            }
            else if(atk!=null && this.isEntity() == false)
            {                
                Quaternion rotation = Quaternion.LookRotation(atk.transform.position - this.transform.position);
                Vector3 euler = rotation.eulerAngles;
                euler.x = 0;
                euler.z = 0;
                transform.rotation = Quaternion.Euler(euler);            
            }
        }
        else
        {
            if (atk != null && this.isEntity() == false && getCurStatusType() != PVXActionType.Move && getCurStatusType() != PVXActionType.MoveJoy && getCurStatusType()!= PVXActionType.Pursuit)
            {
                Quaternion rotation = Quaternion.LookRotation(atk.transform.position - this.transform.position);
                Vector3 euler = rotation.eulerAngles;
                euler.x = 0;
                euler.z = 0;
                transform.rotation = Quaternion.Euler(euler);
            }
        }

		// A miss shows only its label and returns before OnDamage, so hp, mp and the blood bar
		// stay unchanged.
		if (bMiss)
		{
			UIController.getInstance().Open("Battle/missLabel", delegate(GameObject ui)
			{
				setMissLabel(ui);
			});

			return;
		}

		if (m_bAttackModel)
		{
			if (m_bSelfPlayer && atk != null)
			{
				// The self player picks up the attacker as target only when standing still or
				// attacking, or when the current target has died.
				if (m_target == null)
				{
					if (getCurStatusType() != PVXActionType.Move && getCurStatusType() != PVXActionType.MoveJoy
					    && getCurStatusType() != PVXActionType.Pursuit)
					{
						m_target = atk.gameObject;
					}
				}
				else
				{
					PVXActor actor = m_target.GetComponent<PVXActor>();
					
					if (actor.m_death == true)
					{
						m_target = atk.gameObject;
					}
				}
			}
		}

        // Damage is rounded up for display and stat handling, so 12.1 becomes 13.
        OnDamage(atk, damageType, bCrit, isBlock, Mathf.CeilToInt(damage), curHp, curMp);

	}

	private void RefreshBloodBar(PVXActor atk)
	{
        if (this.m_bloodPrefab)
		{
			if (atk)
			{
				// Cancelling the pending hide restarts the three-second timer on every hit, so the
				// bar stays visible during continuous damage.
				CancelInvoke("dismissBloodBar");
				
				this.m_bloodPrefab.SetActive(true);
				
				UISlider sprite = this.m_bloodPrefab.transform.Find("UIBlood").GetComponent<UISlider>();
				
				// Fill ratio of current to maximum hp, for example 300/1200 = 0.25.
				sprite.value = (float)m_attr.hp / (float)m_attr.upper_hp;
				
				Invoke("dismissBloodBar", 3.0f);
			}
			else
			{
				dismissBloodBar();
			}
		}
	}

    public void dismissBloodBar()
    {
        if (m_bloodPrefab)
        {
            m_bloodPrefab.SetActive(false);
        }
    }


	/// <summary>
	/// 收到伤害的处理部分
	/// 由网络协议驱动角色状态
	/// </summary>
    public virtual void OnDamage(PVXActor atk, int damageType, bool bCrit, bool isBlock, int damage, int curHp, int curMp)
	{        
		if (damageType == 1) //掉血
		{
            // Hp is taken from the server-sent value rather than computed from damage, so
            // displayed and authoritative hp stay equal.
            m_attr.hp = curHp;  
            
			RefreshBloodBar(atk);
			
			showLoseBloodLabel(atk, damageType,bCrit, isBlock, damage);

			if (damage > 0)
			{
				showBeatkedEffect();
                // DontRequireReceiver lets actors without a ShowHurtColor handler ignore the
                // message.
                this.gameObject.SendMessage("ShowHurtColor", SendMessageOptions.DontRequireReceiver);
			}

			if (m_bSelfPlayer)
			{
				LuaFramework.Util.CallMethod("PVXBattleModel", "refreshBlood");
			}
			else if (m_bTeammate)
			{
                LuaFramework.Util.CallMethod("PVXBattleModel", "refreshTeammateSlider", curHp, m_attr.upper_hp, curMp, m_attr.upper_mp);
			}
		}
		else if (damageType == 2) //掉蓝
		{
            m_attr.mp = curMp;            

			if (m_bSelfPlayer)
			{
				LuaFramework.Util.CallMethod("PVXBattleModel", "refreshMagic");
			}
            else if (m_bTeammate)
            {
                LuaFramework.Util.CallMethod("PVXBattleModel", "refreshTeammateSlider", curHp, m_attr.upper_hp, curMp, m_attr.upper_mp);
            }
		}
        else if (damageType == 3)//掉怒气
        {
            // Energy loss is applied locally and clamped to 0..100; energy 20 hit for 35 ends at
            // 0.
            m_attr.energy -= damage;
            m_attr.energy = Mathf.Max(m_attr.energy, 0);
            m_attr.energy = Mathf.Min(m_attr.energy, 100);
        }
	}

	public void showAddMpEffect()
	{
		AssetLoader assetLoader = LevelBattle.getInstance().m_assetLoader;
		
		string path = "Arts/FX/Prefab/skillhuman01/jialan";

        assetLoader.LoadAssetSub(path, this.showBeHitEffectCallBack);
	}

	public void showAddHpEffect()
	{
		AssetLoader assetLoader = LevelBattle.getInstance().m_assetLoader;
		
		string path = "Arts/FX/Prefab/skillhuman01/jiaxue";
		
		assetLoader.LoadAssetSub(path, this.showBeHitEffectCallBack);
	}

	public void showLoseBloodLabel(PVXActor atk, int damageType, bool bCrit, bool isBlock, float damage)
	{
		//被格挡
        if (isBlock)
        {
           UIController.getInstance().Open("Battle/blockLabel", delegate(GameObject ui)
			{
                //状态中的破盾技能会调用该方法，需要检验是否已经被释放
                if (this != null)
                { 
                    setBlockLabel(ui, Mathf.CeilToInt(damage)); 
                }
			});
            
			return;
        }

        // Negative hp damage is healing and uses its own asynchronously opened label instead of a
        // pooled one.
        if (damage < 0 && damageType == 1)
        {
            UIController.getInstance().OpenAsync("Battle/addBloodLabel", delegate(GameObject ui)
            {
                if (this != null)
                {
                    setLoseHpPos(bCrit, damage, ui);
                }
            });

            return;
        }

		// 玩家自己受击和玩家主角造成伤害、暴击和宠物造成伤害使用对象池
		GameObject obj = null;
        int poolType = 0; // 1代表玩家伤害,2暴击伤害,3代表宠物造成的伤害,4代表怪物造成的伤害
		// Pooled labels are chosen in order: damage taken by a player, then a player's critical
		// hit, then pet or mp damage, then everything else.
		if (this.m_actorType == PVXActorType.Player)
		{ 
			obj = PoolMrg.GetInstance().getPlayerLb();
            poolType = 1;
		}
		else if (bCrit && atk && atk.m_actorType == PVXActorType.Player)
		{
			obj = PoolMrg.GetInstance().getCritLb();
			if (obj != null) 
			{
				Vector3 pos = Camera.main.WorldToScreenPoint(this.transform.position);
				pos = UIController.getInstance().m_camera.GetComponent<Camera>().ScreenToWorldPoint(pos);
				pos.z = 0;
				pos.y = pos.y + 0.12f;
				obj.transform.position = pos;
				// The crit label is shifted 15 units left per digit beyond the first; 123 gives an
				// offset of 30, placing the sprite at -30 and the label at 24.
				float offset = damage.ToString().Length * 15 - 15;
				obj.transform.Find("Sprite").localPosition = new Vector3(-offset, 0, 0);
				obj.transform.Find("Label").localPosition = new Vector3(54 - offset, 5, 0);
				if (damage != 0)
				{
					obj.transform.FindChild("Label").GetComponent<UILabel>().text = damage.ToString();
				}
				obj.GetComponent<PoolCritLb>().play(false);
			}
            poolType = 2;
            // Critical labels are fully set up and played inside this branch, so the method
            // returns before the shared code below.
            return;
		}
		else if ((atk != null && atk.m_actorType == PVXActorType.Pet) || damageType == 2)
		{
            poolType = 3;
			obj = PoolMrg.GetInstance().getPetLb();
		} else 
		{
            poolType = 4;
			obj = PoolMrg.GetInstance().getMonsterLb();
		}
		
		if (obj != null) 
		{
			if (damage < 0)
			{
				obj.GetComponent<UILabel>().text = "+" + damage.ToString();
			}
			else
			{
				obj.GetComponent<UILabel>().text = damage.ToString();
			}
			
			Vector3 pos = Camera.main.WorldToScreenPoint(this.transform.position);
			pos = UIController.getInstance().m_camera.GetComponent<Camera>().ScreenToWorldPoint(pos);
			pos.z = 0;
			pos.y = pos.y + 0.12f;
			obj.transform.position = pos;
			
			if (poolType == 1)
			{				
				obj.GetComponent<PoolPlayerLb>().play();
			}
			else if (poolType == 3)
			{				
				obj.GetComponent<PoolPetLb>().play();
			}
			else if (poolType == 4)
			{				
				obj.GetComponent<PoolMonsterLb>().play();
			}
		}
	}
  
    private void showBeatkedEffect()
	{
		AssetLoader assetLoader = LevelBattle.getInstance().m_assetLoader;
		string path = "Arts/FX/Prefab/skillmonster01/monster_shouji";

        if (m_actorType == PVXActorType.Player)
        {
            path = "Arts/FX/Prefab/skillhuman01/jida";
        }

		assetLoader.LoadAssetSub(path, this.showBeHitEffectCallBack);
	}

    /// <summary>
    /// Each hit effect is attached to the actor at its current pose and removed after 1.2 seconds
    /// by DelayDestroy.
    /// </summary>
    void showBeHitEffectCallBack(string assetName, Object obj)
    {
        GameObject eff = Instantiate(obj) as GameObject;
        eff.transform.rotation = this.transform.rotation;
        eff.transform.position = this.transform.position;
        eff.transform.parent = this.transform;

        DelayDestroy des = eff.AddComponent<DelayDestroy>();
        des.delayTime = 1.2f;
    }

    public void playEffect(string path, int eType, Vector3 pos, float effTime)
    {
        AssetLoader assetLoader = LevelBattle.getInstance().m_assetLoader;

        string name = "Arts/FX/Prefab/" + path;

        // Type, position and lifetime travel through the loader as an object array; playEffectCB
        // unboxes them in that order.
        assetLoader.LoadAssetSubArgs(name, this.playEffectCB, new object[]{eType, pos, effTime});
    }

    void playEffectCB(string assetName, Object obj, object[] args)
    {
        GameObject eff = Instantiate(obj) as GameObject;

        int type = (int)args[0];
        Vector3 pos = (Vector3)args[1];

        // Type 0 attaches the effect to the actor at the given local position; any other type
        // places it beside the actor under the same parent, ignoring the position argument.
        if (type == 0)
        {
            eff.transform.parent = transform;
            eff.transform.localRotation = Quaternion.identity;
            eff.transform.localPosition = pos;
        }
        else
        {
            eff.transform.parent = transform.parent;
            eff.transform.rotation = transform.rotation;
            eff.transform.position = transform.position;
        }        

        DelayDestroy des = eff.AddComponent<DelayDestroy>();
        des.delayTime = (float)args[2];
    }

	void setMissLabel(GameObject ui)
	{
		Vector3 pos = Camera.main.WorldToScreenPoint(this.transform.position);
		pos = UIController.getInstance().m_camera.GetComponent<Camera>().ScreenToWorldPoint(pos);
		pos.z = 0;
		pos.y = pos.y + 0.12f;
		ui.transform.position = pos;
		ui.GetComponent<ResetTweenPos>().resetPos();
		ui.GetComponent<DestroySelfDelayTime>().enabled = true;
	}

	void setBlockLabel(GameObject ui, int damage)
	{
		Vector3 pos = Camera.main.WorldToScreenPoint(this.transform.position);
		pos = UIController.getInstance().m_camera.GetComponent<Camera>().ScreenToWorldPoint(pos);
		pos.z = 0;
		pos.y = pos.y + 0.12f;
		ui.transform.position = pos;
		ui.GetComponent<ResetTweenPos>().resetPos();
        ui.transform.FindChild("Label").GetComponent<UILabel>().text = damage.ToString();
		ui.GetComponent<DestroySelfDelayTime>().enabled = true;
	}

	void setLoseCritHpPos(float damage, GameObject ui)
	{
		Vector3 pos = Camera.main.WorldToScreenPoint(this.transform.position);
		pos = UIController.getInstance().m_camera.GetComponent<Camera>().ScreenToWorldPoint(pos);
		pos.z = 0;
		pos.y = pos.y + 0.12f;
		ui.transform.position = pos;
		// Same digit-based offset as the critical label path in showLoseBloodLabel.
		float offset = damage.ToString().Length * 15 - 15;
		ui.transform.Find("Sprite").localPosition = new Vector3(-offset, 0, 0);
		ui.transform.Find("Label").localPosition = new Vector3(54 - offset, 5, 0);
		if (damage != 0)
		{
			ui.transform.FindChild("Label").GetComponent<UILabel>().text = damage.ToString();
		}
		ui.GetComponent<ResetTweenPos>().resetPos();
	}

    void setLoseHpPos(bool bCrit, float damage, GameObject ui)
	{
		if (damage < 0)
		{
			ui.GetComponent<UILabel>().text = "+" + damage.ToString();
		}
		else
		{

			ui.GetComponent<UILabel>().text = damage.ToString();
		}
		
		Vector3 pos = Camera.main.WorldToScreenPoint(this.transform.position);
		pos = UIController.getInstance().m_camera.GetComponent<Camera>().ScreenToWorldPoint(pos);
		pos.z = 0;
		pos.y = pos.y + 0.12f;
		ui.transform.position = pos;
		ui.GetComponent<ResetTweenPos>().resetPos();
		ui.GetComponent<DestroySelfDelayTime>().enabled = true;
	}

	//这两个函数是动画里固定名称的事件接口，不要修改名称
	void FootStepCallBack1()
	{
		LuaFramework.Util.CallMethod("SoundManager", "PlaySound", 21);
	}
	
	void FootStepCallBack2()
	{
		LuaFramework.Util.CallMethod("SoundManager", "PlaySound", 24);
	}

    public void moveToTargetMinimap(Vector3 pos)
    {
        RaycastHit hit;
        Vector3 ldir = new Vector3(0, -1, 0);
        ldir.Normalize();

		Vector3 v3 = Vector3.zero;
		v3.Set(pos.x, pos.y + 10, pos.z);
		
        // Destinations with no walkable ground within 10 units above or below produce a Lua error
        // message and no movement.
        if (Physics.Raycast(v3, ldir, out hit, 20, PVXActionBase.m_WalkLayer))
        {

            pos.y = hit.point.y;

            // Moving by minimap clears the current target before the Move action is queued.
            setTarget(null);
            transSelfAction(PVXActionType.Move, pos.x, pos.y, pos.z);
        }
        else
        {
            LuaFramework.Util.CallMethod("Battle", "showErrorMsg", 310);
        }
    }

    public void showClownEff()
    {
        // Adds buff 10039 with a time argument of 3 through the normal buff path.
        onAddBuffMsg(10039, 3f);
    }
}
