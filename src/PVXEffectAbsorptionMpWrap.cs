/*
 * Exposes PVXEffectAbsorptionMp to Lua through ToLua. Register declares it as a MonoBehaviour
 * subclass and binds initParam, Lua equality and tostring to static callbacks. Each callback
 * checks the Lua stack, forwards to the C# object, returns how many values it pushed, and turns
 * any exception into a Lua error.
 */
using System;
using LuaInterface;

public class PVXEffectAbsorptionMpWrap
{
	public static void Register(LuaState L)
	{
		// The RegFunction calls sit between BeginClass and EndClass so that they are attached to
		// this class's table.
		L.BeginClass(typeof(PVXEffectAbsorptionMp), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("initParam", new LuaCSFunction(PVXEffectAbsorptionMpWrap.initParam));
		L.RegFunction("__eq", new LuaCSFunction(PVXEffectAbsorptionMpWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int initParam(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			PVXEffectAbsorptionMp pVXEffectAbsorptionMp = (PVXEffectAbsorptionMp)ToLua.CheckObject(L, 1, typeof(PVXEffectAbsorptionMp));
			PVXActor from = (PVXActor)ToLua.CheckUnityObject(L, 2, typeof(PVXActor));
			PVXActor to = (PVXActor)ToLua.CheckUnityObject(L, 3, typeof(PVXActor));
			// luaL_checknumber yields a double, and the C# cast truncates toward zero, so a Lua
			// damage of 12.7 arrives as 12 and -3.9 as -3.
			int damage = (int)LuaDLL.luaL_checknumber(L, 4);
			pVXEffectAbsorptionMp.initParam(from, to, damage);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object lhs = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object rhs = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool b = lhs == rhs;
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
