/*
 * Exposes SkillAction to Lua through ToLua: Register builds a class table for it. The table maps
 * lifecycle methods (OnReset, OnInit, OnPlay, OnUpdate, Interrupt, OnFinish, OnRelease), a
 * constructor, __tostring and six fields to the static callbacks below. Each callback takes the
 * target from Lua stack index 1 and any argument from index 2. It forwards the call or field
 * access to the C# object and returns the number of values pushed. Exceptions are caught and
 * reported to Lua as errors. Derived wrappers such as SkillActionSummonWrap name SkillAction as
 * their base, so the members registered here serve them as well.
 */
using LuaInterface;
using System;

public class SkillActionWrap
{
	public static void Register(LuaState L)
	{
		// SkillAction's base is given as object, so the class table has no C# parent class.
		L.BeginClass(typeof(SkillAction), typeof(object), null);
		L.RegFunction("OnReset", new LuaCSFunction(SkillActionWrap.OnReset));
		L.RegFunction("OnInit", new LuaCSFunction(SkillActionWrap.OnInit));
		L.RegFunction("OnPlay", new LuaCSFunction(SkillActionWrap.OnPlay));
		L.RegFunction("OnUpdate", new LuaCSFunction(SkillActionWrap.OnUpdate));
		L.RegFunction("Interrupt", new LuaCSFunction(SkillActionWrap.Interrupt));
		L.RegFunction("OnFinish", new LuaCSFunction(SkillActionWrap.OnFinish));
		L.RegFunction("OnRelease", new LuaCSFunction(SkillActionWrap.OnRelease));
		// Lua creates instances with SkillAction.New(), which runs the parameterless constructor
		// in _CreateSkillAction.
		L.RegFunction("New", new LuaCSFunction(SkillActionWrap._CreateSkillAction));
		// ToLua's shared op_ToString handles tostring() on an instance.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar binds a getter and a setter, so obj.m_skill reads and obj.m_skill = x writes
		// go through the paired callbacks.
		L.RegVar("m_skill", new LuaCSFunction(SkillActionWrap.get_m_skill), new LuaCSFunction(SkillActionWrap.set_m_skill));
		L.RegVar("m_delayStart", new LuaCSFunction(SkillActionWrap.get_m_delayStart), new LuaCSFunction(SkillActionWrap.set_m_delayStart));
		L.RegVar("m_start", new LuaCSFunction(SkillActionWrap.get_m_start), new LuaCSFunction(SkillActionWrap.set_m_start));
		L.RegVar("m_finish", new LuaCSFunction(SkillActionWrap.get_m_finish), new LuaCSFunction(SkillActionWrap.set_m_finish));
		L.RegVar("m_finishEvent", new LuaCSFunction(SkillActionWrap.get_m_finishEvent), new LuaCSFunction(SkillActionWrap.set_m_finishEvent));
		L.RegVar("m_stateLock", new LuaCSFunction(SkillActionWrap.get_m_stateLock), new LuaCSFunction(SkillActionWrap.set_m_stateLock));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateSkillAction(IntPtr L)
	{
		int result;
		try
		{
			// The stack top is the argument count. Only zero builds and pushes a new SkillAction
			// with a result of 1; any other count raises the ctor error through luaL_throw.
			int num = LuaDLL.lua_gettop(L);
			if (num == 0)
			{
				SkillAction o = new SkillAction();
				ToLua.PushObject(L, o);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: SkillAction.New");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnReset(IntPtr L)
	{
		int result;
		try
		{
			// The lifecycle wrappers require an exact count that includes the instance. OnReset,
			// OnInit, OnPlay, Interrupt, OnFinish and OnRelease take 1; OnUpdate takes 2.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject, unlike the ToObject used by the field accessors, validates that index 1
			// holds a SkillAction before the cast.
			SkillAction skillAction = (SkillAction)ToLua.CheckObject(L, 1, typeof(SkillAction));
			skillAction.OnReset();
			// A result of 0 tells Lua the method returns nothing, matching the void C# call.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnInit(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SkillAction skillAction = (SkillAction)ToLua.CheckObject(L, 1, typeof(SkillAction));
			skillAction.OnInit();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnPlay(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SkillAction skillAction = (SkillAction)ToLua.CheckObject(L, 1, typeof(SkillAction));
			skillAction.OnPlay();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnUpdate(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			SkillAction skillAction = (SkillAction)ToLua.CheckObject(L, 1, typeof(SkillAction));
			// The frame time at index 2 must be a number; it is read as double and narrowed to
			// float before OnUpdate receives it.
			float deltaTime = (float)LuaDLL.luaL_checknumber(L, 2);
			skillAction.OnUpdate(deltaTime);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Interrupt(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SkillAction skillAction = (SkillAction)ToLua.CheckObject(L, 1, typeof(SkillAction));
			skillAction.Interrupt();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnFinish(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SkillAction skillAction = (SkillAction)ToLua.CheckObject(L, 1, typeof(SkillAction));
			skillAction.OnFinish();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnRelease(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SkillAction skillAction = (SkillAction)ToLua.CheckObject(L, 1, typeof(SkillAction));
			skillAction.OnRelease();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_skill(IntPtr L)
	{
		// obj is declared outside the try so the catch can tell a nil target from other failures
		// when it builds the error message.
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillAction skillAction = (SkillAction)obj;
			SkillBase m_skill = skillAction.m_skill;
			// The referenced SkillBase is pushed as a Lua object. A field holding null is pushed
			// as whatever PushObject produces for null, not treated as an error here.
			ToLua.PushObject(L, m_skill);
			result = 1;
		}
		catch (Exception e)
		{
			// A nil target yields the "attempt to index m_skill on a nil value" text; otherwise,
			// such as for an InvalidCastException from a non-SkillAction target, the exception
			// message is used.
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_skill on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_delayStart(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillAction skillAction = (SkillAction)obj;
			float m_delayStart = skillAction.m_delayStart;
			// The float field is widened to double for Lua, which loses nothing.
			LuaDLL.lua_pushnumber(L, (double)m_delayStart);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_delayStart on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_start(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillAction skillAction = (SkillAction)obj;
			bool m_start = skillAction.m_start;
			// The boolean getters for m_start, m_finish, m_finishEvent and m_stateLock each push
			// one Lua boolean and return 1.
			LuaDLL.lua_pushboolean(L, m_start);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_start on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_finish(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillAction skillAction = (SkillAction)obj;
			bool m_finish = skillAction.m_finish;
			LuaDLL.lua_pushboolean(L, m_finish);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_finish on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_finishEvent(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillAction skillAction = (SkillAction)obj;
			bool m_finishEvent = skillAction.m_finishEvent;
			LuaDLL.lua_pushboolean(L, m_finishEvent);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_finishEvent on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_stateLock(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillAction skillAction = (SkillAction)obj;
			bool m_stateLock = skillAction.m_stateLock;
			LuaDLL.lua_pushboolean(L, m_stateLock);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_stateLock on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_skill(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillAction skillAction = (SkillAction)obj;
			// The new value is checked against SkillBase through CheckObject, so an object of
			// another type raises an error before the field changes.
			SkillBase m_skill = (SkillBase)ToLua.CheckObject(L, 2, typeof(SkillBase));
			// The field is assigned only after both the target cast and the argument check
			// succeed, so a failed assignment leaves m_skill as it was.
			skillAction.m_skill = m_skill;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_skill on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_delayStart(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillAction skillAction = (SkillAction)obj;
			// A Lua number such as 0.1 becomes the nearest float, so reading m_delayStart back may
			// give a slightly different double.
			float m_delayStart = (float)LuaDLL.luaL_checknumber(L, 2);
			skillAction.m_delayStart = m_delayStart;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_delayStart on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_start(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillAction skillAction = (SkillAction)obj;
			// The value is taken with luaL_checkboolean, the checking variant, rather than by
			// converting any Lua value by truthiness.
			bool m_start = LuaDLL.luaL_checkboolean(L, 2);
			skillAction.m_start = m_start;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_start on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_finish(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillAction skillAction = (SkillAction)obj;
			bool m_finish = LuaDLL.luaL_checkboolean(L, 2);
			skillAction.m_finish = m_finish;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_finish on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_finishEvent(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillAction skillAction = (SkillAction)obj;
			bool m_finishEvent = LuaDLL.luaL_checkboolean(L, 2);
			skillAction.m_finishEvent = m_finishEvent;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_finishEvent on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_stateLock(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillAction skillAction = (SkillAction)obj;
			bool m_stateLock = LuaDLL.luaL_checkboolean(L, 2);
			skillAction.m_stateLock = m_stateLock;
			result = 0;
		}
		catch (Exception e)
		{
			// Setters share the getters' error scheme: a nil target reports the indexing message
			// for this field, and a bad argument keeps the exception text.
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_stateLock on a nil value");
		}
		return result;
	}
}
