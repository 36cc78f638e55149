/// <summary>
/// Exposes the plain C# class BTAction to Lua through tolua, with a New constructor and a
/// read-write ActionState property. Start, Stop, Run and Execute each take the action and a BTAI
/// object. Run and Execute push back the BTAction.ActionResult they return, while Start and Stop
/// return nothing to Lua. A wrong argument count or type, and any C# exception, becomes a Lua
/// error.
/// </summary>
public class BTActionWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// System.Object as base means BTAction inherits no other registered Lua class.
		L.BeginClass(typeof(BTAction), typeof(System.Object));
		L.RegFunction("Start", new LuaInterface.LuaCSFunction(Start));
		L.RegFunction("Stop", new LuaInterface.LuaCSFunction(Stop));
		L.RegFunction("Run", new LuaInterface.LuaCSFunction(Run));
		L.RegFunction("Execute", new LuaInterface.LuaCSFunction(Execute));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateBTAction));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("ActionState", new LuaInterface.LuaCSFunction(get_ActionState), new LuaInterface.LuaCSFunction(set_ActionState));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateBTAction(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// New takes no arguments. Any argument makes it raise instead of constructing.
			if (count == 0)
			{
				BTAction obj = new BTAction();
				// PushObject hands the new instance to Lua as the single result.
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: BTAction.New");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Start(System.IntPtr L)
	{
		try
		{
			// Start, Stop, Run and Execute all require exactly the action and a BTAI.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			BTAction obj = (BTAction)LuaInterface.ToLua.CheckObject(L, 1, typeof(BTAction));
			BTAI arg0 = (BTAI)LuaInterface.ToLua.CheckObject(L, 2, typeof(BTAI));
			obj.Start(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Stop(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			BTAction obj = (BTAction)LuaInterface.ToLua.CheckObject(L, 1, typeof(BTAction));
			BTAI arg0 = (BTAI)LuaInterface.ToLua.CheckObject(L, 2, typeof(BTAI));
			obj.Stop(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Run(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			BTAction obj = (BTAction)LuaInterface.ToLua.CheckObject(L, 1, typeof(BTAction));
			BTAI arg0 = (BTAI)LuaInterface.ToLua.CheckObject(L, 2, typeof(BTAI));
			// Run's ActionResult is pushed as the one return value.
			BTAction.ActionResult o = obj.Run(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Execute(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			BTAction obj = (BTAction)LuaInterface.ToLua.CheckObject(L, 1, typeof(BTAction));
			BTAI arg0 = (BTAI)LuaInterface.ToLua.CheckObject(L, 2, typeof(BTAI));
			BTAction.ActionResult o = obj.Execute(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_ActionState(System.IntPtr L)
	{
		// As in the other field accessors, o sits outside the try so a nil receiver can be told
		// apart in the catch message.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			BTAction obj = (BTAction)o;
			BTAction.ActionResult ret = obj.ActionState;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ActionState on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_ActionState(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			BTAction obj = (BTAction)o;
			// The new state must be a BTAction.ActionResult value, and any other type raises.
			BTAction.ActionResult arg0 = (BTAction.ActionResult)LuaInterface.ToLua.CheckObject(L, 2, typeof(BTAction.ActionResult));
			obj.ActionState = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ActionState on a nil value" : e.Message);
		}
	}
}
