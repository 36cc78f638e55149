/// <summary>
/// Exposes PoolPlayerLb to Lua the same way: a play method, __eq, __tostring and a resetTime float
/// field, each wired by Register to a callback that validates the Lua stack, calls the component
/// and reports failures as Lua errors.
/// </summary>
public class PoolPlayerLbWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(PoolPlayerLb), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("play", new LuaInterface.LuaCSFunction(play));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("resetTime", new LuaInterface.LuaCSFunction(get_resetTime), new LuaInterface.LuaCSFunction(set_resetTime));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int play(System.IntPtr L)
	{
		try
		{
			// Only self is expected; an extra argument to play raises an error.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			PoolPlayerLb obj = (PoolPlayerLb)LuaInterface.ToLua.CheckObject(L, 1, typeof(PoolPlayerLb));
			obj.play();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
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
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_resetTime(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// The cast throws InvalidCastException when slot 1 holds something other than a
			// PoolPlayerLb; that message is kept because o is not null.
			PoolPlayerLb arg0 = (PoolPlayerLb)o;
			float ret = arg0.resetTime;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// A nil self gives the index message; this depends on o staying null when ToObject
			// finds nil.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index resetTime on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_resetTime(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			PoolPlayerLb arg0 = (PoolPlayerLb)o;
			// A non-number in slot 2 stops the call in luaL_checknumber; a number such as 2.5 is
			// stored as 2.5f.
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			arg0.resetTime = arg1;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index resetTime on a nil value" : e.Message);
		}
	}
}
