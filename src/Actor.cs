/*
 * Base battle unit: keeps a string-valued attribute table, a skill dictionary keyed by skill id, a
 * buff list and the current action, and drives them all from FixedUpdate. Each unpaused tick of a
 * living actor reports the player position, advances skill cooldowns and endings, ticks buffs, the
 * current action and the AI, then repositions its UI (blood bar, skill warning bar, selection
 * ring, run effect). A hit enters through DealDamage, passes an absorb buff, changes attributes in
 * OnDamage, is reported to Lua, shows a floating label and may end in OnDeath. Awake must run
 * before anything reads getCurStatusType, because it creates the first action.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


/// <summary>
/// Several branches compare GetType() exactly against PlayerController or PetController, so a class
/// derived from those would take the plain-actor path.
/// </summary>
public class Actor : MonoBehaviour {

	/// <summary>
	/// Filled in Awake from the existing component, or one is added, so it is never null after
	/// Awake.
	/// </summary>
	public AnimatorBehaviour m_animator;
	public FSMActor m_fsm;
	public GameObject m_target;
	/// <summary>
	/// Vector3.zero means "no destination". SetTarget and SetDestination each clear the other, so a
	/// target and a destination are never set together.
	/// </summary>
	public Vector3 m_destination = Vector3.zero;
	public bool m_bColliderMove = true;
	public GameObject m_bloodPrefab;
	public ActorType m_actorType = ActorType.Normal_Monster;
    public int m_monsterId;
	
	public string m_uniqueId;
	public int m_curSkillId;
	public SkillBase m_normalSkill;
	public int m_normalSkillId;
	public int m_energySkillId;
	
	/// <summary>
	/// Keyed by skill id. AddSkill overwrites an entry with the same id, and UpdateSkill can remove
	/// the temporary Lua AI skill once it ends.
	/// </summary>
	public Dictionary<int, SkillBase> m_skill = new Dictionary<int, SkillBase>();
	
	/// <summary>
	/// Every value is stored as a string and parsed on each read by getAttrValue. initAttr seeds
	/// the defaults and CopyValue swaps in a whole copied table.
	/// </summary>
	public Dictionary<string, string> m_attr = new Dictionary<string, string> ();
	
	/// <summary>
	/// Once true, FixedUpdate returns at once, so skills, buffs, actions and UI all stop updating
	/// for this actor.
	/// </summary>
	public bool m_death;
	public ActorCamp m_actorCamp = ActorCamp.Camp_A;
	
	public float m_scale = 1f;
	public float m_high;
	public float m_bloodLabelHigh;
	public bool m_bBehead;
	
	public bool m_bFirstActive;
	
	public float m_surviveTime;
	
	public int m_KillNum;
	
	public ActionBase m_curAction;
	
	/// <summary>
	/// Holds at most one buff per buff id, because addBuff refreshes an existing entry rather than
	/// adding a second one.
	/// </summary>
	public List<CSBuffBase> m_buffs = new List<CSBuffBase> ();
	
	public BaseAI m_baseAi;
	
	/// <summary>
	/// Values 2, 4, 7 and 8 get an icon next to the blood bar (see isShowAIIcon and initAIIcon).
	/// Any other value hides the icon.
	/// </summary>
	public int m_ai_type = 1;
	
	/// <summary>
	/// When false, DealDamage still does its targeting and attacker bookkeeping but returns before
	/// any damage, label or hit count.
	/// </summary>
	public bool _bCanBeHit = true;
	
	/// <summary>
	/// Only filled on a Player. It lists the actors attacking it, with no duplicates by m_uniqueId,
	/// and never includes traps, pets or the player itself.
	/// </summary>
	public List<Actor> m_BeAtks = new List<Actor>();
	protected GameObject m_selectMonsterEffect;
	private GameObject m_MoveEffect;
	public List<Actor> m_petList = new List<Actor> ();

	public float m_skill_chance;
	public int m_think_skillId;
	public int m_roomId;

	/// <summary>
	/// Effect name to effect object. showActionEffect turns on the one matching the given name and
	/// turns off all the others.
	/// </summary>
	private Dictionary<string, GameObject> m_actionEffs = new Dictionary<string, GameObject>();
	private AudioClip _moveAudioClip1;
	private AudioClip _moveAudioClip2;

	public bool m_bAttract;
	
	public bool m_bBackCitying;

	public float _pursuit_distance;
	
	public float _view_distance;
	
	/// <summary>
	/// Counts every hit that passes the _bCanBeHit gate in DealDamage, including misses and fully
	/// absorbed hits.
	/// </summary>
	public int m_beHitCount;
	
	public bool m_bPriority;
	[HideInInspector]
	public bool m_bSkillWarning;
	
	/// <summary>
	/// Seconds elapsed on the current skill warning. It only advances while the warning widget is
	/// active.
	/// </summary>
	private float _curWarningTime;
	private float _maxWarningTime = 1f;
	/// <summary>
	/// Skill queued to fire when the warning bar runs out. 0 means none is pending.
	/// </summary>
	private int _skillWarningId;
	
	/// <summary>
	/// Seconds accumulated toward the next five-second position report in updatePlayerPos2Server.
	/// </summary>
	private float _curPosTime;
	
	[HideInInspector]
	public bool m_bInNormalDungeon;
	[HideInInspector]
	public Transform m_uSkillWarning;
	[HideInInspector]
	public bool m_bOpenMinimap;

	void Awake()
	{
		// Fills the attribute table before anything in this object reads it.
		initAttr();
        // Casts a ray from 10 units above the spawn point, straight down for up to 100 units,
        // against the "walkable" layer only, and snaps the actor onto the hit point. With no hit,
        // the position stays where it was.
        LayerMask MapFilter = 1 << LayerMask.NameToLayer("walkable");
	    var headPoint = transform.position + new Vector3(0, 10f, 0);
	    var dir = new Vector3(0, -1, 0);
	    dir.Normalize();
	    RaycastHit hitInfo;
	    if(Physics.Raycast(headPoint, dir, out hitInfo, 100, MapFilter))
	    {
	        transform.position = hitInfo.point;
	    }
		
		CharacterController cc = gameObject.GetComponent<CharacterController> ();
		if(cc)
		{
			// Turns off overlap recovery on the character controller when one exists.
			cc.enableOverlapRecovery = false;
		}
		m_animator =  gameObject.GetComponent<AnimatorBehaviour>();
		if (m_animator == null)
	        m_animator = gameObject.AddComponent<AnimatorBehaviour>();
        m_animator.m_animator = GetComponent<Animator>();
		
		// Exact-type check: only a PlayerController gets footstep events and footstep sounds.
		if (this.GetType() == typeof(PlayerController))
		{
			AddRunCallBack();
		}
		
		// Starts every actor in an Idle action. getCurStatusType reads m_curAction without a null
		// check, so this has to happen before any state query.
		m_curAction = new ActionIdle (this, ActionType.Idle, null);
		m_curAction.playAnim ();
		// Collects the nodes that bob when a non-player is hit (see shake).
		initShakeTrans ();

	}

	/// <summary>
	/// 根据怪英雄属性，初始化属性表
	/// </summary>
	private void initAttr()
	{
		// Clears first because Dictionary.Add throws on a duplicate key. "atk_speed" and "speed"
		// start at 1 so they act as neutral multipliers, and every other attribute starts at 0.
		m_attr.Clear ();
		m_attr.Add ("upper_atk", "0");
		m_attr.Add ("lower_atk", "0");		
		m_attr.Add ("atk", "0");
		m_attr.Add ("hp", "0");
		m_attr.Add ("upper_hp", "0");
		m_attr.Add ("def", "0");
		m_attr.Add ("mp", "0");
		m_attr.Add ("upper_mp", "0");
		m_attr.Add ("hit", "0");
		m_attr.Add ("dodge", "0");
		m_attr.Add ("crit", "0");
		m_attr.Add ("atk_speed", "1");
		m_attr.Add ("resilience", "0");
		m_attr.Add ("dmg_amplify", "0");
		m_attr.Add ("dmg_reduce", "0");
		m_attr.Add ("crit_dmg", "0");
		m_attr.Add ("hurt", "0");
		m_attr.Add ("dmg_rebound", "0");
		m_attr.Add ("level", "0");
		m_attr.Add ("speed", "1");
		m_attr.Add ("energy", "0");
		m_attr.Add ("ice_element", "0");
		m_attr.Add ("fire_element", "0");	
		m_attr.Add ("thunder_element", "0");
		m_attr.Add ("hp_recover", "0");
		m_attr.Add ("mp_recover", "0");
		m_attr.Add ("energy_recover", "0");
		m_attr.Add ("luck", "0");
		m_attr.Add ("extra_coin", "0");
		m_attr.Add ("extra_exp", "0");
		m_attr.Add ("recover_amplify", "0");
		m_attr.Add ("recover_reduce", "0");
		m_attr.Add ("hit_rate", "0");
		m_attr.Add ("crit_rate", "0");
		m_attr.Add ("dodge_rate", "0");
		m_attr.Add ("resilience_rate", "0");
	}
	/// <summary>
	/// 筛选出所有的被击震动节点
	/// </summary>
	private void initShakeTrans()
	{
		for(int i = 0; i < transform.childCount; i++)
		{
			//转向节点就是bipe开头的
			Transform tr = transform.GetChild(i);
			// Looks only at direct children, not deeper descendants. The case-insensitive match
			// keeps any child whose name contains "bipe" or "point".
			if(tr.name.ToLower().Contains("bipe") || tr.name.ToLower().Contains("point"))
			{
				_ShakeTrans.Add(tr);
			}
		}
	}


	private void AddRunCallBack()
	{ 
		// Two Lua table lookups, each returning an array whose first element is parsed as a time
		// in seconds into the run clip. A value that fails to parse leaves that time at 0, so the
		// event fires at the start of the clip.
		object[] param = LuaFramework.Util.CallMethod("Table", "GetMixedValById", this, 16);
		object[] param2 = LuaFramework.Util.CallMethod("Table", "GetMixedValById", this, 17);
		float time1 = 0f;
		float time2 = 0f;
		float.TryParse((string)param [0], out time1);
		float.TryParse((string)param2 [0], out time2);
		
		AnimationClip clip = m_animator.GetAnimByName ("run");
		// With no "run" clip the method ends here, so the footstep sounds are never loaded and the
		// idle animation is not replayed.
		if(null == clip)
		{
			return;
		}
		
		AnimationEvent toAudioEvent = new AnimationEvent ();
		toAudioEvent.time = time1;
		toAudioEvent.functionName = "FootStepCallBack1";
	
		AnimationEvent toAudioEvent2 = new AnimationEvent ();
		toAudioEvent2.time = time2;
		toAudioEvent2.functionName = "FootStepCallBack2";
		
		// Adds the events to the clip itself. At the set times Unity calls FootStepCallBack1 and
		// FootStepCallBack2 by name on this object.
		clip.AddEvent(toAudioEvent);
		clip.AddEvent(toAudioEvent2);
		
		// Replays the idle animation at the end of the frame, after the clip has been given its
		// events.
		StartCoroutine (waitPlayIdle());
		
		loadMoveAudioClip ();
	}
	
	/// <summary>
	/// Queues both footstep clips, registers a callback to store them, and only then starts
	/// loading. The clips stay null until that callback runs, and the footstep callbacks play
	/// nothing until then.
	/// </summary>
	private void loadMoveAudioClip()
	{
		AssetLoader al = LevelBattle.getInstance().m_assetLoader;
		al.LoadAsset("Arts/Sound/role_foot_step_1");
		al.LoadAsset("Arts/Sound/role_foot_step_2");
		al.RegisterCallBack(()=>{
			_moveAudioClip1 = al.GetAsset("Arts/Sound/role_foot_step_1") as AudioClip;
			_moveAudioClip2 = al.GetAsset("Arts/Sound/role_foot_step_2") as AudioClip;
		});
		al.LoadingAsset();
	}
	
	public void setAttrValue(string attrName, float value)
	{
		if(m_attr.ContainsKey(attrName))
		{
			// Stores the number as text, e.g. 12.5f is stored as "12.5". getAttrValue parses it
			// back on every read.
			m_attr[attrName] = value.ToString();
		}
		else
		{
			m_attr.Add (attrName,value.ToString());
		}
	}
	
	public float getAttrValue(string attrName)
	{
		if(m_attr.ContainsKey(attrName))
		{
			return float.Parse(m_attr[attrName]);
		}
		// A missing attribute reads as 0 and does not throw.
		return 0;
	}
	
	private IEnumerator waitPlayIdle()
	{ 
		// Waits one frame-end before replaying the current action's animation.
		yield return new WaitForEndOfFrame ();
		m_curAction.playAnim ();
	}
	
	private void FootStepCallBack1()
	{
		// Plays nothing until the clip has loaded, and nothing while the battle is paused.
		if (_moveAudioClip1 && !LevelBattle.getInstance().getIsPause()) 
		{
			UIController.getInstance().m_uiAudio.PlayOneShot (_moveAudioClip1);
		}
	}
	
	private void FootStepCallBack2()
	{
		if (_moveAudioClip2 && !LevelBattle.getInstance().getIsPause()) 
		{
			UIController.getInstance().m_uiAudio.PlayOneShot (_moveAudioClip2);
		}
	}

	/// <summary>
	/// Dictionary.Add throws if the same effect name is registered twice.
	/// </summary>
	public void loadActionEffect(string name, GameObject eff)
	{
		m_actionEffs.Add (name, eff);
	}

	private void loadMoveEffect()
	{
		if (LevelBattle.getInstance () == null)
		{
			return;
		}
		AssetLoader loader = LevelBattle.getInstance().m_assetLoader;
		// Loads the run effect and puts it under this actor just above its feet (y 0.01), hidden.
		// showMoveEffect toggles it each tick.
		loader.LoadAssetSub("Arts/FX/Prefab/skillhuman01/human@run",
		                    (string assetName, UnityEngine.Object obj)=>{
				m_MoveEffect = UnityEngine.Object.Instantiate(obj) as GameObject;
				m_MoveEffect.transform.parent = transform;
				m_MoveEffect.transform.localPosition = new Vector3(0, 0.01f, 0);
				m_MoveEffect.transform.localRotation = Quaternion.identity;
				m_MoveEffect.SetActive(false);
			});
	}

	public void showSkillWarning(int skillId)
	{
		// The Lua result carries the warning duration at index 0 and the text to show at index 1.
		object[] param = LuaFramework.Util.CallMethod("Battle", "getSkillWarningTime", skillId);
		_maxWarningTime = float.Parse(param[0].ToString());
		// A zero or negative duration skips the warning and queues the attack at once.
		if (_maxWarningTime <= 0) 
		{
			transSelfAction(ActionType.Attack, skillId);
			return;
		}
		m_bSkillWarning = true;
		_curWarningTime = 0f;
		// The widget is loaded only once and reused by later warnings. Until the load finishes the
		// widget does not exist, so the warning timer, which only runs while the widget is active,
		// does not start either.
		if (m_uSkillWarning == null)
		{
			AssetLoader loader = LevelBattle.getInstance().m_assetLoader;
			loader.LoadAssetSubAsync("UI/Battle/UISkillWarning", (string assetName, UnityEngine.Object obj)=>{
				GameObject warning = UnityEngine.Object.Instantiate(obj) as GameObject;
				m_uSkillWarning = warning.transform;
				setSkillWarningDes(param[1].ToString());
				foreach (Transform child in UIController.getInstance().m_camera.transform) 
				{
					if(child.name.Equals("UI/Battle/UIBattle"))
					{
						// Puts the widget under the battle UI root among the UI camera's children,
						// at unit scale, so it shows on the UI layer.
						m_uSkillWarning.SetParent(child);
						m_uSkillWarning.localScale = Vector3.one;
						break;
					}
				}
				
			});
		}
		
		_skillWarningId = skillId;
		// On the first warning the widget is still loading, so this call does nothing and the load
		// callback sets the text instead. On later warnings it refills and shows the existing
		// widget.
		setSkillWarningDes(param[1].ToString());
	}
	
	private void setSkillWarningDes(string name)
	{
		if(m_uSkillWarning)
		{
			// Resets the countdown bar to full before showing the widget.
			m_uSkillWarning.Find("Slider").GetComponent<UISlider>().value = 1;
			m_uSkillWarning.Find("Label").GetComponent<UILabel>().text = name;
			m_uSkillWarning.gameObject.SetActive(true);
		}
	}

	public void ShowShadow()
	{
		if (LevelBattle.getInstance () == null)
		{
			return;
		}
		AssetLoader loader = LevelBattle.getInstance().m_assetLoader;
		// Loads a flat shadow under the actor: rotated -90 degrees about X to lie on the ground,
		// lifted 0.01 to avoid z-fighting, and scaled by m_scale.
		loader.LoadAssetSubAsync("Arts/Battle/Shadow/Show",
		                         (string assetName, UnityEngine.Object obj)=>{
			GameObject shadow = UnityEngine.Object.Instantiate(obj) as GameObject;
			shadow.transform.parent = transform;
			shadow.transform.localPosition = new Vector3(0, 0.01f, 0);
			Quaternion quat = Quaternion.identity;
			quat.eulerAngles = new Vector3(-90, 0, 0);
			shadow.transform.localRotation = quat;
			shadow.transform.localScale = Vector3.one * m_scale;
			
		});
	}
	// Use this for initialization
	void Start () 
	{
		// Starts the run-effect load. Start runs after Awake, so the object is already on the
		// ground by then.
		loadMoveEffect ();
	}
	

	public void setAIPause(bool bPuase)
	{
		if (m_baseAi != null) 
		{
			m_baseAi.m_bPause = bPuase;
		}
	}
	


	/// <summary>
	/// Only for a Player inside a normal dungeon. Time accumulates from FixedUpdate, so with a 0.02
	/// s fixed step a report goes out after 250 ticks. The position is sent relative to the current
	/// room.
	/// </summary>
	private void updatePlayerPos2Server()
	{ 
		if (!m_bInNormalDungeon) 
		{
			return;
		}
		if (m_actorType != ActorType.Player) 
		{
			return;
		}
		_curPosTime += Time.deltaTime;
		if (_curPosTime >= 5) 
		{
			// Resets to 0 rather than subtracting 5, so any time past the threshold is dropped.
			_curPosTime = 0;
			int nodeId = LevelBattle.getInstance().m_mapMaker.GetNodeIdByDataRoomId(m_roomId);
			LuaFramework.Util.CallMethod("Battle", "sendPlayerPos2Server", nodeId, getPlayerLoaclPos(nodeId));
		}
	}

	/// <summary>
	/// Order matters here: skill cooldowns and endings update before buffs and the current action,
	/// and the AI decides last, so it sees this tick's skill and buff state.
	/// </summary>
	public virtual void FixedUpdate () 
	{
		if(m_death )
		{
            return;
		}
		// A paused battle freezes everything below, including cooldowns and buff timers.
		if (LevelBattle.getInstance() && LevelBattle.getInstance().getIsPause())
		{
			return;
		}
		
		MyProfiler.BeginSample (gameObject.name + ":updatePlayerPos2Server");
		updatePlayerPos2Server();
		MyProfiler.EndSample ();
		
		MyProfiler.BeginSample (gameObject.name + ":UpdateSkill");
		UpdateSkill ();
		MyProfiler.EndSample ();
		
		MyProfiler.BeginSample (gameObject.name + ":updateBuffs");
		updateBuffs (Time.deltaTime);
		MyProfiler.EndSample ();
		
		MyProfiler.BeginSample (gameObject.name + ":useNormalSkill");
		if (m_curAction != null)
		{
			m_curAction.doUpdate(Time.deltaTime);
		}
		
		MyProfiler.EndSample ();
		
		MyProfiler.BeginSample (gameObject.name + ":m_baseAi.doUpdate");
		if (m_baseAi != null) 
		{
			m_baseAi.doUpdate(Time.deltaTime);
		}
		MyProfiler.EndSample ();
		
		
		MyProfiler.BeginSample (gameObject.name + ":m_bloodPrefab");
		
		
		// While the health bar is showing, the UI follows the actor and the AI icon shifts 50 left
		// to sit beside the bar. With the bar hidden, an AI icon still follows on its own,
		// centred.
		if (m_bloodPrefab != null) 
		{
			if (m_bloodPrefab.transform.Find ("UIBlood").gameObject.activeSelf)
			{ 
				// Projects the world position to screen space, then into the UI camera's world
				// space, flattened to z 0. It is lifted by m_high / 10, so an m_high of 15 puts
				// the bar 1.5 UI units above the feet. The same projection is used by every label
				// method below.
				Vector3 pos = Camera.main.WorldToScreenPoint (transform.position);
				pos = UIController.getInstance ().m_camera.GetComponent<Camera>().ScreenToWorldPoint (pos); 
				pos.z = 0;
				pos.y += m_high / 10f;
				m_bloodPrefab.transform.position = pos;
				if (isShowAIIcon ()) 
				{
					m_bloodPrefab.transform.Find ("IconSprite").localPosition = new Vector3 (-50, 0, 0);
				}
			}
			else if (isShowAIIcon ()) 
			{
				Vector3 pos = Camera.main.WorldToScreenPoint (transform.position);
				pos = UIController.getInstance ().m_camera.GetComponent<Camera>().ScreenToWorldPoint (pos);
				pos.z = 0;
				pos.y += m_high / 10f;
				m_bloodPrefab.transform.position = pos;
				m_bloodPrefab.transform.Find ("IconSprite").localPosition = new Vector3 (0, 0, 0);
			}
		}
		
		MyProfiler.EndSample ();


		MyProfiler.BeginSample (gameObject.name + ":updateSkillWarningPos");
		updateSkillWarningPos ();
		MyProfiler.EndSample ();

		MyProfiler.BeginSample (gameObject.name + ":showSelectEffect");
		showSelectEffect ();
		MyProfiler.EndSample ();

		MyProfiler.BeginSample (gameObject.name + ":showMoveEffect");
		showMoveEffect ();
		MyProfiler.EndSample ();

	}

	private void updateSkillWarningPos()
	{
		//更新技能前摇
		if (m_uSkillWarning && m_uSkillWarning.gameObject.activeSelf) 
		{
			// Advances the warning timer and moves the widget above the head, 0.1 higher than the
			// blood bar.
			_curWarningTime += Time.deltaTime;
			Vector3 pos = Camera.main.WorldToScreenPoint (transform.position);
			pos = UIController.getInstance ().m_camera.GetComponent<Camera>().ScreenToWorldPoint (pos); 
			pos.z = 0;
			pos.y += m_high / 10f + 0.1f;
			m_uSkillWarning.position = pos;
			// The bar drains from full to empty. For example, with a 2 s warning, after 0.5 s it
			// shows 1 - 0.25 = 0.75.
			m_uSkillWarning.Find("Slider").GetComponent<UISlider>().value = 1 - (_curWarningTime / _maxWarningTime);
			
			// When time is up, queues the attack and puts the skill on its full cooldown, then
			// clears the pending id and hides the widget.
			if (_curWarningTime >= _maxWarningTime) 
			{
				if (_skillWarningId != 0) 
				{
					transSelfAction(ActionType.Attack, _skillWarningId);
					if(m_skill.ContainsKey(_skillWarningId))
					{
						m_skill[_skillWarningId].m_cd = m_skill[_skillWarningId].m_maxCd;
					}
				}
				_skillWarningId = 0;
				m_uSkillWarning.gameObject.SetActive(false);
				m_bSkillWarning = false;
			}
		}
	}
	
	/// <summary>
	/// 打断释放技能的前摇
	/// </summary>
	public void interruptSkillWarning()
	{
		// Cancelling still spends the skill: a pending skill goes onto its full cooldown as if it
		// had been cast.
		m_bSkillWarning = false;
		if (m_uSkillWarning) 
		{
			m_uSkillWarning.gameObject.SetActive (false);
		}
		if (_skillWarningId != 0)
		{
			if(m_skill.ContainsKey(_skillWarningId))
			{
				m_skill[_skillWarningId].m_cd = m_skill[_skillWarningId].m_maxCd;
			}
			_skillWarningId = 0;
		}
	}
	/// <summary>
	/// 单体动作对应的特效显示
	/// </summary>
	/// <param name="name">Effect name.</param>
	public void showActionEffect(string name)
	{
		// Turns on exactly the effect whose key equals the name and turns off all the others. An
		// unknown name turns them all off.
		foreach (string key in m_actionEffs.Keys) 
		{
			if(key.Equals(name))
			{
				m_actionEffs[key].SetActive(true);
			}
			else
			{
				m_actionEffs[key].SetActive(false);
			}
		}
	}
	private void showMoveEffect()
	{
		if (m_MoveEffect != null) 
		{
			// Only player-type actors show the run effect, and only while moving by command, by
			// joystick or while pursuing.
			if(m_actorType == ActorType.Player || m_actorType == ActorType.Pvp)
			{
				if(getCurStatusType() == ActionType.Move || 
				   getCurStatusType() == ActionType.MoveJoy || 
				   getCurStatusType() == ActionType.Pursuit)
				{
					m_MoveEffect.SetActive(true);
				}
				else
				{
					m_MoveEffect.SetActive(false);
				}
			}
		}
	}

	private void showSelectEffect()
	{
		if (m_selectMonsterEffect != null) 
		{
			// A target with an EntityController gets the ring without any death check. Otherwise
			// the target's Actor must be alive. With no valid target the ring is hidden.
			if (m_target != null && m_target.GetComponent<EntityController>())
			{
				if (!m_selectMonsterEffect.activeSelf) 
				{
					m_selectMonsterEffect.SetActive(true);
				}
	            // Placed 0.01 above the target's position so it draws over the ground.
	            m_selectMonsterEffect.transform.position = new Vector3(m_target.transform.position.x, m_target.transform.position.y+0.01f, m_target.transform.position.z);
	        }
			else if (m_target != null && ! m_target.GetComponent<Actor>().m_death) 
			{
				if (!m_selectMonsterEffect.activeSelf) 
				{
					m_selectMonsterEffect.SetActive(true);
				}
				m_selectMonsterEffect.transform.position = new Vector3(m_target.transform.position.x, m_target.transform.position.y+0.01f, m_target.transform.position.z);
			}else if (m_selectMonsterEffect.activeSelf) 
			{
				m_selectMonsterEffect.SetActive(false);
			}
		}
	}

	public void AddSkill(int skillID, ref SkillBase skill)
	{
		// Overwrites any skill already stored under this id and points the skill back at this
		// actor as its attacker.
		m_skill[skillID] = skill;
		skill.m_attacker = this;
	}

	// 不能放在update中
	public void UpdateSkill()
	{
		MyProfiler.BeginSample (name + "::UpdateSkill()");
		_delSkillId.Clear ();
        // Cooldowns count down by frame time. For the player, cooldowns of non-normal skills are
        // pushed to Lua every tick so the UI can follow them.
        foreach (SkillBase sb in m_skill.Values)
		{
			if (sb.m_cd > 0)
			{
				m_skill[sb.m_skillID].m_cd -= Time.deltaTime;
				if(! sb.m_bNormalSkill && GetType() == typeof(PlayerController))
				{
					LuaFramework.Util.CallMethod("Battle", "refreshSkillCd", sb.m_skillID, sb.m_cd, sb.m_maxCd);
				}
			}
			//检查技能是否已经结束
			if (sb.m_isPlaying && sb.UpdateAction(Time.deltaTime))
			{
				sb.DoEnd();
				_delSkillId.Add(sb.m_skillID);
				if(! sb.m_bNormalSkill && GetType() == typeof(PlayerController))
				{
					LuaFramework.Util.CallMethod("Battle", "refreshSkillCd", sb.m_skillID, 0, sb.m_maxCd);
				}
			}
		}
		// The temporary Lua AI skill is removed only after the loop, because removing from m_skill
		// while enumerating its values would throw. It is dropped once it has ended.
		if (m_luaAISkillId != 0)
		{
			foreach(int it_sid in _delSkillId)
			{
				if (it_sid == m_luaAISkillId)
				{
					m_skill.Remove(m_luaAISkillId);
					m_luaAISkillId = 0;
					break;
				}
			}
		}
		MyProfiler.EndSample ();
    }

	/// <summary>
	/// Sets the cooldown of the first skill with this id to 0. The Lua refresh here is gated on
	/// m_actorType being Player, not on the component type as in UpdateSkill.
	/// </summary>
	public void resetSkillCd(int iSkillId)
	{
		foreach (SkillBase sb in m_skill.Values)
		{
			if (sb.m_skillID == iSkillId)
			{
				m_skill[sb.m_skillID].m_cd = 0;
				if(! sb.m_bNormalSkill && m_actorType == ActorType.Player)
				{
					LuaFramework.Util.CallMethod("Battle", "refreshSkillCd", sb.m_skillID, 0, sb.m_maxCd);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Sets every cooldown to 0 and, for a Player, pushes each non-normal skill's reset to Lua.
	/// </summary>
	public void resetAllSkillId()
	{
		foreach (SkillBase sb in m_skill.Values)
		{
			m_skill[sb.m_skillID].m_cd = 0;
			if(! sb.m_bNormalSkill && m_actorType == ActorType.Player)
			{
				LuaFramework.Util.CallMethod("Battle", "refreshSkillCd", sb.m_skillID, 0, sb.m_maxCd);
			}
		}
	}

    public virtual void Init()
    {
        // The player and pets skip this because their bars come from elsewhere. Traps get a
        // different bar prefab. The bar starts hidden and is shown on the first hit by
        // RefreshBloodBar.
        if (typeof(PlayerController) != GetType() && typeof(PetController)!=GetType()) // 主角的BloodBar 事先Load好
        {
			string path = "Battle/UIBlood";
			if(m_actorType == ActorType.Trap)
			{
				path = "Battle/UIBloodTrap";
			}
            UIController.getInstance().Open(path, (GameObject ui) =>
            {
                m_bloodPrefab = ui;
				m_bloodPrefab.transform.Find ("UIBlood").gameObject.SetActive(false);
				initAIIcon();
				foreach (Transform child in UIController.getInstance().m_camera.transform) 
				{
					if(child.name.Equals("UI/Battle/UIBattle"))
					{
						// Puts the bar under the BloodContainer of the battle UI root so it draws
						// with the other bars.
						m_bloodPrefab.transform.SetParent(child.FindChild("BloodContainer"));
						break;
					}
				}
            });
        }

        // Subclass hook for attributes (empty here), then loads the shadow.
        InitAttr();
		ShowShadow ();
    }
	/// <summary>
	/// 根据AI类型判断是否有AI标识
	/// </summary>
	/// <returns><c>true</c> show ai type icon, <c>false</c> otherwise.</returns>
	private bool isShowAIIcon()
	{
		// Only these four AI types show an icon. The same set is mapped to sprites in initAIIcon.
		if (m_ai_type == 8 || //暴怒
		    m_ai_type == 4 || //慌乱
		    m_ai_type == 2 || //蓄力
		    m_ai_type == 7//蛰伏
		    ) 
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// 根据AI类型设置对应的icon，当AI类型变化时，调用这里手动改变
	/// </summary>
	private void initAIIcon()
	{
		if (m_ai_type == 8) 
		{
			m_bloodPrefab.transform.Find ("IconSprite").GetComponent<UISprite> ().spriteName = "zhandou_guaiwu_texing01";
		}
		else if (m_ai_type == 4) 
		{
			m_bloodPrefab.transform.Find ("IconSprite").GetComponent<UISprite> ().spriteName = "zhandou_guaiwu_texing03";
		}
		else if (m_ai_type == 2) 
		{
			m_bloodPrefab.transform.Find ("IconSprite").GetComponent<UISprite> ().spriteName = "zhandou_guaiwu_texing04";
		}
		else if (m_ai_type == 7) 
		{
			m_bloodPrefab.transform.Find ("IconSprite").GetComponent<UISprite> ().spriteName = "zhandou_guaiwu_texing02";
		}
		//之前的类型都没有就隐藏icon
		else 
		{
			// Any other AI type hides the icon node, if it exists.
			Transform tran= m_bloodPrefab.transform.Find ("IconSprite");
			if(tran)tran.gameObject.SetActive(false);
		}
		
	}

	public virtual void InitAttr()
	{
	}
	

	private void showBeatkedEffect()
	{
		GameObject behitEff = null;
		// Player-side and monster-side actors take hit effects from separate pools, and the timer
		// below returns each effect to its own pool.
		if(m_actorType == ActorType.Player || m_actorType == ActorType.Pvp)
		{
			behitEff = PoolMrg.GetInstance().getPlayerBeHitEff();
		}
		else
		{
			behitEff = PoolMrg.GetInstance().getMonsterBeHitEff();
		}
		if (behitEff) 
		{
			behitEff.transform.position = transform.position;
			behitEff.transform.rotation = transform.rotation;
			// Returns the pooled effect through a one-shot timer with an argument of 1 instead of
			// destroying it.
			BRABEDEX.TimerManager.self.AddOneTimer(1, (args)=>{
				if(m_actorType == ActorType.Player || m_actorType == ActorType.Pvp)
				{
					PoolMrg.GetInstance().removePlayerBeHitEff(behitEff);
				}
				else
				{
					PoolMrg.GetInstance().removeMonsterBeHitEff(behitEff);
				}
			});
		}
	}

	private void showBeHitEffectCallBack(string assetName, UnityEngine.Object obj)
	{
		GameObject eff = UnityEngine.Object.Instantiate(obj) as GameObject;
		eff.transform.rotation = transform.rotation;
		eff.transform.position = transform.position;
		eff.transform.parent = transform;
		
		// Effects loaded by path are not pooled. They are parented to the actor and destroyed
		// after 1.2 seconds.
		DelayDestroy delay = eff.AddComponent<DelayDestroy>();
		delay.delayTime = 1.2f;
	}
	
	public void showEffect(string path)
	{
		AssetLoader loader = LevelBattle.getInstance().m_assetLoader;
		path = "Arts/FX/Prefab/" + path;
		loader.LoadAssetSub(path, showBeHitEffectCallBack);
	}
	
	public virtual void OnDamage(float damage, int damageType)
	{
		// A finished guild boss takes no further damage.
		if (m_actorType == ActorType.Guild_Boss && m_bGuildBossFin) 
		{
			return;
		}
		if (damageType == 1) // HP
		{
			// HP is clamped to [0, upper_hp], so negative damage heals up to the cap. For example,
			// hp 100 with upper_hp 120 and damage -50 gives 150, clamped to 120.
			float val = getAttrValue ("hp") - damage;
			val = Mathf.Max(val, 0);
			val = Mathf.Min(val, getAttrValue ("upper_hp"));
			setAttrValue("hp", val);
		}
		else if (damageType == 2) // MP
		{
			float val = getAttrValue ("mp") - damage;
			val = Mathf.Max(val, 0);
			val = Mathf.Min(val, getAttrValue ("upper_mp"));
			setAttrValue("mp", val);
		}
		else if (damageType == 3) // Energy
		{
		
		}

		// Hit feedback only for real damage. SendMessage lets any component that has ShowHurtColor
		// react, and no receiver is needed.
		if (damage > 0) 
		{
			showBeatkedEffect();
			gameObject.SendMessage ("ShowHurtColor", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void OnDeath()
	{
		// Setting m_death first stops FixedUpdate on the next tick.
		m_death = true;
		if (m_actorType == ActorType.Player) 
		{
			// Forces the five-second timer to expire so a dead player's position is sent right
			// away.
			_curPosTime = 5f;
			updatePlayerPos2Server();
		}
		if (m_bloodPrefab != null)
		{
			Destroy(m_bloodPrefab);
		}
		if (m_uSkillWarning) 
		{
			Destroy(m_uSkillWarning.gameObject);
			m_uSkillWarning = null;
		}

		// Each buff gets doEnd so its effects are undone before the list is emptied.
		cleanBuff ();
		if(!LevelBattle.getInstance ().PVX_BATTLE)
		{
			// Outside PVX battles, pending player attack orders are cleared when any actor dies.
			if(PlayerInput._instance != null)
			{
				PlayerInput._instance.ClearAtkOrderList();
			}
		}
	}

	public void cleanBuff()
	{
		// Ends every buff, then clears the list, with no per-buff removal.
		foreach (CSBuffBase ele in m_buffs) 
		{
			ele.doEnd();
		}
		m_buffs.Clear ();
	}

	public void SetDestination(Vector3 des)
	{
        // Setting a destination drops the target (see m_destination).
        m_destination = des;
        m_target = null;
	}

    public virtual void SetTarget(GameObject target)
    {
		//当目标为宠物时不设置
		if (target && target.activeSelf)
		{
			Actor act = target.GetComponent<Actor>();
			if(act && act.m_actorType == ActorType.Pet)
			{
				m_destination = Vector3.zero;
				m_target = null;
				return;
			}
		}
        m_destination = Vector3.zero;
        m_target = target;
    }

	/// <summary>
	/// 如果我的攻击者不是我的宠物，添加到我的被攻击队列
	/// </summary>
	/// <param name="atk">Atk.</param>
	private void addBeAtk(Actor atk, float damage)
	{
		// Negative damage (healing) never adds an attacker.
		if (damage < 0) 
		{
			return;
		}
		// Only a Player records attackers. Traps, pets and the player itself are excluded, and an
		// attacker already listed under the same unique id is not added again.
		if (atk && atk.m_actorType != ActorType.Trap && atk.m_actorType != ActorType.Pet && m_actorType == ActorType.Player) 
		{
			bool isIn = false;
			foreach (Actor act in m_BeAtks) 
			{
				if(act.m_uniqueId == atk.m_uniqueId)
				{
					isIn = true;
					break;
				}
			}
			if (!isIn && !atk.Equals(this))
			{
				m_BeAtks.Add(atk);	
			}
		}
		if (atk && (atk.m_actorType == ActorType.Player || atk.m_actorType == ActorType.Pet))
		{
			// Runs before OnDamage, so hp here is still the value before the hit. If this hit will
			// kill, this actor is removed from the attacking player's or pet's list.
			if (getAttrValue("hp") <= damage && atk.m_BeAtks.Contains(this)) 
			{
				atk.m_BeAtks.Remove(this);
			}
		}
	}
	

	
	private void critShake()
	{
		CameraShake cs = Camera.main.GetComponent<CameraShake>();
		// Camera shake on critical hits. Camera.main must carry a CameraShake component.
		cs.Shake (5.0f,5,0.15f);
	}

    public virtual void DealDamage(Actor atk, bool  bMiss, bool bCrit, bool isBlock, float damage, int damageType, int skillId)
	{
		// An actor heading back to town ignores every hit, including targeting.
		if (m_bBackCitying) 
		{
			return;
		}
		//判断玩家是否需要攻击
		if (atk && m_actorType == ActorType.Player && m_target == null && getCurStatusType() != ActionType.Move && !UISimpleJoystick.IsDragging() 
		    && !atk.Equals(this) && atk.GetComponent<Actor> ().m_actorType != ActorType.Trap && atk.GetComponent<Actor> ().m_actorType != ActorType.Pet)
		{
			m_target = atk.gameObject;
		}
		
		if (atk && getCurStatusType() != ActionType.Move && !UISimpleJoystick.IsDragging())
		{
			addBeAtk(atk, damage);
		}

		// Any actor hit for real damage by the player, and without a target of its own, targets
		// the player.
		if (damage > 0 && atk && atk.m_actorType == ActorType.Player && m_target == null) 
		{
			SetTarget(atk.gameObject);
		}
		if (!_bCanBeHit) 
		{
			return;
		}

		m_beHitCount ++;

		// An absorb buff takes the damage as an int, shows an absorb label, and passes on only
		// what it could not absorb. If nothing passes through, the hit ends here with no damage
		// label.
		CSBuffAbsorb buff = isAbsorbBuff ();
		if(buff != null && damage > 0)
		{
			buff.addDamage((int)damage);
			UIController.getInstance().Open("Battle/xishouLabel", (GameObject ui)=>{
				setMissLabel(ui);
			});
			damage = buff.getOverDamage();
			if(damage <= 0)
			{
				return;
			}
		}

		if (bMiss)
		{
			// Miss label choice: a pet hitting a non-player uses the pet style, a hit on the
			// player uses the player style, and everything else uses the default.
			string path = "Battle/missLabel";
			if(atk.m_actorType == ActorType.Pet && m_actorType != ActorType.Player)
			{
				path = "Battle/missPetLabel";
				
			}else if(m_actorType == ActorType.Player)
			{
				path = "Battle/missPlayerLabel";
				
			}
			
			UIController.getInstance().Open(path, (GameObject ui)=>{
				setMissLabel(ui);
			});
		}
		else            
		{
			//受击
			float hpBefore = getAttrValue ("hp");
			
			
			// Lua receives "0" unless this actor carries a Sign buff, in which case it receives
			// this actor's unique id.
			string isSign = "0";
			if (isSignBuff()) 
			{
				isSign = m_uniqueId;
			}
			// The players and traps do not bob. Other actors shake their collected nodes.
			if (m_actorType != ActorType.Player && m_actorType != ActorType.Trap) 
			{
				shake();
			}
			// Attributes change before the Lua call, so Lua sees the hp after the hit.
			OnDamage(damage, damageType);
			
			if (bCrit ) 
			{
				critShake();
			}
			LuaFramework.Util.CallMethod("Battle", "DealDamage", isSign, skillId, atk, this, damage);
			
			// Only HP damage shows the floating number and the health bar and can kill.
			if (damageType == 1)
			{
				showLoseBloodLabel(atk, damageType, bCrit, isBlock, damage);
				RefreshBloodBar(atk);
				if (getAttrValue ("hp") <= 0) 
				{
					if(atk)
					{
						Actor attacker = atk;
						// Kills by a pet are credited to the player controller, not to the pet.
						if(atk.m_actorType == ActorType.Pet)
						{
							attacker = LevelBattle.getInstance().m_playerController;
						}
						attacker.m_KillNum ++;
					}
                    OnDeath();
				}
			}
		}
	}
	
	public void showBeheadLabel()
	{
		UIController.getInstance().Open("Battle/BeheadLabel", (GameObject ui)=>{
			// The UI opens through a callback. The Unity null check skips it if this actor was
			// destroyed in the meantime.
			if(this != null)
			{
				setBeheadLabelEx(ui);
			}
		});
	}
	
	public void showLoseBloodLabel(Actor atk, int damageType, bool bCrit, bool isBlock, float damage)
	{
		if (isBlock) 
		{
			UIController.getInstance().Open("Battle/blockLabel", (GameObject ui) =>{
				if(this != null)
				{
					setBlockLabel(ui, Mathf.CeilToInt(damage));
				}
			});
		}
		else
		{
			// HP healing (negative damage) uses an async label and none of the pooled labels
			// below.
			if(damage < 0 && damageType == 1)
			{
				UIController.getInstance().OpenAsync("Battle/addBloodLabel", (GameObject ui)=>{
					if(this != null)
					{
						setLoseHpPos(bCrit, damage, ui);
					}
				});
				return;
			}
			GameObject lb = null;
			int type = 0;
			// Pooled label types: 1 for the player being hit, 2 for a crit by the player or a pet
			// (laid out here and returned early), 3 for a pet attacker or MP damage, 4 for
			// everything else.
			if(m_actorType == ActorType.Player)
			{
				lb = PoolMrg.GetInstance().getPlayerLb();
				type = 1;
			}
			else
			{
				if (bCrit && atk != null && (atk.m_actorType == ActorType.Player || atk.m_actorType == ActorType.Pet)) 
				{
					if(atk.m_actorType == ActorType.Pet)
					{
						lb = PoolMrg.GetInstance().getCritPetLb();
					}
					else
					{
						lb = PoolMrg.GetInstance().getCritLb();
					}
					if (lb) 
					{
						Vector3 pos = Camera.main.WorldToScreenPoint (transform.position);
						pos = UIController.getInstance ().m_camera.GetComponent<Camera>().ScreenToWorldPoint (pos); 
						pos.z = 0;
						pos.y += m_bloodLabelHigh / 10f;
						lb.transform.position = pos;
						// Shifts the crit sprite left by 15 per character beyond the first. For
						// example, 1234 gives "1234", so off is 45, the sprite sits at -45 and the
						// number at 9. A decimal point counts as a character.
						float off = damage.ToString().Length * 15 - 15;
						lb.transform.Find("Sprite").localPosition = new Vector3(-off, 0, 0);
						lb.transform.Find("Label").localPosition = new Vector3(54 - off, 5, 0);
						if(damage != 0)
						{
							lb.transform.FindChild("Label").GetComponent<UILabel>().text = damage.ToString();
						}
						lb.GetComponent<PoolCritLb>().play(atk.m_actorType == ActorType.Pet);
					}
					type = 2;
					return;
				}
				else if (atk != null && atk.m_actorType == ActorType.Pet || damageType == 2)
				{
					type = 3;
					lb = PoolMrg.GetInstance().getPetLb();
				}
				else
				{
					type = 4;
					lb = PoolMrg.GetInstance().getMonsterLb();
				}
			}

			if (lb) 
			{
				//治疗数值加“＋”
				if(damage < 0)
				{
					lb.GetComponent<UILabel>().text = "+" + damage.ToString();
				}
				else
				{
					lb.GetComponent<UILabel>().text = damage.ToString();
				}
				Vector3 pos = Camera.main.WorldToScreenPoint (transform.position);
				pos = UIController.getInstance ().m_camera.GetComponent<Camera>().ScreenToWorldPoint (pos); 
				pos.z = 0;
				pos.y += m_bloodLabelHigh / 10f;
				lb.transform.position = pos;
				if(type == 1){
					lb.GetComponent<PoolPlayerLb>().play();
				}
				else if(type == 3){
					lb.GetComponent<PoolPetLb>().play();
				}
				else if(type == 4){
					lb.GetComponent<PoolMonsterLb>().play();
				}
			}
		}
	}
	
	public void showAddMagicLabel(float value)
	{
		
		// Opens async and positions through setLoseHpPos. The null check skips it if this actor
		// was destroyed first.
		UIController.getInstance().OpenAsync("Battle/addMagicLabel", (GameObject ui) =>{
			if(this != null)
			{
				setLoseHpPos(false, value, ui);
			}
		});
	}
	
	public void showAddBloodLabel(float value)
	{
		UIController.getInstance().OpenAsync("Battle/monsterLoseHpLabel", (GameObject ui) =>{
			if(this != null)
			{
				setLoseHpPos(false, value, ui);
			}
		});
	}
	
	public void showAddPlayerBloodLabel(float value)
	{
		UIController.getInstance().OpenAsync("Battle/playerLoseHpLabel", (GameObject ui) =>{
			if(this != null)
			{
				setLoseHpPos(false, value, ui);
			}
		});
	}

	public void OnMonsterDeath()
	{
		// Forwards the room, monster id, unique id and this actor to Lua.
		LuaFramework.Util.CallMethod("Battle","OnMonsterDeath", m_roomId, m_monsterId, m_uniqueId, this);
	}

	
	private void addAnger(Actor atk)
	{

	}

	public void showLabel(string path, string str, Color color)
	{
		UIController.getInstance().Open(path, (GameObject ui) =>{
			showLabelCallBack(ui, str);
		});
	}

	/// <summary>
	/// Places the label above the actor, restarts its tween from there, and sets the text.
	/// </summary>
	private void showLabelCallBack(GameObject ui, string str)
	{
		Vector3 pos = Camera.main.WorldToScreenPoint (transform.position);
		pos = UIController.getInstance ().m_camera.GetComponent<Camera>().ScreenToWorldPoint (pos);
		pos.z = 0;
		pos.y += m_bloodLabelHigh / 10f;
		ui.transform.position = pos;
		ui.GetComponent<ResetTweenPos>().resetPos();
		ui.transform.GetComponent<UILabel> ().text = str;
	}
	
	/// <summary>
	/// Unlike the non-Ex variants, the label is hidden and handed to the battle label manager
	/// together with its position, instead of being placed directly.
	/// </summary>
	private void showLabelCallBackEx(GameObject ui, string str, Color color)
	{
		Vector3 pos = Camera.main.WorldToScreenPoint (transform.position);
		pos = UIController.getInstance ().m_camera.GetComponent<Camera>().ScreenToWorldPoint (pos);
		pos.z = 0;
		pos.y += m_bloodLabelHigh / 10f;

		ui.transform.GetComponent<UILabel> ().text = str;
		ui.transform.GetComponent<UILabel> ().color = color;
		ui.gameObject.SetActive (false);
		LevelBattle.getInstance ().battleLabelManager.AddLabel (pos, ui);
	}

	private void setMissLabel(GameObject ui)
	{
		Vector3 pos = Camera.main.WorldToScreenPoint (transform.position);
		pos = UIController.getInstance ().m_camera.GetComponent<Camera>().ScreenToWorldPoint (pos); 
		pos.z = 0;
		pos.y += m_bloodLabelHigh / 10f;
		ui.transform.position = pos;
		ui.GetComponent<ResetTweenPos>().resetPos();
	}
	
	private void setMissLabelEx(GameObject ui)
	{
		Vector3 pos = Camera.main.WorldToScreenPoint (transform.position);
		pos = UIController.getInstance ().m_camera.GetComponent<Camera>().ScreenToWorldPoint (pos); 
		pos.z = 0;
		pos.y += m_bloodLabelHigh / 10f;
		LevelBattle.getInstance ().battleLabelManager.AddLabel (pos, ui);
	}
	
	private void setBlockLabel(GameObject ui, int damage)
	{
		Vector3 pos = Camera.main.WorldToScreenPoint (transform.position);
		pos = UIController.getInstance ().m_camera.GetComponent<Camera>().ScreenToWorldPoint (pos); 
		pos.z = 0;
		pos.y += m_bloodLabelHigh / 10f;
		ui.transform.position = pos;
		ui.GetComponent<ResetTweenPos>().resetPos();
		ui.transform.FindChild("Label").GetComponent<UILabel>().text = damage.ToString();
	}

	private void setBeheadLabelEx(GameObject ui)
	{
		Vector3 pos = Camera.main.WorldToScreenPoint (transform.position);
		pos = UIController.getInstance ().m_camera.GetComponent<Camera>().ScreenToWorldPoint (pos); 
		pos.z = 0;
		pos.y += m_bloodLabelHigh / 10f;
		ui.transform.position = pos;
		ui.GetComponent<ResetTweenPos>().resetPos();
	}
	
	private void setBlockLabelEx(GameObject ui, int damage)
	{
		Vector3 pos = Camera.main.WorldToScreenPoint (transform.position);
		pos = UIController.getInstance ().m_camera.GetComponent<Camera>().ScreenToWorldPoint (pos); 
		pos.z = 0;
		pos.y += m_bloodLabelHigh / 10f;
		ui.transform.position = pos;
		// Same offset rule as the crit label: 15 per character beyond the first.
		float off = damage.ToString().Length * 15 - 15;
		ui.transform.Find("blockLabel").localPosition = new Vector3(-off, 0, 0);
		ui.transform.Find("Label").localPosition = new Vector3(54 - off, 5, 0);
		if(damage != 0)
		{
			ui.transform.FindChild("Label").GetComponent<UILabel>().text = damage.ToString();
		}
		ui.GetComponent<ResetTweenPos>().resetPos();
	}

	private void setLoseHpPosEx(bool bCrit, float damage, GameObject ui)
	{
		if(damage < 0)
		{
			ui.GetComponent<UILabel>().text = "+" + damage.ToString();
		}
		else
		{
			ui.GetComponent<UILabel>().text = damage.ToString();
		}
		Vector3 pos = Camera.main.WorldToScreenPoint (transform.position);
		pos = UIController.getInstance ().m_camera.GetComponent<Camera>().ScreenToWorldPoint (pos); 
		pos.z = 0;
		pos.y += m_bloodLabelHigh / 10f;
		LevelBattle.getInstance ().battleLabelManager.AddLabel (pos, ui);
	}
	
	private void setLoseCritHpPos(float damage, GameObject ui)
	{
		Vector3 pos = Camera.main.WorldToScreenPoint (transform.position);
		pos = UIController.getInstance ().m_camera.GetComponent<Camera>().ScreenToWorldPoint (pos);
		pos.z = 0;
		pos.y += m_bloodLabelHigh / 10f;
		ui.transform.position = pos;
		float off = damage.ToString().Length * 15 - 15;
		ui.transform.Find("Sprite").localPosition = new Vector3(-off, 0, 0);
		ui.transform.Find("Label").localPosition = new Vector3(54 - off, 5, 0);
		if(damage != 0)
		{
			ui.transform.FindChild("Label").GetComponent<UILabel>().text = damage.ToString();
		}
		ui.GetComponent<ResetTweenPos>().resetPos();
	}
	
	/// <summary>
	/// Positive values show as-is. Negative values get a "+" prefix before the number's own text.
	/// </summary>
	private void setLoseHpPos(bool bCrit, float damage, GameObject ui)
	{
		if(damage < 0)
		{
			ui.GetComponent<UILabel>().text = "+" + damage.ToString();
		}
		else
		{
			ui.GetComponent<UILabel>().text = damage.ToString();
		}
		Vector3 pos = Camera.main.WorldToScreenPoint (transform.position);
		pos = UIController.getInstance ().m_camera.GetComponent<Camera>().ScreenToWorldPoint (pos);
		pos.z = 0;
		pos.y += m_bloodLabelHigh / 10f;
		ui.transform.position = pos;
		ui.GetComponent<ResetTweenPos>().resetPos();
	}
	
	public void RefreshBloodBar(Actor atk)
	{
		// Unity's overloaded null check: a destroyed actor does nothing.
		if (this == null) 
		{
			return;
		}

		if (typeof(PlayerController) != GetType())
		{
			// Cancelling the pending dismiss and rescheduling it after 3 s keeps the bar visible
			// until 3 s after the last hit.
			CancelInvoke("dismissBloodBar");
			if (m_bloodPrefab == null) 
			{
				return;
			}

			// When the Lua value "playerPosition" is 7, the PvP HP and MP sliders on the battle UI
			// are updated instead of the floating bar. They show the ratio and the raw value.
			if(LuaData.getInstance().TryInt("GameMain", "playerPosition") != 7)
			{
				m_bloodPrefab.transform.Find ("UIBlood").gameObject.SetActive(true);
				float val = getAttrValue ("hp");
				float upper_val = getAttrValue ("upper_hp");
				UISlider slider = m_bloodPrefab.transform.Find ("UIBlood").GetComponent<UISlider> ();
				// The fill is the fraction of hp left. For example, 30 of 120 gives 0.25.
				slider.value = val / upper_val;
			}
			else
			{
				float hp = getAttrValue ("hp");
				float upper_hp = getAttrValue ("upper_hp");
				float mp = getAttrValue ("mp");
				float upper_mp = getAttrValue ("upper_mp");
				GameObject go = GameObject.FindWithTag ("UIBattle");
				GameObject hpGo = go.GetComponent<UILuaTransform> ().GetTransform ("PvpHpSlider").gameObject;
				GameObject mpGo = go.GetComponent<UILuaTransform> ().GetTransform ("PvpMpSlider").gameObject;
				hpGo.GetComponent<UISlider> ().value = hp / upper_hp;
				hpGo.transform.FindChild ("Label").GetComponent<UILabel> ().text = hp.ToString ();
				mpGo.GetComponent<UISlider> ().value = mp / upper_mp;
				mpGo.transform.FindChild ("Label").GetComponent<UILabel> ().text = mp.ToString ();
			}
			Invoke("dismissBloodBar", 3f);
		}
		else
		{
			// The player's own floating bar is only ever hidden here.
			dismissBloodBar();
		}
	}

	public void dismissBloodBar()
	{
		if (m_bloodPrefab)
		{
			m_bloodPrefab.transform.Find("UIBlood").gameObject.SetActive(false);
		}
	}

	public SkillBase CreateCurSkill()
	{
		// Chooses a skill only when none is current. The player always uses its normal skill.
		// Other actors prefer a usable normal skill, then fall back to the first usable skill in
		// dictionary order.
		if(m_curSkillId == 0)
		{
			if (GetType() == typeof(PlayerController))
			{
				m_curSkillId = m_normalSkillId;
			}
			else
			{
                // 当前没有锁定目标或者普通攻击还没有CD 那么就使用技能
                if (m_normalSkill != null && canUseSkill(m_normalSkill))
                {
                    m_curSkillId = m_normalSkillId;
                }
                else
                {
                    foreach (SkillBase sb in m_skill.Values)
					{
						if(canUseSkill(sb))
						{
							m_curSkillId = sb.m_skillID;
							break;
						}
					}
                }
			}
		}
		if(m_curSkillId != 0)
		{
			// The chosen skill is checked again. If it cannot be used, the choice is cleared so
			// the next call picks again.
			SkillBase skill = m_skill[m_curSkillId];
			if(canUseSkill(skill))
			{
				return skill;
			}
			else
			{
				m_curSkillId = 0;
				return null;
			}
		}
        return null;
	}
	
	private bool canUseSkill(SkillBase skill)
	{
		if (skill == null)
		{
			return false;	
		}		
		
		bool isCanUse = false;
		// First the skill's own check, then every skill in the dictionary, including this one,
		// must either allow this id to interrupt it or have ended. A single busy skill that
		// refuses blocks the cast.
		if (skill.canUseSkill())
		{
			isCanUse = true;
		}

		if (!isCanUse)
		{
			return isCanUse;
		}

		foreach (SkillBase s in m_skill.Values)
		{
			if(s.canInterrput(skill.m_skillID) || s.isSkillEnd())
			{
				continue;
			}
			else
			{
				isCanUse = false;
				break;
			}
		}
		return isCanUse;
	}
	
	/// <summary>
	/// True as soon as any skill passes the full check.
	/// </summary>
	public bool canUseSkill()
	{	
		bool isCanUse = false;
		foreach (SkillBase s in m_skill.Values)
		{
			if(canUseSkill(s))
			{
				isCanUse = true;
				break;
			}
		}
		return isCanUse;
	}
	
	public bool canUseNormalSkill()
	{
		return canUseSkill(m_normalSkill);
	}
	
	public bool isInRange()
	{
		return inAttackRange (m_target);
	}
	
	public bool canMove2Target()
	{
		// No target, or already within 0.4 units of it, means there is nothing to walk to.
		if (m_target == null)
			return false;

		if (Vector3.Distance (transform.position, m_target.transform.position) <= 0.4f)
			return false;

		return true;
	}
	 
	public void SwitchState( FSM.State state )
	{
		m_fsm.SwitchState( state );
	}

	public void transSelfAction(ActionType eType, params object[] param)
	{
		// Actions are queued on the battle action manager, not switched in place.
		LevelBattle.getInstance().m_actionMrg.addAction(this, eType, param);
	}
	
	public void transSelfAction(ActionType eType,int skillId)
	{
		// Wraps the id in the parameter array. Calls with an int skill id pick this overload.
		object[] param = {skillId};
		LevelBattle.getInstance().m_actionMrg.addAction(this, eType, param);
	}
	public float playSkill(int skillId)
	{ 
		// When usable, Lua performs the cast with the targeted Actor, or null, and the skill is
		// reset. The returned action duration is 0 when nothing was cast.
		if (canUseSkill(m_skill[skillId])) 
		{
			Actor target = null;
			if(m_target && m_target.GetComponent<Actor>())
			{
				target = m_target.GetComponent<Actor>();
			}
			LuaFramework.Util.CallMethod("Battle", "playSkillCallLua", skillId, this, target);

			m_skill[skillId].Reset();
			return m_skill[skillId].m_actionDuration;
		}
		else
		{
			return 0;
		}
	}
	/// <summary>
	/// 打断当前正在放的技能
	/// </summary>
	/// <param name="newSkillId">New skill identifier.</param>
	public void interruptCurSkill(int newSkillId)
	{
		// With 0, interrupts the first playing normal skill. Otherwise it interrupts the first
		// playing skill other than the new one. Either way, at most one skill is interrupted per
		// call.
		foreach (SkillBase sb in m_skill.Values)
		{
			if(newSkillId == 0)
			{
				if(sb.m_bNormalSkill && sb.m_isPlaying)
				{
					sb.InterruptSkill();
					break;
				}
			}
			else 
			{
				if(sb.m_isPlaying && sb.m_skillID != newSkillId)
				{
					sb.InterruptSkill();
					break;
				}
			}
		}
	}

	public Transform getRoomTransformById(int nodeId)
	{
		// Searches only direct children of the "map1" object for a Room with this node id.
		GameObject parent = GameObject.Find ("map1");
		if (parent)
		{
			foreach (Transform element in parent.transform) 
			{
				Room room = element.GetComponent<Room>();
				if (room && room.m_NodeId == nodeId)
				{
					return element;
				}
			}
		}
		return null;
	}

	public void sendEnterRoom2Server(int nodeId)
	{
		
		LuaFramework.Util.CallMethod("Battle", "enterRoom", nodeId, getPlayerLoaclPos(nodeId));
	}
	
	/// <summary>
	/// Turns a room-local position into world space. With no matching room the position is returned
	/// unchanged. getPlayerLoaclPos does the reverse.
	/// </summary>
	public Vector3 getPlayerPosByServer(int nodeId, Vector3 pos)
	{
		Transform tran = getRoomTransformById (nodeId);
		if (tran) 
		{
			pos = tran.TransformPoint(pos);
		}
		return pos;
	}

	public Vector3 getPlayerLoaclPos(int nodeId)
	{
		Vector3 pos = transform.position;
		Transform tran = getRoomTransformById (nodeId);
		if (tran) 
		{
			pos = tran.InverseTransformPoint(pos);
		}
		return pos;
	}

	public ActionType getCurStatusType()
	{
		return m_curAction.m_actionType;
	}

	public bool canMove()
	{
		// Stun blocks all movement. During an Attack, any playing non-normal skill also blocks
		// movement, but a normal attack can be walked out of.
		if (isVertigoBuff ())
		{
			return false;
		}

		if(getCurStatusType() == ActionType.Attack)
		{
			foreach(SkillBase sb in m_skill.Values)
			{
				if(sb.m_isPlaying && ! sb.m_bNormalSkill)
				{
					return false;
				}
			}
		}
		return true;
	}

	public bool canAttack(int skillId)
	{
		// m_bPriority skips every check. Otherwise stun or silence (which includes Sheep) blocks,
		// and an id not in m_skill counts as allowed.
		if (m_bPriority) 
		{
			return true;	
		}
		if (isVertigoBuff ())
		{
			return false;
		}
		if (isSilentBuff ()) 
		{
			return false;
		}
		if (m_skill.ContainsKey(skillId)) 
		{
			return canUseSkill(m_skill[skillId]);
		}
		return true;
	}

	public bool canPursuit()
	{
		// Stun or Sheep blocks pursuit, and pursuit can start only from Idle or Move.
		if (isVertigoBuff () || isSheepBuff()) 
		{
			return false;
		}

		ActionType status = getCurStatusType ();
		if (status != ActionType.Idle && status != ActionType.Move) 
		{
			return false;
		}
		return true;
	}

	public bool canBeHit()
	{
		return true;
	}
	
	public int getCanUseSkillId()
	{
        // Uses m_actorType, while CreateCurSkill tests the component type. 0 means no usable
        // skill.
        if (m_actorType == ActorType.Player)
        {
            return m_normalSkillId;
        }
        else
        {
            // 当前没有锁定目标或者普通攻击还没有CD 那么就使用技能
            if (m_normalSkill != null && canUseSkill(m_normalSkill))
            {
                return m_normalSkillId;
            }
            else
            {
                foreach (SkillBase sb in m_skill.Values)
                {
                    if (canUseSkill(sb))
                    {
                        return sb.m_skillID;
                    }
                }
            }
            return 0;
        }
	}

	public int getCanUseRandomSkillId()
	{
		// Picks uniformly among usable non-normal skills. Random.Range with ints excludes the
		// upper bound, so every index is valid. Returns 0 if there are none.
		List<int> skillList = new List<int> ();
		
		foreach (SkillBase sb in m_skill.Values)
		{
			if(canUseSkill(sb) && !sb.m_bNormalSkill)
			{
				skillList.Add(sb.m_skillID);
			}
		}
		
		if (skillList.Count > 0) 
		{
			int ran = UnityEngine.Random.Range(0, skillList.Count);
			return skillList [ran];
		}

		return 0;
	}
	
	public bool inAttackRange(GameObject target)
	{
		// Checks m_target for null, but the distance below is measured to the target argument.
		if (m_target == null) 
		{
			return false;
		}

		// With a normal skill, its own range check decides.
		if (m_normalSkill != null) 
		{
			return m_normalSkill.isInRange();
		}

		Vector3 p = target.transform.position;
		Vector3 p2 = transform.position;
		// Horizontal distance only: the target's height is replaced with this actor's own before
		// measuring against 0.8.
		float dis = Vector3.Distance(p2, new Vector3(p.x, p2.y, p.z));
		return dis <= 0.8f;
	}
	
	public void cleanSkill()
	{
		foreach (SkillBase sb in m_skill.Values)
		{
			sb.InterruptSkill();
		}
	}

	public void updateNormalSkill(ref SkillBase normalSkill)
	{
		// Removing inside the loop is safe only because the loop breaks at once. The old
		// normal-skill entry goes before the new one is added.
		foreach (SkillBase sb in m_skill.Values)
		{
			if(sb.m_skillID == m_normalSkillId)
			{
				m_skill.Remove(sb.m_skillID);
				break;
			}
		}

		m_normalSkillId = normalSkill.m_skillID;
		m_normalSkill = normalSkill;
		AddSkill (m_normalSkillId, ref normalSkill);
	}

	public void removeEnergySkill()
	{
		foreach (SkillBase sb in m_skill.Values)
		{
			if (sb.m_skillID == m_energySkillId){
				m_skill.Remove(sb.m_skillID);
				break;
			}
		}
		
		m_energySkillId = 0;
	}

	public void updateEnergySkill(ref SkillBase energySkill)
	{
		foreach (SkillBase sb in m_skill.Values)
		{
			if (sb.m_skillID == m_energySkillId)
			{
				m_skill.Remove(sb.m_skillID);
				break;
			}
		}
		
		// An id of 0 means no energy skill, so nothing is added.
		m_energySkillId = energySkill.m_skillID;
		if (m_energySkillId != 0) 
		{
			AddSkill (m_energySkillId, ref energySkill);
		}

	}
	
	public void AddHpToMax()
	{
		setAttrValue("hp", getAttrValue("upper_hp"));
	}

	private CSBuffBase getBuffById(int iBuffId)
	{
		foreach(CSBuffBase ele in m_buffs)
		{
			if(ele.iBuffId == iBuffId)
			{
				return ele;
			}
		}
		return null;
	}



	public void addBuff(int iBuffId, int eType, float dur,string path,string point, int iSkillId)
	{ 
		// Keeps one buff per id. A new buff is built by type, stored and started. Immunity blocks
		// only new Stun and Silent buffs. An existing buff is not rebuilt, and in both cases
		// resetData then sets its duration.
		BuffType buffType = (BuffType)eType;
		CSBuffBase buff = getBuffById(iBuffId);
		if (buff == null)
		{
			if(buffType == BuffType.Vertigo)//重置眩晕时间
			{
				if (isImmuneBuff()) 
				{
					return;
				}
				buff = new CSBuffVertigo (this ,iBuffId, path, point);
			}
			else if(buffType == BuffType.Silent)//重置安静时间
			{
				if (isImmuneBuff()) 
				{
					return;
				}
				buff = new CSBuffSilent (this ,iBuffId, path, point);
			}
			else if(buffType == BuffType.Immune)
			{
				buff = new CSBuffImmune (this ,iBuffId, path, point);
			}
			else if(buffType == BuffType.Damage)
			{
				buff = new CSBuffDamage (this ,iBuffId, path, point);
			}
			else if(buffType == BuffType.Absorb_Damage)
			{
				buff = new CSBuffAbsorb (this ,iBuffId, path, point);
			}
			else if(buffType == BuffType.Sign)
			{
				buff = new CSBuffSign (this ,iBuffId, path, point);
			}
			else if(buffType == BuffType.Sheep)
			{
				buff = new CSBuffSheep (this ,iBuffId, path, point);
			}
			buff.m_iSkillId = iSkillId;
			m_buffs.Add (buff);
			buff.doStart(path,point);
		}
		buff.resetData (dur, buffType);
	}

	/// <summary>
	/// Returns the first absorb buff, if any.
	/// </summary>
	public CSBuffAbsorb isAbsorbBuff()
	{
		foreach(CSBuffBase ele in m_buffs)
		{
			if (ele.eBuffType == BuffType.Absorb_Damage) 
			{
				return (CSBuffAbsorb)ele;
			}
		}
		return null;
	}

	public bool isVertigoBuff()
	{
		foreach(CSBuffBase ele in m_buffs)
		{
			if (ele.eBuffType == BuffType.Vertigo) 
			{
				return true;
			}
		}
		
		return false;
	}

	public bool isSheepBuff ()
	{
		foreach(CSBuffBase ele in m_buffs)
		{
			if (ele.eBuffType == BuffType.Sheep) 
			{
				return true;
			}
		}
		return false;
	}

	public bool isSilentBuff()
	{
		foreach(CSBuffBase ele in m_buffs)
		{
			// Sheep counts as silence too, so a sheep also cannot attack through canAttack.
			if (ele.eBuffType == BuffType.Silent || ele.eBuffType == BuffType.Sheep) 
			{
				return true;
			}
		}
		
		return false;
	}

	public bool isImmuneBuff()
	{
		foreach(CSBuffBase ele in m_buffs)
		{
			if (ele.eBuffType == BuffType.Immune) 
			{
				return true;
			}
		}
		
		return false;
	}

	public bool isSignBuff()
	{
		foreach(CSBuffBase ele in m_buffs)
		{
			if (ele.eBuffType == BuffType.Sign) 
			{
				return true;
			}
		}
		
		return false;
	}
	
	private void updateBuffs(float dt)
	{
		// Walks backward so removing an expired buff does not skip the next one. doUpdate
		// returning true means the buff has expired.
		for (int i = m_buffs.Count - 1; i >= 0; i-- ) 
		{
			if (m_buffs[i].doUpdate(dt))
			{
				m_buffs[i].doEnd();
				m_buffs.Remove(m_buffs[i]);
			}
		}
	}
	public virtual void onSkillEnd(int skillId)
	{

	}

	public void SetPet(Actor pet)
	{
		m_petList.Add (pet);
	}

	public Actor[] GetPet()
	{
		// Returns a copy of the pet list, so changing the array does not change m_petList.
		return m_petList.ToArray ();
	}

	public void backCityStatus()
	{
		m_target = null;
		// Clears the target and sets the flag that makes DealDamage ignore hits. Nothing in this
		// class clears the flag.
		m_bBackCitying = true;
	}

	public void moveToTargetMinimap(Vector3 pos)
	{
		RaycastHit hitInfo2;
		Vector3 downDir = new Vector3(0, -1, 0);
		downDir.Normalize();
		Vector3 position = Vector3.zero;
		position.Set (pos.x, pos.y + 10, pos.z);

		// Drops a ray from 10 above the point, 20 units down, onto the walk layer. On a hit it
		// clears target and attackers and queues a move to the ground point. On a miss it shows a
		// Lua error and turns off the auto door flag.
		if(Physics.Raycast(position, downDir, out hitInfo2, 20, (int)ActionBase.m_WalkLayer))
		{
			pos.y = hitInfo2.point.y;
			SetTarget(null);
			m_BeAtks.Clear();
			transSelfAction(ActionType.Move, pos.x, pos.y, pos.z);
		}
		else
		{
			LuaFramework.Util.CallMethod("Battle","showErrorMsg",310);
			m_bAutoOpenDoor = false;
		}
	}

	public void setChildEffPos(ref GameObject eff, int type, Vector3 pos)
	{
		// Raises the effect by the actor's ground height. Type 1 sets a local position, and any
		// other type a world position.
		if (m_ground_height != 0) 
		{
		pos.y += m_ground_height;
		}
		if (type == 1) 
		{
			eff.transform.localPosition = pos;
		}
		else
		{
			eff.transform.position = pos;
		}
	}


	#region Transform Shake
	/// <summary>
	/// Filled once in Awake by initShakeTrans.
	/// </summary>
	private List<Transform> _ShakeTrans = new List<Transform>();
	[HideInInspector]
	public float m_ground_height;
	[HideInInspector]
	public int m_behit_soundId;
	[HideInInspector]
	public int m_die_soundId;
	private bool _shaking;
	[HideInInspector]
	public bool m_bGuildBossFin;
	[HideInInspector]
	public bool _bCommonBattle;
	[HideInInspector]
	public int m_luaAISkillId;
	[HideInInspector]
	public bool m_bAutoOpenDoor;
	
	private void shake()
	{
		// One shake at a time. Coroutines cannot start on an inactive object, so an inactive actor
		// skips it.
		if(_shaking)
		{
			return;
		}
		if(!this.gameObject.activeSelf)
		{
			return;
		}
		foreach(Transform tr in _ShakeTrans)
		{
			StartCoroutine(shakeTrans(tr));
		}
	}
	
	
	
	/// <summary>
	/// Over about 0.1 s, the node sits 0.1 up for the first 0.05 s and 0.1 down after that. It then
	/// returns to (0, m_ground_height, 0), which overwrites any x or z offset the node had before.
	/// </summary>
	private IEnumerator shakeTrans(Transform tr)
	{
		float shakeDis = 0.1f;
		_shaking = true;
		float t = 0;
		Vector3 orgPosition = new Vector3(0, m_ground_height, 0);
		Vector3 shakeVec = new Vector3(0, 1.0f, 0);
		while(t <= 0.1)
		{
			t += Time.deltaTime;
			
			if(t <= 0.05)
			{
				Vector3 movePos = shakeVec * shakeDis;
				tr.localPosition = orgPosition + movePos;
			}
			else
			{
				Vector3 movePos = -shakeVec * shakeDis;
				tr.localPosition = orgPosition + movePos;
			}
			
			yield return null;
		}
		
		tr.localPosition = orgPosition;
		_shaking = false;
	}
	

	#endregion

	#region AI的API接口
	public bool IsMove()
	{
		return getCurStatusType () == ActionType.Move;
	}
	public bool IsChagingPos()
	{
		ActionType type = getCurStatusType ();
		// True for any movement action: commanded move, pursuit or joystick.
		return type == ActionType.Move || type == ActionType.Pursuit || ActionType.MoveJoy == type;
	}
	public bool IsIdle()
	{
		return getCurStatusType () == ActionType.Idle;
	}
	#endregion

	#region 属性拷贝
	/**
	 * 把属性拷贝
	 * 
	 * @param ori 被拷贝的属性面表
	 * 
	 * */
	public void CopyValue(Dictionary<string, string> ori)
	{
		// Copies the dictionary so later changes to the source table do not reach this actor.
		Dictionary<string, string> new_attr= new Dictionary<string, string>(ori);
		this.m_attr = new_attr;
	}
	#endregion

	/// <summary>
	/// Scratch list reused by UpdateSkill each tick to collect skills that ended.
	/// </summary>
	private List<int> _delSkillId = new List<int>();
}
