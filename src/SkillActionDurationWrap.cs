using System;
using LuaInterface;

/// <summary>
/// Lua binding for SkillActionDuration: a skill step that lasts m_duration seconds.
/// </summary>
public class SkillActionDurationWrap
{
	public static void Register(LuaState L)
	{
		// SkillAction is the base, so only the duration field is added here.
		L.BeginClass(typeof(SkillActionDuration), typeof(SkillAction), null);
		L.RegFunction("New", new LuaCSFunction(_CreateSkillActionDuration));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("m_duration", new LuaCSFunction(get_m_duration), new LuaCSFunction(set_m_duration));
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateSkillActionDuration(IntPtr L)
	{
		try
		{
			// New accepts no arguments. Call it with a dot, since a colon call passes the class as
			// one argument and is rejected.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				SkillActionDuration obj = new SkillActionDuration();
				ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: SkillActionDuration.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_duration(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionDuration o = (SkillActionDuration)obj;
			float ret = o.m_duration;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_duration on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_duration(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionDuration o = (SkillActionDuration)obj;
			// The value is set from a Lua double and stored as a float, e.g. 0.1 is kept as the
			// nearest float rather than exactly 0.1.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			o.m_duration = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_duration on a nil value" : e.Message);
		}
	}
}
