/*
 * Register must run on a LuaState before Lua can use PetController; it binds four methods, two
 * metamethods and three fields to the static callbacks below. Each method callback checks its
 * argument count, reads the pet from slot 1, calls the matching member and returns 0, while
 * getters and __eq return 1. Any C# exception becomes a Lua error through toluaL_exception. The
 * wrapper keeps no state.
 */
using System;
using LuaInterface;

/// <summary>
/// Exposes PetController, a summoned companion, to Lua: the scripts that summon a pet set it up here;
/// the Actor members come from ActorWrap, its base.
/// </summary>
public class PetControllerWrap
{
	public static void Register(LuaState L)
	{
		// Actor is named as the base, so Lua lookups of members not registered here go on to
		// Actor's table.
		L.BeginClass(typeof(PetController), typeof(Actor), null);
		L.RegFunction("setParam", new LuaCSFunction(setParam));
		L.RegFunction("addPerformDes", new LuaCSFunction(addPerformDes));
		L.RegFunction("createAi", new LuaCSFunction(createAi));
		L.RegFunction("createAi4Guide", new LuaCSFunction(createAi4Guide));
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("_birthEff", new LuaCSFunction(get__birthEff), new LuaCSFunction(set__birthEff));
		L.RegVar("m_birthEffTime", new LuaCSFunction(get_m_birthEffTime), new LuaCSFunction(set_m_birthEffTime));
		L.RegVar("m_bInSummon", new LuaCSFunction(get_m_bInSummon), new LuaCSFunction(set_m_bInSummon));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setParam(IntPtr L)
	{
		try
		{
			// Four slots are the pet plus three floats: pet:setParam(a, b, c). Each float is
			// narrowed from Lua's double.
			ToLua.CheckArgsCount(L, 4);
			PetController obj = (PetController)ToLua.CheckObject(L, 1, typeof(PetController));
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			obj.setParam(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addPerformDes(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			PetController obj = (PetController)ToLua.CheckObject(L, 1, typeof(PetController));
			string arg0 = ToLua.CheckString(L, 2);
			obj.addPerformDes(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int createAi(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			PetController obj = (PetController)ToLua.CheckObject(L, 1, typeof(PetController));
			// The owner passed to createAi must be an Actor; anything else raises an error before
			// the pet is touched.
			Actor arg0 = (Actor)ToLua.CheckObject(L, 2, typeof(Actor));
			obj.createAi(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int createAi4Guide(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			PetController obj = (PetController)ToLua.CheckObject(L, 1, typeof(PetController));
			Actor arg0 = (Actor)ToLua.CheckObject(L, 2, typeof(Actor));
			// createAi4Guide also takes a GameObject in slot 3, checked as a Unity object, and
			// both values pass through unchanged.
			UnityEngine.GameObject arg1 = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 3, typeof(UnityEngine.GameObject));
			obj.createAi4Guide(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Unity's overloaded == makes a destroyed pet compare equal to nil.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get__birthEff(IntPtr L)
	{
		// o stays outside the try block so the catch can tell a nil receiver apart from other
		// errors. With a nil receiver the cast yields null, and the field read then throws.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PetController obj = (PetController)o;
			string ret = obj._birthEff;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _birthEff on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_birthEffTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PetController obj = (PetController)o;
			float ret = obj.m_birthEffTime;
			// The float is widened to a Lua number when it is pushed.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_birthEffTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_bInSummon(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PetController obj = (PetController)o;
			bool ret = obj.m_bInSummon;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_bInSummon on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set__birthEff(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PetController obj = (PetController)o;
			// The string is checked before the assignment, so a wrong type leaves _birthEff
			// unchanged.
			string arg0 = ToLua.CheckString(L, 2);
			obj._birthEff = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _birthEff on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_birthEffTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PetController obj = (PetController)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_birthEffTime = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_birthEffTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_bInSummon(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PetController obj = (PetController)o;
			// The flag must be a Lua boolean; once it is read, the summon flag is set as given.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.m_bInSummon = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_bInSummon on a nil value" : e.Message);
		}
	}
}
