/*
 * Exposes the HOME_BUILD_TYPE enum to Lua scripts through ToLua. Register builds an enum table:
 * between BeginEnum and EndEnum it binds each member name to a static getter that pushes the
 * matching enum value, then adds IntToEnum for turning a number back into the enum. None of the
 * getters read arguments or share state. Each one leaves exactly one value on the Lua stack.
 * Register has to run against a LuaState before Lua code can read these names.
 */
using System;
using LuaInterface;

/// <summary>
/// Has only static methods and no fields, so nothing is instantiated and no state carries over
/// between calls or between LuaStates.
/// </summary>
public class HOME_BUILD_TYPEWrap
{
	/// <summary>
	/// The string given to each RegVar is the key Lua code indexes, and it is paired by hand with
	/// its getter. Renaming or removing a C# member means updating both the string and the getter:
	/// a stale getter stops compiling, and a stale string leaves Lua reading the old key.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Opens the enum's table. Every RegVar and RegFunction below registers into it until
		// EndEnum, so new members belong between these two calls.
		L.BeginEnum(typeof(HOME_BUILD_TYPE));
		// Each entry passes a getter and null for the setter, so Lua gets a value to read and no
		// C# code runs on assignment.
		L.RegVar("HBT_CRYSTAL_TOWER", new LuaCSFunction(get_HBT_CRYSTAL_TOWER), null);
		L.RegVar("HBT_MINE", new LuaCSFunction(get_HBT_MINE), null);
		L.RegVar("HBT_MARKET", new LuaCSFunction(get_HBT_MARKET), null);
		L.RegVar("HBT_LOBBY", new LuaCSFunction(get_HBT_LOBBY), null);
		L.RegVar("HBT_GOLD_WORKSHOP", new LuaCSFunction(get_HBT_GOLD_WORKSHOP), null);
		L.RegVar("HBT_ATTRIBUTE_BUILD", new LuaCSFunction(get_HBT_ATTRIBUTE_BUILD), null);
		L.RegVar("HBT_WISH_POOL", new LuaCSFunction(get_HBT_WISH_POOL), null);
		L.RegVar("HBT_REFINE_POOL", new LuaCSFunction(get_HBT_REFINE_POOL), null);
		L.RegVar("HBT_TRADE_CENTER", new LuaCSFunction(get_HBT_TRADE_CENTER), null);
		L.RegVar("HBT_BIG_GOLD", new LuaCSFunction(get_HBT_BIG_GOLD), null);
		L.RegVar("HBT_CRYSTAL_SHOP", new LuaCSFunction(get_HBT_CRYSTAL_SHOP), null);
		L.RegVar("HBT_FEAST_LOBBY", new LuaCSFunction(get_HBT_FEAST_LOBBY), null);
		L.RegVar("HBT_CRYSTAL_MINE", new LuaCSFunction(get_HBT_CRYSTAL_MINE), null);
		L.RegVar("HBT_CRYSTAL_POOL", new LuaCSFunction(get_HBT_CRYSTAL_POOL), null);
		L.RegVar("HBT_POWER_TOWER", new LuaCSFunction(get_HBT_POWER_TOWER), null);
		L.RegVar("HBT_LIFE_TOWER", new LuaCSFunction(get_HBT_LIFE_TOWER), null);
		L.RegVar("HBT_CRITICAL_TOWER", new LuaCSFunction(get_HBT_CRITICAL_TOWER), null);
		L.RegVar("HBT_STEEL_TOWER", new LuaCSFunction(get_HBT_STEEL_TOWER), null);
		L.RegVar("HBT_MAGIC_TOWER", new LuaCSFunction(get_HBT_MAGIC_TOWER), null);
		L.RegVar("HBT_DODGE_TOWER", new LuaCSFunction(get_HBT_DODGE_TOWER), null);
		L.RegVar("HBT_HIT_TOWER", new LuaCSFunction(get_HBT_HIT_TOWER), null);
		L.RegVar("HBT_TOUGHNESS_TOWER", new LuaCSFunction(get_HBT_TOUGHNESS_TOWER), null);
		L.RegVar("HBT_AIRSHIP", new LuaCSFunction(get_HBT_AIRSHIP), null);
		L.RegVar("HBT_MONSTER", new LuaCSFunction(get_HBT_MONSTER), null);
		L.RegVar("HBT_GIFT_BAG", new LuaCSFunction(get_HBT_GIFT_BAG), null);
		// The decorate series starts with an unsuffixed HBT_DECORATE and continues with _2 through
		// _19, which makes 19 names. Lua code that builds these keys from a number has to treat
		// the first one separately.
		L.RegVar("HBT_DECORATE", new LuaCSFunction(get_HBT_DECORATE), null);
		L.RegVar("HBT_DECORATE_2", new LuaCSFunction(get_HBT_DECORATE_2), null);
		L.RegVar("HBT_DECORATE_3", new LuaCSFunction(get_HBT_DECORATE_3), null);
		L.RegVar("HBT_DECORATE_4", new LuaCSFunction(get_HBT_DECORATE_4), null);
		L.RegVar("HBT_DECORATE_5", new LuaCSFunction(get_HBT_DECORATE_5), null);
		L.RegVar("HBT_DECORATE_6", new LuaCSFunction(get_HBT_DECORATE_6), null);
		L.RegVar("HBT_DECORATE_7", new LuaCSFunction(get_HBT_DECORATE_7), null);
		L.RegVar("HBT_DECORATE_8", new LuaCSFunction(get_HBT_DECORATE_8), null);
		L.RegVar("HBT_DECORATE_9", new LuaCSFunction(get_HBT_DECORATE_9), null);
		L.RegVar("HBT_DECORATE_10", new LuaCSFunction(get_HBT_DECORATE_10), null);
		L.RegVar("HBT_DECORATE_11", new LuaCSFunction(get_HBT_DECORATE_11), null);
		L.RegVar("HBT_DECORATE_12", new LuaCSFunction(get_HBT_DECORATE_12), null);
		L.RegVar("HBT_DECORATE_13", new LuaCSFunction(get_HBT_DECORATE_13), null);
		L.RegVar("HBT_DECORATE_14", new LuaCSFunction(get_HBT_DECORATE_14), null);
		L.RegVar("HBT_DECORATE_15", new LuaCSFunction(get_HBT_DECORATE_15), null);
		L.RegVar("HBT_DECORATE_16", new LuaCSFunction(get_HBT_DECORATE_16), null);
		L.RegVar("HBT_DECORATE_17", new LuaCSFunction(get_HBT_DECORATE_17), null);
		L.RegVar("HBT_DECORATE_18", new LuaCSFunction(get_HBT_DECORATE_18), null);
		L.RegVar("HBT_DECORATE_19", new LuaCSFunction(get_HBT_DECORATE_19), null);
		// Registered with RegFunction rather than RegVar, so Lua calls IntToEnum with an argument
		// instead of reading it as a value.
		L.RegFunction("IntToEnum", new LuaCSFunction(HOME_BUILD_TYPEWrap.IntToEnum));
		// Closes the table opened by BeginEnum, which ends registration for this enum.
		L.EndEnum();
	}

	/// <summary>
	/// Lua calls this static method from native code through the LuaCSFunction delegate. The
	/// attribute lets ahead-of-time compiled platforms generate a native entry point for it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_CRYSTAL_TOWER(IntPtr L)
	{
		// The stack handle is only the target of the push. No arguments are read, so every call
		// yields the same fixed member.
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_CRYSTAL_TOWER);
		// Returning 1 tells Lua that one result, the value just pushed, is on the stack. Every
		// getter in this class follows this pattern.
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_MINE(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_MINE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_MARKET(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_MARKET);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_LOBBY(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_LOBBY);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_GOLD_WORKSHOP(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_GOLD_WORKSHOP);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_ATTRIBUTE_BUILD(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_ATTRIBUTE_BUILD);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_WISH_POOL(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_WISH_POOL);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_REFINE_POOL(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_REFINE_POOL);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_TRADE_CENTER(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_TRADE_CENTER);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_BIG_GOLD(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_BIG_GOLD);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_CRYSTAL_SHOP(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_CRYSTAL_SHOP);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_FEAST_LOBBY(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_FEAST_LOBBY);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_CRYSTAL_MINE(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_CRYSTAL_MINE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_CRYSTAL_POOL(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_CRYSTAL_POOL);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_POWER_TOWER(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_POWER_TOWER);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_LIFE_TOWER(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_LIFE_TOWER);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_CRITICAL_TOWER(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_CRITICAL_TOWER);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_STEEL_TOWER(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_STEEL_TOWER);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_MAGIC_TOWER(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_MAGIC_TOWER);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_DODGE_TOWER(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_DODGE_TOWER);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_HIT_TOWER(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_HIT_TOWER);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_TOUGHNESS_TOWER(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_TOUGHNESS_TOWER);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_AIRSHIP(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_AIRSHIP);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_MONSTER(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_MONSTER);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_GIFT_BAG(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_GIFT_BAG);
		return 1;
	}

	/// <summary>
	/// Same shape as every getter above. Adding a member to the Lua table takes a getter like this
	/// one plus a matching RegVar line in Register.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_DECORATE(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_DECORATE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_DECORATE_2(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_DECORATE_2);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_DECORATE_3(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_DECORATE_3);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_DECORATE_4(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_DECORATE_4);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_DECORATE_5(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_DECORATE_5);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_DECORATE_6(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_DECORATE_6);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_DECORATE_7(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_DECORATE_7);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_DECORATE_8(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_DECORATE_8);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_DECORATE_9(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_DECORATE_9);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_DECORATE_10(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_DECORATE_10);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_DECORATE_11(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_DECORATE_11);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_DECORATE_12(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_DECORATE_12);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_DECORATE_13(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_DECORATE_13);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_DECORATE_14(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_DECORATE_14);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_DECORATE_15(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_DECORATE_15);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_DECORATE_16(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_DECORATE_16);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_DECORATE_17(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_DECORATE_17);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_DECORATE_18(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_DECORATE_18);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBT_DECORATE_19(IntPtr L)
	{
		ToLua.Push(L, HOME_BUILD_TYPE.HBT_DECORATE_19);
		return 1;
	}

	/// <summary>
	/// Converts the first Lua argument into a HOME_BUILD_TYPE and returns it to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		// lua_tonumber returns a double, and the int cast truncates toward zero, so 3.7 becomes 3
		// and -2.5 becomes -2. Under the Lua API, a missing or non-numeric argument reads as 0.
		int num = (int)LuaDLL.lua_tonumber(L, 1);
		// The cast does not check that num matches a declared member. An unmatched number gives
		// back an unnamed enum value instead of raising an error.
		HOME_BUILD_TYPE o = (HOME_BUILD_TYPE)num;
		ToLua.Push(L, o);
		// One result: the converted value pushed on the line above.
		return 1;
	}
}
