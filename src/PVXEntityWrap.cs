/*
 * Binds PVXEntity, registered with PVXActor as its base, to Lua so scripts can run its setup,
 * damage and death handlers. Each callback checks the argument count, reads self from slot 1 and
 * the other arguments in order, and then calls the matching PVXEntity method. None of them push a
 * result, so each returns 0. An exception from an argument check or from the called method goes to
 * toluaL_exception, which reports it to Lua.
 */
using System;
using LuaInterface;

public class PVXEntityWrap
{
	public static void Register(LuaState L)
	{
		// Passing PVXActor as the base type links this class to the PVXActor bindings, so members
		// registered there are reachable from PVXEntity objects in Lua.
		L.BeginClass(typeof(PVXEntity), typeof(PVXActor));
		L.RegFunction("initParams", new LuaCSFunction(PVXEntityWrap.initParams));
		L.RegFunction("initBloodPrefab", new LuaCSFunction(PVXEntityWrap.initBloodPrefab));
		L.RegFunction("OnDamage", new LuaCSFunction(PVXEntityWrap.OnDamage));
		L.RegFunction("onDead", new LuaCSFunction(PVXEntityWrap.onDead));
		L.RegFunction("__eq", new LuaCSFunction(PVXEntityWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int initParams(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			PVXEntity pVXEntity = (PVXEntity)ToLua.CheckObject(L, 1, typeof(PVXEntity));
			// initParams and initBloodPrefab take nothing but self, so a call with any extra
			// argument fails the count check above.
			pVXEntity.initParams();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int initBloodPrefab(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			PVXEntity pVXEntity = (PVXEntity)ToLua.CheckObject(L, 1, typeof(PVXEntity));
			pVXEntity.initBloodPrefab();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnDamage(IntPtr L)
	{
		int result;
		try
		{
			// Arguments are positional: self, attacker, damage type, critical flag, block flag,
			// damage, current HP and current MP. A wrong count or type raises a Lua error before
			// OnDamage runs.
			ToLua.CheckArgsCount(L, 8);
			PVXEntity pVXEntity = (PVXEntity)ToLua.CheckObject(L, 1, typeof(PVXEntity));
			PVXActor atk = (PVXActor)ToLua.CheckUnityObject(L, 2, typeof(PVXActor));
			// The numeric arguments are Lua doubles cast to int, which truncates them: a damage of
			// 250.9 becomes 250, and a damage type of 3.0 becomes 3.
			int damageType = (int)LuaDLL.luaL_checknumber(L, 3);
			bool bCrit = LuaDLL.luaL_checkboolean(L, 4);
			bool isBlock = LuaDLL.luaL_checkboolean(L, 5);
			int damage = (int)LuaDLL.luaL_checknumber(L, 6);
			int curHp = (int)LuaDLL.luaL_checknumber(L, 7);
			int curMp = (int)LuaDLL.luaL_checknumber(L, 8);
			pVXEntity.OnDamage(atk, damageType, bCrit, isBlock, damage, curHp, curMp);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int onDead(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			PVXEntity pVXEntity = (PVXEntity)ToLua.CheckObject(L, 1, typeof(PVXEntity));
			bool fromHitting = LuaDLL.luaL_checkboolean(L, 2);
			pVXEntity.onDead(fromHitting);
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
			// Both operands are cast to UnityEngine.Object, so a non-Unity argument makes the cast
			// throw, and Lua gets an error instead of false.
			UnityEngine.Object lhs = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object rhs = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// This uses Unity's overloaded ==, so two wrappers of the same object compare equal,
			// and a destroyed object compares equal to null.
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
