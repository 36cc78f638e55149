/*
 * Lets Lua get or attach a UIEventListener on a GameObject and assign its click, press and drag
 * handlers. Get returns the existing component or adds one, so repeated calls on one object share
 * a listener. Each setter takes either a plain Lua function, which it wraps into the matching
 * delegate type, or a delegate already built on the C# side, such as one from
 * UIHelper.VoidDelegate. The listener later invokes the stored delegate when its object receives
 * OnClick, OnPress or OnDrag.
 */
using System;

public class UIEventListenerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UIEventListener), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("Get", Get);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// No getter is registered for the three handlers, so Lua can assign them but cannot read
		// them back.
		L.RegVar("onClick", null, set_onClick);
		L.RegVar("onPress", null, set_onPress);
		L.RegVar("onDrag", null, set_onDrag);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Get(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			// A second call on the same object finds the component that the first call added
			// instead of adding another one.
			UIEventListener o = UIEventListener.Get(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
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
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_onClick(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener obj = (UIEventListener)o;
			UIEventListener.VoidDelegate arg0;
			// A Lua function is wrapped by DelegateFactory into a VoidDelegate; any other value
			// must already be a VoidDelegate object, or CheckObject raises a Lua error.
			if (LuaInterface.LuaDLL.lua_type(L, 2) != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg0 = (UIEventListener.VoidDelegate)LuaInterface.ToLua.CheckObject(L, 2, typeof(UIEventListener.VoidDelegate));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(UIEventListener.VoidDelegate), func) as UIEventListener.VoidDelegate;
			}
			// Plain assignment replaces any earlier handler rather than adding to it, so setting
			// onClick twice leaves only the second handler.
			obj.onClick = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onClick on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_onPress(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener obj = (UIEventListener)o;
			UIEventListener.BoolDelegate arg0;
			// This makes the same choice as onClick, but the delegate also receives the pressed
			// state: true on press and false on release.
			if (LuaInterface.LuaDLL.lua_type(L, 2) != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg0 = (UIEventListener.BoolDelegate)LuaInterface.ToLua.CheckObject(L, 2, typeof(UIEventListener.BoolDelegate));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(UIEventListener.BoolDelegate), func) as UIEventListener.BoolDelegate;
			}
			obj.onPress = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onPress on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_onDrag(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener obj = (UIEventListener)o;
			UIEventListener.VectorDelegate arg0;
			// The drag delegate receives the Vector2 movement passed with each OnDrag message.
			if (LuaInterface.LuaDLL.lua_type(L, 2) != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg0 = (UIEventListener.VectorDelegate)LuaInterface.ToLua.CheckObject(L, 2, typeof(UIEventListener.VectorDelegate));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(UIEventListener.VectorDelegate), func) as UIEventListener.VectorDelegate;
			}
			obj.onDrag = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index onDrag on a nil value" : e.Message);
		}
	}
}
