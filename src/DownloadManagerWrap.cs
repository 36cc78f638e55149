/*
 * Exposes DownloadManager to Lua scripts through the tolua binding. Register builds a Lua class
 * table that derives from MonoBehaviour and binds each Lua name to one static callback below. Each
 * callback reads its arguments from the Lua stack at L, calls the matching DownloadManager member,
 * pushes any result and returns how many values it pushed. Exceptions are caught and turned into
 * Lua errors by toluaL_exception, so C# failures reach the calling script as Lua errors. Register
 * must run on a state before Lua code can use these names.
 */
using System;
using LuaInterface;

public class DownloadManagerWrap
{
	public static void Register(LuaState L)
	{
		// Passing MonoBehaviour as the base type lets Lua look up inherited members on
		// DownloadManager values.
		L.BeginClass(typeof(DownloadManager), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("SetContinueLoad", SetContinueLoad);
		L.RegFunction("StartDown", StartDown);
		L.RegFunction("GetBaseUrl", GetBaseUrl);
		L.RegFunction("PingResServer", PingResServer);
		L.RegFunction("PingServer2", PingServer2);
		L.RegFunction("getZipSize", getZipSize);
		L.RegFunction("PingIP", PingIP);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// self is static on DownloadManager, so its accessors take no instance. JavaActivityObj
		// passes null as its setter, so Lua can read it but not assign it through this wrapper.
		L.RegVar("self", get_self, set_self);
		L.RegVar("JavaActivityObj", get_JavaActivityObj, null);
		// EndClass pairs with BeginClass, so every registration for this type sits between the two
		// calls.
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetContinueLoad(IntPtr L)
	{
		try
		{
			// Exactly two stack values are required: the instance at index 1, which Lua colon
			// syntax supplies, and the boolean at index 2. Any other count raises a Lua error.
			ToLua.CheckArgsCount(L, 2);
			DownloadManager obj = (DownloadManager)ToLua.CheckObject(L, 1, typeof(DownloadManager));
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetContinueLoad(arg0);
			// Returning 0 tells Lua the call produced no results.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int StartDown(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DownloadManager obj = (DownloadManager)ToLua.CheckObject(L, 1, typeof(DownloadManager));
			obj.StartDown();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetBaseUrl(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DownloadManager obj = (DownloadManager)ToLua.CheckObject(L, 1, typeof(DownloadManager));
			System.String o = obj.GetBaseUrl();
			LuaDLL.lua_pushstring(L, o);
			// One result: the string pushed just above.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PingResServer(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DownloadManager obj = (DownloadManager)ToLua.CheckObject(L, 1, typeof(DownloadManager));
			System.Boolean o = obj.PingResServer();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PingServer2(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DownloadManager obj = (DownloadManager)ToLua.CheckObject(L, 1, typeof(DownloadManager));
			// The enumerator is handed to Lua as an object; this wrapper does not start or step
			// it.
			System.Collections.IEnumerator o = obj.PingServer2();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int getZipSize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DownloadManager obj = (DownloadManager)ToLua.CheckObject(L, 1, typeof(DownloadManager));
			System.Collections.IEnumerator o = obj.getZipSize();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PingIP(IntPtr L)
	{
		try
		{
			// PingIP is static, so the only stack value is the address string and no instance is
			// read.
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.Boolean o = DownloadManager.PingIP(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so an argument that is not a UnityEngine.Object fails
			// the cast and becomes a Lua error. Unity's == also treats a destroyed object as equal
			// to null.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_self(IntPtr L)
	{
		try
		{
			// No stack values are read; the getter pushes whatever the static field holds at that
			// moment.
			ToLua.Push(L, DownloadManager.self);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_JavaActivityObj(IntPtr L)
	{
		object o = null;

		try
		{
			// Index 1 holds the instance being indexed. If it is nil, o stays null, the member
			// access throws, and the catch reports an index-on-nil message instead of the raw
			// exception text.
			o = ToLua.ToObject(L, 1);
			DownloadManager obj = (DownloadManager)o;
			UnityEngine.AndroidJavaObject ret = obj.JavaActivityObj;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index JavaActivityObj on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_self(IntPtr L)
	{
		try
		{
			// The new value is at stack index 2 and must be a DownloadManager. It replaces the
			// shared static that every later get_self returns.
			DownloadManager arg0 = (DownloadManager)ToLua.CheckUnityObject(L, 2, typeof(DownloadManager));
			DownloadManager.self = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
