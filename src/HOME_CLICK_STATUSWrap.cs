/*
 * Exposes the HOME_CLICK_STATUS enum to Lua through ToLua. Register opens an enum table, binds
 * each member name to a read-only getter that pushes that member, and adds IntToEnum for
 * converting numbers back into the enum.
 */
using System;
using LuaInterface;

public class HOME_CLICK_STATUSWrap
{
	/// <summary>
	/// Registrations go into the table opened by BeginEnum until EndEnum. A new member needs both a
	/// RegVar line here and a getter below.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(HOME_CLICK_STATUS));
		// The null argument means no setter, so Lua can read this entry but no C# code handles
		// assignment.
		L.RegVar("HBS_UNSELECTED", new LuaCSFunction(get_HBS_UNSELECTED), null);
		L.RegVar("HBS_RESULT", new LuaCSFunction(get_HBS_RESULT), null);
		L.RegVar("HBS_SELECTED", new LuaCSFunction(get_HBS_SELECTED), null);
		L.RegVar("HBS_DRAG", new LuaCSFunction(get_HBS_DRAG), null);
		L.RegVar("HBS_LEVEL_UP", new LuaCSFunction(get_HBS_LEVEL_UP), null);
		L.RegVar("HBS_LEVEL_UP_EDIT", new LuaCSFunction(get_HBS_LEVEL_UP_EDIT), null);
		L.RegVar("HBS_ON_CREATE", new LuaCSFunction(get_HBS_ON_CREATE), null);
		L.RegVar("HBS_WISHING", new LuaCSFunction(get_HBS_WISHING), null);
		L.RegVar("HBS_HELP_UPGRADE", new LuaCSFunction(get_HBS_HELP_UPGRADE), null);
		L.RegVar("HBS_JOIN_BANQUET", new LuaCSFunction(get_HBS_JOIN_BANQUET), null);
		L.RegVar("HBS_MONSTER_KILL", new LuaCSFunction(get_HBS_MONSTER_KILL), null);
		L.RegVar("HBS_GIFT_GET", new LuaCSFunction(get_HBS_GIFT_GET), null);
		L.RegVar("HBS_HAS_TIP", new LuaCSFunction(get_HBS_HAS_TIP), null);
		// Callable from Lua as a function taking one number, unlike the members above, which are
		// read as values.
		L.RegFunction("IntToEnum", new LuaCSFunction(HOME_CLICK_STATUSWrap.IntToEnum));
		L.EndEnum();
	}

	/// <summary>
	/// Lets ahead-of-time compiled platforms generate a native entry point, because Lua calls this
	/// method from native code.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBS_UNSELECTED(IntPtr L)
	{
		ToLua.Push(L, HOME_CLICK_STATUS.HBS_UNSELECTED);
		// Returning 1 reports one result on the Lua stack, the member pushed above.
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBS_RESULT(IntPtr L)
	{
		ToLua.Push(L, HOME_CLICK_STATUS.HBS_RESULT);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBS_SELECTED(IntPtr L)
	{
		ToLua.Push(L, HOME_CLICK_STATUS.HBS_SELECTED);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBS_DRAG(IntPtr L)
	{
		ToLua.Push(L, HOME_CLICK_STATUS.HBS_DRAG);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBS_LEVEL_UP(IntPtr L)
	{
		ToLua.Push(L, HOME_CLICK_STATUS.HBS_LEVEL_UP);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBS_LEVEL_UP_EDIT(IntPtr L)
	{
		ToLua.Push(L, HOME_CLICK_STATUS.HBS_LEVEL_UP_EDIT);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBS_ON_CREATE(IntPtr L)
	{
		ToLua.Push(L, HOME_CLICK_STATUS.HBS_ON_CREATE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBS_WISHING(IntPtr L)
	{
		ToLua.Push(L, HOME_CLICK_STATUS.HBS_WISHING);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBS_HELP_UPGRADE(IntPtr L)
	{
		ToLua.Push(L, HOME_CLICK_STATUS.HBS_HELP_UPGRADE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBS_JOIN_BANQUET(IntPtr L)
	{
		ToLua.Push(L, HOME_CLICK_STATUS.HBS_JOIN_BANQUET);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBS_MONSTER_KILL(IntPtr L)
	{
		ToLua.Push(L, HOME_CLICK_STATUS.HBS_MONSTER_KILL);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBS_GIFT_GET(IntPtr L)
	{
		ToLua.Push(L, HOME_CLICK_STATUS.HBS_GIFT_GET);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HBS_HAS_TIP(IntPtr L)
	{
		ToLua.Push(L, HOME_CLICK_STATUS.HBS_HAS_TIP);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		// The double from lua_tonumber truncates toward zero, so 1.9 becomes 1. A missing or
		// non-numeric argument reads as 0.
		int num = (int)LuaDLL.lua_tonumber(L, 1);
		// There is no range check, so a number that matches no member still converts, as an
		// unnamed value.
		HOME_CLICK_STATUS o = (HOME_CLICK_STATUS)num;
		ToLua.Push(L, o);
		return 1;
	}
}
