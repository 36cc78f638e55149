/*
 * Registers LuckyRoll as a Lua class based on MonoBehaviour and binds Roll, the two callback
 * setters, __eq and __tostring. Each binding checks for exactly two Lua values and takes the
 * LuckyRoll at index 1. It then reads index 2 as a number or a Lua function, forwards it, and
 * returns how many results it pushed; any C# exception becomes a Lua error.
 */
using System;

/// <summary>
/// Lets Lua start the lucky wheel that sits on a UI prefab: Roll(sectorId) and the two callbacks
/// it reports through.
/// </summary>
public class LuckyRollWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(LuckyRoll), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("Roll", Roll);
		L.RegFunction("RegisterSucceedCallback", RegisterSucceedCallback);
		L.RegFunction("RegisterErrorExitCallback", RegisterErrorExitCallback);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Roll(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuckyRoll obj = (LuckyRoll)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuckyRoll));
			// luaL_checknumber raises a Lua error for a non-number. The cast to int drops the
			// fraction, so 3.9 selects sector 3 and -1.5 selects -1.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.Roll(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RegisterSucceedCallback(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuckyRoll obj = (LuckyRoll)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuckyRoll));
			// Index 2 must be a Lua function; its LuaFunction reference is passed straight to the
			// wheel.
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.RegisterSucceedCallback(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RegisterErrorExitCallback(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuckyRoll obj = (LuckyRoll)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuckyRoll));
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.RegisterErrorExitCallback(arg0);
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
			UnityEngine.Object obj = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Unity object equality makes a destroyed wheel compare equal to nil.
			bool o = obj == obj2;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			// One boolean is pushed, so the callback reports one result.
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
