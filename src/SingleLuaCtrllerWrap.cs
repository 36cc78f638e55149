/// <summary>
/// Exposes SingleLuaCtrller to Lua: the setters through which LuaObjGenerate.GenerateObj attaches the
/// lifecycle functions. Room and DoorManager name it as their base. Each callback returns the number of
/// values it pushed and reports C# exceptions as Lua errors.
/// </summary>
public class SingleLuaCtrllerWrap
{
	public SingleLuaCtrllerWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		// MonoBehaviour is the base, so names not registered here resolve through that class.
		L.BeginClass(typeof(SingleLuaCtrller), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("SetAwakeFunc", new LuaInterface.LuaCSFunction(SingleLuaCtrllerWrap.SetAwakeFunc));
		L.RegFunction("SetStartFunc", new LuaInterface.LuaCSFunction(SingleLuaCtrllerWrap.SetStartFunc));
		L.RegFunction("SetDestroyFunc", new LuaInterface.LuaCSFunction(SingleLuaCtrllerWrap.SetDestroyFunc));
		L.RegFunction("SetFixedUpdateFunc", new LuaInterface.LuaCSFunction(SingleLuaCtrllerWrap.SetFixedUpdateFunc));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(SingleLuaCtrllerWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetAwakeFunc(System.IntPtr L)
	{
		int result;
		try
		{
			// The count is the controller at index 1 and the callback at 2, so Lua calls
			// ctrl:SetAwakeFunc(fn).
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SingleLuaCtrller singleLuaCtrller = (SingleLuaCtrller)LuaInterface.ToLua.CheckObject(L, 1, typeof(SingleLuaCtrller));
			LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			singleLuaCtrller.SetAwakeFunc(func);
			// No values are pushed back. The result goes through one return so the catch can
			// replace it.
			result = 0;
		}
		catch (System.Exception e)
		{
			// toluaL_exception turns the C# exception into a Lua error, and the count it returns
			// is what this callback hands back.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetStartFunc(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SingleLuaCtrller singleLuaCtrller = (SingleLuaCtrller)LuaInterface.ToLua.CheckObject(L, 1, typeof(SingleLuaCtrller));
			LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			singleLuaCtrller.SetStartFunc(func);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetDestroyFunc(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SingleLuaCtrller singleLuaCtrller = (SingleLuaCtrller)LuaInterface.ToLua.CheckObject(L, 1, typeof(SingleLuaCtrller));
			LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			singleLuaCtrller.SetDestroyFunc(func);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetFixedUpdateFunc(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SingleLuaCtrller singleLuaCtrller = (SingleLuaCtrller)LuaInterface.ToLua.CheckObject(L, 1, typeof(SingleLuaCtrller));
			LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			singleLuaCtrller.SetFixedUpdateFunc(func);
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
			// This is the same comparison as PetController's __eq: UnityEngine.Object's ==, under
			// which a destroyed component equals null.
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
