/// <summary>
/// Exposes UILuaBehaviour to Lua scripts through the tolua binding layer. Register declares the
/// class with MonoBehaviour as its base, then binds a GetTransform method, equality and string
/// metamethods, and getter/setter pairs for three fields. Each bound function is a static callback
/// that reads its arguments from the Lua stack at L, calls into the component, pushes any result
/// and returns how many values it pushed. Every callback wraps its work in try/catch and turns a
/// managed exception into a Lua error with toluaL_exception, so the exception does not escape the
/// callback.
/// </summary>
public class UILuaBehaviourWrap
{
	public UILuaBehaviourWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		// Every RegFunction and RegVar call must sit between BeginClass and EndClass, which open
		// and close the class table. Naming MonoBehaviour as the base links this class to its base
		// type's bindings.
		L.BeginClass(typeof(UILuaBehaviour), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("GetTransform", new LuaInterface.LuaCSFunction(UILuaBehaviourWrap.GetTransform));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(UILuaBehaviourWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// RegVar pairs a getter with a setter, so a Lua read of the field runs get_m_luaModule and
		// an assignment runs set_m_luaModule.
		L.RegVar("m_luaModule", new LuaInterface.LuaCSFunction(UILuaBehaviourWrap.get_m_luaModule), new LuaInterface.LuaCSFunction(UILuaBehaviourWrap.set_m_luaModule));
		L.RegVar("m_arrTransform", new LuaInterface.LuaCSFunction(UILuaBehaviourWrap.get_m_arrTransform), new LuaInterface.LuaCSFunction(UILuaBehaviourWrap.set_m_arrTransform));
		L.RegVar("m_arrPair", new LuaInterface.LuaCSFunction(UILuaBehaviourWrap.get_m_arrPair), new LuaInterface.LuaCSFunction(UILuaBehaviourWrap.set_m_arrPair));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetTransform(System.IntPtr L)
	{
		int result;
		try
		{
			// Overloads are chosen by argument count and types. The string form is tried first, so
			// a second argument accepted as a string never reaches the integer form. Any other
			// count or type falls through to the invalid-arguments error.
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			if (num == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UILuaBehaviour), typeof(string)))
			{
				UILuaBehaviour uILuaBehaviour = (UILuaBehaviour)LuaInterface.ToLua.ToObject(L, 1);
				string @string = LuaInterface.ToLua.ToString(L, 2);
				UnityEngine.Transform o = uILuaBehaviour.GetTransform(@string);
				LuaInterface.ToLua.Push(L, o);
				// Returning 1 tells Lua that one value, the Transform just pushed, is the call's
				// result.
				result = 1;
			}
			else if (num == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UILuaBehaviour), typeof(int)))
			{
				UILuaBehaviour uILuaBehaviour2 = (UILuaBehaviour)LuaInterface.ToLua.ToObject(L, 1);
				// lua_tonumber yields a double and the cast truncates toward zero, so 2.7 becomes
				// index 2 and -1.5 becomes -1.
				int index = (int)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				UnityEngine.Transform o2 = uILuaBehaviour2.GetTransform(index);
				LuaInterface.ToLua.Push(L, o2);
				result = 1;
			}
			else
			{
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UILuaBehaviour.GetTransform");
			}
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
			// This uses UnityEngine.Object's overloaded ==, under which a destroyed object
			// compares equal to null. An operand that is not a UnityEngine.Object fails the cast,
			// and the catch turns that into a Lua error.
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
	private static int get_m_luaModule(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UILuaBehaviour uILuaBehaviour = (UILuaBehaviour)obj;
			string str = uILuaBehaviour.m_luaModule;
			LuaInterface.LuaDLL.lua_pushstring(L, str);
			result = 1;
		}
		catch (System.Exception e)
		{
			// obj is still null if ToObject threw, or if the receiver was nil: casting null
			// succeeds and the field access then throws. Those cases get the nil-index message;
			// any other failure keeps the exception's own message.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_luaModule on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_arrTransform(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UILuaBehaviour uILuaBehaviour = (UILuaBehaviour)obj;
			UnityEngine.Transform[] array = uILuaBehaviour.m_arrTransform;
			LuaInterface.ToLua.Push(L, array);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_arrTransform on a nil value");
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
			UILuaBehaviour uILuaBehaviour = (UILuaBehaviour)obj;
			UILuaBehaviour.Pair[] array = uILuaBehaviour.m_arrPair;
			LuaInterface.ToLua.Push(L, array);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_arrPair on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_luaModule(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UILuaBehaviour uILuaBehaviour = (UILuaBehaviour)obj;
			// CheckString validates argument 2 before anything is written, so a wrong-typed value
			// leaves m_luaModule unchanged. A result of 0 means nothing is returned to Lua.
			string m_luaModule = LuaInterface.ToLua.CheckString(L, 2);
			uILuaBehaviour.m_luaModule = m_luaModule;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_luaModule on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_arrTransform(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UILuaBehaviour uILuaBehaviour = (UILuaBehaviour)obj;
			// CheckObjectArray converts argument 2 into a Transform[]. If the conversion fails,
			// control jumps to the catch before the assignment, and the field keeps its old array.
			UnityEngine.Transform[] m_arrTransform = LuaInterface.ToLua.CheckObjectArray<UnityEngine.Transform>(L, 2);
			uILuaBehaviour.m_arrTransform = m_arrTransform;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_arrTransform on a nil value");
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
			UILuaBehaviour uILuaBehaviour = (UILuaBehaviour)obj;
			UILuaBehaviour.Pair[] m_arrPair = LuaInterface.ToLua.CheckObjectArray<UILuaBehaviour.Pair>(L, 2);
			uILuaBehaviour.m_arrPair = m_arrPair;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_arrPair on a nil value");
		}
		return result;
	}
}
