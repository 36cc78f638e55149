using System;
using LuaInterface;

/// <summary>
/// Lua binding for SkillActionEffectAttach: an effect parented to a named child of the attacker.
/// </summary>
public class SkillActionEffectAttachWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SkillActionEffectAttach), typeof(SkillAction), null);
		L.RegFunction("SetAnim", new LuaCSFunction(SetAnim));
		L.RegFunction("New", new LuaCSFunction(_CreateSkillActionEffectAttach));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("m_effectAttachPoint", new LuaCSFunction(get_m_effectAttachPoint), new LuaCSFunction(set_m_effectAttachPoint));
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateSkillActionEffectAttach(IntPtr L)
	{
		try
		{
			// Only zero arguments are accepted, so call it as SkillActionEffectAttach.New() with a
			// dot, not a colon.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				SkillActionEffectAttach obj = new SkillActionEffectAttach();
				ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: SkillActionEffectAttach.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetAnim(IntPtr L)
	{
		try
		{
			// The count is self plus one string, so the call is action:SetAnim(name).
			ToLua.CheckArgsCount(L, 2);
			SkillActionEffectAttach obj = (SkillActionEffectAttach)ToLua.CheckObject(L, 1, typeof(SkillActionEffectAttach));
			string arg0 = ToLua.CheckString(L, 2);
			obj.SetAnim(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_effectAttachPoint(IntPtr L)
	{
		object obj = null;

		try
		{
			// There is no type check here. A wrong self fails at the cast and reports that
			// exception's message, while a nil self reports the index message.
			obj = ToLua.ToObject(L, 1);
			SkillActionEffectAttach o = (SkillActionEffectAttach)obj;
			string ret = o.m_effectAttachPoint;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_effectAttachPoint on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_effectAttachPoint(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffectAttach o = (SkillActionEffectAttach)obj;
			// The name is stored as given and is not checked against the attacker's children at
			// this point.
			string arg0 = ToLua.CheckString(L, 2);
			o.m_effectAttachPoint = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_effectAttachPoint on a nil value" : e.Message);
		}
	}
}
