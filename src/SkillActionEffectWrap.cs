/*
 * Lets Lua scripts create and drive SkillActionEffect objects. Register declares the type as a
 * subclass of SkillAction and binds six methods, a zero-argument constructor and tostring, plus
 * read/write access to five fields, to the static callbacks below. Method callbacks check the
 * exact argument count and the type of self before they call the C# member. Field callbacks fetch
 * self without a type check and then cast it. Every callback returns the number of values it
 * pushed, 1 for getters and 0 for setters and methods. Exceptions are turned into Lua errors.
 */
using System;
using LuaInterface;

public class SkillActionEffectWrap
{
	public static void Register(LuaState L)
	{
		// Each name registered below becomes a key on the class table. The getter and setter pairs
		// passed to RegVar run when Lua reads or assigns that field.
		L.BeginClass(typeof(SkillActionEffect), typeof(SkillAction), null);
		L.RegFunction("SetAnim", new LuaCSFunction(SetAnim));
		L.RegFunction("OnPlay", new LuaCSFunction(OnPlay));
		L.RegFunction("showEffect", new LuaCSFunction(showEffect));
		L.RegFunction("OnRelease", new LuaCSFunction(OnRelease));
		L.RegFunction("Interrupt", new LuaCSFunction(Interrupt));
		L.RegFunction("OnUpdate", new LuaCSFunction(OnUpdate));
		L.RegFunction("New", new LuaCSFunction(_CreateSkillActionEffect));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("m_effectName", new LuaCSFunction(get_m_effectName), new LuaCSFunction(set_m_effectName));
		L.RegVar("m_effectTime", new LuaCSFunction(get_m_effectTime), new LuaCSFunction(set_m_effectTime));
		L.RegVar("m_effectPoint", new LuaCSFunction(get_m_effectPoint), new LuaCSFunction(set_m_effectPoint));
		L.RegVar("bAttackRole", new LuaCSFunction(get_bAttackRole), new LuaCSFunction(set_bAttackRole));
		L.RegVar("m_effectObj", new LuaCSFunction(get_m_effectObj), new LuaCSFunction(set_m_effectObj));
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateSkillActionEffect(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only an empty argument list builds an object. Any arguments send the call to the Lua
			// error that names SkillActionEffect.New.
			if (count == 0)
			{
				SkillActionEffect obj = new SkillActionEffect();
				ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: SkillActionEffect.New");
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
			// Two slots, self and the animation name, so the Lua call is obj:SetAnim(name).
			ToLua.CheckArgsCount(L, 2);
			SkillActionEffect obj = (SkillActionEffect)ToLua.CheckObject(L, 1, typeof(SkillActionEffect));
			// CheckString raises a Lua error when slot 2 is not a string, so a bad argument stops
			// the call before SetAnim runs.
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
	static int OnPlay(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SkillActionEffect obj = (SkillActionEffect)ToLua.CheckObject(L, 1, typeof(SkillActionEffect));
			obj.OnPlay();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int showEffect(IntPtr L)
	{
		try
		{
			// Three slots: self and two lists. Both lists are checked against List<string> before
			// showEffect is called, so the call fails if either argument does not have that type.
			ToLua.CheckArgsCount(L, 3);
			SkillActionEffect obj = (SkillActionEffect)ToLua.CheckObject(L, 1, typeof(SkillActionEffect));
			System.Collections.Generic.List<string> arg0 = (System.Collections.Generic.List<string>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<string>));
			System.Collections.Generic.List<string> arg1 = (System.Collections.Generic.List<string>)ToLua.CheckObject(L, 3, typeof(System.Collections.Generic.List<string>));
			obj.showEffect(arg0, arg1);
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
			SkillActionEffect obj = (SkillActionEffect)ToLua.CheckObject(L, 1, typeof(SkillActionEffect));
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
			SkillActionEffect obj = (SkillActionEffect)ToLua.CheckObject(L, 1, typeof(SkillActionEffect));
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
			SkillActionEffect obj = (SkillActionEffect)ToLua.CheckObject(L, 1, typeof(SkillActionEffect));
			// A Lua number is a double, so the elapsed value is narrowed to float before it
			// reaches OnUpdate.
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
			// With a nil self, obj stays null and the field read throws, and the catch reports
			// indexing a nil value. A self of the wrong type fails the cast instead, and its own
			// message is reported.
			obj = ToLua.ToObject(L, 1);
			SkillActionEffect o = (SkillActionEffect)obj;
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
	static int get_m_effectTime(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffect o = (SkillActionEffect)obj;
			float ret = o.m_effectTime;
			// The float field is widened back to a Lua number, so a stored 0.1f reads in Lua as
			// roughly 0.10000000149.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_effectTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_effectPoint(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffect o = (SkillActionEffect)obj;
			string ret = o.m_effectPoint;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_effectPoint on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_bAttackRole(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffect o = (SkillActionEffect)obj;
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
	static int get_m_effectObj(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffect o = (SkillActionEffect)obj;
			UnityEngine.GameObject ret = o.m_effectObj;
			// ToLua.Push is used here instead of lua_pushstring or lua_pushnumber because the
			// field holds a Unity GameObject.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_effectObj on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_effectName(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffect o = (SkillActionEffect)obj;
			string arg0 = ToLua.CheckString(L, 2);
			o.m_effectName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_effectName on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_effectTime(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffect o = (SkillActionEffect)obj;
			// The number is narrowed to float before it is stored, so a value given in Lua may
			// read back slightly different.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			o.m_effectTime = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_effectTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_effectPoint(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffect o = (SkillActionEffect)obj;
			string arg0 = ToLua.CheckString(L, 2);
			o.m_effectPoint = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_effectPoint on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_bAttackRole(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffect o = (SkillActionEffect)obj;
			// The value is checked as a boolean before anything is written, so a failed check
			// leaves bAttackRole unchanged.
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
	static int set_m_effectObj(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffect o = (SkillActionEffect)obj;
			// CheckUnityObject checks slot 2 against GameObject, and only a value that passes the
			// check is written to m_effectObj.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			o.m_effectObj = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_effectObj on a nil value" : e.Message);
		}
	}
}
