/*
 * Exposes the AssetLoader MonoBehaviour to Lua scripts through tolua. Register declares the class
 * and binds each Lua-visible name to a static bridge function. Each bridge reads its arguments
 * from the Lua stack by position, calls the matching AssetLoader member and pushes any return
 * value back. Slot 1 holds the loader instance for method-style calls such as
 * loader:LoadAsset(path). The int each bridge returns is the count of values it left on the stack,
 * following the Lua C function convention. Callback parameters accept either a raw Lua function,
 * which is wrapped into the needed delegate type through DelegateFactory, or an existing delegate
 * object.
 */
using System;
using LuaInterface;

public class AssetLoaderWrap
{
	/// <summary>
	/// BeginClass and EndClass bracket the bindings, so every RegFunction call must sit between
	/// them to land in AssetLoader's Lua class table; calling RegFunction outside that pair would
	/// not attach the name to this class.
	/// </summary>
	public static void Register(LuaState L)
	{
		// MonoBehaviour is given as the Lua-side base type so AssetLoader is registered as a
		// subclass rather than as an unrelated root type; the trailing null is passed where no
		// extra parent is wanted.
		L.BeginClass(typeof(AssetLoader), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("LoadAssetDelegate", new LuaCSFunction(AssetLoaderWrap.LoadAssetDelegate));
		L.RegFunction("LoadAssetSubDelegate", new LuaCSFunction(AssetLoaderWrap.LoadAssetSubDelegate));
		L.RegFunction("LoadAssetSubArgsDelegate", new LuaCSFunction(AssetLoaderWrap.LoadAssetSubArgsDelegate));
		L.RegFunction("GetAsset", new LuaCSFunction(AssetLoaderWrap.GetAsset));
		L.RegFunction("HasAsset", new LuaCSFunction(AssetLoaderWrap.HasAsset));
		L.RegFunction("LoadAsset", new LuaCSFunction(AssetLoaderWrap.LoadAsset));
		L.RegFunction("LoadAssetAsync", new LuaCSFunction(AssetLoaderWrap.LoadAssetAsync));
		L.RegFunction("UnloadAsset", new LuaCSFunction(AssetLoaderWrap.UnloadAsset));
		L.RegFunction("UnloadAssetInLoader", new LuaCSFunction(AssetLoaderWrap.UnloadAssetInLoader));
		L.RegFunction("LoadingAsset", new LuaCSFunction(AssetLoaderWrap.LoadingAsset));
		L.RegFunction("OnLoadedAsset", new LuaCSFunction(AssetLoaderWrap.OnLoadedAsset));
		L.RegFunction("RegisterCallBack", new LuaCSFunction(AssetLoaderWrap.RegisterCallBack));
		L.RegFunction("UnRegisterCallBack", new LuaCSFunction(AssetLoaderWrap.UnRegisterCallBack));
		L.RegFunction("GetAssetSub", new LuaCSFunction(AssetLoaderWrap.GetAssetSub));
		L.RegFunction("LoadAssetSub", new LuaCSFunction(AssetLoaderWrap.LoadAssetSub));
		L.RegFunction("LoadAssetSubAsync", new LuaCSFunction(AssetLoaderWrap.LoadAssetSubAsync));
		L.RegFunction("LoadAssetSubArgsAsync", new LuaCSFunction(AssetLoaderWrap.LoadAssetSubArgsAsync));
		L.RegFunction("LoadAssetSubArgs", new LuaCSFunction(AssetLoaderWrap.LoadAssetSubArgs));
		L.RegFunction("UnloadAssetSub", new LuaCSFunction(AssetLoaderWrap.UnloadAssetSub));
		L.RegFunction("Clear", new LuaCSFunction(AssetLoaderWrap.Clear));
		// Lua consults __eq only when comparing two values of the same type that are not already
		// raw-equal, so this runs for two distinct userdata handles, such as two wrappers of one
		// loader.
		L.RegFunction("__eq", new LuaCSFunction(AssetLoaderWrap.op_Equality));
		// __tostring reuses the shared ToLua.op_ToString handler, so print(loader) follows the
		// same formatting as other wrapped objects.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// These three entries expose the delegate types as constructors, so Lua can build a
		// delegate with LoadAssetCallback(fn) or LoadAssetCallback(fn, selfTable) and pass it to
		// the callback-taking methods below.
		L.RegFunction("LoadAssetCallback", new LuaCSFunction(AssetLoaderWrap.AssetLoader_LoadAssetCallback));
		L.RegFunction("LoadAssetSubCallback", new LuaCSFunction(AssetLoaderWrap.AssetLoader_LoadAssetSubCallback));
		L.RegFunction("LoadAssetSubCallbackArgs", new LuaCSFunction(AssetLoaderWrap.AssetLoader_LoadAssetSubCallbackArgs));
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the method so AOT platforms can hand this static method to native
	/// Lua as a callback; every bridge below carries it for the same reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadAssetDelegate(IntPtr L)
	{
		int result;
		try
		{
			// Exactly one argument is accepted, and it must be a Lua function; the delegate
			// returned by AssetLoader.LoadAssetDelegate is pushed as userdata, so one result is
			// reported.
			ToLua.CheckArgsCount(L, 1);
			LuaFunction func = ToLua.CheckLuaFunction(L, 1);
			AssetLoader.LoadAssetCallback o = AssetLoader.LoadAssetDelegate(func);
			ToLua.Push(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			// Any exception, including a failed argument check, is routed to toluaL_exception,
			// whose return value becomes the bridge's result so the failure reaches Lua as an
			// error instead of escaping into native code.
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadAssetSubDelegate(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			LuaFunction func = ToLua.CheckLuaFunction(L, 1);
			AssetLoader.LoadAssetSubCallback o = AssetLoader.LoadAssetSubDelegate(func);
			ToLua.Push(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadAssetSubArgsDelegate(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			LuaFunction func = ToLua.CheckLuaFunction(L, 1);
			AssetLoader.LoadAssetSubCallbackArgs o = AssetLoader.LoadAssetSubArgsDelegate(func);
			ToLua.Push(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetAsset(IntPtr L)
	{
		int result;
		try
		{
			// Two slots are required, self plus the path string; a call written with a dot, as
			// loader.GetAsset(path), shifts the slots and fails the count check.
			ToLua.CheckArgsCount(L, 2);
			AssetLoader assetLoader = (AssetLoader)ToLua.CheckObject(L, 1, typeof(AssetLoader));
			string monoPath = ToLua.CheckString(L, 2);
			UnityEngine.Object asset = assetLoader.GetAsset(monoPath);
			// The looked-up object is pushed as the single return value, so a Lua caller receives
			// whatever GetAsset produced for that path.
			ToLua.Push(L, asset);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HasAsset(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			AssetLoader assetLoader = (AssetLoader)ToLua.CheckObject(L, 1, typeof(AssetLoader));
			string monoPath = ToLua.CheckString(L, 2);
			bool b = assetLoader.HasAsset(monoPath);
			// The bool is pushed as a native Lua boolean, not as wrapped userdata, so Lua can test
			// it directly in an if.
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadAsset(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			AssetLoader assetLoader = (AssetLoader)ToLua.CheckObject(L, 1, typeof(AssetLoader));
			string monoPath = ToLua.CheckString(L, 2);
			assetLoader.LoadAsset(monoPath);
			// LoadAsset returns nothing on the C# side, so zero values are reported and the Lua
			// call yields no results.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadAssetAsync(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			AssetLoader assetLoader = (AssetLoader)ToLua.CheckObject(L, 1, typeof(AssetLoader));
			string monoPath = ToLua.CheckString(L, 2);
			// Only the request is forwarded here; nothing is returned, so a Lua caller has to
			// learn of completion through a callback added with RegisterCallBack, HasAsset or
			// GetAsset.
			assetLoader.LoadAssetAsync(monoPath);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnloadAsset(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			AssetLoader assetLoader = (AssetLoader)ToLua.CheckObject(L, 1, typeof(AssetLoader));
			string monoPath = ToLua.CheckString(L, 2);
			assetLoader.UnloadAsset(monoPath);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnloadAssetInLoader(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			AssetLoader assetLoader = (AssetLoader)ToLua.CheckObject(L, 1, typeof(AssetLoader));
			string monoPath = ToLua.CheckString(L, 2);
			assetLoader.UnloadAssetInLoader(monoPath);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadingAsset(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			AssetLoader assetLoader = (AssetLoader)ToLua.CheckObject(L, 1, typeof(AssetLoader));
			// Only self is taken, so the count check rejects any extra argument.
			assetLoader.LoadingAsset();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnLoadedAsset(IntPtr L)
	{
		int result;
		try
		{
			// Three slots are needed: self, the path and the object; CheckUnityObject checks slot
			// 3 against UnityEngine.Object, so any Unity object subtype is accepted there.
			ToLua.CheckArgsCount(L, 3);
			AssetLoader assetLoader = (AssetLoader)ToLua.CheckObject(L, 1, typeof(AssetLoader));
			string monoPath = ToLua.CheckString(L, 2);
			UnityEngine.Object asset = ToLua.CheckUnityObject(L, 3, typeof(UnityEngine.Object));
			assetLoader.OnLoadedAsset(monoPath, asset);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RegisterCallBack(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			AssetLoader assetLoader = (AssetLoader)ToLua.CheckObject(L, 1, typeof(AssetLoader));
			AssetLoader.LoadAssetCallback callback;
			// The branch is chosen by the Lua type of slot 2. A plain Lua function is wrapped into
			// a new LoadAssetCallback through DelegateFactory. Any other value goes to
			// CheckObject, which must find a LoadAssetCallback delegate, for example one built
			// with AssetLoader.LoadAssetCallback(fn).
			LuaTypes luaTypes = LuaDLL.lua_type(L, 2);
			if (luaTypes != LuaTypes.LUA_TFUNCTION)
			{
				callback = (AssetLoader.LoadAssetCallback)ToLua.CheckObject(L, 2, typeof(AssetLoader.LoadAssetCallback));
			}
			else
			{
				LuaFunction func = ToLua.ToLuaFunction(L, 2);
				callback = (DelegateFactory.CreateDelegate(typeof(AssetLoader.LoadAssetCallback), func) as AssetLoader.LoadAssetCallback);
			}
			assetLoader.RegisterCallBack(callback);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnRegisterCallBack(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			AssetLoader assetLoader = (AssetLoader)ToLua.CheckObject(L, 1, typeof(AssetLoader));
			AssetLoader.LoadAssetCallback callback;
			// The same two-way conversion as RegisterCallBack is used, so the value passed here is
			// turned into a LoadAssetCallback in the same way before UnRegisterCallBack receives
			// it.
			LuaTypes luaTypes = LuaDLL.lua_type(L, 2);
			if (luaTypes != LuaTypes.LUA_TFUNCTION)
			{
				callback = (AssetLoader.LoadAssetCallback)ToLua.CheckObject(L, 2, typeof(AssetLoader.LoadAssetCallback));
			}
			else
			{
				LuaFunction func = ToLua.ToLuaFunction(L, 2);
				callback = (DelegateFactory.CreateDelegate(typeof(AssetLoader.LoadAssetCallback), func) as AssetLoader.LoadAssetCallback);
			}
			assetLoader.UnRegisterCallBack(callback);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetAssetSub(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			AssetLoader assetLoader = (AssetLoader)ToLua.CheckObject(L, 1, typeof(AssetLoader));
			string monoPath = ToLua.CheckString(L, 2);
			// Like GetAsset, but it forwards to GetAssetSub and pushes its single result.
			UnityEngine.Object assetSub = assetLoader.GetAssetSub(monoPath);
			ToLua.Push(L, assetSub);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadAssetSub(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			AssetLoader assetLoader = (AssetLoader)ToLua.CheckObject(L, 1, typeof(AssetLoader));
			string monoPath = ToLua.CheckString(L, 2);
			AssetLoader.LoadAssetSubCallback callback;
			// Slot 3 is converted to a LoadAssetSubCallback with the same function-or-delegate
			// branch used for RegisterCallBack, after self and the path string have been checked.
			LuaTypes luaTypes = LuaDLL.lua_type(L, 3);
			if (luaTypes != LuaTypes.LUA_TFUNCTION)
			{
				callback = (AssetLoader.LoadAssetSubCallback)ToLua.CheckObject(L, 3, typeof(AssetLoader.LoadAssetSubCallback));
			}
			else
			{
				LuaFunction func = ToLua.ToLuaFunction(L, 3);
				callback = (DelegateFactory.CreateDelegate(typeof(AssetLoader.LoadAssetSubCallback), func) as AssetLoader.LoadAssetSubCallback);
			}
			assetLoader.LoadAssetSub(monoPath, callback);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadAssetSubAsync(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			AssetLoader assetLoader = (AssetLoader)ToLua.CheckObject(L, 1, typeof(AssetLoader));
			string monoPath = ToLua.CheckString(L, 2);
			AssetLoader.LoadAssetSubCallback callback;
			// The argument layout matches LoadAssetSub exactly; only the AssetLoader method called
			// at the end differs.
			LuaTypes luaTypes = LuaDLL.lua_type(L, 3);
			if (luaTypes != LuaTypes.LUA_TFUNCTION)
			{
				callback = (AssetLoader.LoadAssetSubCallback)ToLua.CheckObject(L, 3, typeof(AssetLoader.LoadAssetSubCallback));
			}
			else
			{
				LuaFunction func = ToLua.ToLuaFunction(L, 3);
				callback = (DelegateFactory.CreateDelegate(typeof(AssetLoader.LoadAssetSubCallback), func) as AssetLoader.LoadAssetSubCallback);
			}
			assetLoader.LoadAssetSubAsync(monoPath, callback);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadAssetSubArgsAsync(IntPtr L)
	{
		int result;
		try
		{
			// No CheckArgsCount is made because the method is variadic. The top index gives the
			// total argument count, and everything after the first three slots is forwarded as
			// extra arguments.
			int num = LuaDLL.lua_gettop(L);
			AssetLoader assetLoader = (AssetLoader)ToLua.CheckObject(L, 1, typeof(AssetLoader));
			string monoPath = ToLua.CheckString(L, 2);
			AssetLoader.LoadAssetSubCallbackArgs callback;
			LuaTypes luaTypes = LuaDLL.lua_type(L, 3);
			if (luaTypes != LuaTypes.LUA_TFUNCTION)
			{
				callback = (AssetLoader.LoadAssetSubCallbackArgs)ToLua.CheckObject(L, 3, typeof(AssetLoader.LoadAssetSubCallbackArgs));
			}
			else
			{
				LuaFunction func = ToLua.ToLuaFunction(L, 3);
				callback = (DelegateFactory.CreateDelegate(typeof(AssetLoader.LoadAssetSubCallbackArgs), func) as AssetLoader.LoadAssetSubCallbackArgs);
			}
			// The trailing values are gathered from slot 4 onward. For example,
			// loader:LoadAssetSubArgsAsync("a", fn, x, y) gives a top of 5, so the call is
			// ToParamsObject(L, 4, 2) and the array holds x and y. With exactly three arguments
			// the count is 0.
			object[] paramsObject = ToLua.ToParamsObject(L, 4, num - 3);
			assetLoader.LoadAssetSubArgsAsync(monoPath, callback, paramsObject);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadAssetSubArgs(IntPtr L)
	{
		int result;
		try
		{
			// The layout is the same as LoadAssetSubArgsAsync: self, path, callback, then any
			// number of extra values packed by ToParamsObject into the object array passed on.
			int num = LuaDLL.lua_gettop(L);
			AssetLoader assetLoader = (AssetLoader)ToLua.CheckObject(L, 1, typeof(AssetLoader));
			string monoPath = ToLua.CheckString(L, 2);
			AssetLoader.LoadAssetSubCallbackArgs callback;
			LuaTypes luaTypes = LuaDLL.lua_type(L, 3);
			if (luaTypes != LuaTypes.LUA_TFUNCTION)
			{
				callback = (AssetLoader.LoadAssetSubCallbackArgs)ToLua.CheckObject(L, 3, typeof(AssetLoader.LoadAssetSubCallbackArgs));
			}
			else
			{
				LuaFunction func = ToLua.ToLuaFunction(L, 3);
				callback = (DelegateFactory.CreateDelegate(typeof(AssetLoader.LoadAssetSubCallbackArgs), func) as AssetLoader.LoadAssetSubCallbackArgs);
			}
			object[] paramsObject = ToLua.ToParamsObject(L, 4, num - 3);
			assetLoader.LoadAssetSubArgs(monoPath, callback, paramsObject);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnloadAssetSub(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			AssetLoader assetLoader = (AssetLoader)ToLua.CheckObject(L, 1, typeof(AssetLoader));
			string monoPath = ToLua.CheckString(L, 2);
			// UnloadAssetSub takes the same self-and-path pair as UnloadAsset, checked the same
			// way, and reports no results.
			assetLoader.UnloadAssetSub(monoPath);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Clear(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			AssetLoader assetLoader = (AssetLoader)ToLua.CheckObject(L, 1, typeof(AssetLoader));
			// Only self is read; the loader's Clear is invoked with no arguments and nothing is
			// pushed back.
			assetLoader.Clear();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject is used rather than CheckObject, so no type check is made before the cast.
			// Because both sides are typed as UnityEngine.Object, the comparison uses Unity's
			// overloaded ==, under which a destroyed object compares equal to null.
			UnityEngine.Object left = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object right = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool b = left == right;
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AssetLoader_LoadAssetCallback(IntPtr L)
	{
		int result;
		try
		{
			// The argument count selects the constructor form. One argument builds an unbound
			// delegate from the function. Any other count requires slot 2 to be a table, which is
			// passed to DelegateFactory together with the function as the self to bind. For
			// example, LoadAssetCallback(obj.OnLoaded, obj) takes the second path.
			int num = LuaDLL.lua_gettop(L);
			if (num == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				Delegate o = DelegateFactory.CreateDelegate(typeof(AssetLoader.LoadAssetCallback), func);
				ToLua.Push(L, o);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				Delegate o = DelegateFactory.CreateDelegate(typeof(AssetLoader.LoadAssetCallback), func, self);
				ToLua.Push(L, o);
			}
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AssetLoader_LoadAssetSubCallback(IntPtr L)
	{
		int result;
		try
		{
			// This applies the same one-or-two-argument rule as AssetLoader_LoadAssetCallback,
			// producing a LoadAssetSubCallback.
			int num = LuaDLL.lua_gettop(L);
			if (num == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				Delegate o = DelegateFactory.CreateDelegate(typeof(AssetLoader.LoadAssetSubCallback), func);
				ToLua.Push(L, o);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				Delegate o = DelegateFactory.CreateDelegate(typeof(AssetLoader.LoadAssetSubCallback), func, self);
				ToLua.Push(L, o);
			}
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AssetLoader_LoadAssetSubCallbackArgs(IntPtr L)
	{
		int result;
		try
		{
			// This applies the same rule again for LoadAssetSubCallbackArgs. Slot 2 must be a
			// table whenever more than one argument is given, or CheckLuaTable raises an error.
			int num = LuaDLL.lua_gettop(L);
			if (num == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				Delegate o = DelegateFactory.CreateDelegate(typeof(AssetLoader.LoadAssetSubCallbackArgs), func);
				ToLua.Push(L, o);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				Delegate o = DelegateFactory.CreateDelegate(typeof(AssetLoader.LoadAssetSubCallbackArgs), func, self);
				ToLua.Push(L, o);
			}
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
