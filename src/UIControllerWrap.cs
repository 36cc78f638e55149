/*
 * Binds UIController, a MonoBehaviour, to Lua. It registers a static getInstance, the instance
 * methods Open, Close, CloseAll and addAdjustSDK, and __eq and __tostring. Each callback first
 * checks the exact argument count, counting self for instance methods, then converts each slot and
 * calls the C# method. No New is registered, so Lua reaches the controller through getInstance.
 */
using System;

public class UIControllerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UIController), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("getInstance", getInstance);
		L.RegFunction("Open", Open);
		L.RegFunction("Close", Close);
		L.RegFunction("CloseAll", CloseAll);
		L.RegFunction("addAdjustSDK", addAdjustSDK);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int getInstance(IntPtr L)
	{
		try
		{
			// Zero arguments, so the call must be UIController.getInstance() with a dot; a colon
			// would pass a self and fail the count.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			UIController o = UIController.getInstance();
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Open(IntPtr L)
	{
		try
		{
			// Three slots: self, the name string and the callback.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UIController obj = (UIController)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIController));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			UIController.OpenDelegate arg1;
			// Slot 3 may hold either a Lua function or an existing OpenDelegate object. Any other
			// value makes CheckObject raise a Lua error.
			if (LuaInterface.LuaDLL.lua_type(L, 3) != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg1 = (UIController.OpenDelegate)LuaInterface.ToLua.CheckObject(L, 3, typeof(UIController.OpenDelegate));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 3);
				// DelegateFactory wraps the Lua function in an OpenDelegate, so the C# side can
				// call it like any delegate.
				arg1 = DelegateFactory.CreateDelegate(typeof(UIController.OpenDelegate), func) as UIController.OpenDelegate;
			}
			obj.Open(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Close(IntPtr L)
	{
		try
		{
			// Two slots: self and the name to close.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UIController obj = (UIController)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIController));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.Close(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CloseAll(IntPtr L)
	{
		try
		{
			// Self only.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UIController obj = (UIController)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIController));
			obj.CloseAll();
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int addAdjustSDK(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UIController obj = (UIController)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIController));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// The cast truncates toward zero, so 3.8 passes 3.
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.addAdjustSDK(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Uses ToObject, not CheckObject, so either side may be any UnityEngine.Object. A
			// value that is not one fails the cast and becomes a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Unity's overloaded == also treats a destroyed object as equal to null.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
