/*
 * Exposes MonsterController to Lua through the ToLua binding layer. Register declares the class,
 * with Actor as its Lua base, and maps each Lua-visible name to one static callback here. Each
 * callback does the same steps: it reads its arguments from the Lua stack, calls the matching
 * member on the MonsterController instance, pushes any result, and returns the number of values it
 * pushed. Method callbacks check the exact argument count before anything else. Field getters and
 * setters skip that check. When the first argument resolves to null, they report a nil-index
 * message instead. Every callback catches exceptions and hands them to toluaL_exception, so they
 * surface as Lua errors instead of escaping into native code.
 */
using System;
using LuaInterface;

public class MonsterControllerWrap
{
	public static void Register(LuaState L)
	{
		// Passing Actor as the base type lets Lua treat MonsterController as derived from Actor.
		// That is why only members declared on MonsterController are registered below.
		L.BeginClass(typeof(MonsterController), typeof(Actor), null);
		L.RegFunction("Init", new LuaCSFunction(Init));
		L.RegFunction("OnDeath", new LuaCSFunction(OnDeath));
		L.RegFunction("SetMonsterId", new LuaCSFunction(SetMonsterId));
		L.RegFunction("InitAttr", new LuaCSFunction(InitAttr));
		L.RegFunction("doFallback", new LuaCSFunction(doFallback));
		L.RegFunction("SetTarget", new LuaCSFunction(SetTarget));
		L.RegFunction("updateAttackPoint", new LuaCSFunction(updateAttackPoint));
		L.RegFunction("getAttackPoint", new LuaCSFunction(getAttackPoint));
		L.RegFunction("ResetToSpwanPosition", new LuaCSFunction(ResetToSpwanPosition));
		L.RegFunction("FixedUpdate", new LuaCSFunction(FixedUpdate));
		L.RegFunction("onDisappear", new LuaCSFunction(onDisappear));
		L.RegFunction("onSkillEnd", new LuaCSFunction(onSkillEnd));
		L.RegFunction("showBeActiveEffByLeader", new LuaCSFunction(showBeActiveEffByLeader));
		// Mapping __eq to op_Equality makes Lua's == between two wrapped objects use
		// UnityEngine.Object equality instead of raw userdata identity.
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter and a setter under the exact C# field name, including its
		// casing. Lua reads and assignments of obj.m_monsterName and the other fields route
		// through the get_/set_ callbacks further down.
		L.RegVar("m_monsterName", new LuaCSFunction(get_m_monsterName), new LuaCSFunction(set_m_monsterName));
		L.RegVar("percent", new LuaCSFunction(get_percent), new LuaCSFunction(set_percent));
		L.RegVar("m_attackPointIndex", new LuaCSFunction(get_m_attackPointIndex), new LuaCSFunction(set_m_attackPointIndex));
		L.RegVar("SpawnPosition", new LuaCSFunction(get_SpawnPosition), new LuaCSFunction(set_SpawnPosition));
		L.RegVar("m_lifeTimeExplode", new LuaCSFunction(get_m_lifeTimeExplode), new LuaCSFunction(set_m_lifeTimeExplode));
		L.RegVar("m_aiParam", new LuaCSFunction(get_m_aiParam), new LuaCSFunction(set_m_aiParam));
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback lets this static method be invoked from native Lua code when
	/// ahead-of-time compiled. The int it returns tells Lua how many values were left on the stack.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		try
		{
			// The one expected argument is the instance itself, as in obj:Init(). A dot call that
			// omits self fails this count check.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject raises an error if slot 1 is not a MonsterController, so the cast cannot
			// receive a foreign type.
			MonsterController obj = (MonsterController)ToLua.CheckObject(L, 1, typeof(MonsterController));
			obj.Init();
			return 0;
		}
		catch (Exception e)
		{
			// No override message is given, so the error text comes from the exception itself.
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnDeath(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MonsterController obj = (MonsterController)ToLua.CheckObject(L, 1, typeof(MonsterController));
			obj.OnDeath();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMonsterId(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MonsterController obj = (MonsterController)ToLua.CheckObject(L, 1, typeof(MonsterController));
			// luaL_checknumber returns a double, and the cast truncates toward zero, so 3.9 from
			// Lua becomes id 3.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.SetMonsterId(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitAttr(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MonsterController obj = (MonsterController)ToLua.CheckObject(L, 1, typeof(MonsterController));
			obj.InitAttr();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int doFallback(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MonsterController obj = (MonsterController)ToLua.CheckObject(L, 1, typeof(MonsterController));
			obj.doFallback();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTarget(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MonsterController obj = (MonsterController)ToLua.CheckObject(L, 1, typeof(MonsterController));
			// Slot 2 must be a UnityEngine.GameObject; CheckUnityObject reports an error
			// otherwise.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.SetTarget(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int updateAttackPoint(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MonsterController obj = (MonsterController)ToLua.CheckObject(L, 1, typeof(MonsterController));
			// The returned Vector3 is pushed as a single Lua value, which is why this callback
			// returns 1.
			UnityEngine.Vector3 o = obj.updateAttackPoint();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getAttackPoint(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MonsterController obj = (MonsterController)ToLua.CheckObject(L, 1, typeof(MonsterController));
			UnityEngine.Vector3 o = obj.getAttackPoint();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResetToSpwanPosition(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MonsterController obj = (MonsterController)ToLua.CheckObject(L, 1, typeof(MonsterController));
			obj.ResetToSpwanPosition();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FixedUpdate(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MonsterController obj = (MonsterController)ToLua.CheckObject(L, 1, typeof(MonsterController));
			obj.FixedUpdate();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onDisappear(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MonsterController obj = (MonsterController)ToLua.CheckObject(L, 1, typeof(MonsterController));
			obj.onDisappear();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onSkillEnd(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MonsterController obj = (MonsterController)ToLua.CheckObject(L, 1, typeof(MonsterController));
			// The integer argument is truncated the same way as in SetMonsterId; for example, 2.5
			// becomes 2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.onSkillEnd(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int showBeActiveEffByLeader(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MonsterController obj = (MonsterController)ToLua.CheckObject(L, 1, typeof(MonsterController));
			obj.showBeActiveEffByLeader();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check here. A non-Unity value in either slot makes the cast
			// throw, and that becomes a Lua error. The == below is Unity's overloaded operator, so
			// a destroyed object compares equal to null.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_monsterName(IntPtr L)
	{
		// o is declared outside the try so the catch block can tell whether the failure came from
		// a nil receiver.
		object o = null;

		try
		{
			// ToObject, unlike CheckObject, does not validate the type. A nil receiver casts to
			// null, and the field access then throws, which selects the nil-index message. A wrong
			// type throws on the cast and reports e.Message instead.
			o = ToLua.ToObject(L, 1);
			MonsterController obj = (MonsterController)o;
			string ret = obj.m_monsterName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_monsterName on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_percent(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MonsterController obj = (MonsterController)o;
			float ret = obj.percent;
			// The float field is widened to a double for Lua; values such as 0.1f come back with
			// float rounding visible, e.g. 0.100000001.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index percent on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_attackPointIndex(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MonsterController obj = (MonsterController)o;
			int ret = obj.m_attackPointIndex;
			// Pushed as a Lua integer, unlike the float fields, which use lua_pushnumber.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_attackPointIndex on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SpawnPosition(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MonsterController obj = (MonsterController)o;
			UnityEngine.Vector3 ret = obj.SpawnPosition;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index SpawnPosition on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_lifeTimeExplode(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MonsterController obj = (MonsterController)o;
			float ret = obj.m_lifeTimeExplode;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_lifeTimeExplode on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_aiParam(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MonsterController obj = (MonsterController)o;
			string ret = obj.m_aiParam;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_aiParam on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_monsterName(IntPtr L)
	{
		object o = null;

		try
		{
			// The receiver is resolved before the value is read. A nil receiver therefore reports
			// the nil-index message even when the value is also invalid.
			o = ToLua.ToObject(L, 1);
			MonsterController obj = (MonsterController)o;
			// CheckString raises an error for a value that is not a string, and the assignment is
			// then skipped.
			string arg0 = ToLua.CheckString(L, 2);
			obj.m_monsterName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_monsterName on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_percent(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MonsterController obj = (MonsterController)o;
			// The Lua double is narrowed to float, so precision beyond about seven significant
			// digits is lost.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.percent = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index percent on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_attackPointIndex(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MonsterController obj = (MonsterController)o;
			// Truncates toward zero like the method arguments above; -1.7 is stored as -1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.m_attackPointIndex = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_attackPointIndex on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_SpawnPosition(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MonsterController obj = (MonsterController)o;
			// ToVector3 reads the Lua vector in slot 2 without a Check-style validation.
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			obj.SpawnPosition = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index SpawnPosition on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_lifeTimeExplode(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MonsterController obj = (MonsterController)o;
			// Narrowed from double to float, as in set_percent.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.m_lifeTimeExplode = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_lifeTimeExplode on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_aiParam(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MonsterController obj = (MonsterController)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.m_aiParam = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_aiParam on a nil value" : e.Message);
		}
	}
}
