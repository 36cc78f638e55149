/// <summary>
/// Exposes UILuaTransform to Lua through tolua. Like the other UI wrappers it binds GetTransform by
/// name or index and Unity-aware equality, and it adds accessors for a Transform array, an array of
/// UILuaTransform.Pair and a string-keyed Transform dictionary. Register binds each static
/// callback. Each callback reads its arguments off the Lua stack at L, calls into the component and
/// returns the number of values it pushed, converting managed exceptions into Lua errors.
/// </summary>
public class UILuaTransformWrap
{
	public UILuaTransformWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass and EndClass bracket all registrations, and MonoBehaviour is linked as the
		// base type.
		L.BeginClass(typeof(UILuaTransform), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("GetTransform", new LuaInterface.LuaCSFunction(UILuaTransformWrap.GetTransform));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(UILuaTransformWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("m_arrTransform", new LuaInterface.LuaCSFunction(UILuaTransformWrap.get_m_arrTransform), new LuaInterface.LuaCSFunction(UILuaTransformWrap.set_m_arrTransform));
		L.RegVar("m_arrPair", new LuaInterface.LuaCSFunction(UILuaTransformWrap.get_m_arrPair), new LuaInterface.LuaCSFunction(UILuaTransformWrap.set_m_arrPair));
		// Unlike the two array fields, the dictionary accessors use PushObject and a typed
		// CheckObject instead of the array helpers.
		L.RegVar("m_dicTransform", new LuaInterface.LuaCSFunction(UILuaTransformWrap.get_m_dicTransform), new LuaInterface.LuaCSFunction(UILuaTransformWrap.set_m_dicTransform));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetTransform(System.IntPtr L)
	{
		int result;
		try
		{
			// The string overload is checked before the integer one. Any count other than 2, or a
			// second argument of neither type, ends in the invalid-arguments error.
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			if (num == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UILuaTransform), typeof(string)))
			{
				UILuaTransform uILuaTransform = (UILuaTransform)LuaInterface.ToLua.ToObject(L, 1);
				string @string = LuaInterface.ToLua.ToString(L, 2);
				UnityEngine.Transform o = uILuaTransform.GetTransform(@string);
				LuaInterface.ToLua.Push(L, o);
				result = 1;
			}
			else if (num == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UILuaTransform), typeof(int)))
			{
				UILuaTransform uILuaTransform2 = (UILuaTransform)LuaInterface.ToLua.ToObject(L, 1);
				// The cast truncates the double toward zero, so an index of 1.99 becomes 1.
				int index = (int)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				UnityEngine.Transform o2 = uILuaTransform2.GetTransform(index);
				LuaInterface.ToLua.Push(L, o2);
				result = 1;
			}
			else
			{
				// The message names UILuaTransform.GetTransform so the Lua error identifies the
				// method that rejected the arguments.
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UILuaTransform.GetTransform");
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
			// Unity's overloaded == decides equality, so a destroyed component equals null.
			// Operands that are not UnityEngine.Object fail the cast, and the catch turns that
			// into a Lua error.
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
	private static int get_m_arrTransform(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UILuaTransform uILuaTransform = (UILuaTransform)obj;
			UnityEngine.Transform[] array = uILuaTransform.m_arrTransform;
			LuaInterface.ToLua.Push(L, array);
			result = 1;
		}
		catch (System.Exception e)
		{
			// The nil-index message is chosen when obj is still null, meaning ToObject threw or
			// the receiver was nil. Otherwise the exception's own message is kept.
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
			UILuaTransform uILuaTransform = (UILuaTransform)obj;
			UILuaTransform.Pair[] m_arrPair = uILuaTransform.m_arrPair;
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
	private static int get_m_dicTransform(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UILuaTransform uILuaTransform = (UILuaTransform)obj;
			System.Collections.Generic.Dictionary<string, UnityEngine.Transform> o = uILuaTransform.m_dicTransform;
			// The dictionary goes to Lua through PushObject as a plain object reference, not
			// through a typed Push overload as the arrays do.
			LuaInterface.ToLua.PushObject(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_dicTransform on a nil value");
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
			UILuaTransform uILuaTransform = (UILuaTransform)obj;
			// CheckObjectArray<Transform> must succeed before the assignment, so a bad argument
			// leaves the previous array in place.
			UnityEngine.Transform[] m_arrTransform = LuaInterface.ToLua.CheckObjectArray<UnityEngine.Transform>(L, 2);
			uILuaTransform.m_arrTransform = m_arrTransform;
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
			UILuaTransform uILuaTransform = (UILuaTransform)obj;
			// The element type is UILuaTransform's own nested Pair, which is distinct from the
			// Pair types of the other wrapped classes.
			UILuaTransform.Pair[] m_arrPair = LuaInterface.ToLua.CheckObjectArray<UILuaTransform.Pair>(L, 2);
			uILuaTransform.m_arrPair = m_arrPair;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_arrPair on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_dicTransform(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UILuaTransform uILuaTransform = (UILuaTransform)obj;
			// CheckObject raises an error unless argument 2 converts to Dictionary<string,
			// Transform>. In that case the catch runs and the old dictionary stays assigned.
			System.Collections.Generic.Dictionary<string, UnityEngine.Transform> m_dicTransform = (System.Collections.Generic.Dictionary<string, UnityEngine.Transform>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<string, UnityEngine.Transform>));
			uILuaTransform.m_dicTransform = m_dicTransform;
			// Returns 0 because a setter pushes nothing back to Lua.
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index m_dicTransform on a nil value");
		}
		return result;
	}
}
