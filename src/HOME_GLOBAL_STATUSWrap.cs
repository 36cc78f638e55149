/// <summary>
/// Lets Lua scripts use the HOME_GLOBAL_STATUS enum. Register builds an enum table whose two fields
/// call getters that push the boxed member, and adds IntToEnum to turn a number back into the enum.
/// </summary>
public class HOME_GLOBAL_STATUSWrap
{
	public HOME_GLOBAL_STATUSWrap()
	{
	}
	public static void Register(LuaInterface.LuaState L)
	{
		// The RegVar and RegFunction calls must stay between BeginEnum and EndEnum.
		L.BeginEnum(typeof(HOME_GLOBAL_STATUS));
		L.RegVar("HGS_NORMAL", new LuaInterface.LuaCSFunction(HOME_GLOBAL_STATUSWrap.get_HGS_NORMAL), null);
		L.RegVar("HGS_CREATING", new LuaInterface.LuaCSFunction(HOME_GLOBAL_STATUSWrap.get_HGS_CREATING), null);
		L.RegFunction("IntToEnum", new LuaInterface.LuaCSFunction(HOME_GLOBAL_STATUSWrap.IntToEnum));
		L.EndEnum();
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_HGS_NORMAL(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, (System.Enum)HOME_GLOBAL_STATUS.HGS_NORMAL);
		// Returning 1 tells Lua that one value, the boxed enum, is left on the stack.
		return 1;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_HGS_CREATING(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, (System.Enum)HOME_GLOBAL_STATUS.HGS_CREATING);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int IntToEnum(System.IntPtr L)
	{
		// The first Lua argument is read as a double and truncated toward zero, so 1.9 becomes 1.
		int @int = (int)LuaInterface.LuaDLL.lua_tonumber(L, 1);
		HOME_GLOBAL_STATUS @enum = (HOME_GLOBAL_STATUS)@int;
		LuaInterface.ToLua.Push(L, (System.Enum)@enum);
		return 1;
	}
}
