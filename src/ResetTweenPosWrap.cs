/*
 * Lets Lua scripts drive a ResetTweenPos component through ToLua: Register builds the Lua class,
 * and each static callback gets the raw Lua state, reads its arguments off the stack, touches the
 * component and returns how many values it pushed. Register has to run before any script uses the
 * class. Every callback catches exceptions and hands them to toluaL_exception, so no exception
 * escapes into native Lua code.
 */
using System;

public class ResetTweenPosWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Naming MonoBehaviour as the base links this class to that type's registration for
		// inherited members; the RegFunction and RegVar calls only count between this call and
		// EndClass.
		L.BeginClass(typeof(ResetTweenPos), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("resetPos", resetPos);
		// Equality goes through UnityEngine.Object's overloaded ==, so Unity's own rules decide
		// the result, including for destroyed objects.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("_offsetX", get__offsetX, set__offsetX);
		L.RegVar("_offsetY", get__offsetY, set__offsetY);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a native-callable LuaCSFunction, which
	/// ahead-of-time compiled platforms need before native Lua can call it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int resetPos(IntPtr L)
	{
		try
		{
			// The one argument is the component itself, so Lua must use colon syntax; CheckObject
			// raises if index 1 is not a ResetTweenPos.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ResetTweenPos obj = (ResetTweenPos)LuaInterface.ToLua.CheckObject(L, 1, typeof(ResetTweenPos));
			obj.resetPos();
			// Zero tells Lua the call left no results on the stack.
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
			UnityEngine.Object obj = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o = obj == obj2;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get__offsetX(IntPtr L)
	{
		// Declared before the try so the catch can see whether index 1 was nil: the cast of null
		// succeeds, the field read then throws, and the nil-index message replaces the raw
		// exception text.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ResetTweenPos obj = (ResetTweenPos)o;
			float ret = obj._offsetX;
			// The float field is widened to a double for Lua, so it reads back exactly.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _offsetX on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get__offsetY(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ResetTweenPos obj = (ResetTweenPos)o;
			float ret = obj._offsetY;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _offsetY on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set__offsetX(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ResetTweenPos obj = (ResetTweenPos)o;
			// luaL_checknumber raises on a non-number and yields a double; the cast rounds it to
			// float precision. Setters skip CheckArgsCount and read only indices 1 and 2.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj._offsetX = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _offsetX on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set__offsetY(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ResetTweenPos obj = (ResetTweenPos)o;
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj._offsetY = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _offsetY on a nil value" : e.Message);
		}
	}
}
