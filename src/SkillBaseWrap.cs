/*
 * Exposes SkillBase to Lua scripts through the ToLua binding layer. Register opens a class table
 * for SkillBase, binds each script-visible method name to a static callback, and binds each field
 * name to a getter and setter pair. Each callback takes the instance from Lua stack slot 1 and any
 * arguments from later slots. It then calls or reads the C# member, pushes any result, and returns
 * how many values it pushed. The wrapper holds no state of its own; every value read or written
 * lives on the SkillBase instance passed in from Lua. Each callback catches exceptions and turns
 * them into Lua errors through toluaL_exception.
 */
using System;
using LuaInterface;

public class SkillBaseWrap
{
	/// <summary>
	/// Binds SkillBase's members to names in the given LuaState. Every new method or field must be
	/// registered between BeginClass and EndClass, or Lua code will not find it on a SkillBase
	/// value.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Opens the SkillBase class table with System.Object named as its base type. Every
		// RegFunction and RegVar call below attaches to this table until EndClass closes it.
		L.BeginClass(typeof(SkillBase), typeof(System.Object));
		// The string is the name scripts call, and it is bound to the static callback of the same
		// name further down. Renaming the string breaks existing Lua callers even if the C# method
		// keeps its name.
		L.RegFunction("isMagicEnough", new LuaCSFunction(isMagicEnough));
		L.RegFunction("canUseSkill", new LuaCSFunction(canUseSkill));
		L.RegFunction("isInRange", new LuaCSFunction(isInRange));
		L.RegFunction("InterruptSkill", new LuaCSFunction(InterruptSkill));
		L.RegFunction("AddAction", new LuaCSFunction(AddAction));
		L.RegFunction("Reset", new LuaCSFunction(Reset));
		L.RegFunction("GetAnimDuration", new LuaCSFunction(GetAnimDuration));
		L.RegFunction("Play", new LuaCSFunction(Play));
		L.RegFunction("UpdateAction", new LuaCSFunction(UpdateAction));
		L.RegFunction("isSkillEnd", new LuaCSFunction(isSkillEnd));
		L.RegFunction("canInterrput", new LuaCSFunction(canInterrput));
		L.RegFunction("DoEnd", new LuaCSFunction(DoEnd));
		// New is the constructor name scripts use. It routes to _CreateSkillBase, which only
		// accepts a call with no arguments.
		L.RegFunction("New", new LuaCSFunction(_CreateSkillBase));
		// __tostring is the Lua metamethod used when a SkillBase value is converted to text, for
		// example by tostring or print. The shared op_ToString handler services it.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter. Reading skill.m_skillID in Lua calls
		// get_m_skillID, and assigning to it calls set_m_skillID. No range or consistency checks
		// are applied beyond the type checks inside each setter.
		L.RegVar("m_skillID", new LuaCSFunction(get_m_skillID), new LuaCSFunction(set_m_skillID));
		L.RegVar("m_maxCd", new LuaCSFunction(get_m_maxCd), new LuaCSFunction(set_m_maxCd));
		L.RegVar("m_bRequireTarget", new LuaCSFunction(get_m_bRequireTarget), new LuaCSFunction(set_m_bRequireTarget));
		L.RegVar("m_cd", new LuaCSFunction(get_m_cd), new LuaCSFunction(set_m_cd));
		L.RegVar("m_actionDuration", new LuaCSFunction(get_m_actionDuration), new LuaCSFunction(set_m_actionDuration));
		L.RegVar("m_attacker", new LuaCSFunction(get_m_attacker), new LuaCSFunction(set_m_attacker));
		L.RegVar("m_bNormalSkill", new LuaCSFunction(get_m_bNormalSkill), new LuaCSFunction(set_m_bNormalSkill));
		L.RegVar("m_attacked", new LuaCSFunction(get_m_attacked), new LuaCSFunction(set_m_attacked));
		L.RegVar("m_isPlaying", new LuaCSFunction(get_m_isPlaying), new LuaCSFunction(set_m_isPlaying));
		L.RegVar("m_bCanMove", new LuaCSFunction(get_m_bCanMove), new LuaCSFunction(set_m_bCanMove));
		L.RegVar("m_trigger_effect", new LuaCSFunction(get_m_trigger_effect), new LuaCSFunction(set_m_trigger_effect));
		L.RegVar("m_trigger_value1", new LuaCSFunction(get_m_trigger_value1), new LuaCSFunction(set_m_trigger_value1));
		L.RegVar("m_skillType", new LuaCSFunction(get_m_skillType), new LuaCSFunction(set_m_skillType));
		L.RegVar("m_moveStartTime", new LuaCSFunction(get_m_moveStartTime), new LuaCSFunction(set_m_moveStartTime));
		L.RegVar("m_moveEndTime", new LuaCSFunction(get_m_moveEndTime), new LuaCSFunction(set_m_moveEndTime));
		L.RegVar("m_animName", new LuaCSFunction(get_m_animName), new LuaCSFunction(set_m_animName));
		L.RegVar("m_listAction", new LuaCSFunction(get_m_listAction), new LuaCSFunction(set_m_listAction));
		L.RegVar("m_skillLevel", new LuaCSFunction(get_m_skillLevel), new LuaCSFunction(set_m_skillLevel));
		L.RegVar("m_consumeType", new LuaCSFunction(get_m_consumeType), new LuaCSFunction(set_m_consumeType));
		L.RegVar("m_consumeValue", new LuaCSFunction(get_m_consumeValue), new LuaCSFunction(set_m_consumeValue));
		L.RegVar("m_skillDis", new LuaCSFunction(get_m_skillDis), new LuaCSFunction(set_m_skillDis));
		L.RegVar("m_startTime", new LuaCSFunction(get_m_startTime), new LuaCSFunction(set_m_startTime));
		// Closes the class table opened by BeginClass; the two calls must stay paired around all
		// registrations.
		L.EndClass();
	}
	
	/// <summary>
	/// MonoPInvokeCallback marks the static method as callable from native Lua code. Ahead-of-time
	/// compiled platforms need this for delegates handed to native code.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateSkillBase(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of values on the stack, which is the number of arguments
			// Lua passed. SkillBase.New() yields 0. SkillBase:New() passes the class table as a
			// hidden first argument and yields 1, so it lands in the error branch.
			int count = LuaDLL.lua_gettop(L);
			
			if (count == 0)
			{
				SkillBase obj = new SkillBase();
				// Pushes the new instance to Lua. The return value 1 tells Lua that one result was
				// left on the stack.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Any argument count other than zero raises a Lua error naming the constructor,
				// because only the parameterless SkillBase constructor is reachable from here.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: SkillBase.New");
			}
		}
		catch(Exception e)
		{
			// Converts a .NET exception, such as one thrown inside the SkillBase constructor, into
			// a Lua error so it does not unwind through native Lua frames.
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int isMagicEnough(IntPtr L)
	{
		try
		{
			// A count of 1 means the instance only, so scripts must use colon syntax,
			// skill:isMagicEnough(). Calling skill.isMagicEnough() with no arguments fails this
			// count check.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject rejects a slot-1 value that is not a SkillBase before any skill code
			// runs.
			SkillBase obj = (SkillBase)ToLua.CheckObject(L, 1, typeof(SkillBase));
			System.Int32 o = obj.isMagicEnough();
			// The int result goes back to Lua as an integer, and returning 1 reports that one
			// value was pushed.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int canUseSkill(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SkillBase obj = (SkillBase)ToLua.CheckObject(L, 1, typeof(SkillBase));
			System.Boolean o = obj.canUseSkill();
			// The C# bool maps directly to Lua true or false.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int isInRange(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SkillBase obj = (SkillBase)ToLua.CheckObject(L, 1, typeof(SkillBase));
			// Same pattern as canUseSkill: the instance is the only argument, and one boolean is
			// returned.
			System.Boolean o = obj.isInRange();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int InterruptSkill(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SkillBase obj = (SkillBase)ToLua.CheckObject(L, 1, typeof(SkillBase));
			obj.InterruptSkill();
			// Returns 0 because nothing was pushed, so skill:InterruptSkill() yields no value in
			// Lua.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddAction(IntPtr L)
	{
		try
		{
			// Two slots are expected: slot 1 holds the skill and slot 2 the SkillAction. A missing
			// or extra trailing argument fails here.
			ToLua.CheckArgsCount(L, 2);
			SkillBase obj = (SkillBase)ToLua.CheckObject(L, 1, typeof(SkillBase));
			// Slot 2 must be a SkillAction. Another type is rejected before AddAction runs, so the
			// skill is not touched on bad input.
			SkillAction arg0 = (SkillAction)ToLua.CheckObject(L, 2, typeof(SkillAction));
			obj.AddAction(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Reset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SkillBase obj = (SkillBase)ToLua.CheckObject(L, 1, typeof(SkillBase));
			obj.Reset();
			// Reset pushes no result, so the callback reports zero values.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetAnimDuration(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SkillBase obj = (SkillBase)ToLua.CheckObject(L, 1, typeof(SkillBase));
			System.Single o = obj.GetAnimDuration();
			// The float widens to a Lua number (a double) with no loss of precision.
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Play(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SkillBase obj = (SkillBase)ToLua.CheckObject(L, 1, typeof(SkillBase));
			obj.Play();
			// Play is started purely for its effect on the instance; no result is returned to Lua.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int UpdateAction(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			SkillBase obj = (SkillBase)ToLua.CheckObject(L, 1, typeof(SkillBase));
			// Slot 2 must be a number, and it is narrowed from Lua's double to float. For example,
			// 0.016 becomes the nearest float, about 0.0160000008, so very small differences in
			// the passed value can be rounded away.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			// The boolean UpdateAction returns is handed straight back to the Lua caller without
			// translation.
			System.Boolean o = obj.UpdateAction(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int isSkillEnd(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SkillBase obj = (SkillBase)ToLua.CheckObject(L, 1, typeof(SkillBase));
			System.Boolean o = obj.isSkillEnd();
			// Pushes the skill's end state as a Lua boolean.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int canInterrput(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			SkillBase obj = (SkillBase)ToLua.CheckObject(L, 1, typeof(SkillBase));
			// The number in slot 2 is cast to int, which truncates toward zero: 2.9 becomes 2 and
			// -1.5 becomes -1. A value that is neither a number nor a numeric string raises a Lua
			// error from luaL_checknumber.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Boolean o = obj.canInterrput(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int DoEnd(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			SkillBase obj = (SkillBase)ToLua.CheckObject(L, 1, typeof(SkillBase));
			obj.DoEnd();
			// DoEnd returns nothing, so zero results are reported.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_skillID(IntPtr L)
	{
		// o is declared outside the try so the catch can tell whether the instance was missing. If
		// o is still null there, the error message says the field was indexed on nil.
		object o = null;
		
		try
		{
			// ToObject performs no type check, unlike CheckObject in the methods above. A wrong
			// type fails at the cast on the next line, and a nil instance fails when the field is
			// read.
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			System.Int32 ret = obj.m_skillID;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			// Example: calling the getter with nil in slot 1 leaves o null, the field read throws,
			// and Lua sees "attempt to index m_skillID on a nil value". For a non-null object of
			// another type, the cast's own exception message is passed on instead.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_skillID on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_maxCd(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			System.Single ret = obj.m_maxCd;
			// m_maxCd is a float and is pushed as a Lua number.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_maxCd on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_bRequireTarget(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			System.Boolean ret = obj.m_bRequireTarget;
			// The boolean field is pushed as a Lua boolean.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_bRequireTarget on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_cd(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			System.Single ret = obj.m_cd;
			// m_cd is read as a float and widened to a Lua number.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_cd on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_actionDuration(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			System.Single ret = obj.m_actionDuration;
			// m_actionDuration is a float, pushed the same way as m_cd.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_actionDuration on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_attacker(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			Actor ret = obj.m_attacker;
			// Actor is a Unity object type, as the setter's CheckUnityObject call shows. The
			// general Push overload sends it to Lua as such.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_attacker on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_bNormalSkill(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			System.Boolean ret = obj.m_bNormalSkill;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_bNormalSkill on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_attacked(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			UnityEngine.GameObject ret = obj.m_attacked;
			// The GameObject reference is pushed through the same Unity-object path as m_attacker.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_attacked on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_isPlaying(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			System.Boolean ret = obj.m_isPlaying;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_isPlaying on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_bCanMove(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			System.Boolean ret = obj.m_bCanMove;
			// The movement flag is returned as a Lua boolean.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_bCanMove on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_trigger_effect(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			System.Int32 ret = obj.m_trigger_effect;
			// m_trigger_effect is an int and goes to Lua as an integer.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_trigger_effect on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_trigger_value1(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			System.Int32 ret = obj.m_trigger_value1;
			// m_trigger_value1 is an int and goes to Lua as an integer.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_trigger_value1 on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_skillType(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			System.Int32 ret = obj.m_skillType;
			// m_skillType is returned as an integer.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_skillType on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_moveStartTime(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			System.Single ret = obj.m_moveStartTime;
			// The float movement time is widened to a Lua number.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_moveStartTime on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_moveEndTime(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			System.Single ret = obj.m_moveEndTime;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_moveEndTime on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_animName(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			System.String ret = obj.m_animName;
			// The string field is pushed as a Lua string.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_animName on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_listAction(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			System.Collections.Generic.List<SkillAction> ret = obj.m_listAction;
			// PushObject hands the List<SkillAction> to Lua as an object value; reading it does
			// not change m_listAction.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_listAction on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_skillLevel(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			System.Int32 ret = obj.m_skillLevel;
			// m_skillLevel is returned as an integer.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_skillLevel on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_consumeType(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			System.Int32 ret = obj.m_consumeType;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_consumeType on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_consumeValue(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			System.Int32 ret = obj.m_consumeValue;
			// The consume amount is returned as an integer.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_consumeValue on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_skillDis(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			System.Single ret = obj.m_skillDis;
			// m_skillDis is a float and is widened to a Lua number.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_skillDis on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_startTime(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			System.Single ret = obj.m_startTime;
			// m_startTime is a float and is pushed as a Lua number.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_startTime on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_skillID(IntPtr L)
	{
		object o = null;
		
		try
		{
			// Setters read the instance from slot 1 the same way the getters do, and the new value
			// from slot 2. They return 0 because a Lua assignment takes no result.
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			// Example: assigning 10.7 from Lua stores 10, because the cast truncates toward zero.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_skillID = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_skillID on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_maxCd(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			// The Lua double is narrowed to float: 1.5 stays exact, while 0.1 becomes about
			// 0.100000001.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_maxCd = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_maxCd on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_bRequireTarget(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			// Slot 2 is checked as a boolean instead of being taken by Lua truthiness.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.m_bRequireTarget = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_bRequireTarget on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_cd(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			// m_cd takes the narrowed float directly; nothing here keeps it within 0 and m_maxCd.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_cd = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_cd on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_actionDuration(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			// The assigned duration is narrowed to float with no range check.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_actionDuration = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_actionDuration on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_attacker(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			// CheckUnityObject requires slot 2 to hold an Actor. Any other type is rejected before
			// m_attacker changes.
			Actor arg0 = (Actor)ToLua.CheckUnityObject(L, 2, typeof(Actor));
			obj.m_attacker = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_attacker on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_bNormalSkill(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.m_bNormalSkill = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_bNormalSkill on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_attacked(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			// Slot 2 must be a GameObject; another type is rejected before the field is written.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.m_attacked = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_attacked on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_isPlaying(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			// Writing m_isPlaying directly changes the flag without calling Play or DoEnd.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.m_isPlaying = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_isPlaying on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_bCanMove(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			// The movement flag is overwritten with no other instance state updated.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.m_bCanMove = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_bCanMove on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_trigger_effect(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			// The number is truncated to int, so 3.99 stores 3.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_trigger_effect = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_trigger_effect on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_trigger_value1(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			// Same truncating int conversion as m_trigger_effect.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_trigger_value1 = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_trigger_value1 on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_skillType(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			// Assigning 1.5 stores 1, because the cast truncates.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_skillType = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_skillType on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_moveStartTime(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			// The movement start time is narrowed from double to float.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_moveStartTime = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_moveStartTime on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_moveEndTime(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			// m_moveEndTime is narrowed to float, and no ordering against m_moveStartTime is
			// enforced here.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_moveEndTime = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_moveEndTime on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_animName(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			// CheckString reads slot 2 as a string before it replaces m_animName.
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.m_animName = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_animName on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_listAction(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			// Replaces the whole m_listAction reference with the list from slot 2. CheckObject
			// rejects a value that is not a List<SkillAction> before the field changes.
			System.Collections.Generic.List<SkillAction> arg0 = (System.Collections.Generic.List<SkillAction>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<SkillAction>));
			obj.m_listAction = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_listAction on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_skillLevel(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			// The level is truncated to int, so 4.5 stores 4.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_skillLevel = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_skillLevel on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_consumeType(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			// The consume type is stored as a truncated int.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_consumeType = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_consumeType on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_consumeValue(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			// The consume amount is stored as a truncated int, so 12.9 stores 12.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_consumeValue = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_consumeValue on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_skillDis(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			// The skill distance is narrowed from double to float.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_skillDis = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_skillDis on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_startTime(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			SkillBase obj = (SkillBase)o;
			// m_startTime is narrowed to float, the last field bound by Register.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_startTime = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_startTime on a nil value" : e.Message);
		}
	}
}
