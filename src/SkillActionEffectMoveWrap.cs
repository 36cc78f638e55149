/*
 * Exposes SkillActionEffectMove to Lua through the ToLua binding layer. Register declares the Lua
 * class with SkillAction as its base and attaches a constructor, four lifecycle methods, a
 * tostring metamethod and one float field. Every callback reads its arguments from the Lua stack,
 * with the receiver at index 1, and calls the matching C# member. It returns how many results it
 * pushed. Exceptions are caught and turned into Lua errors instead of escaping into the native
 * caller.
 */
using System;
using LuaInterface;

public class SkillActionEffectMoveWrap 
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SkillActionEffectMove), typeof(SkillAction), null);
		L.RegFunction("OnPlay", OnPlay);
		L.RegFunction("OnRelease", OnRelease);
		L.RegFunction("Interrupt", Interrupt);
		L.RegFunction("OnUpdate", OnUpdate);
		L.RegFunction("New", _CreateSkillActionEffectMove);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("m_effectTime", get_m_effectTime, set_m_effectTime);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateSkillActionEffectMove(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only the argument-free form is accepted: SkillActionEffectMove.New() sees a stack
			// top of 0 and gets the new object back, while New(5) sees 1 and raises the ctor
			// error.
			if (count == 0)
			{
				SkillActionEffectMove obj = new SkillActionEffectMove();
				ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: SkillActionEffectMove.New");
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
			SkillActionEffectMove obj = (SkillActionEffectMove)ToLua.CheckObject(L, 1, typeof(SkillActionEffectMove));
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
			SkillActionEffectMove obj = (SkillActionEffectMove)ToLua.CheckObject(L, 1, typeof(SkillActionEffectMove));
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
			ToLua.CheckArgsCount(L, 1);
			SkillActionEffectMove obj = (SkillActionEffectMove)ToLua.CheckObject(L, 1, typeof(SkillActionEffectMove));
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
			// Two slots are required, the receiver and the time step, so Lua must call
			// effect:OnUpdate(dt). The Lua number is a double narrowed to float, so 0.016 arrives
			// as 0.016f.
			ToLua.CheckArgsCount(L, 2);
			SkillActionEffectMove obj = (SkillActionEffectMove)ToLua.CheckObject(L, 1, typeof(SkillActionEffectMove));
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
	static int get_m_effectTime(IntPtr L)
	{
		// Declared outside the try so the catch can tell a nil receiver from a wrong-typed one.
		// With nil, the cast yields null and reading the field throws, which is reported as
		// indexing a nil value; any other failure keeps the exception's own message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillActionEffectMove obj = (SkillActionEffectMove)o;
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
	static int set_m_effectTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillActionEffectMove obj = (SkillActionEffectMove)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_effectTime = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_effectTime on a nil value" : e.Message);
		}
	}
}
