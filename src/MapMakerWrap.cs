/// <summary>
/// The bridge between MapMaker and Lua: Lua fills the three generator lists, then starts a floor with
/// LoadMap (or a PvP room with LoadPvpMap) and drives doors and rooms. Instance functions take the
/// map maker at index 1, so Lua calls them with a colon.
/// </summary>
public class MapMakerWrap
{
	/// <summary>
	/// LoadMapDelegate is the one static function here. Every other bound method except __eq and
	/// __tostring takes the MapMaker at index 1. Each list is registered with a getter and a
	/// setter, so Lua can read it or replace it.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(MapMaker), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("LoadMapDelegate", new LuaInterface.LuaCSFunction(MapMakerWrap.LoadMapDelegate));
		// LoadMap and LoadPvpMap both accept, as their callback, either a Lua function or a
		// delegate from LoadMapDelegate.
		L.RegFunction("LoadMap", new LuaInterface.LuaCSFunction(MapMakerWrap.LoadMap));
		L.RegFunction("LoadPvpMap", new LuaInterface.LuaCSFunction(MapMakerWrap.LoadPvpMap));
		L.RegFunction("testSplit", new LuaInterface.LuaCSFunction(MapMakerWrap.testSplit));
		L.RegFunction("SpawnRoomObject", new LuaInterface.LuaCSFunction(MapMakerWrap.SpawnRoomObject));
		L.RegFunction("CloseRoomDoor", new LuaInterface.LuaCSFunction(MapMakerWrap.CloseRoomDoor));
		L.RegFunction("GetDataRoomTableIdByNodeId", new LuaInterface.LuaCSFunction(MapMakerWrap.GetDataRoomTableIdByNodeId));
		L.RegFunction("CanOpenRoom", new LuaInterface.LuaCSFunction(MapMakerWrap.CanOpenRoom));
		L.RegFunction("InstantiateAllObject", new LuaInterface.LuaCSFunction(MapMakerWrap.InstantiateAllObject));
		L.RegFunction("ChangeLevel", new LuaInterface.LuaCSFunction(MapMakerWrap.ChangeLevel));
		L.RegFunction("SetIsUseRestoreMap", new LuaInterface.LuaCSFunction(MapMakerWrap.SetIsUseRestoreMap));
		L.RegFunction("ChangeDoorState", new LuaInterface.LuaCSFunction(MapMakerWrap.ChangeDoorState));
		L.RegFunction("IsGenerateSuccess", new LuaInterface.LuaCSFunction(MapMakerWrap.IsGenerateSuccess));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(MapMakerWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("m_GeneraterPointDirctory", new LuaInterface.LuaCSFunction(MapMakerWrap.get_m_GeneraterPointDirctory), new LuaInterface.LuaCSFunction(MapMakerWrap.set_m_GeneraterPointDirctory));
		L.RegVar("m_GeneraterRoomStyleIdList", new LuaInterface.LuaCSFunction(MapMakerWrap.get_m_GeneraterRoomStyleIdList), new LuaInterface.LuaCSFunction(MapMakerWrap.set_m_GeneraterRoomStyleIdList));
		L.RegVar("m_RoomTableIdList", new LuaInterface.LuaCSFunction(MapMakerWrap.get_m_RoomTableIdList), new LuaInterface.LuaCSFunction(MapMakerWrap.set_m_RoomTableIdList));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int LoadMapDelegate(System.IntPtr L)
	{
		int result;
		try
		{
			// One value, a Lua function, is required. MapMaker.LoadMapDelegate turns it into a
			// DelegateLoadMap; no MapMaker is needed, so Lua calls this with a dot.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 1);
			MapMaker.DelegateLoadMap o = MapMaker.LoadMapDelegate(func);
			// The delegate is pushed as a C# object. Lua can store it and later pass it to LoadMap
			// or LoadPvpMap, where it takes the non-function branch.
			LuaInterface.ToLua.Push(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int LoadMap(System.IntPtr L)
	{
		int result;
		try
		{
			// Two values are required: the MapMaker and the callback, which may be a Lua function
			// or a delegate built by LoadMapDelegate.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MapMaker mapMaker = (MapMaker)LuaInterface.ToLua.CheckObject(L, 1, typeof(MapMaker));
			MapMaker.DelegateLoadMap callback;
			// A plain Lua function is wrapped through DelegateFactory; a delegate made by LoadMapDelegate
			// is taken as it is.
			if (LuaInterface.LuaDLL.lua_type(L, 2) == LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				// DelegateFactory.CreateDelegate builds a DelegateLoadMap around the Lua function.
				callback = (DelegateFactory.CreateDelegate(typeof(MapMaker.DelegateLoadMap), func) as MapMaker.DelegateLoadMap);
			}
			else
			{
				// A value that is neither a function nor a DelegateLoadMap, such as a number or a
				// table, makes CheckObject raise a Lua error.
				callback = (MapMaker.DelegateLoadMap)LuaInterface.ToLua.CheckObject(L, 2, typeof(MapMaker.DelegateLoadMap));
			}
			// The callback is handed over as is; when it is invoked is decided inside
			// MapMaker.LoadMap.
			mapMaker.LoadMap(callback);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int LoadPvpMap(System.IntPtr L)
	{
		int result;
		try
		{
			// LoadPvpMap takes the same two values as LoadMap and resolves the callback the same
			// way; only the MapMaker method called at the end differs.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MapMaker mapMaker = (MapMaker)LuaInterface.ToLua.CheckObject(L, 1, typeof(MapMaker));
			MapMaker.DelegateLoadMap callback;
			// A plain Lua function is wrapped through DelegateFactory; a delegate made by LoadMapDelegate
			// is taken as it is.
			if (LuaInterface.LuaDLL.lua_type(L, 2) == LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				callback = (DelegateFactory.CreateDelegate(typeof(MapMaker.DelegateLoadMap), func) as MapMaker.DelegateLoadMap);
			}
			else
			{
				callback = (MapMaker.DelegateLoadMap)LuaInterface.ToLua.CheckObject(L, 2, typeof(MapMaker.DelegateLoadMap));
			}
			mapMaker.LoadPvpMap(callback);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int testSplit(System.IntPtr L)
	{
		int result;
		try
		{
			// Five values are required: the MapMaker, two numeric ids truncated to int, and two
			// strings. A count or type mismatch stops the call with a Lua error.
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			MapMaker mapMaker = (MapMaker)LuaInterface.ToLua.CheckObject(L, 1, typeof(MapMaker));
			int maplayer = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int mapstyle = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			string roomtype = LuaInterface.ToLua.CheckString(L, 4);
			string roomnumber = LuaInterface.ToLua.CheckString(L, 5);
			// Nothing is pushed back; Lua gets no result from testSplit.
			mapMaker.testSplit(maplayer, mapstyle, roomtype, roomnumber);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SpawnRoomObject(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MapMaker mapMaker = (MapMaker)LuaInterface.ToLua.CheckObject(L, 1, typeof(MapMaker));
			// The node id is truncated toward zero, so a Lua 12.7 targets node 12.
			int nodeId = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// SpawnRoomObject gets just the node id, and the call returns nothing to Lua.
			mapMaker.SpawnRoomObject(nodeId);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int CloseRoomDoor(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MapMaker mapMaker = (MapMaker)LuaInterface.ToLua.CheckObject(L, 1, typeof(MapMaker));
			// The check runs before CloseRoomDoor is called, so a non-number node id fails with a
			// Lua error and CloseRoomDoor never runs.
			int nodeId = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			mapMaker.CloseRoomDoor(nodeId);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetDataRoomTableIdByNodeId(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MapMaker mapMaker = (MapMaker)LuaInterface.ToLua.CheckObject(L, 1, typeof(MapMaker));
			int nodeId = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int o = mapMaker.GetDataRoomTableIdByNodeId(nodeId);
			// The int from GetDataRoomTableIdByNodeId comes back to Lua as one integer.
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int CanOpenRoom(System.IntPtr L)
	{
		int result;
		try
		{
			// Only the MapMaker is passed, so Lua writes mapMaker:CanOpenRoom(), and any extra
			// argument is an error.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			MapMaker mapMaker = (MapMaker)LuaInterface.ToLua.CheckObject(L, 1, typeof(MapMaker));
			bool o = mapMaker.CanOpenRoom();
			// The answer is pushed as a Lua boolean, and the callback reports one result.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int InstantiateAllObject(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MapMaker mapMaker = (MapMaker)LuaInterface.ToLua.CheckObject(L, 1, typeof(MapMaker));
			// The node must be a MapNode object that C# gave to Lua earlier; a Lua table or number
			// fails CheckObject with a Lua error.
			MapNode node = (MapNode)LuaInterface.ToLua.CheckObject(L, 2, typeof(MapNode));
			// InstantiateAllObject returns nothing to Lua.
			mapMaker.InstantiateAllObject(node);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ChangeLevel(System.IntPtr L)
	{
		int result;
		try
		{
			// ChangeLevel takes nothing but the receiver and pushes nothing back.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			MapMaker mapMaker = (MapMaker)LuaInterface.ToLua.CheckObject(L, 1, typeof(MapMaker));
			mapMaker.ChangeLevel();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetIsUseRestoreMap(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MapMaker mapMaker = (MapMaker)LuaInterface.ToLua.CheckObject(L, 1, typeof(MapMaker));
			// Index 2 is read as a boolean and becomes the flag passed to SetIsUseRestoreMap.
			bool b = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			mapMaker.SetIsUseRestoreMap(b);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ChangeDoorState(System.IntPtr L)
	{
		int result;
		try
		{
			// Four values come in a fixed order: the MapMaker, isOpen, the DoorManager and the
			// current node id. Swapping the last two fails the type checks.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			MapMaker mapMaker = (MapMaker)LuaInterface.ToLua.CheckObject(L, 1, typeof(MapMaker));
			bool isOpen = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			// The door manager is read with CheckUnityObject, the Unity-object form of the check
			// used for the other object arguments.
			DoorManager dm = (DoorManager)LuaInterface.ToLua.CheckUnityObject(L, 3, typeof(DoorManager));
			// The node id is truncated to int, like every other numeric argument here.
			int curNodeId = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			// All four checks run before ChangeDoorState, so a bad argument raises a Lua error
			// without this call reaching ChangeDoorState.
			mapMaker.ChangeDoorState(isOpen, dm, curNodeId);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int IsGenerateSuccess(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			MapMaker mapMaker = (MapMaker)LuaInterface.ToLua.CheckObject(L, 1, typeof(MapMaker));
			// The bool from IsGenerateSuccess is pushed as one Lua boolean.
			bool o = mapMaker.IsGenerateSuccess();
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object obj = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// == on UnityEngine.Object lets a destroyed MapMaker compare equal to nil, which a
			// plain reference check would not.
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

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_GeneraterPointDirctory(System.IntPtr L)
	{
		int result;
		// Declaring obj before the try lets the catch separate a nil receiver from other errors.
		object obj = null;
		try
		{
			// For a nil receiver, ToObject yields null; the field read then throws, and the catch
			// rewrites the message to an index of nil.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			MapMaker mapMaker = (MapMaker)obj;
			System.Collections.Generic.List<string> m_GeneraterPointDirctory = mapMaker.m_GeneraterPointDirctory;
			// The list goes to Lua by reference: items Lua adds are seen by MapMaker, but once Lua
			// replaces the field through the setter, this list is no longer the one MapMaker
			// holds.
			LuaInterface.ToLua.PushObject(L, m_GeneraterPointDirctory);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_GeneraterPointDirctory on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_GeneraterRoomStyleIdList(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			// As in the other getters, a nil receiver becomes null here and is caught after the
			// field read throws.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			MapMaker mapMaker = (MapMaker)obj;
			System.Collections.Generic.List<int> m_GeneraterRoomStyleIdList = mapMaker.m_GeneraterRoomStyleIdList;
			// Lua sees the same list MapMaker holds.
			LuaInterface.ToLua.PushObject(L, m_GeneraterRoomStyleIdList);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_GeneraterRoomStyleIdList on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_RoomTableIdList(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			MapMaker mapMaker = (MapMaker)obj;
			System.Collections.Generic.List<int> m_RoomTableIdList = mapMaker.m_RoomTableIdList;
			// One value, the room table id list, is pushed.
			LuaInterface.ToLua.PushObject(L, m_RoomTableIdList);
			result = 1;
		}
		catch (System.Exception e)
		{
			// A non-nil receiver of the wrong type fails the cast, and its exception message is
			// reported unchanged.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_RoomTableIdList on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_GeneraterPointDirctory(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			MapMaker mapMaker = (MapMaker)obj;
			// A Lua array table is read into a new list that replaces the field's list.
			System.Collections.Generic.List<string> m_GeneraterPointDirctory = (System.Collections.Generic.List<string>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<string>));
			// The assignment replaces the reference, so the old list is no longer reachable
			// through this field.
			mapMaker.m_GeneraterPointDirctory = m_GeneraterPointDirctory;
			result = 0;
		}
		catch (System.Exception e)
		{
			// A null obj here means Lua set the field on nil.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_GeneraterPointDirctory on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_GeneraterRoomStyleIdList(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			MapMaker mapMaker = (MapMaker)obj;
			// A Lua array table is read into a new list that replaces the field's list.
			System.Collections.Generic.List<int> m_GeneraterRoomStyleIdList = (System.Collections.Generic.List<int>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<int>));
			// The style ids MapMaker held before are dropped in favour of the list Lua just
			// supplied.
			mapMaker.m_GeneraterRoomStyleIdList = m_GeneraterRoomStyleIdList;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_GeneraterRoomStyleIdList on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_RoomTableIdList(System.IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			MapMaker mapMaker = (MapMaker)obj;
			// A Lua array table is read into a new list that replaces the field's list.
			System.Collections.Generic.List<int> m_RoomTableIdList = (System.Collections.Generic.List<int>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<int>));
			// The room table ids are now exactly what Lua passed in.
			mapMaker.m_RoomTableIdList = m_RoomTableIdList;
			// Setters return 0, since nothing is pushed.
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_RoomTableIdList on a nil value" : e.Message);
		}
		return result;
	}
}
