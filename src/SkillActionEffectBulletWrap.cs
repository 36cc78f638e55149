/*
 * Exposes SkillActionEffectBullet to Lua through tolua. Register builds a class table that
 * inherits from SkillAction's and maps New, __tostring and ten fields onto the static callbacks
 * below. Each callback reads its arguments from the Lua stack, works on the C# object and returns
 * how many values it pushed back: 1 for New and the getters, 0 for the setters. Every callback
 * catches C# exceptions and turns them into Lua errors, so no exception unwinds through the native
 * Lua frames that called it.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding for SkillActionEffectBullet: a cast effect, then a bullet at the attacker's target.
/// </summary>
public class SkillActionEffectBulletWrap
{
	/// <summary>
	/// BeginClass opens the class table and EndClass closes it, so every RegFunction and RegVar
	/// call has to sit between them. Naming SkillAction as the base lets Lua look up members that
	/// are not listed here on SkillAction's registered table.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SkillActionEffectBullet), typeof(SkillAction), null);
		L.RegFunction("New", new LuaCSFunction(_CreateSkillActionEffectBullet));
		// Routes Lua's tostring() to the shared ToLua.op_ToString helper.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter. Reading obj.m_effectName1 in Lua calls
		// get_m_effectName1, and assigning to it calls set_m_effectName1.
		L.RegVar("m_effectName1", new LuaCSFunction(get_m_effectName1), new LuaCSFunction(set_m_effectName1));
		L.RegVar("m_effectName2", new LuaCSFunction(get_m_effectName2), new LuaCSFunction(set_m_effectName2));
		L.RegVar("m_effectName3", new LuaCSFunction(get_m_effectName3), new LuaCSFunction(set_m_effectName3));
		L.RegVar("m_effectName1Time", new LuaCSFunction(get_m_effectName1Time), new LuaCSFunction(set_m_effectName1Time));
		L.RegVar("m_pointName1", new LuaCSFunction(get_m_pointName1), new LuaCSFunction(set_m_pointName1));
		L.RegVar("m_effType", new LuaCSFunction(get_m_effType), new LuaCSFunction(set_m_effType));
		L.RegVar("m_trackType", new LuaCSFunction(get_m_trackType), new LuaCSFunction(set_m_trackType));
		L.RegVar("m_effSpeed", new LuaCSFunction(get_m_effSpeed), new LuaCSFunction(set_m_effSpeed));
		L.RegVar("m_effTime", new LuaCSFunction(get_m_effTime), new LuaCSFunction(set_m_effTime));
		L.RegVar("m_oriHeight", new LuaCSFunction(get_m_oriHeight), new LuaCSFunction(set_m_oriHeight));
		L.EndClass();
	}

	/// <summary>
	/// Lua calls these methods from unmanaged code, and the attribute lets ahead-of-time builds
	/// such as IL2CPP emit a native entry point for each one.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateSkillActionEffectBullet(IntPtr L)
	{
		try
		{
			// lua_gettop counts the arguments on the stack. New takes none, so
			// SkillActionEffectBullet.New() is the only accepted form.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				SkillActionEffectBullet obj = new SkillActionEffectBullet();
				ToLua.PushObject(L, obj);
				return 1;
			}

			// Any argument, as in New(1), makes count 1 and ends here as a Lua error, with no
			// object built.
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: SkillActionEffectBullet.New");
		}
		catch (Exception e)
		{
			// Converts the C# exception into a Lua error before returning to native code.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_effectName1(IntPtr L)
	{
		// Declared outside the try so the catch can tell a nil self (obj still null) from other
		// failures.
		object obj = null;

		try
		{
			// Slot 1 holds self, the table side of obj.m_effectName1 in Lua.
			obj = ToLua.ToObject(L, 1);
			// A null obj casts without error and then throws at the field read. A value of another
			// type throws InvalidCastException instead, and that exception's own message is
			// reported.
			SkillActionEffectBullet o = (SkillActionEffectBullet)obj;
			string ret = o.m_effectName1;
			LuaDLL.lua_pushstring(L, ret);
			// One result: the string just pushed.
			return 1;
		}
		catch (Exception e)
		{
			// A nil self gives the indexing message. Any other exception keeps its own text.
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_effectName1 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_effectName1(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffectBullet o = (SkillActionEffectBullet)obj;
			// Slot 2 holds the value on the right of the assignment.
			string arg0 = ToLua.CheckString(L, 2);
			o.m_effectName1 = arg0;
			// Returns 0 because an assignment yields no Lua values.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_effectName1 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_effectName2(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffectBullet o = (SkillActionEffectBullet)obj;
			// Same getter pattern as m_effectName1: self in slot 1, one string pushed.
			string ret = o.m_effectName2;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_effectName2 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_effectName2(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffectBullet o = (SkillActionEffectBullet)obj;
			// Converted the same way as the m_effectName1 setter; only the target field differs.
			string arg0 = ToLua.CheckString(L, 2);
			o.m_effectName2 = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_effectName2 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_effectName3(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffectBullet o = (SkillActionEffectBullet)obj;
			string ret = o.m_effectName3;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_effectName3 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_effectName3(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffectBullet o = (SkillActionEffectBullet)obj;
			// Reads the new value from slot 2, as in every setter of this class.
			string arg0 = ToLua.CheckString(L, 2);
			o.m_effectName3 = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_effectName3 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_effectName1Time(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffectBullet o = (SkillActionEffectBullet)obj;
			float ret = o.m_effectName1Time;
			// lua_pushnumber widens the float to a double, so 0.1f reads back in Lua as about
			// 0.100000001.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_effectName1Time on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_effectName1Time(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffectBullet o = (SkillActionEffectBullet)obj;
			// luaL_checknumber raises a Lua error for a non-number. The double is then narrowed to
			// float, so 0.3 is stored as the nearest float.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			o.m_effectName1Time = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_effectName1Time on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_pointName1(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffectBullet o = (SkillActionEffectBullet)obj;
			string ret = o.m_pointName1;
			// Pushed with lua_pushstring, like the effect names.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_pointName1 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_pointName1(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffectBullet o = (SkillActionEffectBullet)obj;
			// String conversion, as for the effect-name setters.
			string arg0 = ToLua.CheckString(L, 2);
			o.m_pointName1 = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_pointName1 on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_effType(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffectBullet o = (SkillActionEffectBullet)obj;
			int ret = o.m_effType;
			// Pushed as a Lua integer, not as a float.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_effType on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_effType(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffectBullet o = (SkillActionEffectBullet)obj;
			// The cast truncates toward zero, so assigning 2.9 stores 2 and -2.9 stores -2;
			// nothing rounds.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			o.m_effType = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_effType on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_trackType(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffectBullet o = (SkillActionEffectBullet)obj;
			// Read and pushed as an integer, like m_effType.
			int ret = o.m_trackType;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_trackType on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_trackType(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffectBullet o = (SkillActionEffectBullet)obj;
			// Same truncation as m_effType: 1.5 stores 1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			o.m_trackType = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_trackType on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_effSpeed(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffectBullet o = (SkillActionEffectBullet)obj;
			float ret = o.m_effSpeed;
			// Float widened to a Lua number, as for m_effectName1Time.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_effSpeed on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_effSpeed(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffectBullet o = (SkillActionEffectBullet)obj;
			// Non-numbers raise a Lua error; numbers are narrowed from double to float.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			o.m_effSpeed = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_effSpeed on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_effTime(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffectBullet o = (SkillActionEffectBullet)obj;
			float ret = o.m_effTime;
			// Widened to a double on the way out.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_effTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_effTime(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffectBullet o = (SkillActionEffectBullet)obj;
			// Same check and narrowing as the other float setters.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			o.m_effTime = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_effTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_oriHeight(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffectBullet o = (SkillActionEffectBullet)obj;
			float ret = o.m_oriHeight;
			// Last of the float getters; it follows the m_effectName1Time pattern.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_oriHeight on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_oriHeight(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionEffectBullet o = (SkillActionEffectBullet)obj;
			// Narrowed to float. A string such as "5" can pass luaL_checknumber because Lua
			// converts numeric strings.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			o.m_oriHeight = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_oriHeight on a nil value" : e.Message);
		}
	}
}
