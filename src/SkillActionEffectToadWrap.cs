/*
 * Lets Lua scripts create and drive SkillActionEffectToad objects. Register declares the type to
 * Lua as a subclass of SkillAction and binds a constructor, four methods, tostring and a
 * read/write m_effectName field to the static callbacks below. Each callback takes its arguments
 * off the Lua stack, calls the matching C# member and returns how many values it pushed back.
 * Exceptions are caught and raised as Lua errors. Every RegFunction and RegVar call has to sit
 * between BeginClass and EndClass.
 */
using System;
using LuaInterface;

public class SkillActionEffectToadWrap
{
	public static void Register(LuaState L)
	{
		// Naming SkillAction as the base type ties this class's Lua table to the registered
		// SkillAction class.
		L.BeginClass(typeof(SkillActionEffectToad), typeof(SkillAction), null);
		L.RegFunction("OnPlay", new LuaCSFunction(OnPlay));
		L.RegFunction("OnRelease", new LuaCSFunction(OnRelease));
		L.RegFunction("Interrupt", new LuaCSFunction(Interrupt));
		L.RegFunction("OnUpdate", new LuaCSFunction(OnUpdate));
		L.RegFunction("New", new LuaCSFunction(_CreateSkillActionEffectToad));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("m_effectName", new LuaCSFunction(get_m_effectName), new LuaCSFunction(set_m_effectName));
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateSkillActionEffectToad(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// New() builds an object only when it gets no arguments; a call such as New(x) skips
			// this branch and reaches the Lua error below.
			if (count == 0)
			{
				SkillActionEffectToad obj = new SkillActionEffectToad();
				ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: SkillActionEffectToad.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnPlay(IntPtr L)
	{
		try
		{
			// The count includes the object itself, so Lua has to call obj:OnPlay() with nothing
			// else; obj.OnPlay() with no self fails this check.
			ToLua.CheckArgsCount(L, 1);
			SkillActionEffectToad obj = (SkillActionEffectToad)ToLua.CheckObject(L, 1, typeof(SkillActionEffectToad));
			obj.OnPlay();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnRelease(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SkillActionEffectToad obj = (SkillActionEffectToad)ToLua.CheckObject(L, 1, typeof(SkillActionEffectToad));
			obj.OnRelease();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Interrupt(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SkillActionEffectToad obj = (SkillActionEffectToad)ToLua.CheckObject(L, 1, typeof(SkillActionEffectToad));
			obj.Interrupt();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnUpdate(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			SkillActionEffectToad obj = (SkillActionEffectToad)ToLua.CheckObject(L, 1, typeof(SkillActionEffectToad));
			// The Lua number comes in as a double and is narrowed to float, so 0.1 reaches
			// OnUpdate as the nearest float value.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.OnUpdate(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_effectName(IntPtr L)
	{
		object obj = null;

		try
		{
			// ToObject does no type check here. A nil self leaves obj null, so the field access
			// throws and the catch reports indexing a nil value. A self of the wrong type fails
			// the cast, and its own message is reported.
			obj = ToLua.ToObject(L, 1);
			SkillActionEffectToad o = (SkillActionEffectToad)obj;
			string ret = o.m_effectName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_effectName on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_effectName(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffectToad o = (SkillActionEffectToad)obj;
			// The value is checked as a string before anything is written, so a failed check
			// leaves the field unchanged.
			string arg0 = ToLua.CheckString(L, 2);
			o.m_effectName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_effectName on a nil value" : e.Message);
		}
	}
}
