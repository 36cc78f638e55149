/*
 * Scene-wide manager for the home's buildings, reachable through the static Instance set in Awake.
 * Unless in test mode, it registers itself with Lua as a global object and unregisters on destroy,
 * and Lua may hand it start and destroy callbacks. Buildings arrive asynchronously through
 * AssetLoader. The load callbacks instantiate the prefab under this transform, attach and fill a
 * HomeEntity from a positional argument array, add it to m_EntityList and remember the crystal
 * tower. Lookups, unselection and removal walk that list. It also preloads coin, crystal and
 * shadow prefabs and plays delayed fly-to-target effects with them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LuaInterface;
using LuaFramework;
using UnityEngine;

/// <summary>
/// GameObject实例管理器，管理进入家园时生成的主要的GameObject, 目前只用于管理建筑
/// </summary>
public class HomeEntityManager : MonoBehaviour
{
	//水晶塔GameObject
	public HomeEntity m_Crystal = null;
	//GameObject列表
	private List<GameObject> m_EntityList = new List<GameObject>();

	/// <summary>
	/// Set back to normal whenever a building's uniid is updated.
	/// </summary>
	public HOME_GLOBAL_STATUS m_GlobalStatus;
	//获得金币的收取金币飞行的prefab
	private GameObject m_AssetDropCoin = null;
	private string m_CoinName = "Arts/Battle/Drop/dropCoin";
	//获得晶石的收取晶石飞行的prefab
	private GameObject m_AssetJingShi = null;
	private string m_JingShiName = "Arts/FX/Prefab/map/jiayuan_jingshi";
	// 怪物阴影
	public GameObject m_AssetMonsterShadow = null;
	private string m_MonsterShadow = "Arts/Battle/Shadow/Show";
	//资源加载器
	public AssetLoader m_AssetLoader;	
	
	private LuaFunction m_OnDestroyFunc = null;
	private LuaFunction m_OnStartFunc = null;

	/// <summary>
	/// When true, Lua registration in Awake and Lua teardown in OnDestroy are both skipped.
	/// </summary>
	public static bool m_IsTest = false;
    public bool m_IsFriendHome = false;
	
	//主场景有一个，全局接口
	public static HomeEntityManager Instance = null;

	void Awake()
	{
		// A later manager replaces this reference; buildings reach the manager through it when
		// clicked.
		Instance = this;
		if(!m_IsTest)
		{
			InitLua();
		}
	}
	
	// Initialization
	void Start()
	{	
		// AddEntity, CreateEntityByHand and RestoreEntity all use this loader, so they need Start
		// to have run.
		m_AssetLoader = GetComponent<AssetLoader>();
		// Called only if Lua supplied a start function before Start ran.
		if (m_OnStartFunc != null)
			m_OnStartFunc.Call();
		// The three effect prefabs stay null until their callbacks arrive.
		m_AssetLoader.LoadAssetSubAsync(m_CoinName, this.OnLoadAssetCoin);
		m_AssetLoader.LoadAssetSubAsync(m_JingShiName, this.OnLoadAssetJingShi);
		m_AssetLoader.LoadAssetSubAsync(m_MonsterShadow, OnLoadAssetMonsterShadow);
	}


    /// <summary>
    /// An empty or missing friend id means the player's own home; otherwise the friend's home is
    /// requested.
    /// </summary>
    public void OnGridMngInited()
    {
        // 取出是不是进入他人家园
        string friendId = MyPlayerPrefs.GetString("home_friend_role_id");
        if (string.IsNullOrEmpty(friendId))
        {
            Util.CallMethod("EntityManagerLua", "SendHomeInfoMsg");
        }
        else
        {
            m_IsFriendHome = true;
            // The key is consumed, so the next entry defaults to the player's own home.
            MyPlayerPrefs.DeleteKey("home_friend_role_id");
            Util.CallMethod("EntityManagerLua", "SendEnterFriendHomeMsg", friendId);
        }
    }
	
	
	void OnLoadAssetCoin(string assetName, UnityEngine.Object asset )
	{
		m_AssetDropCoin = asset as GameObject; 
	}
	void OnLoadAssetJingShi(string assetName, UnityEngine.Object asset )
	{
		m_AssetJingShi = asset as GameObject; 
	}
	
	void OnLoadAssetMonsterShadow(string assetName, UnityEngine.Object asset)
	{
		m_AssetMonsterShadow = asset as GameObject;
	}

	/// <summary>
	/// Goes through OnLoadAsset, which adds no HomeEntity and sets m_Crystal from the prefab.
	/// </summary>
	public void AddEntity(string name)
	{
		//加载名称中带all
		m_AssetLoader.LoadAssetSub(name, OnLoadAsset);
	}
	
	public void AddEntityAndSelect(string name)
	{
		//加载名称中带all
		m_AssetLoader.LoadAssetSub(name, AddEntityAndSelect_Callback);	
	}	
	 
	/// <summary>
	/// Instantiates and tracks the object only; no HomeEntity is added here.
	/// </summary>
	void AddEntityAndSelect_Callback(string assetPath, UnityEngine.Object asset)
	{	
		if(null != asset)
		{
			GameObject objEntity = GameObject.Instantiate(asset as GameObject) as GameObject;
			objEntity.transform.parent = transform;
			//将对象添加到列表中
			m_EntityList.Add(objEntity);
		}
	}	
	
	public void CreateEntityByHand(string name,
								  int iType, int uniId, int tabId, int iLevel,
								  int iStatus, int iSeconds, int iWidth, int iHeight,
  								  int isMove)
	{
		// The callback reads these by index, so this order must match the one unpacked in
		// CreateEntityByHand_Callback.
		m_AssetLoader.LoadAssetSubArgs(name, 
									CreateEntityByHand_Callback, 
									new System.Object[] { iType, uniId, tabId, iLevel,
															iStatus, iSeconds, iWidth, iHeight,
															 isMove
														});
	}	

	void CreateEntityByHand_Callback(string assetPath, UnityEngine.Object asset, object[] args)
	{	
		if(null != asset)
		{
			GameObject objEntity = GameObject.Instantiate(asset as GameObject) as GameObject;
			objEntity.transform.parent = transform;
			
			HomeEntity home_entity = objEntity.AddComponent<HomeEntity>();
			home_entity.m_BuildType = (HOME_BUILD_TYPE)(int)args[0];
			home_entity.m_Uniid = (int)args[1];
			home_entity.m_BuildTableId = (int)args[2];//id
			home_entity.m_Level = (int)args[3];
			home_entity.m_RunStatus = (HOME_RUN_STATUS)(int)args[4];
			home_entity.m_RemainTime = (int)args[5];
			// Hand-created buildings start at cell (0, 0); only size and the move flag come from
			// the arguments.
			home_entity.m_GridX = (int)0;
			home_entity.m_GridZ = (int)0;
			home_entity.m_Width = (int)args[6];
			home_entity.m_Height = (int)args[7];
			home_entity.m_CreateType = HOME_CREATE_TYPE.HCT_HAND_CREATE; 
			// 0 means fixed; any other value, such as 1 or 2, allows moving.
			home_entity.m_IsCanMove = (int)args[8] == 0 ? false : true ;
			
			if(home_entity.m_BuildType == HOME_BUILD_TYPE.HBT_CRYSTAL_TOWER)
			{
				// With several crystal towers, the last one loaded is kept.
				m_Crystal = home_entity;
			}
			
			//将对象添加到列表中
			m_EntityList.Add(objEntity);
			
			// Runs after every field is set and the object is tracked, so overrides see the full
			// state.
			home_entity.OnCreated();
		}
	}

	public void RestoreEntity(string name,
							  int iType, int uniId, int tabId, int iLevel,
							  int iStatus, int iSeconds,
  							  int posX, int posY,
							  int iWidth, int iHeight,
  							  int isMove)
	{
		// RestoreEntity_Callback reads the saved cell at indexes 6–7, size at 8–9 and the move
		// flag at 10.
		m_AssetLoader.LoadAssetSubArgs(name, 
									RestoreEntity_Callback, 
									new System.Object[] { iType, uniId, tabId, iLevel,
															iStatus, iSeconds,
															 posX, posY,
															 iWidth, iHeight,
															 isMove
														});
	}
	
	void RestoreEntity_Callback(string assetPath, UnityEngine.Object asset, object[] args)
	{	
		if(null != asset)
		{
			// With no live manager instance, the load result is dropped and nothing is created.
			if(HomeEntityManager.Instance == null)
			{
				return;
			}
			
			GameObject objEntity = GameObject.Instantiate(asset as GameObject) as GameObject;
			objEntity.transform.parent = transform;
			
			HomeEntity home_entity = objEntity.AddComponent<HomeEntity>();

			home_entity.m_BuildType = (HOME_BUILD_TYPE)(int)args[0];
			home_entity.m_Uniid = (int)args[1];
			home_entity.m_BuildTableId = (int)args[2];//id
			home_entity.m_Level = (int)args[3];
			home_entity.m_RunStatus = (HOME_RUN_STATUS)(int)args[4];
			home_entity.m_RemainTime = (int)args[5];
			home_entity.m_GridX = (int)args[6];
			home_entity.m_GridZ = (int)args[7];
			home_entity.m_Width = (int)args[8];
			home_entity.m_Height = (int)args[9];
			home_entity.m_CreateType = HOME_CREATE_TYPE.HCT_RESTORE_ALL; 
			home_entity.m_IsCanMove = (int)args[10] == 0 ? false : true ;
										
			if(home_entity.m_BuildType == HOME_BUILD_TYPE.HBT_CRYSTAL_TOWER)
			{
				m_Crystal = home_entity;
			}
			
			//将对象添加到列表中
			m_EntityList.Add(objEntity);
			home_entity.OnCreated();
		}
	}
	
	public void OnLoadAsset(string assetName, UnityEngine.Object asset )
	{
		if(null != asset)
		{
			GameObject objEntity = GameObject.Instantiate(asset as GameObject) as GameObject;
			objEntity.transform.parent = transform;

			//将对象添加到列表中
			m_EntityList.Add(objEntity);
			HomeEntity home_entity = objEntity.GetComponent<HomeEntity>();
			
			// m_Crystal is overwritten with whatever HomeEntity the prefab carries, even null.
			m_Crystal = home_entity;
		}
	}

	public HomeEntity GetEntityById(int uniid)
	{
		// A linear scan that returns the first match; entries without HomeEntity are skipped and
		// null means no match.
		foreach(GameObject go in m_EntityList)
		{
			HomeEntity entity = go.GetComponent<HomeEntity>();
		
			if(null != entity && entity.m_Uniid == uniid)
			{
				return entity;
			}				
		}
		return null;
	}
	
	public void SetAllEntityUnselect()
	{
		// Stops at the first entry without a HomeEntity, and later entries keep their state.
		for(int i = 0; i < m_EntityList.Count; i ++)
		{
			HomeEntity entity = m_EntityList[i].GetComponent<HomeEntity>();
		
			if(null == entity)
			{
				Debug.LogError("SetAllEntityUnselect() error: HomeEntity is null!");
				return ;
			}
			// Each entity closes its panel even if it was not selected.
			entity.SetUnselected();	
		}
	}
	
	public void RemoveEntityByUniid(int uniid)
	{
		for(int i = 0; i < m_EntityList.Count; i ++)
		{
			HomeEntity entity = m_EntityList[i].GetComponent<HomeEntity>();
		
			if(null != entity && entity.m_Uniid == uniid)
			{
				// The footprint cells are freed before the object goes away, so the spot becomes
				// available again.
				GridManager.Instance.SetUnused(entity.m_GridX, entity.m_GridZ, entity.m_Width, entity.m_Height, entity.m_Uniid);
				Destroy(m_EntityList[i]);
				m_EntityList.RemoveAt(i);	
				Util.CallMethod("EntityManagerLua", "RemoveEntityByUniid", uniid);	
				// Returning right after RemoveAt means the shifted indices are never visited; an
				// unknown uniid changes nothing.
				return;
			}				
		}
	}
	
	public HomeEntity GetCrystal()
	{
		return m_Crystal;
	}
	
	
	public HomeEntity GetEntityByType(HOME_BUILD_TYPE buildType)
	{
		// Returns the first building of that type in list order, or null on the first entry
		// lacking HomeEntity.
		for(int i = 0; i < m_EntityList.Count; i ++)
		{
			HomeEntity entity = m_EntityList[i].GetComponent<HomeEntity>();
		
			if(null == entity)
			{
				Debug.LogError("SetAllEntityUnselect() error: HomeEntity is null!");
				return null;
			}
		
			if(entity.m_BuildType == buildType)
			{
				return entity;
			}
		}
		return null;
	}	
	
	void InitLua()
	{
		LuaTable module = LuaManager.Instance.Lua.GetTable("LuaObjGenerate", true);
        LuaFunction func = module.GetLuaFunction("GenerateGlobalObj");
        // Registered as "Home.EntityManagerLua"; OnDestroy removes it under "EntityManagerLua".
        func.Call("Home.EntityManagerLua", this);
	}

    public int[] GetOwnEntityIds()
    {
        // Table ids are deduplicated: two buildings with id 5 and one with id 7 give a two-element
        // array. The order follows the HashSet, not the list.
        HashSet<int> ids = new HashSet<int>();
        foreach (GameObject go in m_EntityList)
        {
            HomeEntity entity = go.GetComponent<HomeEntity>();

            if (null == entity)
            {
                Debug.LogError("GetOwnEntityIds() error: HomeEntity is null!");
                return null;
            }

            ids.Add(entity.m_BuildTableId);
        }

        int[] result = new int[ids.Count];
        ids.CopyTo(result);
        return result;
    }
	
	//对象销毁时
	void OnDestroy()
	{
		if(m_IsTest)
		{
			return;
		}
		// When Lua is already shut down, both the destroy callback and the unregister are skipped.
		if(null == LuaManager.Instance || null == LuaManager.Instance.Lua)
		{
			return ;
		}
		//回调lua注册的析构函数
		if(m_OnDestroyFunc != null)
			m_OnDestroyFunc.Call();
		//使对应栈的LUA脚本无效
		LuaTable module = LuaManager.Instance.Lua.GetTable("LuaObjGenerate", true);
        LuaFunction func = module.GetLuaFunction("RemoveObj");
        func.Call("EntityManagerLua");
	}	
	
	void Update2()
	{
	}
	
	//以下关于资产收获时的飞金币、飞晶石特效

	public void ShowDropCoin(Vector3 pos, float delay, GameObject target)
	{
		// The coroutine runs on this manager and stops if the manager's GameObject is destroyed or
		// deactivated.
		StartCoroutine(DropCoin(pos, delay, target));
	}
	
	public void ShowDropJingShi(Vector3 pos, float delay, GameObject target)
	{
		StartCoroutine(DropJingShi(pos, delay, target));
	}	
	
	IEnumerator DropCoin(Vector3 pos, float delay, GameObject target)
	{
		yield return new WaitForSeconds(delay);
		// The target is checked after the wait, so one destroyed during the delay produces no
		// effect.
		if(null != target)
		{
			GameObject dropCoin = GameObject.Instantiate(m_AssetDropCoin) as GameObject;
			if(null != dropCoin)
			{
				dropCoin.transform.position = pos;
				EffectDropAndFly effCom = dropCoin.GetComponent<EffectDropAndFly>();
				effCom.play(target, false);
                ParticleSystem ps = dropCoin.GetComponentInChildren<ParticleSystem>();
                if (null != ps)
                {
                    // Only the coin effect resizes its particles; the crystal effect keeps the
                    // prefab size.
                    ps.startSize = 2.0f;
                }
			}
		}	
	}	
	
	IEnumerator DropJingShi(Vector3 pos, float delay, GameObject target)
	{
		yield return new WaitForSeconds(delay);
		if(null != target)
		{
			GameObject dropCoin = GameObject.Instantiate(m_AssetJingShi) as GameObject;
			if(null != dropCoin)
			{
				dropCoin.transform.position = pos;
				EffectDropAndFly effCom = dropCoin.GetComponent<EffectDropAndFly>();
				effCom.play(target, false);
			}
		}	
	}		

	public void GetAllCoin()
	{
		// Scans child components rather than m_EntityList, and by default this skips inactive
		// children.
		HomeEntity [] ents = gameObject.GetComponentsInChildren<HomeEntity>();
		
		List<HomeEntity> entList = new List<HomeEntity>();	
		foreach(HomeEntity ent in ents)
		{
			if(ent.m_BuildType == HOME_BUILD_TYPE.HBT_MINE
				|| ent.m_BuildType == HOME_BUILD_TYPE.HBT_CRYSTAL_MINE)
			{
				entList.Add(ent);
			}	
		}		
		// Every mine is collected first, then each is passed to Lua separately.
		foreach(HomeEntity ent in entList)
		{
			Util.CallMethod("EntityManagerLua", "GetAllCoin", ent);
		}
				
	}
	//遍历所有的entity,判断是否有处于结果状态的建筑
	public bool HasResultEntity()
	{
		HomeEntity [] ents = gameObject.GetComponentsInChildren<HomeEntity>();
		
		foreach(HomeEntity ent in ents)
		{
			if(ent.m_BuildType == HOME_BUILD_TYPE.HBT_MINE
				|| ent.m_BuildType == HOME_BUILD_TYPE.HBT_CRYSTAL_MINE)
			{
				// True as soon as any mine or crystal mine is in the result click state.
				if(ent.m_ClickStatus == HOME_CLICK_STATUS.HBS_RESULT)
				{
					return true;
				}				
			}						
		}
		
		return false;
	}
	
	public void UpdateEntityUniid(int oldId, int newId)
	{
		HomeEntity ent = GetEntityById(oldId);
		
		if(null == ent)
		{
			// An unknown old id only logs; the global status and Lua are left untouched.
			Debug.LogError("UpdateEntityUniid() error, can not find the entity, old id:" + oldId);
			return ;
		}
		
		m_GlobalStatus = HOME_GLOBAL_STATUS.HGS_NORMAL;
		
		ent.UpdateUniid(newId);
		
		Util.CallMethod("EntityManagerLua", "UpdateEntityUniid", oldId, newId);
	}
	
	static public Vector3 CalcUIPos(Vector3 pos3d)
	{
		// Same projection as LateUpdate in the base class, but z and y are left as computed.
		pos3d = HomeInputCtrl.Instance.m_Camera.WorldToScreenPoint(pos3d);
		pos3d = UIController.getInstance().m_3dCamera.ScreenToWorldPoint(pos3d);
		return pos3d;
	}
	
	public void OnCameraScroll()
	{
		foreach(GameObject go in m_EntityList)
		{
			HomeEntity entity = go.GetComponent<HomeEntity>();
		
			if(null != entity)
			{
				// Each building recalculates its own UI offset after the camera moves.
				entity.CalcUIOffsetTop();
			}					
		}
	}
	
	public void SetStartFunc(LuaFunction func)
	{
		m_OnStartFunc = func;
	}
	
	public void SetDestroyFunc(LuaFunction func)
	{
		m_OnDestroyFunc = func;
	}

    private void EnterFriendHome(string roleId)
    {
        Debug.LogError("role id:" + roleId);
    }
}
