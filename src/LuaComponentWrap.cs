/// <summary>
/// Exposes LuaComponent to Lua: SetLuaTable hands the component the table whose Start and Update it
/// calls. Each callback returns the number of values it pushed and reports C# exceptions as Lua errors.
/// </summary>
public class LuaComponentWrap
{
	public LuaComponentWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(LuaComponent), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("SetLuaTable", new LuaInterface.LuaCSFunction(LuaComponentWrap.SetLuaTable));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(LuaComponentWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetLuaTable(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaComponent luaComponent = (LuaComponent)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaComponent));
			LuaInterface.LuaTable table = LuaInterface.ToLua.CheckLuaTable(L, 2);
			luaComponent.SetLuaTable(table);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object object1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object object2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool flag = object1 == object2;
			LuaInterface.LuaDLL.lua_pushboolean(L, flag);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
