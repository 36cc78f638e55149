/// <summary>
/// Exposes the AssetScene MonoBehaviour to Lua through tolua. Register binds each Lua-visible name
/// to a static entry point. Each entry point reads its arguments from the Lua stack by position,
/// calls the matching AssetScene member and returns how many results it pushed. The scene load
/// calls take a completion callback that Lua can pass in two ways: as a plain function, which is
/// wrapped into an AssetScene.LoadLevelCallback on the spot, or as a delegate object built earlier
/// through LoadLevelDelegate or LoadLevelCallback. Any exception thrown on the C# side is caught
/// and turned into a Lua error instead of crossing the native boundary.
/// </summary>
public class AssetSceneWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Opens the Lua class table for AssetScene with MonoBehaviour as its base. Every
		// RegFunction and RegVar until EndClass lands in that table, so EndClass must come last.
		L.BeginClass(typeof(AssetScene), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("LoadLevelDelegate", new LuaInterface.LuaCSFunction(LoadLevelDelegate));
		L.RegFunction("LoadLevel", new LuaInterface.LuaCSFunction(LoadLevel));
		L.RegFunction("LoadLevelAsync", new LuaInterface.LuaCSFunction(LoadLevelAsync));
		L.RegFunction("UnloadLevel", new LuaInterface.LuaCSFunction(UnloadLevel));
		L.RegFunction("SetMainOk", new LuaInterface.LuaCSFunction(SetMainOk));
		// Routes Lua's == between two AssetScene values through op_Equality below.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Passing null as the setter makes Instance read-only from Lua.
		L.RegVar("Instance", new LuaInterface.LuaCSFunction(get_Instance), null);
		// The Lua name LoadLevelCallback builds a callback delegate from a Lua function,
		// optionally paired with a table. See AssetScene_LoadLevelCallback.
		L.RegFunction("LoadLevelCallback", new LuaInterface.LuaCSFunction(AssetScene_LoadLevelCallback));
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback lets ahead-of-time compiled builds hand this static method to native Lua
	/// as a callback. The same holds for every entry point below.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int LoadLevelDelegate(System.IntPtr L)
	{
		try
		{
			// Takes exactly one Lua function and pushes back the delegate that
			// AssetScene.LoadLevelDelegate builds from it. That object can later fill the callback
			// slot of LoadLevel or LoadLevelAsync.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 1);
			AssetScene.LoadLevelCallback o = AssetScene.LoadLevelDelegate(func);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			// toluaL_exception turns the managed exception into a Lua error, and its return value
			// is what this entry point hands back to Lua.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int LoadLevel(System.IntPtr L)
	{
		try
		{
			// Stack layout: 1 is the AssetScene, 2 the scene name, 3 a LoadSceneMode value and 4
			// the callback. Any other argument count raises before anything is loaded.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			AssetScene obj = (AssetScene)LuaInterface.ToLua.CheckObject(L, 1, typeof(AssetScene));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			UnityEngine.SceneManagement.LoadSceneMode arg1 = (UnityEngine.SceneManagement.LoadSceneMode)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.SceneManagement.LoadSceneMode));
			AssetScene.LoadLevelCallback arg2 = null;
			LuaInterface.LuaTypes funcType4 = LuaInterface.LuaDLL.lua_type(L, 4);

			// The callback slot is split on its Lua type. A value that is not a Lua function must
			// already be a LoadLevelCallback object. A function is wrapped by DelegateFactory into
			// a new delegate.
			if (funcType4 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				 arg2 = (AssetScene.LoadLevelCallback)LuaInterface.ToLua.CheckObject(L, 4, typeof(AssetScene.LoadLevelCallback));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 4);
				arg2 = DelegateFactory.CreateDelegate(typeof(AssetScene.LoadLevelCallback), func) as AssetScene.LoadLevelCallback;
			}

			obj.LoadLevel(arg0, arg1, arg2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int LoadLevelAsync(System.IntPtr L)
	{
		try
		{
			// Uses the same argument layout and callback handling as LoadLevel. Only the
			// AssetScene method called at the end differs.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			AssetScene obj = (AssetScene)LuaInterface.ToLua.CheckObject(L, 1, typeof(AssetScene));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			UnityEngine.SceneManagement.LoadSceneMode arg1 = (UnityEngine.SceneManagement.LoadSceneMode)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.SceneManagement.LoadSceneMode));
			AssetScene.LoadLevelCallback arg2 = null;
			LuaInterface.LuaTypes funcType4 = LuaInterface.LuaDLL.lua_type(L, 4);

			if (funcType4 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				 arg2 = (AssetScene.LoadLevelCallback)LuaInterface.ToLua.CheckObject(L, 4, typeof(AssetScene.LoadLevelCallback));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 4);
				arg2 = DelegateFactory.CreateDelegate(typeof(AssetScene.LoadLevelCallback), func) as AssetScene.LoadLevelCallback;
			}

			obj.LoadLevelAsync(arg0, arg1, arg2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int UnloadLevel(System.IntPtr L)
	{
		try
		{
			// Takes the AssetScene and the name of the scene to unload.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			AssetScene obj = (AssetScene)LuaInterface.ToLua.CheckObject(L, 1, typeof(AssetScene));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.UnloadLevel(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetMainOk(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			AssetScene obj = (AssetScene)LuaInterface.ToLua.CheckObject(L, 1, typeof(AssetScene));
			// Argument 2 must be a Lua boolean.
			bool bSet = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.SetMainOk(bSet);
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
			// ToObject does no type check. A value that is not a UnityEngine.Object makes the cast
			// throw, and the catch turns that into a Lua error.
			UnityEngine.Object obj1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Uses UnityEngine.Object's overloaded ==, which also reports a destroyed object as
			// equal to null.
			bool o = obj1 == obj2;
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
			// Instance is static, so no receiver is read from the stack. Whatever Instance returns
			// is pushed as the one result.
			LuaInterface.ToLua.Push(L, AssetScene.Instance);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int AssetScene_LoadLevelCallback(System.IntPtr L)
	{
		try
		{
            // Dispatches on argument count. Exactly one means a bare function. Any other count,
            // zero included, takes the function-plus-table path, which reads only indices 1 and 2.
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            if (count == 1)
            {
                LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 1);
                System.Delegate arg0 = DelegateFactory.CreateDelegate(typeof(AssetScene.LoadLevelCallback), func);
                LuaInterface.ToLua.Push(L, arg0);
            }
            else
            {
                LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 1);
                LuaInterface.LuaTable obj = LuaInterface.ToLua.CheckLuaTable(L, 2);
                // The table at index 2 is handed to DelegateFactory together with the function, so
                // the resulting delegate is built from both.
                System.Delegate arg0 = DelegateFactory.CreateDelegate(typeof(AssetScene.LoadLevelCallback), func, obj);
                LuaInterface.ToLua.Push(L, arg0);
            }

			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
