/*
 * Registers SkillActionEffectTarget as a Lua class derived from SkillAction, with a zero-argument
 * constructor, the OnPlay, OnRelease, Interrupt and OnUpdate calls, and three fields. A script
 * creates an instance with New, drives it through the lifecycle methods with colon syntax, and
 * reads or assigns the fields directly. Each callback converts Lua values to C# types at the
 * boundary and turns any exception into a Lua error.
 */
using System;
using LuaInterface;

public class SkillActionEffectTargetWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SkillActionEffectTarget), typeof(SkillAction), null);
		L.RegFunction("OnPlay", OnPlay);
		L.RegFunction("OnRelease", OnRelease);
		L.RegFunction("Interrupt", Interrupt);
		L.RegFunction("OnUpdate", OnUpdate);
		L.RegFunction("New", _CreateSkillActionEffectTarget);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("m_effectName", get_m_effectName, set_m_effectName);
		L.RegVar("m_effectTime", get_m_effectTime, set_m_effectTime);
		L.RegVar("m_radius", get_m_radius, set_m_radius);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateSkillActionEffectTarget(IntPtr L)
	{
		try
		{
			// A stack top of 0 is the only accepted shape: New() pushes a fresh instance and
			// returns 1, while New(anything) raises the invalid-arguments error.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				SkillActionEffectTarget obj = new SkillActionEffectTarget();
				ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: SkillActionEffectTarget.New");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnPlay(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SkillActionEffectTarget obj = (SkillActionEffectTarget)ToLua.CheckObject(L, 1, typeof(SkillActionEffectTarget));
			obj.OnPlay();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnRelease(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SkillActionEffectTarget obj = (SkillActionEffectTarget)ToLua.CheckObject(L, 1, typeof(SkillActionEffectTarget));
			obj.OnRelease();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Interrupt(IntPtr L)
	{
		try
		{
			// Only the receiver is allowed, so effect:Interrupt() passes and
			// effect:Interrupt(true) fails with two arguments.
			ToLua.CheckArgsCount(L, 1);
			SkillActionEffectTarget obj = (SkillActionEffectTarget)ToLua.CheckObject(L, 1, typeof(SkillActionEffectTarget));
			obj.Interrupt();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnUpdate(IntPtr L)
	{
		try
		{
			// Slot 1 is the receiver and slot 2 the elapsed time. luaL_checknumber raises for a
			// non-number, and the resulting double is narrowed to float.
			ToLua.CheckArgsCount(L, 2);
			SkillActionEffectTarget obj = (SkillActionEffectTarget)ToLua.CheckObject(L, 1, typeof(SkillActionEffectTarget));
			float dif = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.OnUpdate(dif);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_effectName(IntPtr L)
	{
		// Placing o before the try lets the catch choose the message. A nil receiver becomes a
		// null cast, the field read throws, and the error says m_effectName was indexed on nil.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillActionEffectTarget obj = (SkillActionEffectTarget)o;
			string ret = obj.m_effectName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_effectName on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_effectTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillActionEffectTarget obj = (SkillActionEffectTarget)o;
			float ret = obj.m_effectTime;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_effectTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_radius(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillActionEffectTarget obj = (SkillActionEffectTarget)o;
			float ret = obj.m_radius;
			// The float is widened to a Lua double, so a radius stored as 0.1f reads back in Lua
			// as about 0.100000001 rather than exactly 0.1.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_radius on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_effectName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillActionEffectTarget obj = (SkillActionEffectTarget)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.m_effectName = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_effectName on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_effectTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillActionEffectTarget obj = (SkillActionEffectTarget)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_effectTime = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_effectTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_radius(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillActionEffectTarget obj = (SkillActionEffectTarget)o;
			// The Lua double is narrowed to float on assignment, so a value written and then read
			// back may differ in its last digits.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_radius = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_radius on a nil value" : e.Message);
		}
	}
}
