/*
 * Registers a static Lua table named UIHelper whose functions forward to the static UIHelper
 * class. The four delegate factories turn a Lua function into a C# delegate and push it back, so
 * Lua can hold it and later hand it to a setter such as UIEventListener.onClick. The other
 * functions take a GameObject or Transform and act on it without returning anything. Every
 * function checks its exact argument count first.
 */
using System;

public class UIHelperWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginStaticLibs makes a plain table rather than a class, so these functions are called
		// as UIHelper.Name(...) with no self argument.
		L.BeginStaticLibs("UIHelper");
		L.RegFunction("VoidDelegate", new LuaInterface.LuaCSFunction(VoidDelegate));
		L.RegFunction("OpenDelegate", new LuaInterface.LuaCSFunction(OpenDelegate));
		L.RegFunction("VectorDelegate", new LuaInterface.LuaCSFunction(VectorDelegate));
		L.RegFunction("BoolDelegate", new LuaInterface.LuaCSFunction(BoolDelegate));
		L.RegFunction("ChangeColor", new LuaInterface.LuaCSFunction(ChangeColor));
		L.RegFunction("TweenerFinishedAdd", new LuaInterface.LuaCSFunction(TweenerFinishedAdd));
		L.RegFunction("UIButtonOnClickAdd", new LuaInterface.LuaCSFunction(UIButtonOnClickAdd));
		L.RegFunction("UIButtonOnClickRemove", new LuaInterface.LuaCSFunction(UIButtonOnClickRemove));
		L.EndStaticLibs();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int VoidDelegate(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// CheckLuaFunction raises a Lua error unless slot 1 holds a function, so a nil or a
			// table here fails before UIHelper is called.
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);
			UIEventListener.VoidDelegate o = UIHelper.VoidDelegate(arg0);
			// The delegate is pushed as a C# object, which the UIEventListener setters accept
			// through their non-function branch.
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OpenDelegate(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);
			// This factory produces a UIController.OpenDelegate rather than one of the
			// UIEventListener delegate types.
			UIController.OpenDelegate o = UIHelper.OpenDelegate(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int VectorDelegate(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);
			UIEventListener.VectorDelegate o = UIHelper.VectorDelegate(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int BoolDelegate(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);
			UIEventListener.BoolDelegate o = UIHelper.BoolDelegate(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ChangeColor(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.Transform));
			// ToColor reads slot 2 with no type check beforehand; CheckArgsCount only makes sure
			// there are two arguments.
			UnityEngine.Color arg1 = LuaInterface.ToLua.ToColor(L, 2);
			UIHelper.ChangeColor(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int TweenerFinishedAdd(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			// The Lua function is handed on as a LuaFunction reference, and what happens once the
			// tween finishes is decided inside UIHelper.TweenerFinishedAdd.
			UIHelper.TweenerFinishedAdd(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int UIButtonOnClickAdd(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			// Returns 0 because nothing is pushed back to Lua.
			UIHelper.UIButtonOnClickAdd(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int UIButtonOnClickRemove(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			// This takes the same argument shapes as UIButtonOnClickAdd: the button's GameObject
			// in slot 1 and a Lua function in slot 2.
			UIHelper.UIButtonOnClickRemove(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
