using System;
using LuaInterface;

/// <summary>
/// Lua binding for SkillActionDealDamage: Lua builds the damage step of a skill with New, sets its hit
/// frames and range, links the effect action it hits around, and adds camera shakes.
/// </summary>
public class SkillActionDealDamageWrap
{
	public static void Register(LuaState L)
	{
		// SkillAction is the base, so members not listed here are looked up on the SkillAction
		// registration.
		L.BeginClass(typeof(SkillActionDealDamage), typeof(SkillAction), null);
		L.RegFunction("addShakeParam", new LuaCSFunction(addShakeParam));
		L.RegFunction("New", new LuaCSFunction(_CreateSkillActionDealDamage));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("m_hitFrame", new LuaCSFunction(get_m_hitFrame), new LuaCSFunction(set_m_hitFrame));
		L.RegVar("m_aoeType", new LuaCSFunction(get_m_aoeType), new LuaCSFunction(set_m_aoeType));
		L.RegVar("m_aoeRange", new LuaCSFunction(get_m_aoeRange), new LuaCSFunction(set_m_aoeRange));
		L.RegVar("m_effectAction", new LuaCSFunction(get_m_effectAction), new LuaCSFunction(set_m_effectAction));
		L.RegVar("bAttackRole", new LuaCSFunction(get_bAttackRole), new LuaCSFunction(set_bAttackRole));
		L.RegVar("bShowRange", new LuaCSFunction(get_bShowRange), new LuaCSFunction(set_bShowRange));
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateSkillActionDealDamage(IntPtr L)
	{
		try
		{
			// The stack size is the argument count. New takes none, so it must be called as
			// SkillActionDealDamage.New(); a colon call passes the class table and reaches the
			// throw below.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				SkillActionDealDamage obj = new SkillActionDealDamage();
				ToLua.PushObject(L, obj);
				return 1;
			}

			// Any argument count other than zero is rejected rather than ignored.
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: SkillActionDealDamage.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int addShakeParam(IntPtr L)
	{
		try
		{
			// Six counts the action itself plus five numbers.
			ToLua.CheckArgsCount(L, 6);
			SkillActionDealDamage obj = (SkillActionDealDamage)ToLua.CheckObject(L, 1, typeof(SkillActionDealDamage));
			// The cast truncates the first number toward zero, so 2.9 gives 2 and -1.5 gives -1.
			// The other four are narrowed to float.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
			float arg4 = (float)LuaDLL.luaL_checknumber(L, 6);
			obj.addShakeParam(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_hitFrame(IntPtr L)
	{
		object obj = null;

		try
		{
			// This read is untyped. A self of another type fails at the cast with its own message,
			// while a nil self is caught below with the nil message.
			obj = ToLua.ToObject(L, 1);
			SkillActionDealDamage o = (SkillActionDealDamage)obj;
			string ret = o.m_hitFrame;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_hitFrame on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_hitFrame(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionDealDamage o = (SkillActionDealDamage)obj;
			string arg0 = ToLua.CheckString(L, 2);
			o.m_hitFrame = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_hitFrame on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_aoeType(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionDealDamage o = (SkillActionDealDamage)obj;
			int ret = o.m_aoeType;
			// The value is read out as a Lua integer but written through luaL_checknumber and an
			// int cast, so a fraction set from Lua is truncated, e.g. 3.7 reads back as 3.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_aoeType on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_aoeType(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionDealDamage o = (SkillActionDealDamage)obj;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			o.m_aoeType = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_aoeType on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_aoeRange(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionDealDamage o = (SkillActionDealDamage)obj;
			string ret = o.m_aoeRange;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_aoeRange on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_aoeRange(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionDealDamage o = (SkillActionDealDamage)obj;
			string arg0 = ToLua.CheckString(L, 2);
			o.m_aoeRange = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_aoeRange on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_effectAction(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionDealDamage o = (SkillActionDealDamage)obj;
			SkillAction ret = o.m_effectAction;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_effectAction on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_effectAction(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionDealDamage o = (SkillActionDealDamage)obj;
			// The value must be a SkillAction or a subclass of it, such as the effect actions
			// registered with SkillAction as their base.
			SkillAction arg0 = (SkillAction)ToLua.CheckObject(L, 2, typeof(SkillAction));
			o.m_effectAction = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_effectAction on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_bAttackRole(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionDealDamage o = (SkillActionDealDamage)obj;
			bool ret = o.bAttackRole;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index bAttackRole on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_bAttackRole(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionDealDamage o = (SkillActionDealDamage)obj;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			o.bAttackRole = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index bAttackRole on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_bShowRange(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionDealDamage o = (SkillActionDealDamage)obj;
			bool ret = o.bShowRange;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index bShowRange on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_bShowRange(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionDealDamage o = (SkillActionDealDamage)obj;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			o.bShowRange = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index bShowRange on a nil value" : e.Message);
		}
	}
}
