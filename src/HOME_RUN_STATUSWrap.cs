/// <summary>
/// Lets Lua scripts use the four HOME_RUN_STATUS members. Register opens an enum table, binds each
/// member name to a getter that pushes the boxed value, and adds IntToEnum for turning numbers back
/// into the enum. Each callback gets the raw Lua state pointer and returns how many results it
/// pushed.
/// </summary>
public class HOME_RUN_STATUSWrap
{
	public HOME_RUN_STATUSWrap()
	{
	}
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginEnum must come first and EndEnum last, with every registration in between.
		L.BeginEnum(typeof(HOME_RUN_STATUS));
		// Each field gets a getter and no setter.
		L.RegVar("HRS_NORMAL_RUN", new LuaInterface.LuaCSFunction(HOME_RUN_STATUSWrap.get_HRS_NORMAL_RUN), null);
		L.RegVar("HRS_BUILDING", new LuaInterface.LuaCSFunction(HOME_RUN_STATUSWrap.get_HRS_BUILDING), null);
		L.RegVar("HRS_LEVEL_UP", new LuaInterface.LuaCSFunction(HOME_RUN_STATUSWrap.get_HRS_LEVEL_UP), null);
		L.RegVar("HRS_WISHING", new LuaInterface.LuaCSFunction(HOME_RUN_STATUSWrap.get_HRS_WISHING), null);
		L.RegFunction("IntToEnum", new LuaInterface.LuaCSFunction(HOME_RUN_STATUSWrap.IntToEnum));
		L.EndEnum();
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_HRS_NORMAL_RUN(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, (System.Enum)HOME_RUN_STATUS.HRS_NORMAL_RUN);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_HRS_BUILDING(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, (System.Enum)HOME_RUN_STATUS.HRS_BUILDING);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_HRS_LEVEL_UP(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, (System.Enum)HOME_RUN_STATUS.HRS_LEVEL_UP);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_HRS_WISHING(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, (System.Enum)HOME_RUN_STATUS.HRS_WISHING);
		// One pushed value means a return count of 1.
		return 1;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int IntToEnum(System.IntPtr L)
	{
		// lua_tonumber yields 0 for a non-numeric argument, and the int cast drops any fraction,
		// so 3.5 becomes 3.
		int @int = (int)LuaInterface.LuaDLL.lua_tonumber(L, 1);
		// The cast accepts any int, including one that matches no named member.
		HOME_RUN_STATUS @enum = (HOME_RUN_STATUS)@int;
		LuaInterface.ToLua.Push(L, (System.Enum)@enum);
		return 1;
	}
}
