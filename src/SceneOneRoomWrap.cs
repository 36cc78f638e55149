/*
 * Binds SceneOneRoom to Lua with two methods and equality. Each method callback checks an exact
 * argument count, with the component at index 1, calls the method and returns 0 because nothing is
 * pushed. Exceptions become Lua errors through toluaL_exception.
 */
using System;

public class SceneOneRoomWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(SceneOneRoom), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("AstarScan", AstarScan);
		L.RegFunction("SetDataRoom", SetDataRoom);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AstarScan(IntPtr L)
	{
		try
		{
			// Only the component itself, so AstarScan must be called with colon syntax and no
			// other arguments.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			SceneOneRoom obj = (SceneOneRoom)LuaInterface.ToLua.CheckObject(L, 1, typeof(SceneOneRoom));
			obj.AstarScan();
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetDataRoom(IntPtr L)
	{
		try
		{
			// Two arguments: the component, then a DataRoom that CheckUnityObject validates at
			// index 2 before SetDataRoom runs.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SceneOneRoom obj = (SceneOneRoom)LuaInterface.ToLua.CheckObject(L, 1, typeof(SceneOneRoom));
			DataRoom arg0 = (DataRoom)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(DataRoom));
			obj.SetDataRoom(arg0);
			return 0;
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
			// ToObject does no type check, so a value that is not a UnityEngine.Object fails here
			// and reaches the catch.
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
}
