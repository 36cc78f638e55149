/// <summary>
/// Exposes the UICenterOnDrag component to Lua through ToLua. Register declares the class on a Lua
/// state with MonoBehaviour as its base, then binds seven instance methods, the __eq and __tostring
/// metamethods, and seven getter/setter pairs. Every wrapper gets the raw Lua state pointer. It
/// reads the component from stack slot 1, and setters also read the new value from slot 2. It then
/// calls the C# member, pushes any result and returns how many values it pushed. Each wrapper
/// catches exceptions and hands them to toluaL_exception, so failures surface as Lua errors rather
/// than escaping the native callback.
/// </summary>
public class UICenterOnDragWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass opens the class table that every later RegFunction and RegVar call fills, and
		// EndClass closes it, so registrations must stay between these two calls; MonoBehaviour is
		// named as the base type.
		L.BeginClass(typeof(UICenterOnDrag), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("InitManBottom", new LuaInterface.LuaCSFunction(UICenterOnDragWrap.InitManBottom));
		L.RegFunction("InitManTopLayer", new LuaInterface.LuaCSFunction(UICenterOnDragWrap.InitManTopLayer));
		L.RegFunction("InitManCenter", new LuaInterface.LuaCSFunction(UICenterOnDragWrap.InitManCenter));
		L.RegFunction("InitManTop", new LuaInterface.LuaCSFunction(UICenterOnDragWrap.InitManTop));
		L.RegFunction("PlayMapDown", new LuaInterface.LuaCSFunction(UICenterOnDragWrap.PlayMapDown));
		L.RegFunction("PlayMapDownOver", new LuaInterface.LuaCSFunction(UICenterOnDragWrap.PlayMapDownOver));
		L.RegFunction("isBottom", new LuaInterface.LuaCSFunction(UICenterOnDragWrap.isBottom));
		// Lua's == on two of these userdata routes to op_Equality, which uses UnityEngine.Object
		// equality rather than Lua's default identity comparison.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(UICenterOnDragWrap.op_Equality));
		// __tostring reuses ToLua's shared op_ToString, so no wrapper for it exists in this class.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// RegVar pairs a getter with a setter, so reading obj.Target in Lua calls get_Target and
		// assigning obj.Target calls set_Target; the other six properties follow the same pairing.
		L.RegVar("Target", new LuaInterface.LuaCSFunction(UICenterOnDragWrap.get_Target), new LuaInterface.LuaCSFunction(UICenterOnDragWrap.set_Target));
		L.RegVar("Movement", new LuaInterface.LuaCSFunction(UICenterOnDragWrap.get_Movement), new LuaInterface.LuaCSFunction(UICenterOnDragWrap.set_Movement));
		L.RegVar("PagePosition", new LuaInterface.LuaCSFunction(UICenterOnDragWrap.get_PagePosition), new LuaInterface.LuaCSFunction(UICenterOnDragWrap.set_PagePosition));
		L.RegVar("Strength", new LuaInterface.LuaCSFunction(UICenterOnDragWrap.get_Strength), new LuaInterface.LuaCSFunction(UICenterOnDragWrap.set_Strength));
		L.RegVar("curPage", new LuaInterface.LuaCSFunction(UICenterOnDragWrap.get_curPage), new LuaInterface.LuaCSFunction(UICenterOnDragWrap.set_curPage));
		L.RegVar("ActorAndEffect", new LuaInterface.LuaCSFunction(UICenterOnDragWrap.get_ActorAndEffect), new LuaInterface.LuaCSFunction(UICenterOnDragWrap.set_ActorAndEffect));
		L.RegVar("TopPosition", new LuaInterface.LuaCSFunction(UICenterOnDragWrap.get_TopPosition), new LuaInterface.LuaCSFunction(UICenterOnDragWrap.set_TopPosition));
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks this static method as a callback invoked from native code, which
	/// ahead-of-time platforms such as IL2CPP need in order to call it through the LuaCSFunction
	/// delegate.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int InitManBottom(System.IntPtr L)
	{
		int result;
		try
		{
			// Exactly one argument, the instance, is accepted, so Lua must call it as
			// obj:InitManBottom(); a call with any other argument count is reported as an error.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UICenterOnDrag uICenterOnDrag = (UICenterOnDrag)LuaInterface.ToLua.CheckObject(L, 1, typeof(UICenterOnDrag));
			uICenterOnDrag.InitManBottom();
			// Returning 0 tells Lua that no results were pushed, matching the void C# method.
			result = 0;
		}
		catch (System.Exception e)
		{
			// The exception is handed to ToLua, and the count it returns becomes this callback's
			// result, so the error reaches the Lua caller instead of unwinding through native
			// frames.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int InitManTopLayer(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UICenterOnDrag uICenterOnDrag = (UICenterOnDrag)LuaInterface.ToLua.CheckObject(L, 1, typeof(UICenterOnDrag));
			// Same shape as InitManBottom: one instance argument, a void call and no results
			// pushed.
			uICenterOnDrag.InitManTopLayer();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int InitManCenter(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UICenterOnDrag uICenterOnDrag = (UICenterOnDrag)LuaInterface.ToLua.CheckObject(L, 1, typeof(UICenterOnDrag));
			// Same pattern again; only the called method differs.
			uICenterOnDrag.InitManCenter();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int InitManTop(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UICenterOnDrag uICenterOnDrag = (UICenterOnDrag)LuaInterface.ToLua.CheckObject(L, 1, typeof(UICenterOnDrag));
			// Same pattern as the other Init wrappers; a non-UICenterOnDrag in slot 1 fails
			// CheckObject and reaches the catch below.
			uICenterOnDrag.InitManTop();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int PlayMapDown(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UICenterOnDrag uICenterOnDrag = (UICenterOnDrag)LuaInterface.ToLua.CheckObject(L, 1, typeof(UICenterOnDrag));
			// PlayMapDown takes no extra arguments and pushes nothing back to Lua.
			uICenterOnDrag.PlayMapDown();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int PlayMapDownOver(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UICenterOnDrag uICenterOnDrag = (UICenterOnDrag)LuaInterface.ToLua.CheckObject(L, 1, typeof(UICenterOnDrag));
			// Same single-argument pattern as PlayMapDown.
			uICenterOnDrag.PlayMapDownOver();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int isBottom(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UICenterOnDrag uICenterOnDrag = (UICenterOnDrag)LuaInterface.ToLua.CheckObject(L, 1, typeof(UICenterOnDrag));
			// isBottom is the only method wrapper that returns a value, so it pushes one boolean
			// and returns a count of 1.
			bool value = uICenterOnDrag.isBottom();
			LuaInterface.LuaDLL.lua_pushboolean(L, value);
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
			// Both operands are required, as Lua supplies for the __eq metamethod.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so a value that is not a UnityEngine.Object throws
			// InvalidCastException here, and that is turned into a Lua error below.
			UnityEngine.Object x = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object y = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Both variables are typed UnityEngine.Object, so Unity's overloaded == applies; a
			// destroyed object therefore compares equal to null.
			bool value = x == y;
			LuaInterface.LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Target(System.IntPtr L)
	{
		// obj is declared outside the try so the catch can tell whether slot 1 held nil: when it
		// did, the message is "attempt to index Target on a nil value"; otherwise the exception's
		// own message is used.
		object obj = null;
		int result;
		try
		{
			// With nil in slot 1, obj is null and the cast below still succeeds, so the
			// NullReferenceException comes from reading Target, and the catch turns it into the
			// nil-index message.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UICenterOnDrag uICenterOnDrag = (UICenterOnDrag)obj;
			UnityEngine.Transform target = uICenterOnDrag.Target;
			// The cast to UnityEngine.Object selects the Push overload for Unity objects.
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)target);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index Target on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Movement(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UICenterOnDrag uICenterOnDrag = (UICenterOnDrag)obj;
			// Vector3 is a struct, so this is a copy of the component's current value.
			UnityEngine.Vector3 movement = uICenterOnDrag.Movement;
			LuaInterface.ToLua.Push(L, movement);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index Movement on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_PagePosition(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UICenterOnDrag uICenterOnDrag = (UICenterOnDrag)obj;
			UnityEngine.Vector3[] pagePosition = uICenterOnDrag.PagePosition;
			// The cast to System.Array selects Push's array overload for the Vector3[].
			LuaInterface.ToLua.Push(L, (System.Array)pagePosition);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index PagePosition on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Strength(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UICenterOnDrag uICenterOnDrag = (UICenterOnDrag)obj;
			float strength = uICenterOnDrag.Strength;
			// Strength is a float and is widened to double because Lua numbers are pushed as
			// doubles.
			LuaInterface.LuaDLL.lua_pushnumber(L, (double)strength);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index Strength on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_curPage(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UICenterOnDrag uICenterOnDrag = (UICenterOnDrag)obj;
			int curPage = uICenterOnDrag.curPage;
			// curPage is pushed as a Lua integer rather than a general number.
			LuaInterface.LuaDLL.lua_pushinteger(L, curPage);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index curPage on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ActorAndEffect(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UICenterOnDrag uICenterOnDrag = (UICenterOnDrag)obj;
			UnityEngine.GameObject actorAndEffect = uICenterOnDrag.ActorAndEffect;
			// As with Target, the GameObject goes through the UnityEngine.Object overload of Push.
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)actorAndEffect);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index ActorAndEffect on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_TopPosition(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UICenterOnDrag uICenterOnDrag = (UICenterOnDrag)obj;
			// TopPosition is a Vector3 struct, so the value pushed is a copy taken at this moment.
			UnityEngine.Vector3 topPosition = uICenterOnDrag.TopPosition;
			LuaInterface.ToLua.Push(L, topPosition);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index TopPosition on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_Target(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UICenterOnDrag uICenterOnDrag = (UICenterOnDrag)obj;
			// The setters read the component from slot 1 and the new value from slot 2;
			// CheckUnityObject raises an error when slot 2 holds something other than a Transform.
			UnityEngine.Transform target = (UnityEngine.Transform)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Transform));
			uICenterOnDrag.Target = target;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index Target on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_Movement(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UICenterOnDrag uICenterOnDrag = (UICenterOnDrag)obj;
			// ToVector3 converts the Lua value in slot 2 into a Vector3, and the component field
			// takes that struct by value.
			UnityEngine.Vector3 movement = LuaInterface.ToLua.ToVector3(L, 2);
			uICenterOnDrag.Movement = movement;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index Movement on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_PagePosition(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UICenterOnDrag uICenterOnDrag = (UICenterOnDrag)obj;
			// CheckObjectArray converts slot 2 into a Vector3[], which then replaces the
			// component's array reference outright.
			UnityEngine.Vector3[] pagePosition = LuaInterface.ToLua.CheckObjectArray<UnityEngine.Vector3>(L, 2);
			uICenterOnDrag.PagePosition = pagePosition;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index PagePosition on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_Strength(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UICenterOnDrag uICenterOnDrag = (UICenterOnDrag)obj;
			// luaL_checknumber raises a Lua error for a non-number; the double is then narrowed to
			// float, so 0.1 becomes the nearest float value.
			float strength = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			uICenterOnDrag.Strength = strength;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index Strength on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_curPage(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UICenterOnDrag uICenterOnDrag = (UICenterOnDrag)obj;
			// The cast truncates toward zero, so 2.9 stores 2 and -1.5 stores -1; doubles outside
			// the int range give an unspecified value in C#'s default unchecked context.
			int curPage = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			uICenterOnDrag.curPage = curPage;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index curPage on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_ActorAndEffect(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UICenterOnDrag uICenterOnDrag = (UICenterOnDrag)obj;
			// Same check as set_Target, against GameObject instead of Transform.
			UnityEngine.GameObject actorAndEffect = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			uICenterOnDrag.ActorAndEffect = actorAndEffect;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index ActorAndEffect on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_TopPosition(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UICenterOnDrag uICenterOnDrag = (UICenterOnDrag)obj;
			// Like set_Movement, this reads slot 2 with ToVector3 and assigns the struct.
			UnityEngine.Vector3 topPosition = LuaInterface.ToLua.ToVector3(L, 2);
			uICenterOnDrag.TopPosition = topPosition;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index TopPosition on a nil value" : e.Message);
		}
		return result;
	}
}
