/// <summary>
/// Binds UILuaController to Lua through tolua. Lua scripts can hand the component Lua functions for
/// its awake, start, destroy, fixed-update and transmit-table hooks, pass it object arrays, look up
/// Transforms by name or index, and store and fetch values by string key. Register must run against
/// a LuaState before Lua code uses the type. Each callback follows the Lua C-function contract:
/// read arguments from the stack at L, call the component, push results and return their count. Any
/// managed exception is converted to a Lua error inside the callback.
/// </summary>
public class UILuaControllerWrap
{
	public UILuaControllerWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		// Registration must stay bracketed by BeginClass and EndClass. MonoBehaviour is given as
		// base so this class is linked to the base type's bindings.
		L.BeginClass(typeof(UILuaController), typeof(UnityEngine.MonoBehaviour), null);
		// The five Set...Func bindings share one shape: they take a controller and a Lua function,
		// and they return nothing to Lua.
		L.RegFunction("SetAwakeFunc", new LuaInterface.LuaCSFunction(UILuaControllerWrap.SetAwakeFunc));
		L.RegFunction("SetStartFunc", new LuaInterface.LuaCSFunction(UILuaControllerWrap.SetStartFunc));
		L.RegFunction("SetDestroyFunc", new LuaInterface.LuaCSFunction(UILuaControllerWrap.SetDestroyFunc));
		L.RegFunction("SetFixedUpdateFunc", new LuaInterface.LuaCSFunction(UILuaControllerWrap.SetFixedUpdateFunc));
		L.RegFunction("SetTransmitTableFunc", new LuaInterface.LuaCSFunction(UILuaControllerWrap.SetTransmitTableFunc));
		L.RegFunction("TransmitObjs", new LuaInterface.LuaCSFunction(UILuaControllerWrap.TransmitObjs));
		L.RegFunction("GetTransform", new LuaInterface.LuaCSFunction(UILuaControllerWrap.GetTransform));
		L.RegFunction("SetObject", new LuaInterface.LuaCSFunction(UILuaControllerWrap.SetObject));
		L.RegFunction("GetObject", new LuaInterface.LuaCSFunction(UILuaControllerWrap.GetObject));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(UILuaControllerWrap.op_Equality));
		// __tostring reuses tolua's generic op_ToString instead of a type-specific callback.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Lua field names are case-sensitive and must match these strings exactly. This class
		// exposes m_LuaFileName and m_ArrTransform with capitals, but m_arrPair in lower case.
		L.RegVar("m_LuaFileName", new LuaInterface.LuaCSFunction(UILuaControllerWrap.get_m_LuaFileName), new LuaInterface.LuaCSFunction(UILuaControllerWrap.set_m_LuaFileName));
		L.RegVar("m_ArrTransform", new LuaInterface.LuaCSFunction(UILuaControllerWrap.get_m_ArrTransform), new LuaInterface.LuaCSFunction(UILuaControllerWrap.set_m_ArrTransform));
		L.RegVar("m_arrPair", new LuaInterface.LuaCSFunction(UILuaControllerWrap.get_m_arrPair), new LuaInterface.LuaCSFunction(UILuaControllerWrap.set_m_arrPair));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetAwakeFunc(System.IntPtr L)
	{
		int result;
		try
		{
			// CheckArgsCount rejects any call that does not pass exactly a controller and one
			// function. The colon syntax ctrl:SetAwakeFunc(f) supplies the controller as argument
			// 1. Unlike the ToObject used by the field accessors, CheckObject verifies that
			// argument 1 is a UILuaController before the cast.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UILuaController uILuaController = (UILuaController)LuaInterface.ToLua.CheckObject(L, 1, typeof(UILuaController));
			// CheckLuaFunction requires a function at index 2 and wraps it as the LuaFunction
			// handed to the component.
			LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			uILuaController.SetAwakeFunc(func);
			// Returns 0 because the setter gives nothing back to Lua.
			result = 0;
		}
		catch (System.Exception e)
		{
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
			// Same argument checks as SetAwakeFunc; only the component method called differs.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UILuaController uILuaController = (UILuaController)LuaInterface.ToLua.CheckObject(L, 1, typeof(UILuaController));
			LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			uILuaController.SetStartFunc(func);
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
			// Same two-argument validation; the Lua function is passed to SetDestroyFunc.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UILuaController uILuaController = (UILuaController)LuaInterface.ToLua.CheckObject(L, 1, typeof(UILuaController));
			LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			uILuaController.SetDestroyFunc(func);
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
			// Same two-argument validation; the Lua function is passed to SetFixedUpdateFunc.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UILuaController uILuaController = (UILuaController)LuaInterface.ToLua.CheckObject(L, 1, typeof(UILuaController));
			LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			uILuaController.SetFixedUpdateFunc(func);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetTransmitTableFunc(System.IntPtr L)
	{
		int result;
		try
		{
			// Same two-argument validation; the Lua function is passed to SetTransmitTableFunc.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UILuaController uILuaController = (UILuaController)LuaInterface.ToLua.CheckObject(L, 1, typeof(UILuaController));
			LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			uILuaController.SetTransmitTableFunc(func);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int TransmitObjs(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UILuaController uILuaController = (UILuaController)LuaInterface.ToLua.CheckObject(L, 1, typeof(UILuaController));
			// The non-generic CheckObjectArray produces an object[], so the signature places no
			// single element type on what Lua passes.
			object[] objs = LuaInterface.ToLua.CheckObjectArray(L, 2);
			uILuaController.TransmitObjs(objs);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetTransform(System.IntPtr L)
	{
		int result;
		try
		{
			// Overloads are resolved by count and types, with the string form tested first. A
			// second argument accepted as a string is therefore looked up by name and never by
			// index.
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			if (num == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UILuaController), typeof(string)))
			{
				UILuaController uILuaController = (UILuaController)LuaInterface.ToLua.ToObject(L, 1);
				string @string = LuaInterface.ToLua.ToString(L, 2);
				UnityEngine.Transform o = uILuaController.GetTransform(@string);
				LuaInterface.ToLua.Push(L, o);
				result = 1;
			}
			else if (num == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UILuaController), typeof(int)))
			{
				UILuaController uILuaController2 = (UILuaController)LuaInterface.ToLua.ToObject(L, 1);
				// The double from lua_tonumber is truncated toward zero: 0.9 becomes index 0 and
				// 3.5 becomes 3.
				int index = (int)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				UnityEngine.Transform o2 = uILuaController2.GetTransform(index);
				LuaInterface.ToLua.Push(L, o2);
				result = 1;
			}
			else
			{
				// Reached when the argument count is not 2 or the types match neither overload.
				// The message names the class and method for the Lua error.
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UILuaController.GetTransform");
			}
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetObject(System.IntPtr L)
	{
		int result;
		try
		{
			// SetObject requires exactly three arguments: the controller, a key validated by
			// CheckString, and any Lua value. ToVarObject converts argument 3 without a type
			// check, so whatever Lua passed is handed on as an object.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UILuaController uILuaController = (UILuaController)LuaInterface.ToLua.CheckObject(L, 1, typeof(UILuaController));
			string key = LuaInterface.ToLua.CheckString(L, 2);
			object obj = LuaInterface.ToLua.ToVarObject(L, 3);
			uILuaController.SetObject(key, obj);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetObject(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UILuaController uILuaController = (UILuaController)LuaInterface.ToLua.CheckObject(L, 1, typeof(UILuaController));
			string key = LuaInterface.ToLua.CheckString(L, 2);
			// The stored value is pushed through the object overload of Push, which chooses the
			// Lua representation from the value's runtime type.
			object @object = uILuaController.GetObject(key);
			LuaInterface.ToLua.Push(L, @object);
			result = 1;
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
			// Unity's overloaded == applies here, so a destroyed controller compares equal to
			// null. A non-Unity operand fails the cast and becomes a Lua error.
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

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_LuaFileName(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UILuaController uILuaController = (UILuaController)obj;
			string str = uILuaController.m_LuaFileName;
			// lua_pushstring pushes the file name as a Lua string, and the getter returns 1 for
			// that single value.
			LuaInterface.LuaDLL.lua_pushstring(L, str);
			result = 1;
		}
		catch (System.Exception e)
		{
			// The nil-index message is used only when obj was never set to a non-null value. That
			// covers a nil receiver, whose field access throws after the null cast succeeds, and a
			// throwing ToObject.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_LuaFileName on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_ArrTransform(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UILuaController uILuaController = (UILuaController)obj;
			UnityEngine.Transform[] m_ArrTransform = uILuaController.m_ArrTransform;
			LuaInterface.ToLua.Push(L, m_ArrTransform);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_ArrTransform on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_arrPair(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UILuaController uILuaController = (UILuaController)obj;
			UILuaController.Pair[] m_arrPair = uILuaController.m_arrPair;
			LuaInterface.ToLua.Push(L, m_arrPair);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_arrPair on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_LuaFileName(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UILuaController uILuaController = (UILuaController)obj;
			// CheckString runs before the assignment, so a non-string argument leaves
			// m_LuaFileName untouched.
			string m_LuaFileName = LuaInterface.ToLua.CheckString(L, 2);
			uILuaController.m_LuaFileName = m_LuaFileName;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_LuaFileName on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_ArrTransform(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UILuaController uILuaController = (UILuaController)obj;
			// CheckObjectArray<Transform> converts argument 2. A failed conversion reaches the
			// catch before the field is written.
			UnityEngine.Transform[] m_ArrTransform = LuaInterface.ToLua.CheckObjectArray<UnityEngine.Transform>(L, 2);
			uILuaController.m_ArrTransform = m_ArrTransform;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_ArrTransform on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_arrPair(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UILuaController uILuaController = (UILuaController)obj;
			// UILuaController.Pair is nested in this controller, so it is a different C# type from
			// UILuaBehaviour.Pair and UILuaTransform.Pair. The array checked here is of this
			// class's Pair.
			UILuaController.Pair[] m_arrPair = LuaInterface.ToLua.CheckObjectArray<UILuaController.Pair>(L, 2);
			uILuaController.m_arrPair = m_arrPair;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_arrPair on a nil value");
		}
		return result;
	}
}
