/// <summary>
/// Binds PvpController into Lua, with Actor registered as its base type. Register maps Init,
/// OnDeath and FixedUpdate, the equality and string metamethods and the m_TitleSp GameObject field
/// to callbacks. Each method callback takes only self, calls the method with no arguments and
/// pushes nothing, while the field callbacks read or write m_TitleSp directly.
/// </summary>
public class PvpControllerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// With Actor as the base, Lua finds members from Actor's binding on PvpController values,
		// so only members added at this level need entries here.
		L.BeginClass(typeof(PvpController), typeof(Actor), null);
		L.RegFunction("Init", new LuaInterface.LuaCSFunction(Init));
		L.RegFunction("OnDeath", new LuaInterface.LuaCSFunction(OnDeath));
		L.RegFunction("FixedUpdate", new LuaInterface.LuaCSFunction(FixedUpdate));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("m_TitleSp", new LuaInterface.LuaCSFunction(get_m_TitleSp), new LuaInterface.LuaCSFunction(set_m_TitleSp));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Init(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			PvpController obj = (PvpController)LuaInterface.ToLua.CheckObject(L, 1, typeof(PvpController));
			// Init, OnDeath and FixedUpdate each get no arguments from Lua, so the stack must hold
			// exactly the controller.
			obj.Init();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnDeath(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			PvpController obj = (PvpController)LuaInterface.ToLua.CheckObject(L, 1, typeof(PvpController));
			obj.OnDeath();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int FixedUpdate(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			PvpController obj = (PvpController)LuaInterface.ToLua.CheckObject(L, 1, typeof(PvpController));
			// Calling FixedUpdate from Lua runs the method once per call, independent of any
			// schedule the engine uses for it.
			obj.FixedUpdate();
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
			// Unity's overloaded == sets the result, so two nil values, or a destroyed controller
			// and nil, compare equal.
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
	static int get_m_TitleSp(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			PvpController arg0 = (PvpController)o;
			UnityEngine.GameObject ret = arg0.m_TitleSp;
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_TitleSp on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_TitleSp(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			PvpController arg0 = (PvpController)o;
			// Slot 2 must be a GameObject; after the assignment, Lua reading m_TitleSp gets this
			// same object back.
			UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			arg0.m_TitleSp = arg1;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_TitleSp on a nil value" : e.Message);
		}
	}
}
