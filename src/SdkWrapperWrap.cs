/*
 * Lets Lua call SdkWrapper, whose registered members are static apart from the New constructor.
 * Callbacks therefore take no self: arguments start at stack index 1, and CheckArgsCount demands
 * exactly the parameter count, so Lua must use dot syntax. Strings come from CheckString and
 * numeric parameters from luaL_checknumber cast to int. A bad argument raises before the static
 * method runs, so the method is never called with partly read arguments. m_SdkType is one static
 * value shared by every caller.
 */
using System;

public class SdkWrapperWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// System.Object is named as the base because there is no engine type above it. Unlike the
		// component bindings, no __eq is registered.
		L.BeginClass(typeof(SdkWrapper), typeof(System.Object), null);
		L.RegFunction("login", login);
		L.RegFunction("logout", logout);
		L.RegFunction("exit", exit);
		L.RegFunction("setLoginListener", setLoginListener);
		L.RegFunction("payXYIOS", payXYIOS);
		L.RegFunction("pay", pay);
		L.RegFunction("setRoleData", setRoleData);
		L.RegFunction("setData", setData);
		L.RegFunction("IosPay", IosPay);
		L.RegFunction("OnServerPaySeccess", OnServerPaySeccess);
		L.RegFunction("InitIosSDK", InitIosSDK);
		L.RegFunction("OpenAppStoreUrl", OpenAppStoreUrl);
		L.RegFunction("ShowStoreView", ShowStoreView);
		L.RegFunction("googlePay", googlePay);
		L.RegFunction("googleSubscription", googleSubscription);
		L.RegFunction("googleBuySucAndConsume", googleBuySucAndConsume);
		// The Lua name New maps to _CreateSdkWrapper.
		L.RegFunction("New", _CreateSdkWrapper);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("m_SdkType", get_m_SdkType, set_m_SdkType);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateSdkWrapper(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments Lua passed.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only the zero-argument form is accepted. SdkWrapper.New() pushes one instance and
			// returns 1. SdkWrapper:New() passes the class table as an argument, so the count is 1
			// and the call fails.
			if (count == 0)
			{
				SdkWrapper obj = new SdkWrapper();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// The result of luaL_throw becomes this callback's return value.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: SdkWrapper.New");
			}
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int login(IntPtr L)
	{
		try
		{
			// login, like logout and googleBuySucAndConsume, takes a single string at index 1,
			// with no self slot.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			SdkWrapper.login(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int logout(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			SdkWrapper.logout(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int exit(IntPtr L)
	{
		try
		{
			// Two strings, read in order from indices 1 and 2.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			SdkWrapper.exit(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int setLoginListener(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			SdkWrapper.setLoginListener(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int payXYIOS(IntPtr L)
	{
		try
		{
			// Eight arguments: index 3 is numeric and truncated toward zero into an int, and every
			// other index must pass CheckString.
			LuaInterface.ToLua.CheckArgsCount(L, 8);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			int arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			string arg3 = LuaInterface.ToLua.CheckString(L, 4);
			string arg4 = LuaInterface.ToLua.CheckString(L, 5);
			string arg5 = LuaInterface.ToLua.CheckString(L, 6);
			string arg6 = LuaInterface.ToLua.CheckString(L, 7);
			string arg7 = LuaInterface.ToLua.CheckString(L, 8);
			SdkWrapper.payXYIOS(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int pay(IntPtr L)
	{
		try
		{
			// Seven arguments, with numbers at indices 2 and 4. Each is truncated toward zero, so
			// 30.0 gives 30 and 30.9 gives 30.
			LuaInterface.ToLua.CheckArgsCount(L, 7);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			string arg2 = LuaInterface.ToLua.CheckString(L, 3);
			int arg3 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			string arg4 = LuaInterface.ToLua.CheckString(L, 5);
			string arg5 = LuaInterface.ToLua.CheckString(L, 6);
			string arg6 = LuaInterface.ToLua.CheckString(L, 7);
			SdkWrapper.pay(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int setRoleData(IntPtr L)
	{
		try
		{
			// Five string arguments; a non-string at any index raises before setRoleData is
			// called.
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string arg2 = LuaInterface.ToLua.CheckString(L, 3);
			string arg3 = LuaInterface.ToLua.CheckString(L, 4);
			string arg4 = LuaInterface.ToLua.CheckString(L, 5);
			SdkWrapper.setRoleData(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int setData(IntPtr L)
	{
		try
		{
			// Seven string arguments passed through in the same order.
			LuaInterface.ToLua.CheckArgsCount(L, 7);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			string arg2 = LuaInterface.ToLua.CheckString(L, 3);
			string arg3 = LuaInterface.ToLua.CheckString(L, 4);
			string arg4 = LuaInterface.ToLua.CheckString(L, 5);
			string arg5 = LuaInterface.ToLua.CheckString(L, 6);
			string arg6 = LuaInterface.ToLua.CheckString(L, 7);
			SdkWrapper.setData(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IosPay(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			SdkWrapper.IosPay(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnServerPaySeccess(IntPtr L)
	{
		try
		{
			// A count of zero means any argument fails, including a class table passed by colon
			// syntax.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			SdkWrapper.OnServerPaySeccess();
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int InitIosSDK(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			SdkWrapper.InitIosSDK();
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OpenAppStoreUrl(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			SdkWrapper.OpenAppStoreUrl();
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ShowStoreView(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			SdkWrapper.ShowStoreView();
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int googlePay(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			SdkWrapper.googlePay(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int googleSubscription(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			SdkWrapper.googleSubscription(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int googleBuySucAndConsume(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			SdkWrapper.googleBuySucAndConsume(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_SdkType(IntPtr L)
	{
		try
		{
			// Reads the static field directly without touching the stack, so there is no
			// nil-target case and no custom message.
			LuaInterface.ToLua.Push(L, SdkWrapper.m_SdkType);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_SdkType(IntPtr L)
	{
		try
		{
			// As with instance setters, the new value is read from index 2 and index 1 is ignored.
			// CheckObject requires a SdkWrapper.SdkType value.
			SdkWrapper.SdkType arg0 = (SdkWrapper.SdkType)LuaInterface.ToLua.CheckObject(L, 2, typeof(SdkWrapper.SdkType));
			// The assignment replaces the single static value that every later read from Lua or C#
			// sees.
			SdkWrapper.m_SdkType = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
