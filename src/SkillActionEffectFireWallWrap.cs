/*
 * Exposes SkillActionEffectFireWall to Lua as a subclass of SkillActionEffect, with a no-argument
 * New, __tostring and the bool bPet as a read-write field. The callbacks follow the usual stack
 * layout: self in slot 1, the assigned value in slot 2, and the number of pushed results as the
 * return value.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding for SkillActionEffectFireWall: a SkillActionEffect that drops fire-wall segments as the
/// attacker moves; bPet picks the pet's segment prefab.
/// </summary>
public class SkillActionEffectFireWallWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SkillActionEffectFireWall), typeof(SkillActionEffect), null);
		L.RegFunction("New", new LuaCSFunction(_CreateSkillActionEffectFireWall));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("bPet", new LuaCSFunction(get_bPet), new LuaCSFunction(set_bPet));
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateSkillActionEffectFireWall(IntPtr L)
	{
		try
		{
			// New takes no arguments, so any argument falls through to the Lua error below.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				SkillActionEffectFireWall obj = new SkillActionEffectFireWall();
				ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: SkillActionEffectFireWall.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_bPet(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffectFireWall o = (SkillActionEffectFireWall)obj;
			bool ret = o.bPet;
			// Pushed as a Lua boolean.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index bPet on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_bPet(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffectFireWall o = (SkillActionEffectFireWall)obj;
			// luaL_checkboolean accepts only a Lua boolean, so bPet = 1 raises an error rather
			// than counting as true.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			o.bPet = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index bPet on a nil value" : e.Message);
		}
	}
}
