/*
 * Register adds DataSpawn to Lua with five read-only fields. Every getter reads its object from
 * slot 1, copies one field and pushes it: the enum and the Unity types through ToLua.Push, and the
 * two ints as Lua integers. Errors become Lua errors, with a message chosen by whether the object
 * was nil.
 */
using System;

/// <summary>
/// Lets Lua read a room's spawn points (Room.GetSpawns): the sign, the world-space position,
/// the rotation, the point id that waves dispatch on and the hidden monster's id of each.
/// </summary>
public class DataSpawnWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(DataSpawn), typeof(System.Object));
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// No setter is passed, so Lua can read these fields but cannot assign them.
		L.RegVar("m_sign", get_m_sign, null);
		L.RegVar("m_position", get_m_position, null);
		L.RegVar("m_rotation", get_m_rotation, null);
		L.RegVar("m_PointId", get_m_PointId, null);
		L.RegVar("m_MonsterId", get_m_MonsterId, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_sign(IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject is used, not CheckObject, so a nil self leaves o null; the field read then
			// throws and the catch reports "attempt to index m_sign on a nil value". Any other
			// failure, such as a wrong type in the cast, passes the exception's own message.
			o = LuaInterface.ToLua.ToObject(L, 1);
			DataSpawn obj = (DataSpawn)o;
			DataSpawn.Type ret = obj.m_sign;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_sign on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_position(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			DataSpawn obj = (DataSpawn)o;
			// Vector3 is a struct, so Lua gets a copy; changing it there does not move the spawn
			// point.
			UnityEngine.Vector3 ret = obj.m_position;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_position on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_rotation(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			DataSpawn obj = (DataSpawn)o;
			UnityEngine.Quaternion ret = obj.m_rotation;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_rotation on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_PointId(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			DataSpawn obj = (DataSpawn)o;
			int ret = obj.m_PointId;
			// m_PointId and m_MonsterId go out as Lua integers through lua_pushinteger.
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_PointId on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_MonsterId(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			DataSpawn obj = (DataSpawn)o;
			int ret = obj.m_MonsterId;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_MonsterId on a nil value" : e.Message);
		}
	}
}
