/// <summary>
/// The bridge between MapMaker2 and Lua: Lua (Battle.InitMapMakeInfo) fills the three generator lists;
/// TestMapUI starts the builds.
/// </summary>
public class MapMaker2Wrap
{
	/// <summary>
	/// The three lists are registered with both a getter and a setter, so Lua can read each list or
	/// replace it outright. testSplit is the only method bound besides __eq and __tostring.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(MapMaker2), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("testSplit", new LuaInterface.LuaCSFunction(MapMaker2Wrap.testSplit));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(MapMaker2Wrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("m_GeneraterPointDirctory", new LuaInterface.LuaCSFunction(MapMaker2Wrap.get_m_GeneraterPointDirctory), new LuaInterface.LuaCSFunction(MapMaker2Wrap.set_m_GeneraterPointDirctory));
		L.RegVar("m_GeneraterRoomStyleIdList", new LuaInterface.LuaCSFunction(MapMaker2Wrap.get_m_GeneraterRoomStyleIdList), new LuaInterface.LuaCSFunction(MapMaker2Wrap.set_m_GeneraterRoomStyleIdList));
		L.RegVar("m_RoomTableIdList", new LuaInterface.LuaCSFunction(MapMaker2Wrap.get_m_RoomTableIdList), new LuaInterface.LuaCSFunction(MapMaker2Wrap.set_m_RoomTableIdList));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int testSplit(System.IntPtr L)
	{
		int result;
		try
		{
			// Five values come in order: the MapMaker2 (so Lua calls it with a colon), maplayer
			// and mapstyle as numbers, then roomtype and roomnumber as strings. A wrong count or
			// type raises a Lua error before testSplit runs.
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			MapMaker2 mapMaker2 = (MapMaker2)LuaInterface.ToLua.CheckObject(L, 1, typeof(MapMaker2));
			// The double-to-int cast truncates toward zero: a Lua 2.8 becomes layer 2, and -0.5
			// becomes 0.
			int maplayer = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int mapstyle = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			string roomtype = LuaInterface.ToLua.CheckString(L, 4);
			string roomnumber = LuaInterface.ToLua.CheckString(L, 5);
			mapMaker2.testSplit(maplayer, mapstyle, roomtype, roomnumber);
			// No values are pushed back, so the Lua call returns nothing.
			result = 0;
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
			// Unity's == on engine objects makes a destroyed MapMaker2 equal to nil.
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
		// obj is declared before the try so the catch can tell a nil receiver apart from every
		// other failure.
		object obj = null;
		try
		{
			// ToObject does no type check. For nil it yields null, the field read below throws,
			// and the catch reports an index of nil. An object of another type fails the cast, and
			// its own message is reported.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			MapMaker2 mapMaker2 = (MapMaker2)obj;
			System.Collections.Generic.List<string> m_GeneraterPointDirctory = mapMaker2.m_GeneraterPointDirctory;
			// PushObject pushes the list object itself, so Lua edits made through it change the
			// MapMaker2's list.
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
			obj = LuaInterface.ToLua.ToObject(L, 1);
			MapMaker2 mapMaker2 = (MapMaker2)obj;
			System.Collections.Generic.List<int> m_GeneraterRoomStyleIdList = mapMaker2.m_GeneraterRoomStyleIdList;
			// The same list object reaches Lua, so items added from Lua are seen by MapMaker2.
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
			MapMaker2 mapMaker2 = (MapMaker2)obj;
			System.Collections.Generic.List<int> m_RoomTableIdList = mapMaker2.m_RoomTableIdList;
			// Like the other getters, this pushes one value: the list of room table ids itself.
			LuaInterface.ToLua.PushObject(L, m_RoomTableIdList);
			result = 1;
		}
		catch (System.Exception e)
		{
			// The nil message names the field, so the Lua error points at the field that was read.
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
			MapMaker2 mapMaker2 = (MapMaker2)obj;
			// A Lua array table is read into a new list that replaces the field's list.
			System.Collections.Generic.List<string> m_GeneraterPointDirctory = (System.Collections.Generic.List<string>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<string>));
			// Assignment swaps the reference: a list Lua fetched earlier through the getter stops
			// being the one MapMaker2 holds.
			mapMaker2.m_GeneraterPointDirctory = m_GeneraterPointDirctory;
			result = 0;
		}
		catch (System.Exception e)
		{
			// Here a null obj means Lua assigned the field on nil, yet the message reads as an
			// index of nil.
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
			MapMaker2 mapMaker2 = (MapMaker2)obj;
			// A Lua array table is read into a new list that replaces the field's list.
			System.Collections.Generic.List<int> m_GeneraterRoomStyleIdList = (System.Collections.Generic.List<int>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<int>));
			// The new list replaces the style ids outright; nothing is merged with the old
			// entries.
			mapMaker2.m_GeneraterRoomStyleIdList = m_GeneraterRoomStyleIdList;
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
			MapMaker2 mapMaker2 = (MapMaker2)obj;
			// A Lua array table is read into a new list that replaces the field's list.
			System.Collections.Generic.List<int> m_RoomTableIdList = (System.Collections.Generic.List<int>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<int>));
			// After this assignment, the room table ids are only what Lua just supplied.
			mapMaker2.m_RoomTableIdList = m_RoomTableIdList;
			// Setters push nothing and return 0.
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_RoomTableIdList on a nil value" : e.Message);
		}
		return result;
	}
}
