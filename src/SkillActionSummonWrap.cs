/*
 * Exposes SkillActionSummon to Lua through ToLua: Register builds a Lua class table whose
 * functions and fields route into the static callbacks below. Each callback reads its arguments
 * from the Lua stack, with the target object at index 1. It then calls or reads the C# object and
 * returns how many values it pushed back. Any C# exception is caught and turned into a Lua error,
 * so none crosses the native boundary.
 */
using LuaInterface;
using System;

public class SkillActionSummonWrap
{
	public static void Register(LuaState L)
	{
		// Naming SkillAction as the base lets Lua reach inherited members that are not listed
		// here, such as OnInit or m_skill, which SkillActionWrap registers.
		L.BeginClass(typeof(SkillActionSummon), typeof(SkillAction), null);
		L.RegFunction("OnPlay", new LuaCSFunction(SkillActionSummonWrap.OnPlay));
		L.RegFunction("Interrupt", new LuaCSFunction(SkillActionSummonWrap.Interrupt));
		L.RegFunction("OnUpdate", new LuaCSFunction(SkillActionSummonWrap.OnUpdate));
		L.RegFunction("New", new LuaCSFunction(SkillActionSummonWrap._CreateSkillActionSummon));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter and a setter callback, so Lua reads and assignments of the
		// field go through those functions.
		L.RegVar("_petId", new LuaCSFunction(SkillActionSummonWrap.get__petId), new LuaCSFunction(SkillActionSummonWrap.set__petId));
		L.RegVar("_duration", new LuaCSFunction(SkillActionSummonWrap.get__duration), new LuaCSFunction(SkillActionSummonWrap.set__duration));
		L.EndClass();
	}

	/// <summary>
	/// The MonoPInvokeCallback attribute lets native Lua code call this static method under
	/// ahead-of-time compilation; every callback in this class carries it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateSkillActionSummon(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// Only a call with no arguments builds an object; for example,
			// SkillActionSummon.New(5) has a stack top of 1 and raises the ctor error instead.
			if (num == 0)
			{
				SkillActionSummon o = new SkillActionSummon();
				ToLua.PushObject(L, o);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: SkillActionSummon.New");
			}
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
			// The count includes the object itself, so obj:OnPlay() passes 1 and any extra
			// argument fails here.
			ToLua.CheckArgsCount(L, 1);
			SkillActionSummon skillActionSummon = (SkillActionSummon)ToLua.CheckObject(L, 1, typeof(SkillActionSummon));
			skillActionSummon.OnPlay();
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
			SkillActionSummon skillActionSummon = (SkillActionSummon)ToLua.CheckObject(L, 1, typeof(SkillActionSummon));
			skillActionSummon.Interrupt();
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
			SkillActionSummon skillActionSummon = (SkillActionSummon)ToLua.CheckObject(L, 1, typeof(SkillActionSummon));
			// Lua numbers arrive as double and are narrowed to float, so deltaTime loses precision
			// beyond float range.
			float deltaTime = (float)LuaDLL.luaL_checknumber(L, 2);
			skillActionSummon.OnUpdate(deltaTime);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get__petId(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// ToObject does no type check. A nil target gives null and then a
			// NullReferenceException on the field read. A wrong type gives an
			// InvalidCastException.
			obj = ToLua.ToObject(L, 1);
			SkillActionSummon skillActionSummon = (SkillActionSummon)obj;
			int d_petId = skillActionSummon._petId;
			LuaDLL.lua_pushinteger(L, d_petId);
			result = 1;
		}
		catch (Exception e)
		{
			// The message is picked from what failed: a nil target gets the indexing message, and
			// any other failure keeps the exception's own text.
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index _petId on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get__duration(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionSummon skillActionSummon = (SkillActionSummon)obj;
			float d_duration = skillActionSummon._duration;
			LuaDLL.lua_pushnumber(L, (double)d_duration);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index _duration on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set__petId(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionSummon skillActionSummon = (SkillActionSummon)obj;
			// The double-to-int cast drops the fraction toward zero, so assigning 3.7 stores 3 and
			// -2.9 stores -2.
			int d_petId = (int)LuaDLL.luaL_checknumber(L, 2);
			skillActionSummon._petId = d_petId;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index _petId on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set__duration(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			SkillActionSummon skillActionSummon = (SkillActionSummon)obj;
			// The float cast narrows the Lua number before it is stored in _duration.
			float d_duration = (float)LuaDLL.luaL_checknumber(L, 2);
			skillActionSummon._duration = d_duration;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index _duration on a nil value");
		}
		return result;
	}
}
