/// <summary>
/// Exposes LevelBattle to Lua through the ToLua runtime: Register builds a Lua class for it, binds
/// Lua-visible names to the static callbacks below, and attaches getter and setter pairs for its
/// fields. Each callback receives the raw Lua state pointer and checks the argument count. It
/// converts each stack slot to a C# value, with slot 1 as the LevelBattle receiver for instance
/// members, then calls the matching LevelBattle member and pushes any result. It returns the number
/// of values it pushed. An exception is caught and passed to toluaL_exception, which reports it to
/// Lua as an error instead of letting it leave the callback. No state is kept in this class; every
/// value read or written lives on LevelBattle.
/// </summary>
public class LevelBattleWrap
{
	/// <summary>
	/// Needs an open LuaState. BeginClass names LevelBattle with MonoBehaviour as its base type,
	/// and every RegFunction and RegVar call between it and EndClass is attached to that class, so
	/// the calls must stay in that order.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(LevelBattle), typeof(UnityEngine.MonoBehaviour));
		// getInstance is registered like the instance methods, but its callback checks for zero
		// arguments, so Lua must call it with a dot (LevelBattle.getInstance()) rather than a
		// colon.
		L.RegFunction("getInstance", new LuaInterface.LuaCSFunction(LevelBattleWrap.getInstance));
		L.RegFunction("setPause", new LuaInterface.LuaCSFunction(LevelBattleWrap.setPause));
		L.RegFunction("getIsPause", new LuaInterface.LuaCSFunction(LevelBattleWrap.getIsPause));
		L.RegFunction("Awake", new LuaInterface.LuaCSFunction(LevelBattleWrap.Awake));
		L.RegFunction("Start", new LuaInterface.LuaCSFunction(LevelBattleWrap.Start));
		L.RegFunction("Load", new LuaInterface.LuaCSFunction(LevelBattleWrap.Load));
		// The PVX actor entries (add, remove, lookup by uid, get all, destroy, blood parent) all
		// act on the same LevelBattle instance passed as slot 1. The pairs that add and remove
		// must be given the same actor object to match up.
		L.RegFunction("addPvxActor2Dic", new LuaInterface.LuaCSFunction(LevelBattleWrap.addPvxActor2Dic));
		L.RegFunction("removePvxActorFromDic", new LuaInterface.LuaCSFunction(LevelBattleWrap.removePvxActorFromDic));
		L.RegFunction("getPvxActorByUid", new LuaInterface.LuaCSFunction(LevelBattleWrap.getPvxActorByUid));
		L.RegFunction("getPvxActors", new LuaInterface.LuaCSFunction(LevelBattleWrap.getPvxActors));
		L.RegFunction("destroyPvxActors", new LuaInterface.LuaCSFunction(LevelBattleWrap.destroyPvxActors));
		L.RegFunction("setPvxActorBloodParent", new LuaInterface.LuaCSFunction(LevelBattleWrap.setPvxActorBloodParent));
		// The monster entries follow the same pattern: add and remove take an Actor, cleanMonster
		// and getMonsterList take only the receiver.
		L.RegFunction("addMonster2List", new LuaInterface.LuaCSFunction(LevelBattleWrap.addMonster2List));
		L.RegFunction("removeMonsterList", new LuaInterface.LuaCSFunction(LevelBattleWrap.removeMonsterList));
		L.RegFunction("cleanMonster", new LuaInterface.LuaCSFunction(LevelBattleWrap.cleanMonster));
		L.RegFunction("getMonsterList", new LuaInterface.LuaCSFunction(LevelBattleWrap.getMonsterList));
		L.RegFunction("getActorById", new LuaInterface.LuaCSFunction(LevelBattleWrap.getActorById));
		L.RegFunction("WaitOneFrame", new LuaInterface.LuaCSFunction(LevelBattleWrap.WaitOneFrame));
		L.RegFunction("SetPlayer", new LuaInterface.LuaCSFunction(LevelBattleWrap.SetPlayer));
		// LoadResCallback and LoadRes are separate entries. LoadRes is the only callback here that
		// accepts a Lua function as an argument.
		L.RegFunction("LoadResCallback", new LuaInterface.LuaCSFunction(LevelBattleWrap.LoadResCallback));
		L.RegFunction("LoadRes", new LuaInterface.LuaCSFunction(LevelBattleWrap.LoadRes));
		L.RegFunction("createMonster", new LuaInterface.LuaCSFunction(LevelBattleWrap.createMonster));
		L.RegFunction("isCrit", new LuaInterface.LuaCSFunction(LevelBattleWrap.isCrit));
		L.RegFunction("isMiss", new LuaInterface.LuaCSFunction(LevelBattleWrap.isMiss));
		L.RegFunction("getBlockPer", new LuaInterface.LuaCSFunction(LevelBattleWrap.getBlockPer));
		L.RegFunction("calSkillDamage", new LuaInterface.LuaCSFunction(LevelBattleWrap.calSkillDamage));
		L.RegFunction("RelivePlayer", new LuaInterface.LuaCSFunction(LevelBattleWrap.RelivePlayer));
		L.RegFunction("IsPlayerDie", new LuaInterface.LuaCSFunction(LevelBattleWrap.IsPlayerDie));
		L.RegFunction("PickUpItem", new LuaInterface.LuaCSFunction(LevelBattleWrap.PickUpItem));
		L.RegFunction("showDropItem", new LuaInterface.LuaCSFunction(LevelBattleWrap.showDropItem));
		L.RegFunction("showDieDropItem", new LuaInterface.LuaCSFunction(LevelBattleWrap.showDieDropItem));
		L.RegFunction("hideDieDropItem", new LuaInterface.LuaCSFunction(LevelBattleWrap.hideDieDropItem));
		L.RegFunction("showDropCoin", new LuaInterface.LuaCSFunction(LevelBattleWrap.showDropCoin));
		L.RegFunction("showDropSkillPoint", new LuaInterface.LuaCSFunction(LevelBattleWrap.showDropSkillPoint));
		L.RegFunction("ResetArchivesData", new LuaInterface.LuaCSFunction(LevelBattleWrap.ResetArchivesData));
		L.RegFunction("testTime", new LuaInterface.LuaCSFunction(LevelBattleWrap.testTime));
		L.RegFunction("canMove", new LuaInterface.LuaCSFunction(LevelBattleWrap.canMove));
		L.RegFunction("getAnimtorTime", new LuaInterface.LuaCSFunction(LevelBattleWrap.getAnimtorTime));
		L.RegFunction("chnageEffectSpeed", new LuaInterface.LuaCSFunction(LevelBattleWrap.chnageEffectSpeed));
		L.RegFunction("getEffectDuration", new LuaInterface.LuaCSFunction(LevelBattleWrap.getEffectDuration));
		L.RegFunction("OnApplicationQuit", new LuaInterface.LuaCSFunction(LevelBattleWrap.OnApplicationQuit));
		L.RegFunction("_RealSaveMap", new LuaInterface.LuaCSFunction(LevelBattleWrap._RealSaveMap));
		L.RegFunction("checkSkillEffect", new LuaInterface.LuaCSFunction(LevelBattleWrap.checkSkillEffect));
		L.RegFunction("getEffectTime", new LuaInterface.LuaCSFunction(LevelBattleWrap.getEffectTime));
		L.RegFunction("getRoomTransformById", new LuaInterface.LuaCSFunction(LevelBattleWrap.getRoomTransformById));
		L.RegFunction("getActorPosByServer", new LuaInterface.LuaCSFunction(LevelBattleWrap.getActorPosByServer));
		L.RegFunction("movePlayerMinimap", new LuaInterface.LuaCSFunction(LevelBattleWrap.movePlayerMinimap));
		L.RegFunction("fogTweenAlpha", new LuaInterface.LuaCSFunction(LevelBattleWrap.fogTweenAlpha));
		L.RegFunction("SetGlobalFog", new LuaInterface.LuaCSFunction(LevelBattleWrap.SetGlobalFog));
		L.RegFunction("DisableGlobalFog", new LuaInterface.LuaCSFunction(LevelBattleWrap.DisableGlobalFog));
		L.RegFunction("getEnemy", new LuaInterface.LuaCSFunction(LevelBattleWrap.getEnemy));
		L.RegFunction("DrawRoadArrow", new LuaInterface.LuaCSFunction(LevelBattleWrap.DrawRoadArrow));
		// __eq and __tostring are Lua metamethods. Lua's == on LevelBattle values is routed to
		// op_Equality below, while __tostring uses ToLua's shared op_ToString instead of a
		// callback defined in this class.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(LevelBattleWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter, so Lua reads and assignments of that field run
		// the get_ and set_ callbacks at the end of this class. _instance is the only one of them
		// bound to a static field.
		L.RegVar("_instance", new LuaInterface.LuaCSFunction(LevelBattleWrap.get__instance), new LuaInterface.LuaCSFunction(LevelBattleWrap.set__instance));
		L.RegVar("m_assetLoader", new LuaInterface.LuaCSFunction(LevelBattleWrap.get_m_assetLoader), new LuaInterface.LuaCSFunction(LevelBattleWrap.set_m_assetLoader));
		L.RegVar("m_mapMaker", new LuaInterface.LuaCSFunction(LevelBattleWrap.get_m_mapMaker), new LuaInterface.LuaCSFunction(LevelBattleWrap.set_m_mapMaker));
		L.RegVar("m_mapMaker2", new LuaInterface.LuaCSFunction(LevelBattleWrap.get_m_mapMaker2), new LuaInterface.LuaCSFunction(LevelBattleWrap.set_m_mapMaker2));
		L.RegVar("m_actionMrg", new LuaInterface.LuaCSFunction(LevelBattleWrap.get_m_actionMrg), new LuaInterface.LuaCSFunction(LevelBattleWrap.set_m_actionMrg));
		L.RegVar("m_playerController", new LuaInterface.LuaCSFunction(LevelBattleWrap.get_m_playerController), new LuaInterface.LuaCSFunction(LevelBattleWrap.set_m_playerController));
		L.RegVar("PvpBattle", new LuaInterface.LuaCSFunction(LevelBattleWrap.get_PvpBattle), new LuaInterface.LuaCSFunction(LevelBattleWrap.set_PvpBattle));
		L.RegVar("PVX_BATTLE", new LuaInterface.LuaCSFunction(LevelBattleWrap.get_PVX_BATTLE), new LuaInterface.LuaCSFunction(LevelBattleWrap.set_PVX_BATTLE));
		L.RegVar("PVX_BATTLE_LUA", new LuaInterface.LuaCSFunction(LevelBattleWrap.get_PVX_BATTLE_LUA), new LuaInterface.LuaCSFunction(LevelBattleWrap.set_PVX_BATTLE_LUA));
		L.RegVar("m_pvxMasterActor", new LuaInterface.LuaCSFunction(LevelBattleWrap.get_m_pvxMasterActor), new LuaInterface.LuaCSFunction(LevelBattleWrap.set_m_pvxMasterActor));
		L.RegVar("ACTOR_ROTATE_SPEED", new LuaInterface.LuaCSFunction(LevelBattleWrap.get_ACTOR_ROTATE_SPEED), new LuaInterface.LuaCSFunction(LevelBattleWrap.set_ACTOR_ROTATE_SPEED));
		L.RegVar("battleLabelManager", new LuaInterface.LuaCSFunction(LevelBattleWrap.get_battleLabelManager), new LuaInterface.LuaCSFunction(LevelBattleWrap.set_battleLabelManager));
		L.RegVar("UIBattleIconCoin", new LuaInterface.LuaCSFunction(LevelBattleWrap.get_UIBattleIconCoin), new LuaInterface.LuaCSFunction(LevelBattleWrap.set_UIBattleIconCoin));
		L.RegVar("m_bTestLuaScene", new LuaInterface.LuaCSFunction(LevelBattleWrap.get_m_bTestLuaScene), new LuaInterface.LuaCSFunction(LevelBattleWrap.set_m_bTestLuaScene));
		L.RegVar("obstacleList", new LuaInterface.LuaCSFunction(LevelBattleWrap.get_obstacleList), new LuaInterface.LuaCSFunction(LevelBattleWrap.set_obstacleList));
		L.RegVar("dieItems", new LuaInterface.LuaCSFunction(LevelBattleWrap.get_dieItems), new LuaInterface.LuaCSFunction(LevelBattleWrap.set_dieItems));
		// EndClass closes the class opened by BeginClass, so it has to stay after the last
		// registration.
		L.EndClass();
	}

	/// <summary>
	/// Static accessor. CheckArgsCount(L, 0) rejects any argument, so a colon call such as
	/// battle:getInstance() fails because it passes the receiver as argument 1.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int getInstance(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			LevelBattle o = LevelBattle.getInstance();
			LuaInterface.ToLua.Push(L, o);
			// One value, the instance, is left on the stack for Lua, so the count is 1.
			result = 1;
		}
		catch (System.Exception e)
		{
			// Passing null as the message means no custom text is supplied, unlike the field
			// getters further down, which add a nil-receiver message.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Expects exactly two stack values, the receiver and the pause flag. A dot call that leaves
	/// out the receiver fails the count check before anything is read.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int setPause(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// CheckObject checks that slot 1 is a LevelBattle. A value of another type raises, and
			// the catch below reports it as a Lua error, so setPause never runs with a bad
			// receiver.
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			bool bPause = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			levelBattle.setPause(bPause);
			// setPause returns nothing, so nothing is pushed and the result count is 0.
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Takes only the receiver. The bool from LevelBattle.getIsPause is pushed as a Lua boolean,
	/// giving one result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int getIsPause(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			bool isPause = levelBattle.getIsPause();
			LuaInterface.LuaDLL.lua_pushboolean(L, isPause);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Lets Lua invoke Awake directly on a LevelBattle. A call made here runs in addition to the
	/// one Unity's lifecycle makes for a MonoBehaviour, so the method runs once more for each Lua
	/// call.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Awake(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			levelBattle.Awake();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Same shape as Awake: receiver only, no result. Calling it from Lua adds to Unity's own Start
	/// call rather than replacing it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Start(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			levelBattle.Start();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Load takes no parameters, so an extra Lua argument makes CheckArgsCount fail instead of
	/// being ignored.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Load(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			levelBattle.Load();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Slot 2 is checked with CheckUnityObject against PVXActor. A value of another type raises
	/// before addPvxActor2Dic runs, so the method never receives a wrong-typed actor.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int addPvxActor2Dic(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			PVXActor pvxActor = (PVXActor)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(PVXActor));
			levelBattle.addPvxActor2Dic(pvxActor);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Mirrors addPvxActor2Dic: the same two-slot layout and the same type check on slot 2, then
	/// removePvxActorFromDic with no result pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int removePvxActorFromDic(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			PVXActor pvxActor = (PVXActor)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(PVXActor));
			levelBattle.removePvxActorFromDic(pvxActor);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// CheckString requires slot 2 to be a string. Whatever getPvxActorByUid returns for that uid
	/// is pushed as the single result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int getPvxActorByUid(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			string uid = LuaInterface.ToLua.CheckString(L, 2);
			PVXActor pvxActorByUid = levelBattle.getPvxActorByUid(uid);
			LuaInterface.ToLua.Push(L, pvxActorByUid);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// The dictionary is sent with PushObject, so Lua gets a userdata handle to the
	/// Dictionary&lt;string, PVXActor&gt; rather than a Lua table.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int getPvxActors(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			System.Collections.Generic.Dictionary<string, PVXActor> pvxActors = levelBattle.getPvxActors();
			LuaInterface.ToLua.PushObject(L, pvxActors);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Receiver only. destroyPvxActors returns nothing, so the count is 0.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int destroyPvxActors(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			levelBattle.destroyPvxActors();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Receiver only, no result. Any extra argument fails the count check.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int setPvxActorBloodParent(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			levelBattle.setPvxActorBloodParent();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// The Actor in slot 2 is checked with CheckUnityObject. A wrong type raises before
	/// addMonster2List is called.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int addMonster2List(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			Actor monster = (Actor)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(Actor));
			levelBattle.addMonster2List(monster);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Same layout as addMonster2List, with the Actor passed to removeMonsterList instead.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int removeMonsterList(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			Actor monster = (Actor)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(Actor));
			levelBattle.removeMonsterList(monster);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Receiver only, no result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int cleanMonster(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			levelBattle.cleanMonster();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// As with getPvxActors, the List&lt;Actor&gt; is sent with PushObject, so Lua holds a userdata
	/// handle to the list.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int getMonsterList(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			System.Collections.Generic.List<Actor> monsterList = levelBattle.getMonsterList();
			LuaInterface.ToLua.PushObject(L, monsterList);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// The id is read as a string from slot 2. The Actor from getActorById is the single pushed
	/// result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int getActorById(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			string id = LuaInterface.ToLua.CheckString(L, 2);
			Actor actorById = levelBattle.getActorById(id);
			LuaInterface.ToLua.Push(L, actorById);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Receiver only. WaitOneFrame is called as a statement and nothing is pushed back to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int WaitOneFrame(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			levelBattle.WaitOneFrame();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Slot 2 must be a UnityEngine.GameObject. CheckUnityObject raises for any other Unity or Lua
	/// type before SetPlayer runs.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetPlayer(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			UnityEngine.GameObject playerObj = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			levelBattle.SetPlayer(playerObj);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Receiver only, no result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int LoadResCallback(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			levelBattle.LoadResCallback();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Accepts slot 2 either as a Lua function or as an existing AssetLoader.LoadAssetCallback
	/// delegate. Both paths end in the same LoadRes call.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int LoadRes(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			AssetLoader.LoadAssetCallback other;
			// The Lua type of slot 2 decides the path. Only LUA_TFUNCTION takes the wrapping
			// branch.
			if (LuaInterface.LuaDLL.lua_type(L, 2) == LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				// DelegateFactory builds a LoadAssetCallback delegate around the Lua function, so
				// C# code can later call it as an ordinary delegate.
				other = (DelegateFactory.CreateDelegate(typeof(AssetLoader.LoadAssetCallback), func) as AssetLoader.LoadAssetCallback);
			}
			else
			{
				// Any non-function value must already be userdata of the LoadAssetCallback type.
				// CheckObject raises for other types.
				other = (AssetLoader.LoadAssetCallback)LuaInterface.ToLua.CheckObject(L, 2, typeof(AssetLoader.LoadAssetCallback));
			}
			levelBattle.LoadRes(other);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// The Room in slot 2 is type-checked as a Unity object before createMonster is called.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int createMonster(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			Room room = (Room)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(Room));
			levelBattle.createMonster(room);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Three slots: receiver, actor and target. Both Actor values are checked before isCrit runs,
	/// and its bool is pushed as the one result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int isCrit(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			Actor actor = (Actor)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(Actor));
			Actor target = (Actor)LuaInterface.ToLua.CheckUnityObject(L, 3, typeof(Actor));
			bool o = levelBattle.isCrit(actor, target);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Same three-slot layout and checks as isCrit, with the bool from isMiss as the result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int isMiss(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			Actor actor = (Actor)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(Actor));
			Actor target = (Actor)LuaInterface.ToLua.CheckUnityObject(L, 3, typeof(Actor));
			bool o = levelBattle.isMiss(actor, target);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Receiver only. The float result is widened to double for lua_pushnumber, which loses no
	/// precision.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int getBlockPer(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			float blockPer = levelBattle.getBlockPer();
			LuaInterface.LuaDLL.lua_pushnumber(L, (double)blockPer);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Seven slots in fixed order: receiver, actor, target, skillId, isCrit, skillEffect, isCombo.
	/// Any missing or extra value fails the count check before any of them is read.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int calSkillDamage(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 7);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			Actor actor = (Actor)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(Actor));
			Actor target = (Actor)LuaInterface.ToLua.CheckUnityObject(L, 3, typeof(Actor));
			// The cast truncates toward zero, so a Lua value of 1001.9 becomes skill id 1001 and
			// -3.5 becomes -3. A fractional id is accepted without an error.
			int skillId = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			// Slot 5 is read as a boolean and passed as isCrit. The order of slots 5 and 7, both
			// booleans, has to match the Lua caller, since the types cannot tell them apart.
			bool isCrit = LuaInterface.LuaDLL.luaL_checkboolean(L, 5);
			string skillEffect = LuaInterface.ToLua.CheckString(L, 6);
			bool isCombo = LuaInterface.LuaDLL.luaL_checkboolean(L, 7);
			int num = levelBattle.calSkillDamage(actor, target, skillId, isCrit, skillEffect, isCombo);
			// The int result is pushed with lua_pushinteger, so Lua receives a whole number.
			LuaInterface.LuaDLL.lua_pushinteger(L, num);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Receiver only, no result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int RelivePlayer(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			levelBattle.RelivePlayer();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Receiver only. The bool from IsPlayerDie becomes the single result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int IsPlayerDie(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			bool o = levelBattle.IsPlayerDie();
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Four slots: receiver, itemName, id and type. Both numbers are truncated to int the same way
	/// as skillId in calSkillDamage, so 2.9 becomes 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int PickUpItem(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			string itemName = LuaInterface.ToLua.CheckString(L, 2);
			int id = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			int type = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			levelBattle.PickUpItem(itemName, id, type);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Seven slots: receiver, itemName, id, type, two positions and dropSpeed. The two Vector3
	/// values keep their order, with pos from slot 5 and pos2 from slot 6.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int showDropItem(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 7);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			string itemName = LuaInterface.ToLua.CheckString(L, 2);
			int id = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			int type = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			// ToVector3 reads the Lua-side vector at slot 5. Slot 6 is read the same way for the
			// second position.
			UnityEngine.Vector3 pos = LuaInterface.ToLua.ToVector3(L, 5);
			UnityEngine.Vector3 pos2 = LuaInterface.ToLua.ToVector3(L, 6);
			// dropSpeed is narrowed from double to float, so a Lua value such as 0.1 becomes the
			// nearest float.
			float dropSpeed = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 7);
			levelBattle.showDropItem(itemName, id, type, pos, pos2, dropSpeed);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Uses the same seven-slot layout and conversions as showDropItem, but calls showDieDropItem.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int showDieDropItem(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 7);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			string itemName = LuaInterface.ToLua.CheckString(L, 2);
			int id = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			int type = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			UnityEngine.Vector3 pos = LuaInterface.ToLua.ToVector3(L, 5);
			UnityEngine.Vector3 pos2 = LuaInterface.ToLua.ToVector3(L, 6);
			float dropSpeed = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 7);
			levelBattle.showDieDropItem(itemName, id, type, pos, pos2, dropSpeed);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Receiver only, no result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int hideDieDropItem(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			levelBattle.hideDieDropItem();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Three slots: receiver, a position and a drop speed narrowed to float.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int showDropCoin(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			UnityEngine.Vector3 pos = LuaInterface.ToLua.ToVector3(L, 2);
			float dropSpeed = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			levelBattle.showDropCoin(pos, dropSpeed);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Six slots: receiver, two positions, dropSpeed, num and an animation GameObject. Both numbers
	/// are narrowed from double to float.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int showDropSkillPoint(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 6);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			UnityEngine.Vector3 pos = LuaInterface.ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 pos2 = LuaInterface.ToLua.ToVector3(L, 3);
			float dropSpeed = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			float num = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			// The GameObject is checked last. A wrong type here raises after the earlier slots are
			// converted but before showDropSkillPoint runs, so no partial call happens.
			UnityEngine.GameObject animObj = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 6, typeof(UnityEngine.GameObject));
			levelBattle.showDropSkillPoint(pos, pos2, dropSpeed, num, animObj);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Receiver only, no result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ResetArchivesData(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			levelBattle.ResetArchivesData();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// The Path in slot 2 is checked with CheckObject rather than CheckUnityObject. A value of
	/// another type raises before testTime runs.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int testTime(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			Pathfinding.Path path = (Pathfinding.Path)LuaInterface.ToLua.CheckObject(L, 2, typeof(Pathfinding.Path));
			levelBattle.testTime(path);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Slot 2 is read as a Vector3. The bool from canMove is pushed as the one result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int canMove(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			UnityEngine.Vector3 vector = LuaInterface.ToLua.ToVector3(L, 2);
			bool o = levelBattle.canMove(vector);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Three slots: receiver, an Animator and a string. The float from getAnimtorTime is widened to
	/// double and pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int getAnimtorTime(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			UnityEngine.Animator animator = (UnityEngine.Animator)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Animator));
			string str = LuaInterface.ToLua.CheckString(L, 3);
			float animtorTime = levelBattle.getAnimtorTime(animator, str);
			LuaInterface.LuaDLL.lua_pushnumber(L, (double)animtorTime);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Slot 2 must be a GameObject. Slot 3 is narrowed to float before chnageEffectSpeed is called.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int chnageEffectSpeed(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			UnityEngine.GameObject effect = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			float effectSpeed = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			levelBattle.chnageEffectSpeed(effect, effectSpeed);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Takes a GameObject and pushes the float from getEffectDuration as a Lua number.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int getEffectDuration(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			UnityEngine.GameObject effect = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			float effectDuration = levelBattle.getEffectDuration(effect);
			LuaInterface.LuaDLL.lua_pushnumber(L, (double)effectDuration);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Like Awake and Start, this lets Lua invoke OnApplicationQuit directly. Each Lua call runs it
	/// in addition to Unity's own call.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnApplicationQuit(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			levelBattle.OnApplicationQuit();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Receiver only, no result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int _RealSaveMap(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			levelBattle._RealSaveMap();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Four slots: receiver, effect GameObject, Actor and skillId. skillId is truncated to int, so
	/// 12.5 becomes 12.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int checkSkillEffect(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			UnityEngine.GameObject effect = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			Actor actor = (Actor)LuaInterface.ToLua.CheckUnityObject(L, 3, typeof(Actor));
			int skillId = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			levelBattle.checkSkillEffect(effect, actor, skillId);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Reads a string name and pushes the float from getEffectTime as one Lua number.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int getEffectTime(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			string effectName = LuaInterface.ToLua.CheckString(L, 2);
			float effectTime = levelBattle.getEffectTime(effectName);
			LuaInterface.LuaDLL.lua_pushnumber(L, (double)effectTime);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// roomId is truncated from the Lua number, so 4.99 looks up room 4. The Transform that
	/// getRoomTransformById returns is pushed as the single result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int getRoomTransformById(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			int roomId = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.Transform roomTransformById = levelBattle.getRoomTransformById(roomId);
			LuaInterface.ToLua.Push(L, roomTransformById);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Three slots: receiver, a roomId truncated to int and a Vector3. The Vector3 from
	/// getActorPosByServer is pushed back as one value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int getActorPosByServer(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			int roomId = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.Vector3 device = LuaInterface.ToLua.ToVector3(L, 3);
			UnityEngine.Vector3 actorPosByServer = levelBattle.getActorPosByServer(roomId, device);
			LuaInterface.ToLua.Push(L, actorPosByServer);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Slot 2 is read as a world-space Vector3 for movePlayerMinimap. Nothing is returned.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int movePlayerMinimap(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			UnityEngine.Vector3 worldPos = LuaInterface.ToLua.ToVector3(L, 2);
			levelBattle.movePlayerMinimap(worldPos);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Receiver only, no result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int fogTweenAlpha(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			levelBattle.fogTweenAlpha();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// ToColor reads the Lua-side color in slot 2 before SetGlobalFog is called.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetGlobalFog(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			UnityEngine.Color color = LuaInterface.ToLua.ToColor(L, 2);
			levelBattle.SetGlobalFog(color);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Receiver only, no result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DisableGlobalFog(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			levelBattle.DisableGlobalFog();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Four slots: receiver, camp, position and radius. The matching actors come back as a
	/// List&lt;Actor&gt; handle.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int getEnemy(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			// The camp arrives as a boxed ActorCamp. It is unboxed to int and cast back to
			// ActorCamp, so the value passed on matches what Lua supplied.
			ActorCamp camp = (ActorCamp)((int)LuaInterface.ToLua.CheckObject(L, 2, typeof(ActorCamp)));
			UnityEngine.Vector3 pos = LuaInterface.ToLua.ToVector3(L, 3);
			// The radius is narrowed from double to float before the search.
			float radiu = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			System.Collections.Generic.List<Actor> enemy = levelBattle.getEnemy(camp, pos, radiu);
			// PushObject gives Lua a userdata handle to the returned list rather than a Lua table.
			LuaInterface.ToLua.PushObject(L, enemy);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Slot 2 is read as the end point, a Vector3. Nothing is pushed back.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DrawRoadArrow(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LevelBattle levelBattle = (LevelBattle)LuaInterface.ToLua.CheckObject(L, 1, typeof(LevelBattle));
			UnityEngine.Vector3 end = LuaInterface.ToLua.ToVector3(L, 2);
			levelBattle.DrawRoadArrow(end);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Backs the __eq metamethod. It takes two operands, and neither is required to be the
	/// LevelBattle receiver.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject reads each slot without a type check, so a slot holding something other
			// than a UnityEngine.Object makes the cast throw, and the catch reports it as a Lua
			// error.
			UnityEngine.Object obj = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Comparing as UnityEngine.Object uses Unity's overloaded ==, so a destroyed object
			// compares equal to null. Two references to the same live object compare equal.
			bool b = obj == obj2;
			LuaInterface.LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Static field getter. It reads no arguments and checks no count, so it returns
	/// LevelBattle._instance whatever is on the stack.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get__instance(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.Push(L, LevelBattle._instance);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Instance field getter, with the pattern shared by every get_ below: read the receiver from
	/// slot 1, read the field, push it, and return 1.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_assetLoader(System.IntPtr L)
	{
		int result;
		// obj starts as null so the catch can tell a nil receiver from any other failure.
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// If slot 1 held nil, obj and levelBattle are null and the field read below throws.
			LevelBattle levelBattle = (LevelBattle)obj;
			AssetLoader o = levelBattle.m_assetLoader;
			LuaInterface.ToLua.Push(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			// Trace for a nil receiver: obj stays null, so the error reads "attempt to index
			// m_assetLoader on a nil value". When a real object was read but something later
			// fails, the exception's own message is used instead.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_assetLoader on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Same getter pattern. m_mapMaker is pushed with Push, as the other Unity-typed fields are.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_mapMaker(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			MapMaker o = levelBattle.m_mapMaker;
			LuaInterface.ToLua.Push(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_mapMaker on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Same getter pattern for m_mapMaker2, with its own nil-receiver message.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_mapMaker2(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			MapMaker2 o = levelBattle.m_mapMaker2;
			LuaInterface.ToLua.Push(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_mapMaker2 on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Same pattern, but ActionMrg is pushed with PushObject, the general object path, matching the
	/// CheckObject used in its setter.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_actionMrg(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			ActionMrg o = levelBattle.m_actionMrg;
			LuaInterface.ToLua.PushObject(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_actionMrg on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Same getter pattern for m_playerController, pushed with Push.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_playerController(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			PlayerController o = levelBattle.m_playerController;
			LuaInterface.ToLua.Push(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_playerController on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// PvpBattle is an int and goes out with lua_pushinteger, so Lua reads a whole number.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_PvpBattle(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			int pvpBattle = levelBattle.PvpBattle;
			LuaInterface.LuaDLL.lua_pushinteger(L, pvpBattle);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index PvpBattle on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// PVX_BATTLE is a bool pushed as a Lua boolean.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_PVX_BATTLE(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			bool pvx_BATTLE = levelBattle.PVX_BATTLE;
			LuaInterface.LuaDLL.lua_pushboolean(L, pvx_BATTLE);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index PVX_BATTLE on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// PVX_BATTLE_LUA is a separate bool from PVX_BATTLE. Each has its own getter and setter, so
	/// setting one leaves the other unchanged.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_PVX_BATTLE_LUA(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			bool pvx_BATTLE_LUA = levelBattle.PVX_BATTLE_LUA;
			LuaInterface.LuaDLL.lua_pushboolean(L, pvx_BATTLE_LUA);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index PVX_BATTLE_LUA on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Same getter pattern for the m_pvxMasterActor field of type PVXActor.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_pvxMasterActor(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			PVXActor o = levelBattle.m_pvxMasterActor;
			LuaInterface.ToLua.Push(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_pvxMasterActor on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// The float field is widened to double for lua_pushnumber.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ACTOR_ROTATE_SPEED(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			float aCTOR_ROTATE_SPEED = levelBattle.ACTOR_ROTATE_SPEED;
			LuaInterface.LuaDLL.lua_pushnumber(L, (double)aCTOR_ROTATE_SPEED);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index ACTOR_ROTATE_SPEED on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// BattleLabelManager is pushed with PushObject, matching the CheckObject used in its setter.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_battleLabelManager(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			BattleLabelManager o = levelBattle.battleLabelManager;
			LuaInterface.ToLua.PushObject(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index battleLabelManager on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// The UIBattleIconCoin GameObject field is pushed with Push.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_UIBattleIconCoin(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			UnityEngine.GameObject o = levelBattle.UIBattleIconCoin;
			LuaInterface.ToLua.Push(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index UIBattleIconCoin on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// The bool field is pushed as a Lua boolean.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_bTestLuaScene(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			bool m_bTestLuaScene = levelBattle.m_bTestLuaScene;
			LuaInterface.LuaDLL.lua_pushboolean(L, m_bTestLuaScene);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_bTestLuaScene on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// The list is pushed with PushObject as a userdata handle.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_obstacleList(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			System.Collections.Generic.List<Obstacles> obstacleList = levelBattle.obstacleList;
			LuaInterface.ToLua.PushObject(L, obstacleList);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index obstacleList on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// The dieItems dictionary is pushed with PushObject as a userdata handle.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_dieItems(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			System.Collections.Generic.Dictionary<string, DieDropItem> dieItems = levelBattle.dieItems;
			LuaInterface.ToLua.PushObject(L, dieItems);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index dieItems on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Static field setter. The new value is read from slot 2 and slot 1 is never read, so the
	/// catch has no receiver to report on and passes a null message.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set__instance(System.IntPtr L)
	{
		int result;
		try
		{
			// CheckUnityObject raises for a non-LevelBattle value before the assignment, so
			// _instance keeps its previous value on failure.
			LevelBattle @_instance = (LevelBattle)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(LevelBattle));
			LevelBattle._instance = @_instance;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Instance field setter, with the pattern shared by every set_ below: receiver in slot 1, new
	/// value in slot 2, and no results pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_assetLoader(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			// The value is type-checked before the assignment, so a failed check leaves
			// m_assetLoader as it was.
			AssetLoader m_assetLoader = (AssetLoader)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(AssetLoader));
			levelBattle.m_assetLoader = m_assetLoader;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_assetLoader on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Same setter pattern for m_mapMaker. On failure, the message depends on whether the receiver
	/// was nil.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_mapMaker(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			MapMaker m_mapMaker = (MapMaker)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(MapMaker));
			levelBattle.m_mapMaker = m_mapMaker;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_mapMaker on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Same setter pattern. The local is named m_mapMaker but is assigned to the m_mapMaker2 field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_mapMaker2(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			MapMaker2 m_mapMaker = (MapMaker2)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(MapMaker2));
			levelBattle.m_mapMaker2 = m_mapMaker;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_mapMaker2 on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// ActionMrg is checked with CheckObject rather than CheckUnityObject, matching the PushObject
	/// used in its getter.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_actionMrg(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			ActionMrg m_actionMrg = (ActionMrg)LuaInterface.ToLua.CheckObject(L, 2, typeof(ActionMrg));
			levelBattle.m_actionMrg = m_actionMrg;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_actionMrg on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Same setter pattern for m_playerController, checked as a Unity object.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_playerController(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			PlayerController m_playerController = (PlayerController)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(PlayerController));
			levelBattle.m_playerController = m_playerController;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_playerController on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Same setter pattern for the int field PvpBattle.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_PvpBattle(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			// The value is truncated toward zero, so assigning 2.7 from Lua stores 2.
			int pvpBattle = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			levelBattle.PvpBattle = pvpBattle;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index PvpBattle on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Same setter pattern for the bool PVX_BATTLE.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_PVX_BATTLE(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			bool pvx_BATTLE = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			levelBattle.PVX_BATTLE = pvx_BATTLE;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index PVX_BATTLE on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Same setter pattern for PVX_BATTLE_LUA. Its value is independent of PVX_BATTLE.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_PVX_BATTLE_LUA(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			bool pvx_BATTLE_LUA = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			levelBattle.PVX_BATTLE_LUA = pvx_BATTLE_LUA;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index PVX_BATTLE_LUA on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Same setter pattern for m_pvxMasterActor, checked as a PVXActor.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_pvxMasterActor(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			PVXActor m_pvxMasterActor = (PVXActor)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(PVXActor));
			levelBattle.m_pvxMasterActor = m_pvxMasterActor;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_pvxMasterActor on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Same setter pattern for the float ACTOR_ROTATE_SPEED.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_ACTOR_ROTATE_SPEED(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			// The value is narrowed from double to float, so a Lua value like 0.3 becomes the
			// nearest float.
			float aCTOR_ROTATE_SPEED = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			levelBattle.ACTOR_ROTATE_SPEED = aCTOR_ROTATE_SPEED;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index ACTOR_ROTATE_SPEED on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Same setter pattern, with the value checked through CheckObject.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_battleLabelManager(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			BattleLabelManager battleLabelManager = (BattleLabelManager)LuaInterface.ToLua.CheckObject(L, 2, typeof(BattleLabelManager));
			levelBattle.battleLabelManager = battleLabelManager;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index battleLabelManager on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Same setter pattern for the UIBattleIconCoin GameObject.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_UIBattleIconCoin(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			UnityEngine.GameObject uIBattleIconCoin = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			levelBattle.UIBattleIconCoin = uIBattleIconCoin;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index UIBattleIconCoin on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Same setter pattern for the bool m_bTestLuaScene.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_bTestLuaScene(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			bool flag = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			levelBattle.m_bTestLuaScene = flag;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_bTestLuaScene on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Assigns a whole List&lt;Obstacles&gt; to the field. The field then refers to the list passed
	/// in, and its previous contents are not merged into it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_obstacleList(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			System.Collections.Generic.List<Obstacles> obstacleList = (System.Collections.Generic.List<Obstacles>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<Obstacles>));
			levelBattle.obstacleList = obstacleList;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index obstacleList on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Replaces dieItems with the Dictionary&lt;string, DieDropItem&gt; passed in. Slot 2 must
	/// already be userdata of that exact dictionary type, or CheckObject raises and the field stays
	/// as it was.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_dieItems(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			LevelBattle levelBattle = (LevelBattle)obj;
			System.Collections.Generic.Dictionary<string, DieDropItem> dieItems = (System.Collections.Generic.Dictionary<string, DieDropItem>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<string, DieDropItem>));
			levelBattle.dieItems = dieItems;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index dieItems on a nil value" : e.Message);
		}
		return result;
	}
}
