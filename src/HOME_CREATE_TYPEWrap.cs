/*
 * Exposes the three HOME_CREATE_TYPE members to Lua as read-only values, plus IntToEnum for
 * converting numbers.
 */
using System;
using LuaInterface;

public class HOME_CREATE_TYPEWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(HOME_CREATE_TYPE));
		L.RegVar("HCT_RESTORE_ALL", new LuaCSFunction(get_HCT_RESTORE_ALL), null);
		L.RegVar("HCT_HAND_CREATE", new LuaCSFunction(get_HCT_HAND_CREATE), null);
		L.RegVar("HCT_DEFAULT_CREATE", new LuaCSFunction(get_HCT_DEFAULT_CREATE), null);
		L.RegFunction("IntToEnum", new LuaCSFunction(HOME_CREATE_TYPEWrap.IntToEnum));
		L.EndEnum();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HCT_RESTORE_ALL(IntPtr L)
	{
		ToLua.Push(L, HOME_CREATE_TYPE.HCT_RESTORE_ALL);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HCT_HAND_CREATE(IntPtr L)
	{
		ToLua.Push(L, HOME_CREATE_TYPE.HCT_HAND_CREATE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HCT_DEFAULT_CREATE(IntPtr L)
	{
		ToLua.Push(L, HOME_CREATE_TYPE.HCT_DEFAULT_CREATE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		// Truncates toward zero, so 2.8 becomes 2. A non-numeric argument reads as 0.
		int num = (int)LuaDLL.lua_tonumber(L, 1);
		// Not checked against the three declared members.
		HOME_CREATE_TYPE o = (HOME_CREATE_TYPE)num;
		ToLua.Push(L, o);
		return 1;
	}
}
