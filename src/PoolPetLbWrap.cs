/// <summary>
/// Binds PoolPetLb into Lua. Register creates its class table with a play method, the equality and
/// string metamethods and a read/write resetTime number, and each callback checks the stack,
/// forwards to the component and pushes back at most one value.
/// </summary>
public class PoolPetLbWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(PoolPetLb), typeof(UnityEngine.MonoBehaviour), null);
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
			// play takes only self, so Lua calls it as lb:play(); it pushes no result.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			PoolPetLb obj = (PoolPetLb)LuaInterface.ToLua.CheckObject(L, 1, typeof(PoolPetLb));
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
			PoolPetLb arg0 = (PoolPetLb)o;
			float ret = arg0.resetTime;
			// resetTime is a float but Lua numbers are doubles, so the value is widened on push;
			// for example, 0.1f reads back in Lua as about 0.100000001.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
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
			PoolPetLb arg0 = (PoolPetLb)o;
			// luaL_checknumber raises a Lua error if slot 2 is not a number; the double is then
			// narrowed to float, so any precision beyond a float's is lost.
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
