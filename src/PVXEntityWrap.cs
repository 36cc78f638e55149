using System;
using LuaInterface;

/// <summary>
/// Exposes PVXEntity to Lua. It is registered with PVXActor as its base type, so Lua reaches
/// inherited members through it.
/// </summary>
public class PVXEntityWrap
{
	public static void Register(LuaState L)
	{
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
			// Arguments are positional: self, attacker, damage, critical flag, drain flag, HP
			// drain, MP drain and stun frames. A wrong count or type raises a Lua error before
			// OnDamage runs.
			ToLua.CheckArgsCount(L, 8);
			PVXEntity pVXEntity = (PVXEntity)ToLua.CheckObject(L, 1, typeof(PVXEntity));
			PVXActor from = (PVXActor)ToLua.CheckUnityObject(L, 2, typeof(PVXActor));
			int damage = (int)LuaDLL.luaL_checknumber(L, 3);
			bool isCritical = LuaDLL.luaL_checkboolean(L, 4);
			bool isDrain = LuaDLL.luaL_checkboolean(L, 5);
			int nDrainHp = (int)LuaDLL.luaL_checknumber(L, 6);
			int nDrainMp = (int)LuaDLL.luaL_checknumber(L, 7);
			int nStunFrame = (int)LuaDLL.luaL_checknumber(L, 8);
			pVXEntity.OnDamage(from, damage, isCritical, isDrain, nDrainHp, nDrainMp, nStunFrame);
			result = 0;
		}
		catch (Exception e)
		{
			// The exception becomes a Lua error here, so it never unwinds through the native Lua
			// call stack.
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
			// ToObject does no type check. A value that is not a UnityEngine.Object makes the cast
			// throw, and that is reported as a Lua error.
			UnityEngine.Object lhs = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object rhs = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Unity's overloaded == also treats a destroyed object as equal to null.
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
