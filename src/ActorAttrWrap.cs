/*
 * Binds ActorAttr into a Lua state through ToLua. Register declares the class with System.Object
 * as its base, a New constructor, __tostring, and a getter and setter for each of the seven float
 * fields. Every callback reads from the Lua stack: the ActorAttr is at index 1 and, for setters,
 * the new value is at index 2. Each returns how many values it pushed, which is one for New and
 * the getters and none for the setters. Each body is wrapped in try/catch and hands any exception
 * to LuaDLL.toluaL_exception, so a bad call reaches the script as a Lua error.
 */
using System;
using LuaInterface;

/// <summary>
/// Exposes ActorAttr to Lua, which builds a PvP actor's attributes with New and assigns them to
/// PVXActor.m_attr.
/// </summary>
public class ActorAttrWrap
{
	/// <summary>
	/// Must run on a state before any script calls ActorAttr.New or touches its fields. BeginClass
	/// and EndClass bracket the registrations, so every RegFunction and RegVar call has to stay
	/// between them.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(ActorAttr), typeof(System.Object));
		// New takes no arguments. The object it returns starts with speed and atk_speed at 1 and
		// the other five fields at 0.
		L.RegFunction("New", new LuaCSFunction(ActorAttrWrap._CreateActorAttr));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter and a setter under the field's own name, so a script reads
		// and writes attr.hp as if it were a plain table field.
		L.RegVar("hp", new LuaCSFunction(ActorAttrWrap.get_hp), new LuaCSFunction(ActorAttrWrap.set_hp));
		L.RegVar("upper_hp", new LuaCSFunction(ActorAttrWrap.get_upper_hp), new LuaCSFunction(ActorAttrWrap.set_upper_hp));
		L.RegVar("mp", new LuaCSFunction(ActorAttrWrap.get_mp), new LuaCSFunction(ActorAttrWrap.set_mp));
		L.RegVar("upper_mp", new LuaCSFunction(ActorAttrWrap.get_upper_mp), new LuaCSFunction(ActorAttrWrap.set_upper_mp));
		L.RegVar("energy", new LuaCSFunction(ActorAttrWrap.get_energy), new LuaCSFunction(ActorAttrWrap.set_energy));
		L.RegVar("speed", new LuaCSFunction(ActorAttrWrap.get_speed), new LuaCSFunction(ActorAttrWrap.set_speed));
		L.RegVar("atk_speed", new LuaCSFunction(ActorAttrWrap.get_atk_speed), new LuaCSFunction(ActorAttrWrap.set_atk_speed));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateActorAttr(IntPtr L)
	{
		int result;
		try
		{
			// The argument count must be exactly 0, so ActorAttr.New(1) fails here before any
			// object is made.
			ToLua.CheckArgsCount(L, 0);
			ActorAttr actorAttr = new ActorAttr();
			ToLua.PushObject(L, actorAttr);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_hp(IntPtr L)
	{
		// obj is declared outside the try so that the catch can tell a nil receiver from other
		// failures and pick its message.
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// A receiver of another type makes this cast throw, and the catch then passes on the
			// InvalidCastException's own message.
			ActorAttr actorAttr = (ActorAttr)obj;
			// The float is widened to double for Lua's number type without loss, so 0.1f reads
			// back as the double nearest 0.1f, which is slightly above 0.1.
			LuaDLL.lua_pushnumber(L, (double)actorAttr.hp);
			result = 1;
		}
		catch (Exception e)
		{
			// When the receiver is nil, obj stays null and the field access throws. The script
			// then sees the nil-index message instead of the NullReferenceException text.
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index hp on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_upper_hp(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ActorAttr actorAttr = (ActorAttr)obj;
			LuaDLL.lua_pushnumber(L, (double)actorAttr.upper_hp);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index upper_hp on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_mp(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ActorAttr actorAttr = (ActorAttr)obj;
			LuaDLL.lua_pushnumber(L, (double)actorAttr.mp);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index mp on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_upper_mp(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ActorAttr actorAttr = (ActorAttr)obj;
			LuaDLL.lua_pushnumber(L, (double)actorAttr.upper_mp);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index upper_mp on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_energy(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ActorAttr actorAttr = (ActorAttr)obj;
			LuaDLL.lua_pushnumber(L, (double)actorAttr.energy);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index energy on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_speed(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ActorAttr actorAttr = (ActorAttr)obj;
			LuaDLL.lua_pushnumber(L, (double)actorAttr.speed);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index speed on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_atk_speed(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ActorAttr actorAttr = (ActorAttr)obj;
			// An object made by New that no one has assigned still reports atk_speed as 1 here.
			LuaDLL.lua_pushnumber(L, (double)actorAttr.atk_speed);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index atk_speed on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_hp(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ActorAttr actorAttr = (ActorAttr)obj;
			// Index 2 must be a number. The double is narrowed to float, so writing 0.1 stores
			// 0.1f, and a later read of hp does not return exactly 0.1.
			actorAttr.hp = (float)LuaDLL.luaL_checknumber(L, 2);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index hp on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_upper_hp(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ActorAttr actorAttr = (ActorAttr)obj;
			actorAttr.upper_hp = (float)LuaDLL.luaL_checknumber(L, 2);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index upper_hp on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_mp(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ActorAttr actorAttr = (ActorAttr)obj;
			actorAttr.mp = (float)LuaDLL.luaL_checknumber(L, 2);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index mp on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_upper_mp(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ActorAttr actorAttr = (ActorAttr)obj;
			actorAttr.upper_mp = (float)LuaDLL.luaL_checknumber(L, 2);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index upper_mp on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_energy(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ActorAttr actorAttr = (ActorAttr)obj;
			actorAttr.energy = (float)LuaDLL.luaL_checknumber(L, 2);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index energy on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_speed(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ActorAttr actorAttr = (ActorAttr)obj;
			// There is no range check, so a script may store 0 or a negative speed and it goes
			// into the field unchanged.
			actorAttr.speed = (float)LuaDLL.luaL_checknumber(L, 2);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index speed on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_atk_speed(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ActorAttr actorAttr = (ActorAttr)obj;
			// As with speed, any number is stored as given, including 0.
			actorAttr.atk_speed = (float)LuaDLL.luaL_checknumber(L, 2);
			result = 0;
		}
		catch (Exception e)
		{
			// As in every accessor here, a nil receiver gets the message that names this field.
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index atk_speed on a nil value" : e.Message);
		}
		return result;
	}
}
