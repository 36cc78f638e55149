/*
 * Runs a battle scene through one MonoBehaviour reached by a static instance. It keeps registries
 * of monsters and PVX actors, spawns drops on delayed coroutines, and hands combat formulas,
 * pickups and sounds to Lua through Util.CallMethod. Awake stores the instance and builds the
 * action and label managers, so getInstance returns null until Awake has run; Start then loads the
 * drop prefabs and reads the rotate speed. LoadRes, LoadResCallback and SetPlayer set up the
 * player, and SetPlayer also restores fog and a saved position through MapMaker. The rest are
 * helpers for fog, minimap moves, effect timing, enemy queries and path arrows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine.SceneManagement;
using LuaFramework;

[RequireComponent(typeof(AssetLoader))]
public class LevelBattle : MonoBehaviour
{
	public static LevelBattle _instance = null;
	public AssetLoader m_assetLoader = null;
	public MapMaker m_mapMaker = null;
	public MapMaker2 m_mapMaker2 = null;
	public ActionMrg m_actionMrg = null;
	public PlayerController m_playerController = null;
	private List<Actor> m_monsterList = new List<Actor>();
	/// <summary>
	/// Keyed by each actor's m_uniqueId. addPvxActor2Dic uses Add, so a second actor with the same
	/// id throws instead of replacing the first.
	/// </summary>
	private Dictionary<string, PVXActor> m_pvxActors = new Dictionary<string, PVXActor>();
	public List<Obstacles> obstacleList = new List<Obstacles>();

	Object m_assetDropCoin = null;
	Object m_assetDropSkillPoint = null;
	public int PvpBattle;
	public bool PVX_BATTLE = false;
	public bool PVX_BATTLE_LUA = false;
	public PVXActor m_pvxMasterActor = null;
	public float ACTOR_ROTATE_SPEED;
	public BattleLabelManager battleLabelManager = null;
	public GameObject UIBattleIconCoin;

	/// <summary>
	/// Holds at most one DieDropItem per uid. dieDropItem destroys any later copy, and
	/// hideDieDropItem empties the map.
	/// </summary>
	public Dictionary<string, DieDropItem> dieItems = new Dictionary<string, DieDropItem>();
	bool bCan = true;

	/// <summary>
	/// Pausing only stops Update from ticking the label manager; coroutines keep running.
	/// </summary>
	bool bPause = false;
	//test pvx
	public bool m_bTestLuaScene = false;

	public static LevelBattle getInstance()  
	{  
		if(_instance == null)    
		{   
		}  
		return _instance;  
	} 
	public void setPause(bool bPauseGame)
	{
		bPause = bPauseGame;
	}
	public bool getIsPause()
	{
		return bPause;
	}
	public void Awake()
    {
		_instance = this;
		m_assetLoader = GetComponent<AssetLoader>();
		// When an archive directory is left over, ResetArchivesData logs the stored player hp and
		// deletes the directory.
		if(ArchivesHelper.IsDirectoryExists())
		{
			ResetArchivesData();
		}
		dieItems.Clear();
		m_actionMrg = new ActionMrg();
		battleLabelManager = new BattleLabelManager();
	}

	public void Start()
	{
		m_assetLoader.LoadAssetSub("Arts/Battle/Drop/dropCoin", onLoadAssetCoin);
		m_assetLoader.LoadAssetSub("Arts/Battle/Drop/dropSkillPoint", onLoadAssetSkillPoint);
		ACTOR_ROTATE_SPEED = LuaData.getInstance().TryInt("InputManager", "ACTOR_ROTATE_SPEED");
		// The value read from the Lua InputManager table is clamped so it is never below 5; a read
		// value of 0 becomes 5.
		ACTOR_ROTATE_SPEED = Mathf.Max(5, ACTOR_ROTATE_SPEED);
	}
	void onLoadAssetCoin(string assetName, Object asset)
	{
		m_assetDropCoin = asset;
	}
	void onLoadAssetSkillPoint(string assetName, Object asset)
	{
		m_assetDropSkillPoint = asset;
	}
	public void Load()
	{
	}

	public void addPvxActor2Dic(PVXActor actor)
	{
		m_pvxActors.Add(actor.m_uniqueId, actor);
	}

	public void removePvxActorFromDic(PVXActor actor)
	{
		if(m_pvxActors.ContainsKey(actor.m_uniqueId))
		{
			m_pvxActors.Remove(actor.m_uniqueId);
		}
	}

	public PVXActor getPvxActorByUid(string uid)
	{
		if(m_pvxActors.ContainsKey(uid))
		{
			return m_pvxActors[uid];
		}
		return null;
	}

	public Dictionary<string, PVXActor> getPvxActors()
	{
		return m_pvxActors;
	}
	
	public void destroyPvxActors()
	{
		// The blood bar and title are destroyed on their own. setPvxActorBloodParent can move the
		// blood bar under a UI parent, where destroying the actor object would not reach it.
		foreach(PVXActor actor in m_pvxActors.Values)
		{
			if(actor.m_bloodPrefab)
			{
				Destroy(actor.m_bloodPrefab);
			}
			if(actor.m_TitleSp)
			{
				Destroy(actor.m_TitleSp);
			}
			Destroy(actor.gameObject);
		}
		// Cleared after the loop, since removing entries while enumerating Values would throw.
		m_pvxActors.Clear();
	}
	public void setPvxActorBloodParent()
	{
		// The first value returned by the Lua getTopUI call becomes the new parent; nothing moves
		// if the call returns nothing.
		object[] objs = Util.CallMethod ("PVXBattleModel","getTopUI");
		if(objs != null && objs.Length > 0)
		{
			GameObject parent = objs[0] as GameObject;
			foreach(PVXActor actor in m_pvxActors.Values)
			{
				if(actor.m_bloodPrefab)
				{
					actor.m_bloodPrefab.transform.SetParent(parent.transform);
				}
			}
		}
	}

	public void addMonster2List(Actor monster)
	{
		m_monsterList.Add(monster);
	}

	public void removeMonsterList(Actor monster)
	{
		// Removes only the first entry equal to monster. The break right after Remove stops the
		// foreach from going on over a list that changed under it, which would throw.
		foreach(Actor each in m_monsterList)
		{
			if(each.Equals(monster))
			{
				m_monsterList.Remove(each);
				break;
			}
		}
	}
	
	/// <summary>
	/// Only destroys and clears each monster's blood bar; the monsters stay in the list.
	/// </summary>
	public void cleanMonster()
	{
		List<Actor> removeItems = new List<Actor>();
		foreach(Actor monster in m_monsterList)
		{
			if(monster.m_bloodPrefab != null)
			{
				Destroy(monster.m_bloodPrefab);
				monster.m_bloodPrefab = null;
			}
		}
	}


	public List<Actor> getMonsterList()
	{
		return m_monsterList;
	}

	public Actor getActorById(string id)
	{
		Actor res = null;
		foreach(Actor actor in m_monsterList)
		{
			if(actor.m_uniqueId == id)
			{
				res = actor;
				break;
			}
		}
		return res;
	}

	public void WaitOneFrame()
	{
		StartCoroutine(_WaitOneFrame());
	}
	/// <summary>
	/// StartCoroutine runs this body up to its first yield at once, so the A* scan happens inside
	/// the WaitOneFrame call and the yield only ends the coroutine a frame later.
	/// </summary>
	IEnumerator _WaitOneFrame()
    {
		AstarPath.active.Scan();
		yield return 0;
	}
	/// <summary>
	/// Binds the player to PlayerInput and starts it in Idle. Fog setup and restoring the saved
	/// position happen only when a Main Camera exists and the Lua playerPosition value is 4.
	/// </summary>
	public void SetPlayer(GameObject obj)
	{
		m_playerController = obj.GetComponent<PlayerController>();
		gameObject.GetComponent<PlayerInput>().SetPlayerController(m_playerController);
		m_playerController.m_actorType = ActorType.Player;
		m_playerController.transSelfAction(ActionType.Idle);
		GameObject goCamera = GameObject.Find("Main Camera");
		int playerPosition = LuaData.getInstance().TryInt("GameMain", "playerPosition");
		if(goCamera != null && playerPosition == 4)
		{
			FogWar fogcomp = goCamera.GetComponent<FogWar>();
			if (null != fogcomp)
			{
				// A hide_fog preference of 1 turns the FogWar component off; any other value
				// initialises it.
				int handleFowWar = MyPlayerPrefs.GetInt("hide_fog");
				if(handleFowWar == 1)
				{
					fogcomp.enabled = false;
				}else
				{
					fogcomp.Init();
				}
				
			}
			else
			{
				Debug.LogError("can not find the FogWar Component on the camera!");
			}

			m_mapMaker.RestorePlayerPosition();
		}
		
	}

	/// <summary>
	/// Runs once the assets queued by LoadRes are in. It spawns the player at the root room's
	/// player spawn, creates the root room's monsters and rescans the A* graph through
	/// WaitOneFrame.
	/// </summary>
	public void LoadResCallback()
	{
		UIController.getInstance().Open("Battle/UIBattle");
		DataSpawn spawn = m_mapMaker.m_nodeRoot.m_instantiate.GetComponent<Room>().GetPlayerSpawn();
		GameObject player = GameObject.Instantiate(m_assetLoader.GetAsset("Actor/Human"), spawn.m_position, spawn.m_rotation) as GameObject;
		player.name = "player";
		Debug.Log (LuaData.getInstance().TryInt("Data.userdata", "face"));
		player.SetActive(true);
		gameObject.GetComponent<PlayerInput>().SetPlayerController(player.GetComponent<PlayerController>());
		createMonster(m_mapMaker.m_nodeRoot.m_instantiate.GetComponent<Room>());
		WaitOneFrame();
	}

	public void LoadRes(AssetLoader.LoadAssetCallback callback)
	{
		m_assetLoader.LoadAsset("Actor/Human");
		m_assetLoader.LoadAsset("Arts/Charactor/Monster/Mon_01_01");
		// The callback is registered before LoadingAsset starts the queued loads, so it is in
		// place when loading finishes.
		m_assetLoader.RegisterCallBack(callback);
		// 使用堆栈加载资源
		m_assetLoader.LoadingAsset();
	}

	public void createMonster(Room room)
	{
		// Only monster spawns are used, and each one gets a copy of the single monster prefab
		// queued by LoadRes.
		List<DataSpawn> spawns = room.GetSpawns(DataSpawn.Type.Monster);
		foreach(DataSpawn spawn in spawns)
		{
			if(spawn.m_sign == DataSpawn.Type.Monster)
			{
				GameObject go = GameObject.Instantiate(m_assetLoader.GetAsset("Arts/Charactor/Monster/Mon_01_01"), spawn.m_position, spawn.m_rotation) as GameObject;
				
				go.SetActive(true);
			}
		}
	}
	public bool isCrit(Actor atkActor, Actor defActor)
	{
		object[] res = Util.CallMethod ("Battle", "formula_fight_crit", atkActor.getAttrValue("crit"), defActor.getAttrValue("resilience"), atkActor.getAttrValue("level"), atkActor.getAttrValue("crit_rate"), defActor.getAttrValue("resilience_rate"));
		// The Lua formula returns a chance as a fraction. Random.Range(0, 100) gives an int from 0
		// to 99, and a roll at or below rate*100 crits. For a rate of 0.25, rolls 0 to 25 crit,
		// which is 26 of 100 cases.
		float rate = float.Parse(res[0].ToString());
		if(Random.Range(0, 100) <= rate * 100)
		{
			return true;
		}
		return false;
	}
	public bool isMiss(Actor atkActor, Actor defActor)
	{
		object[] res = Util.CallMethod ("Battle", "formula_fight_dodge", atkActor.getAttrValue("hit"), defActor.getAttrValue("dodge"), atkActor.getAttrValue("level"), atkActor.getAttrValue("hit_rate"), defActor.getAttrValue("dodge_rate"));
		// Here the Lua rate is the chance to hit, so a roll above rate*100 misses. For a rate of
		// 0.9, rolls 91 to 99 miss, which is 9 of 100 cases; a rate of 1 never misses.
		float rate = float.Parse(res[0].ToString());
		if(Random.Range(0, 100) > rate * 100)
		{
			return true;
		}
		return false;
	}
	public float getBlockPer()
	{
		object[] res = Util.CallMethod ("Battle", "getBlockPer");
		return float.Parse (res [0].ToString ());
	}

	public int calSkillDamage(Actor atkActor, Actor defActor, int skillId, bool bCrit, string damageFunc, bool bAoe)
	{
		int damage = 0;
		return damage;
	}

	public void RelivePlayer()
	{
		Camera.main.GetComponent<CameraGray>().enabled = false;
		m_playerController.Relive();
	}

	public bool IsPlayerDie()
	{
		return m_playerController.m_death;
	}

	public void PickUpItem(string uid, int id, int num)
	{
		if(PVX_BATTLE)
		{
			Util.CallMethod ("PVXBattleModel", "pickupItems", uid, id, num);
		}else{
			Util.CallMethod ("Battle", "PickupItems", uid, id, num);
		}
	}

	public void showDropItem(string uid, int id, int num, Vector3 pos, Vector3 dropPos, float delay)
	{
		StartCoroutine(dropItem(uid, id, num, pos, dropPos, delay));
	}

	IEnumerator dropItem(string uid, int id, int num, Vector3 pos, Vector3 dropPos, float delay)
	{
		// Waits out the delay first, then loads the drop prefab. Instantiation happens in the
		// loader callback, not in this coroutine.
		yield return new WaitForSeconds(delay);
		AssetLoader al = LevelBattle.getInstance().m_assetLoader;
		al.LoadAssetSub("Arts/Battle/Drop/dropItem", (assetName, obj) => 
			{
				GameObject go = GameObject.Instantiate(obj) as GameObject;
				Util.CallMethod ("SoundManager", "PlaySound", 20); //金币暂时先这样吧
				DropItem dropitem = go.GetComponent<DropItem>();
				dropitem.initData(uid, id, num, pos, dropPos);
		});
	}

	//怪物死亡时掉落物品
	public void showDieDropItem(string uid, int id, int num, Vector3 pos, Vector3 dropPos, float delay)
	{
		StartCoroutine(dieDropItem(uid, id, num, pos, dropPos, delay));
	}
	
	IEnumerator dieDropItem(string uid, int id, int num, Vector3 pos, Vector3 dropPos, float delay)
	{
		yield return new WaitForSeconds(delay);
		AssetLoader al = LevelBattle.getInstance().m_assetLoader;
		al.LoadAssetSub("Arts/Battle/Drop/dropItem", (assetName, obj) => 
              {
				GameObject go = GameObject.Instantiate(obj) as GameObject;
				Util.CallMethod ("SoundManager", "PlaySound", 20); //金币暂时先这样吧
				// Reuses the normal drop prefab but swaps its DropItem for a DieDropItem.
				Destroy(go.GetComponent<DropItem>());
				DieDropItem dropitem = go.AddComponent<DieDropItem>();
				dropitem.initData(uid, id, num, pos, dropPos);
				// The first drop for a uid is kept in dieItems; a later drop with the same uid is
				// destroyed at once.
				if(!dieItems.ContainsKey(uid))
				{
					dieItems.Add(uid, dropitem);
				}
				else
				{
					Destroy(dropitem.gameObject);
				}
			});
	}

	public void hideDieDropItem()
	{
		foreach(DieDropItem each in dieItems.Values)
		{
			each.ResetToPlayer();	
		}
		dieItems.Clear();
	}


	public void showDropCoin(Vector3 pos, float delay)
	{
		StartCoroutine(dropCoin(pos, delay));
	}

	IEnumerator dropCoin(Vector3 pos, float delay)
	{
		yield return new WaitForSeconds(delay);
		// The coin comes from the pool; when the pool gives nothing, both the drop and its sound
		// are skipped.
		GameObject dropCoin = PoolMrg.GetInstance().getCoinObj();
		if(dropCoin)
		{
			Util.CallMethod ("SoundManager", "PlaySound", 17);
			dropCoin.transform.position = pos;
			dropCoin.GetComponent<EffectDropAndFly>().play(UIBattleIconCoin, true);
		}
	}

	public void showDropSkillPoint(Vector3 pos, Vector3 dropPos, float delay, float yScale,  GameObject targetObj)
	{
		StartCoroutine(dropSkillPoint(pos, dropPos, delay, yScale, targetObj));
	}

	IEnumerator dropSkillPoint(Vector3 pos, Vector3 dropPos, float delay, float yScale, GameObject targetObj)
	{
		yield return new WaitForSeconds(delay);
		GameObject dropSkillPoint = PoolMrg.GetInstance().getSkillPointObj();
		if(dropSkillPoint)
		{
			dropSkillPoint.transform.position = pos;
			// Also searches inactive children, so the effect is found even on a disabled child of
			// the pooled object.
			EffectDropAndMoveToTarget eff = dropSkillPoint.GetComponentInChildren<EffectDropAndMoveToTarget>(true);
			if(eff != null)
			{
				eff.SetData(dropPos, yScale, delay, targetObj);
			}
		}
	}

	private void catchExption(string con, string stack, LogType type)
	{
		if(type == LogType.Error)
		{
			DungeonArchives da = new DungeonArchives();
			da.storey = 1;

			PlayerArchives player = new PlayerArchives();
			player.exp = 10;
			player.coin = 5;
			player.hp = 60;
			player.mp = 10;
			player.level = 2;
			player.posX = 1;
			player.posY = 1;
			player.posZ = 1;
			
			da.playerData = player;
			
			MonsterArchives monster = new MonsterArchives();
			monster.hp = 1;
			monster.posX = 1;
			monster.posY = 1;
			monster.posZ = 1;
			
			da.listMonsterData.Add (monster);
			
			ItemArchives item = new ItemArchives();
			item.itemId = 100001;
			
			da.listItemData.Add (item);
			
			MapArchives map = new MapArchives();
			map.mapName.Add("cube01");
			
			da.mapData = map;
			ArchivesHelper.setData(da);
		}
	}
	
	public void ResetArchivesData()
	{
		PlayerArchives p = ArchivesHelper.getData(typeof(PlayerArchives)) as PlayerArchives;
		Debug.LogWarning ( "DungeonArchives.player.hp ==="+p.hp.ToString());
		ArchivesHelper.DelDirectory();
		return ;
	}

	float time = 0;
	void Update()
	{
		if(bPause) return;
		battleLabelManager.Update(Time.deltaTime);
	}

	public void testTime(Path path)
	{
		time = Time.realtimeSinceStartup;
		print("time===="+time);
		for(int i = 1; i <= 1000; i++)
		{	Seeker seeker = m_playerController.gameObject.GetComponent<Seeker>();
			Vector3 cc = m_playerController.transform.position;

			seeker.StartPath(cc, cc * Random.Range(1, 5), testTime);
			if(i == 1000)
				print("time===="+ Time.realtimeSinceStartup + "    -     " + (Time.realtimeSinceStartup - time));
		}
	}

	//判断坐标位置是在寻路范围内
	public bool canMove(Vector3 pos)
	{
		// Lifts the point 5 units and casts 10 units down against the walkable layer, so only
		// ground within 5 units above or below pos counts. For pos.y of 0, the ray covers y from 5
		// down to -5.
		pos.y += 5;
		RaycastHit hit;
		if(Physics.Raycast(pos, Vector3.down, out hit, 10, 1 << LayerMask.NameToLayer("walkable")))
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Returns the length of the first clip whose name matches exactly, or 0 when none does.
	/// </summary>
	public float getAnimtorTime(Animator anim, string strAnim)
	{
		AnimationClip[] aniclips = anim.runtimeAnimatorController.animationClips;
		foreach(AnimationClip each in aniclips)
		{
			if(each.name.Equals(strAnim))
				return each.length;
		}
		return 0;
	}

	public void chnageEffectSpeed(GameObject eff, float atkSpeed)
	{
		// A speed of 1 changes nothing. Other values change the effect in place, so a second call
		// divides the start delays again: 0.4 s becomes 0.2 s at speed 2, then 0.1 s on the next
		// call.
		if(atkSpeed == 1.0f)
			return ;
		ParticleSystem[] pss = eff.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem ps in pss)
		{
			ps.startDelay /= atkSpeed;
			ps.playbackSpeed = atkSpeed;
		}
		
		NcCurveAnimation[] curves = eff.GetComponentsInChildren<NcCurveAnimation>();
		foreach(NcCurveAnimation each in curves)
		{
			each.OnUpdateEffectSpeed(atkSpeed, false);
			for(int i = 0; i < each.m_CurveInfoList.Count; i++)
			{
				// Only rotation and position curves get their value scale multiplied, so they
				// cover the same range in the shorter time.
				if(each.m_CurveInfoList[i].m_ApplyType == NcCurveAnimation.NcInfoCurve.APPLY_TYPE.ROTATION ||
				   each.m_CurveInfoList[i].m_ApplyType == NcCurveAnimation.NcInfoCurve.APPLY_TYPE.POSITION)
				{
					each.m_CurveInfoList[i].m_fValueScale *= atkSpeed;
				}
			}
		}
	}

	public float getEffectDuration(GameObject eff)
	{
		float result = 0;
		ParticleSystem[] pss = eff.GetComponentsInChildren<ParticleSystem>();
		float temp = 0;
		foreach(ParticleSystem ps in pss)
		{
			// A system that emits nothing over time lasts its start delay plus one particle
			// lifetime. An emitting system lasts until its duration or lifetime ends, whichever is
			// later: delay 0.2, duration 1 and lifetime 1.5 give 1.7.
			if(ps.emissionRate <= 0)
			{
				temp = ps.startDelay + ps.startLifetime;
			}else{
				temp = ps.startDelay + Mathf.Max(ps.duration, ps.startLifetime);
			}
			if(temp > result)
			{
				result = temp;
			}
		}
		
		NcCurveAnimation[] curves = eff.GetComponentsInChildren<NcCurveAnimation>();
		foreach(NcCurveAnimation each in curves)
		{
			// Curve animations count their delay plus duration. The result is the longest of all
			// parts, or 0 for an empty effect.
			temp = each.m_fDurationTime + each.m_fDelayTime;
			if(temp > result)
			{
				result = temp;
			}
		}

		return result;
	}


	//------点击home键存档功能，unity里点击home键进程是杀不掉的，android是杀得掉的
	public void OnApplicationQuit()
	{
		//IPhone上实机调试这两个函数都不会被调用，改在OnApplicationFocus
		if(!Application.isEditor)
		{
			// Outside the editor, quitting saves nothing; on devices OnApplicationFocus is used
			// instead.
			return;
		}
		
		
		int playerPosition = LuaData.getInstance().TryInt("GameMain", "playerPosition");
		if(playerPosition == 4)
		{
			_RealSaveMap();
		}
	}
	
	public void _RealSaveMap()
	{
	}
	
	private void OnApplicationFocus(bool b)
	{
		if(Application.isEditor)
		{
			return;
		}
		
		// On devices, losing focus is the save point, and it saves only when the Lua
		// playerPosition value is 4. Regaining focus does nothing.
		if(b == false)//利用OnApplicationFocus(false)来保存信息，因为这里wp8/ios是手机home建时才会调用
		{
			int playerPosition = LuaData.getInstance().TryInt("GameMain", "playerPosition");
			if(playerPosition == 4)
			{
				_RealSaveMap();
			}
		}
		else
		{
			//点击Android的home，回到现实，最近任务点击手机，这里都执行，什么也不做
		}
	}

	public void checkSkillEffect(GameObject eff, Actor atk, int SkillId)
	{
		if(eff == null || atk == null)
			return;
		SkillEffect se = eff.GetComponent<SkillEffect>();
		if(se)
		{
			se.initAttr(atk, SkillId);
		}
	}
	public float getEffectTime(string path)
	{
		object[] objs = Util.CallMethod ("Battle", "getEffectTime", path);
		return float.Parse(objs[0].ToString());
	}
	
	void OnDestroy()  
    {  
		// Setting IsUseRestoreMap back to 0 makes the next MapMaker.LoadMapProcess generate a new
		// map instead of restoring one. The closed-door key that MapMaker.CloseRoomDoor writes is
		// removed as well.
		MyPlayerPrefs.SetInt("IsUseRestoreMap", 0);
		MyPlayerPrefs.DeleteKey("handle_close_door_obj");
		battleLabelManager.ClearAllLabel();
	}

	public Transform getRoomTransformById(int nodeId)
	{

		// Searches the direct children of map1, the name MapMaker.OnLoadCallBack gives the first
		// map of a build. Returns null if map1 or the room is not there.
		GameObject map1 = GameObject.Find("map1");
		if(map1)
		{
			foreach(Transform tran in map1.transform)
			{
				Room room = tran.GetComponent<Room>();
				if(room && room.m_NodeId == nodeId){
					return tran;
				}
			}
		}
		
		return null;
	}
	
	public Vector3 getActorPosByServer(int nodeId, Vector3 pos)
	{
		Transform room = getRoomTransformById(nodeId);
		if(room)
		{
			// The position is treated as local to the room and converted to world space. If the
			// room is not found, it is returned unchanged.
			pos = room.TransformPoint(pos);
		}
		return pos;
	}

	public void movePlayerMinimap(Vector3 targetPos)
	{
		float scale = 8f;//小地图scale

		GameObject map1 = GameObject.Find("map1");
		Transform smallMapTran = map1.transform;
		Transform bigMapMiniMapTran = UIController.getInstance().m_camera.transform.Find("BigMinimap(Clone)/MinimapScrollView/Container/Minimap/Minimap1");
		// Vector3.zero means use the mouse. The click is taken into the big minimap's local space,
		// divided by the scale of 8 with local x,y becoming x,z, then placed in map1's space: a
		// local point (16, 40) becomes (2, 0, 5).
		if(targetPos == Vector3.zero)
		{
			Vector3 touchPos = Input.mousePosition;
			
			Vector3 clickPos = UICamera.mainCamera.ScreenToWorldPoint(touchPos);
			Vector3 locaPos = bigMapMiniMapTran.InverseTransformPoint(clickPos);
			
			Vector3 dstPos = new Vector3(locaPos.x / scale, 0, locaPos.y / scale);
			
			targetPos = smallMapTran.TransformPoint(dstPos);
		}

		// In PVX battles the master actor moves; otherwise the local player controller does.
		if(PVX_BATTLE)
		{
			PVXActor player = m_pvxMasterActor;
			player.moveToTargetMinimap(targetPos);
		}else{
			Actor player = m_playerController;
			player.moveToTargetMinimap(targetPos);
		}
	}

	public void fogTweenAlpha()
	{
		GameObject goCamera = GameObject.Find("Main Camera");
		FogWar fogcomp = goCamera.GetComponent<FogWar>();
		if (null != fogcomp)
		{
			fogcomp.TweenTextureAlpha();
		}
	}

	public void SetGlobalFog( Color c )
	{
		GameObject goCamera = GameObject.Find("Main Camera");
		if( null == goCamera )
		{
			GameLogger.LogError( "SetGlobalFog() can not find Main Camera" );
			return;
		}
		UnityStandardAssets.ImageEffects.GlobalFog fogComp = goCamera.GetComponent<UnityStandardAssets.ImageEffects.GlobalFog>();
		if( null == fogComp )
		{
			GameLogger.LogError( "SetGlobalFog() null == fogComp" );
			return;
		}
		// Turns the global fog on as well as setting its colour. A missing camera or component is
		// logged and skipped.
		fogComp.enabled = true;
		fogComp.fogColor = c;
	}
	public void DisableGlobalFog()
	{
		GameObject goCamera = GameObject.Find("Main Camera");
		if( null == goCamera )
		{
			GameLogger.LogError( "DisableGlobalFog() can not find Main Camera" );
			return;
		}
		UnityStandardAssets.ImageEffects.GlobalFog fogComp = goCamera.GetComponent<UnityStandardAssets.ImageEffects.GlobalFog>();
		if( null == fogComp )
		{
			return;
		}
		fogComp.enabled = false;
	}


	public List<Actor> getEnemy(ActorCamp camp ,Vector3 pos, float radius)
	{
		List<Actor> targets = new List<Actor>();
		Collider[] cols = Physics.OverlapSphere(pos, radius);
		foreach(Collider each in cols)
		{
			Actor actor = each.gameObject.GetComponent<Actor>();
			// Keeps living actors of other camps, excluding pets and traps. Several colliders on
			// one actor return the same actor, so the loop below compares m_uniqueId and adds each
			// actor once.
			if(actor && !actor.m_death && actor.m_actorCamp != camp && actor.m_actorType != ActorType.Pet && actor.m_actorType != ActorType.Trap)
			{
				bool bsame = false;
				foreach(Actor each2 in targets)
				{
					if(each2.m_uniqueId == actor.m_uniqueId)
					{
						bsame = true;
						break;
					}
				}
				if(!bsame)
				{
					targets.Add(actor);
				}
			}
		}
		return targets;
	}

	public void DrawRoadArrow(Vector3 des)
	{
		Seeker seeker = gameObject.GetComponent<Seeker>();
		// The Seeker is added on first use and reused after that. The path runs from the player to
		// des and finishes in OnDrawPathComplete.
		if(seeker == null)
			seeker = gameObject.AddComponent<Seeker>();
		seeker.StartPath(m_playerController.transform.position, des, OnDrawPathComplete);
	}

	void OnDrawPathComplete(Path path)
	{
		// Failed paths are dropped silently. A found path's points go to the Lua guide manager to
		// draw the arrow.
		if(!path.error)
		{ 
			Util.CallMethod("GuideManager", "ShowGuideRoadArrow", path.vectorPath);
		}
	}
}
