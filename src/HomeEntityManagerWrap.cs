/// <summary>
/// Exposes HomeEntityManager, a MonoBehaviour, to Lua through ToLua. Register builds the Lua class
/// table: it binds each method name to a static callback, and each field name to a getter and
/// setter pair. Each callback reads its arguments from the Lua stack by position, with the manager
/// itself at index 1 for instance calls. It converts them to C# types, forwards the call to the
/// manager and pushes any result, returning how many values it pushed. Every callback catches C#
/// exceptions and turns them into Lua errors with toluaL_exception, so a failure surfaces in the
/// calling script. CalcUIPos, Instance and m_IsTest are static and need no receiver.
/// </summary>
public class HomeEntityManagerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass must come before every RegFunction and RegVar, and EndClass must close the
		// class. Passing MonoBehaviour as the base lets Lua lookups of names not registered here
		// fall through to the members registered for that base type.
		L.BeginClass(typeof(HomeEntityManager), typeof(UnityEngine.MonoBehaviour), null);
		// Each Lua name maps to the callback below of the same name, so renaming a string here
		// changes what Lua scripts must call.
		L.RegFunction("OnGridMngInited", new LuaInterface.LuaCSFunction(OnGridMngInited));
		L.RegFunction("AddEntity", new LuaInterface.LuaCSFunction(AddEntity));
		L.RegFunction("AddEntityAndSelect", new LuaInterface.LuaCSFunction(AddEntityAndSelect));
		L.RegFunction("CreateEntityByHand", new LuaInterface.LuaCSFunction(CreateEntityByHand));
		L.RegFunction("RestoreEntity", new LuaInterface.LuaCSFunction(RestoreEntity));
		L.RegFunction("OnLoadAsset", new LuaInterface.LuaCSFunction(OnLoadAsset));
		L.RegFunction("GetEntityById", new LuaInterface.LuaCSFunction(GetEntityById));
		L.RegFunction("SetAllEntityUnselect", new LuaInterface.LuaCSFunction(SetAllEntityUnselect));
		L.RegFunction("RemoveEntityByUniid", new LuaInterface.LuaCSFunction(RemoveEntityByUniid));
		L.RegFunction("GetCrystal", new LuaInterface.LuaCSFunction(GetCrystal));
		L.RegFunction("GetEntityByType", new LuaInterface.LuaCSFunction(GetEntityByType));
		L.RegFunction("GetOwnEntityIds", new LuaInterface.LuaCSFunction(GetOwnEntityIds));
		L.RegFunction("ShowDropCoin", new LuaInterface.LuaCSFunction(ShowDropCoin));
		L.RegFunction("ShowDropJingShi", new LuaInterface.LuaCSFunction(ShowDropJingShi));
		L.RegFunction("GetAllCoin", new LuaInterface.LuaCSFunction(GetAllCoin));
		L.RegFunction("HasResultEntity", new LuaInterface.LuaCSFunction(HasResultEntity));
		L.RegFunction("UpdateEntityUniid", new LuaInterface.LuaCSFunction(UpdateEntityUniid));
		L.RegFunction("CalcUIPos", new LuaInterface.LuaCSFunction(CalcUIPos));
		L.RegFunction("OnCameraScroll", new LuaInterface.LuaCSFunction(OnCameraScroll));
		L.RegFunction("SetStartFunc", new LuaInterface.LuaCSFunction(SetStartFunc));
		L.RegFunction("SetDestroyFunc", new LuaInterface.LuaCSFunction(SetDestroyFunc));
		// Binding __eq makes Lua's == operator compare two wrapped objects through op_Equality
		// instead of by raw userdata identity.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// RegVar pairs a getter and a setter: reading the field from Lua runs the first callback
		// and assigning to it runs the second.
		L.RegVar("Instance", new LuaInterface.LuaCSFunction(get_Instance), new LuaInterface.LuaCSFunction(set_Instance));
		L.RegVar("m_Crystal", new LuaInterface.LuaCSFunction(get_m_Crystal), new LuaInterface.LuaCSFunction(set_m_Crystal));
		L.RegVar("m_GlobalStatus", new LuaInterface.LuaCSFunction(get_m_GlobalStatus), new LuaInterface.LuaCSFunction(set_m_GlobalStatus));
		L.RegVar("m_AssetMonsterShadow", new LuaInterface.LuaCSFunction(get_m_AssetMonsterShadow), new LuaInterface.LuaCSFunction(set_m_AssetMonsterShadow));
		L.RegVar("m_AssetLoader", new LuaInterface.LuaCSFunction(get_m_AssetLoader), new LuaInterface.LuaCSFunction(set_m_AssetLoader));
		// m_IsTest looks like the other fields in Lua, but its getter and setter go to a static
		// member on the C# side, so every manager shares one value.
		L.RegVar("m_IsTest", new LuaInterface.LuaCSFunction(get_m_IsTest), new LuaInterface.LuaCSFunction(set_m_IsTest));
		L.RegVar("m_IsFriendHome", new LuaInterface.LuaCSFunction(get_m_IsFriendHome), new LuaInterface.LuaCSFunction(set_m_IsFriendHome));
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a native callback, so the Lua runtime can invoke it
	/// through a function pointer on ahead-of-time platforms.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnGridMngInited(System.IntPtr L)
	{
		try
		{
			// CheckArgsCount raises a Lua error for any other count. The single argument is the
			// manager itself, which Lua supplies with colon syntax, as in mgr:OnGridMngInited().
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// CheckObject raises a Lua error if index 1 is not a HomeEntityManager, so the method
			// is never reached with a wrong receiver.
			var obj = (HomeEntityManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntityManager));
			obj.OnGridMngInited();
			// Returning 0 tells Lua the call produced no results.
			return 0;
		}
		catch (System.Exception e)
		{
			// The exception becomes a Lua error raised in the calling script, so it does not
			// unwind through native frames.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int AddEntity(System.IntPtr L)
	{
		try
		{
			// Two values are expected: the receiver and one string.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			var obj = (HomeEntityManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntityManager));
			// CheckString raises a Lua error when the value at index 2 is not a string.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.AddEntity(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int AddEntityAndSelect(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			var obj = (HomeEntityManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntityManager));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.AddEntityAndSelect(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int CreateEntityByHand(System.IntPtr L)
	{
		try
		{
			// Eleven values are expected: the receiver, one string and nine numbers, read in stack
			// order from index 2 to 11.
			LuaInterface.ToLua.CheckArgsCount(L, 11);
			var obj = (HomeEntityManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntityManager));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// luaL_checknumber returns a double and raises a Lua error for a non-number. The int
			// cast truncates toward zero, so 3.9 arrives as 3 and -2.5 as -2.
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			int arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			int arg3 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			int arg4 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
			int arg5 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 7);
			int arg6 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 8);
			int arg7 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 9);
			int arg8 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 10);
			int arg9 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 11);
			// The arguments are forwarded in stack order, so Lua must pass them in the same order
			// as the C# parameters.
			obj.CreateEntityByHand(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int RestoreEntity(System.IntPtr L)
	{
		try
		{
			// Thirteen values are expected: the receiver, one string and eleven numbers at indices
			// 3 to 13. Each number is truncated to int like those in CreateEntityByHand.
			LuaInterface.ToLua.CheckArgsCount(L, 13);
			var obj = (HomeEntityManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntityManager));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			int arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			int arg3 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			int arg4 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
			int arg5 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 7);
			int arg6 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 8);
			int arg7 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 9);
			int arg8 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 10);
			int arg9 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 11);
			int arg10 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 12);
			int arg11 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 13);
			obj.RestoreEntity(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10, arg11);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnLoadAsset(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			var obj = (HomeEntityManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntityManager));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// Any Unity object type is accepted at index 3, because the check is made against
			// UnityEngine.Object rather than a narrower type.
			UnityEngine.Object arg1 = LuaInterface.ToLua.CheckUnityObject(L, 3, typeof(UnityEngine.Object));
			obj.OnLoadAsset(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetEntityById(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			var obj = (HomeEntityManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntityManager));
			// A fractional id from Lua is truncated, so 7.8 looks up entity 7.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			HomeEntity o = obj.GetEntityById(arg0);
			// ToLua.Push wraps the returned HomeEntity for Lua, and returning 1 tells Lua that one
			// result is on the stack.
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetAllEntityUnselect(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			var obj = (HomeEntityManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntityManager));
			obj.SetAllEntityUnselect();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveEntityByUniid(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			var obj = (HomeEntityManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntityManager));
			// The unique id is truncated to int before removal, in the same way as in
			// GetEntityById.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.RemoveEntityByUniid(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetCrystal(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			var obj = (HomeEntityManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntityManager));
			HomeEntity o = obj.GetCrystal();
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetEntityByType(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			var obj = (HomeEntityManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntityManager));
			// CheckObject returns the enum boxed as object, and the cast unboxes it. A Lua value
			// of another type raises an error before the lookup runs.
			HOME_BUILD_TYPE arg0 = (HOME_BUILD_TYPE)LuaInterface.ToLua.CheckObject(L, 2, typeof(HOME_BUILD_TYPE));
			HomeEntity o = obj.GetEntityByType(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetOwnEntityIds(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			var obj = (HomeEntityManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntityManager));
			// The int array is pushed through ToLua's array overload as a single result.
			int[] o = obj.GetOwnEntityIds();
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ShowDropCoin(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			var obj = (HomeEntityManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntityManager));
			// ToVector3 converts the Lua value at index 2 into a Unity Vector3 position.
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			// The double from Lua is narrowed to float, so precision beyond about seven
			// significant digits is lost.
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			// CheckUnityObject requires a GameObject at index 4 and raises a Lua error for any
			// other type.
			UnityEngine.GameObject arg2 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 4, typeof(UnityEngine.GameObject));
			obj.ShowDropCoin(arg0, arg1, arg2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ShowDropJingShi(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			var obj = (HomeEntityManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntityManager));
			// The stack layout is the same as in ShowDropCoin: position, number, then GameObject.
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			UnityEngine.GameObject arg2 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 4, typeof(UnityEngine.GameObject));
			obj.ShowDropJingShi(arg0, arg1, arg2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetAllCoin(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			var obj = (HomeEntityManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntityManager));
			// Nothing is pushed after this call, so the Lua caller receives no value from it.
			obj.GetAllCoin();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int HasResultEntity(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			var obj = (HomeEntityManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntityManager));
			// The result is pushed as a Lua boolean, giving the caller true or false.
			var result = obj.HasResultEntity();
			LuaInterface.LuaDLL.lua_pushboolean(L, result);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int UpdateEntityUniid(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			var obj = (HomeEntityManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntityManager));
			// The two ids are read in order from indices 2 and 3 and both truncated to int, so
			// swapping them in Lua swaps them in the C# call.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.UpdateEntityUniid(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int CalcUIPos(System.IntPtr L)
	{
		try
		{
			// CalcUIPos is static, so the only argument is the vector at index 1. Lua must call it
			// with dot syntax; a colon call would add a receiver and fail the count of 1.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 1);
			UnityEngine.Vector3 o = HomeEntityManager.CalcUIPos(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnCameraScroll(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			var obj = (HomeEntityManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntityManager));
			obj.OnCameraScroll();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetStartFunc(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			var obj = (HomeEntityManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntityManager));
			// CheckLuaFunction raises a Lua error unless index 2 holds a function, and it wraps
			// that function as a LuaFunction reference.
			LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			// This wrapper does not dispose the LuaFunction, so its lifetime is left to the
			// manager that receives it.
			obj.SetStartFunc(func);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetDestroyFunc(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			var obj = (HomeEntityManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(HomeEntityManager));
			LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			// Same handling as SetStartFunc: the wrapped function is handed to the manager without
			// being disposed here.
			obj.SetDestroyFunc(func);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject is used rather than a checked read, so a nil operand becomes null instead
			// of raising an error.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Unity's overloaded == on UnityEngine.Object is applied, so it also treats a
			// destroyed object as equal to null.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Instance(System.IntPtr L)
	{
		try
		{
			// No receiver is read from the stack, because Instance is static on HomeEntityManager.
			LuaInterface.ToLua.Push(L, HomeEntityManager.Instance);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_Crystal(System.IntPtr L)
	{
		// obj is declared outside the try block so the catch can tell whether the receiver was
		// missing.
		object obj = null;

		try
		{
			// Index 1 holds the object being indexed. A nil receiver yields null here, and the
			// field access below then throws.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntityManager o = (HomeEntityManager)obj;
			HomeEntity ret = o.m_Crystal;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			// When the receiver was nil, the message reads like Lua's own indexing error.
			// Otherwise, for example after a failed cast from a wrong type, the original exception
			// message is kept.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_Crystal on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_GlobalStatus(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntityManager o = (HomeEntityManager)obj;
			// The HOME_GLOBAL_STATUS enum value is pushed through ToLua's object path as one
			// result.
			HOME_GLOBAL_STATUS ret = o.m_GlobalStatus;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_GlobalStatus on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_AssetMonsterShadow(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntityManager o = (HomeEntityManager)obj;
			// The GameObject held in the field is pushed as one result; Lua receives a wrapper
			// around the same GameObject.
			UnityEngine.GameObject ret = o.m_AssetMonsterShadow;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_AssetMonsterShadow on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_AssetLoader(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntityManager o = (HomeEntityManager)obj;
			// The AssetLoader held by this manager is pushed to Lua as one result.
			AssetLoader ret = o.m_AssetLoader;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_AssetLoader on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_IsTest(System.IntPtr L)
	{
		try
		{
			// The static flag is read directly, so no receiver is needed, and this getter has no
			// nil-receiver message.
			LuaInterface.LuaDLL.lua_pushboolean(L, HomeEntityManager.m_IsTest);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_IsFriendHome(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntityManager o = (HomeEntityManager)obj;
			// The instance flag is pushed as a plain Lua boolean.
			bool ret = o.m_IsFriendHome;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_IsFriendHome on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_Instance(System.IntPtr L)
	{
		try
		{
			// In a setter, index 1 is the target and index 2 is the value being assigned. Only the
			// value is read, because Instance is static.
			HomeEntityManager arg0 = (HomeEntityManager)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(HomeEntityManager));
			HomeEntityManager.Instance = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_Crystal(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntityManager o = (HomeEntityManager)obj;
			// The value must be a HomeEntity, otherwise CheckUnityObject raises a Lua error before
			// the field changes.
			HomeEntity arg0 = (HomeEntity)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(HomeEntity));
			o.m_Crystal = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_Crystal on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_GlobalStatus(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntityManager o = (HomeEntityManager)obj;
			// The enum arrives boxed from CheckObject and is unboxed into the field. A value of
			// another type fails before the assignment.
			HOME_GLOBAL_STATUS arg0 = (HOME_GLOBAL_STATUS)LuaInterface.ToLua.CheckObject(L, 2, typeof(HOME_GLOBAL_STATUS));
			o.m_GlobalStatus = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_GlobalStatus on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_AssetMonsterShadow(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntityManager o = (HomeEntityManager)obj;
			// CheckUnityObject requires a GameObject; a failed check leaves the existing field
			// value unchanged.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			o.m_AssetMonsterShadow = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_AssetMonsterShadow on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_AssetLoader(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntityManager o = (HomeEntityManager)obj;
			// The check runs before the assignment, so a wrong type leaves m_AssetLoader as it
			// was.
			AssetLoader arg0 = (AssetLoader)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(AssetLoader));
			o.m_AssetLoader = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_AssetLoader on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_IsTest(System.IntPtr L)
	{
		try
		{
			// luaL_checkboolean raises a Lua error for a non-boolean, so strings or numbers are
			// not coerced into the shared flag.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			HomeEntityManager.m_IsTest = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_IsFriendHome(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			HomeEntityManager o = (HomeEntityManager)obj;
			// Only a Lua boolean is accepted, for the same reason as in set_m_IsTest, but here the
			// flag belongs to one manager instance.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			o.m_IsFriendHome = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			// As in the getters, a nil receiver is reported with a Lua-style indexing message
			// instead of the raw exception text.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index m_IsFriendHome on a nil value" : e.Message);
		}
	}
}
