/// <summary>
/// Binds TJActionRequest to Lua through ToLua. Register maps the Lua names Completed, Cancelled and
/// __tostring, plus the requestID and token properties, to the static callbacks below, and it must
/// run on a LuaState before Lua code can use those members. Each callback reads the instance from
/// stack slot 1 and, for setters, the new value from slot 2. It then returns how many values it
/// pushed. Any exception becomes a Lua error through toluaL_exception.
/// </summary>
public class TapjoyUnity_TJActionRequestWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(TapjoyUnity.TJActionRequest), typeof(System.Object));
		L.RegFunction("Completed", Completed);
		L.RegFunction("Cancelled", Cancelled);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("requestID", get_requestID, set_requestID);
		L.RegVar("token", get_token, set_token);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Completed(System.IntPtr L)
	{
		try
		{
			// Only the instance itself is accepted, so Lua calls this with method syntax, as in
			// req:Completed(). Any other argument count raises an error.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			TapjoyUnity.TJActionRequest obj = (TapjoyUnity.TJActionRequest)LuaInterface.ToLua.CheckObject(L, 1, typeof(TapjoyUnity.TJActionRequest));
			obj.Completed();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Cancelled(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			TapjoyUnity.TJActionRequest obj = (TapjoyUnity.TJActionRequest)LuaInterface.ToLua.CheckObject(L, 1, typeof(TapjoyUnity.TJActionRequest));
			obj.Cancelled();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_requestID(System.IntPtr L)
	{
		// Declared outside the try so the catch can tell a nil receiver apart from other failures
		// and report it with a clearer message than the cast's exception.
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			TapjoyUnity.TJActionRequest obj = (TapjoyUnity.TJActionRequest)o;
			string ret = obj.requestID;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			// One string is left on the stack as the property value.
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index requestID on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_token(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			TapjoyUnity.TJActionRequest obj = (TapjoyUnity.TJActionRequest)o;
			string ret = obj.token;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index token on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_requestID(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			TapjoyUnity.TJActionRequest obj = (TapjoyUnity.TJActionRequest)o;
			// Slot 2 holds the value assigned in req.requestID = value. A non-string there raises
			// an error before the field changes.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.requestID = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index requestID on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_token(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			TapjoyUnity.TJActionRequest obj = (TapjoyUnity.TJActionRequest)o;
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.token = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index token on a nil value" : e.Message);
		}
	}
}
