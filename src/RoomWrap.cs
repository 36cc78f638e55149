/*
 * Binds Room to Lua: four methods, five read-write fields and equality, all dispatched through
 * static callbacks that read the Lua stack. The methods and getters take the Room at stack index
 * 1. Setters also read the new value at index 2. Each callback returns the number of values it
 * pushed, which is 0 for void methods and setters and 1 for getters and methods that return a
 * value. Any exception becomes a Lua error through toluaL_exception, and field accessors use a
 * clearer message when index 1 was nil.
 */
using System;

public class RoomWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// SingleLuaCtrller is named as the base, so inherited members resolve through that type's
		// registration rather than being repeated here.
		L.BeginClass(typeof(Room), typeof(SingleLuaCtrller), null);
		L.RegFunction("InitSpawnPoint", InitSpawnPoint);
		L.RegFunction("CreateObject", CreateObject);
		L.RegFunction("GetPlayerSpawn", GetPlayerSpawn);
		L.RegFunction("GetSpawns", GetSpawns);
		// Uses the same UnityEngine.Object equality as the other component bindings, which implies
		// Room derives from UnityEngine.Object.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("m_dataRoom", get_m_dataRoom, set_m_dataRoom);
		L.RegVar("m_NodeId", get_m_NodeId, set_m_NodeId);
		L.RegVar("m_RoomTableId", get_m_RoomTableId, set_m_RoomTableId);
		L.RegVar("m_DataRoomId", get_m_DataRoomId, set_m_DataRoomId);
		L.RegVar("m_SpawnPoint", get_m_SpawnPoint, set_m_SpawnPoint);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int InitSpawnPoint(IntPtr L)
	{
		try
		{
			// Exactly one argument, the Room called with colon syntax; CheckObject raises on any
			// other type.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Room obj = (Room)LuaInterface.ToLua.CheckObject(L, 1, typeof(Room));
			obj.InitSpawnPoint();
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CreateObject(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Room obj = (Room)LuaInterface.ToLua.CheckObject(L, 1, typeof(Room));
			obj.CreateObject();
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetPlayerSpawn(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Room obj = (Room)LuaInterface.ToLua.CheckObject(L, 1, typeof(Room));
			// The returned DataSpawn is pushed as the single result, matching the return of 1.
			DataSpawn o = obj.GetPlayerSpawn();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetSpawns(IntPtr L)
	{
		try
		{
			// Two arguments: the Room, then the spawn kind. CheckObject validates index 2 against
			// the DataSpawn.Type enum type before GetSpawns runs.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Room obj = (Room)LuaInterface.ToLua.CheckObject(L, 1, typeof(Room));
			DataSpawn.Type arg0 = (DataSpawn.Type)LuaInterface.ToLua.CheckObject(L, 2, typeof(DataSpawn.Type));
			System.Collections.Generic.List<DataSpawn> o = obj.GetSpawns(arg0);
			// The whole list is pushed as one result rather than spread across several Lua values.
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject accepts any value. Anything that is not a UnityEngine.Object fails the
			// cast, and the catch turns that into a Lua error.
			UnityEngine.Object obj = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o = obj == obj2;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_dataRoom(IntPtr L)
	{
		// Kept outside the try so the catch can tell a nil Room from other failures, as in every
		// field accessor here.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Room obj = (Room)o;
			DataRoom ret = obj.m_dataRoom;
			// ToLua.Push picks the Lua form for the DataRoom reference.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_dataRoom on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_NodeId(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Room obj = (Room)o;
			int ret = obj.m_NodeId;
			// Ints go out as Lua integers, while float fields elsewhere use lua_pushnumber.
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_NodeId on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_RoomTableId(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Room obj = (Room)o;
			int ret = obj.m_RoomTableId;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_RoomTableId on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_DataRoomId(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Room obj = (Room)o;
			int ret = obj.m_DataRoomId;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_DataRoomId on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_SpawnPoint(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Room obj = (Room)o;
			DataSpawn[] ret = obj.m_SpawnPoint;
			// The array reference is pushed as one value.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_SpawnPoint on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_dataRoom(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Room obj = (Room)o;
			// CheckUnityObject requires index 2 to be a DataRoom and raises otherwise.
			DataRoom arg0 = (DataRoom)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(DataRoom));
			obj.m_dataRoom = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_dataRoom on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_NodeId(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Room obj = (Room)o;
			// The double from Lua is truncated toward zero, so 4.9 stores 4 and -4.9 stores -4.
			// Values outside int range give an unspecified result in C#'s default unchecked
			// conversion.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_NodeId = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_NodeId on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_RoomTableId(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Room obj = (Room)o;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_RoomTableId = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_RoomTableId on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_DataRoomId(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Room obj = (Room)o;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_DataRoomId = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_DataRoomId on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_SpawnPoint(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Room obj = (Room)o;
			// CheckObjectArray turns the Lua value at index 2 into a DataSpawn[] or raises, so a
			// failed conversion leaves m_SpawnPoint unchanged.
			DataSpawn[] arg0 = LuaInterface.ToLua.CheckObjectArray<DataSpawn>(L, 2);
			obj.m_SpawnPoint = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_SpawnPoint on a nil value" : e.Message);
		}
	}
}
