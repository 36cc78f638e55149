/*
 * Lets Lua scripts create and drive SkillActionPlayAnim objects. Register declares the type as a
 * subclass of SkillAction and binds a zero-argument constructor, five methods, tostring, and
 * read/write access to the m_animName, m_moveParam and m_moveSpeed fields. Method callbacks check
 * the exact argument count and the type of self, call the C# method and push nothing. Field
 * callbacks push or store a single value. Exceptions raised inside any callback come back to Lua
 * as errors.
 */
using System;
using LuaInterface;

public class SkillActionPlayAnimWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SkillActionPlayAnim), typeof(SkillAction), null);
		L.RegFunction("SetAnim", new LuaCSFunction(SetAnim));
		L.RegFunction("OnInit", new LuaCSFunction(OnInit));
		L.RegFunction("OnPlay", new LuaCSFunction(OnPlay));
		L.RegFunction("Interrupt", new LuaCSFunction(Interrupt));
		L.RegFunction("OnUpdate", new LuaCSFunction(OnUpdate));
		L.RegFunction("New", new LuaCSFunction(_CreateSkillActionPlayAnim));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("m_animName", new LuaCSFunction(get_m_animName), new LuaCSFunction(set_m_animName));
		L.RegVar("m_moveParam", new LuaCSFunction(get_m_moveParam), new LuaCSFunction(set_m_moveParam));
		L.RegVar("m_moveSpeed", new LuaCSFunction(get_m_moveSpeed), new LuaCSFunction(set_m_moveSpeed));
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateSkillActionPlayAnim(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// No arguments means an object is built and pushed. Any other count reaches the Lua
			// error naming SkillActionPlayAnim.New.
			if (count == 0)
			{
				SkillActionPlayAnim obj = new SkillActionPlayAnim();
				ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: SkillActionPlayAnim.New");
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
			// Self plus the animation name, so the Lua call is obj:SetAnim(name). CheckString
			// rejects a slot 2 that is not a string before SetAnim runs.
			ToLua.CheckArgsCount(L, 2);
			SkillActionPlayAnim obj = (SkillActionPlayAnim)ToLua.CheckObject(L, 1, typeof(SkillActionPlayAnim));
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
	static int OnInit(IntPtr L)
	{
		try
		{
			// OnInit takes only self. Passing extra values fails the exact-count check, and OnInit
			// is not called.
			ToLua.CheckArgsCount(L, 1);
			SkillActionPlayAnim obj = (SkillActionPlayAnim)ToLua.CheckObject(L, 1, typeof(SkillActionPlayAnim));
			obj.OnInit();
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
			SkillActionPlayAnim obj = (SkillActionPlayAnim)ToLua.CheckObject(L, 1, typeof(SkillActionPlayAnim));
			obj.OnPlay();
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
			SkillActionPlayAnim obj = (SkillActionPlayAnim)ToLua.CheckObject(L, 1, typeof(SkillActionPlayAnim));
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
			SkillActionPlayAnim obj = (SkillActionPlayAnim)ToLua.CheckObject(L, 1, typeof(SkillActionPlayAnim));
			// The Lua double is narrowed to float before OnUpdate sees it.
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
	static int get_m_animName(IntPtr L)
	{
		object obj = null;

		try
		{
			// ToObject does no type check. A nil self leaves obj null, so the field read throws
			// and the catch reports indexing m_animName on a nil value. A self of the wrong type
			// fails the cast, and its own message is reported.
			obj = ToLua.ToObject(L, 1);
			SkillActionPlayAnim o = (SkillActionPlayAnim)obj;
			string ret = o.m_animName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_animName on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_moveParam(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionPlayAnim o = (SkillActionPlayAnim)obj;
			string ret = o.m_moveParam;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_moveParam on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_moveSpeed(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionPlayAnim o = (SkillActionPlayAnim)obj;
			float ret = o.m_moveSpeed;
			// The float field is widened to a Lua number, so Lua may see extra digits; 0.3f, for
			// example, reads back as about 0.30000001192.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_moveSpeed on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_animName(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionPlayAnim o = (SkillActionPlayAnim)obj;
			// The value is checked as a string before it is stored, so a failed check leaves the
			// field unchanged.
			string arg0 = ToLua.CheckString(L, 2);
			o.m_animName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_animName on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_moveParam(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionPlayAnim o = (SkillActionPlayAnim)obj;
			string arg0 = ToLua.CheckString(L, 2);
			o.m_moveParam = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_moveParam on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_moveSpeed(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionPlayAnim o = (SkillActionPlayAnim)obj;
			// The number is narrowed to float, so m_moveSpeed keeps only float precision; a speed
			// of 1.1 set from Lua is stored as the nearest float.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			o.m_moveSpeed = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_moveSpeed on a nil value" : e.Message);
		}
	}
}
