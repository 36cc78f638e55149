/*
 * Lets Lua call SetString and GetString on a UIEntitySelectCtrl, read its current HomeEntity, and
 * compare and print instances. The methods check self with CheckObject and an exact argument
 * count, while the read-only field getter uses an unchecked cast.
 */
using System;

public class UIEntitySelectCtrlWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UIEntitySelectCtrl), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("SetString", SetString);
		L.RegFunction("GetString", GetString);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Passing null as the setter makes m_CurEntity read-only from Lua.
		L.RegVar("m_CurEntity", get_m_CurEntity, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetString(IntPtr L)
	{
		try
		{
			// Self counts as an argument, so obj:SetString(a, b) from Lua is 3; a missing or
			// fourth argument raises a Lua error before anything is set.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UIEntitySelectCtrl obj = (UIEntitySelectCtrl)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIEntitySelectCtrl));
			// CheckString raises a Lua error when this slot does not hold a usable string.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			obj.SetString(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetString(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UIEntitySelectCtrl obj = (UIEntitySelectCtrl)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIEntitySelectCtrl));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			string o = obj.GetString(arg0);
			// One string result is pushed, so the method returns 1.
			LuaInterface.LuaDLL.lua_pushstring(L, o);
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
	static int get_m_CurEntity(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEntitySelectCtrl obj = (UIEntitySelectCtrl)o;
			HomeEntity ret = obj.m_CurEntity;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			// A nil self shows up as a NullReferenceException on the field read and is reported
			// with this message instead.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_CurEntity on a nil value" : e.Message);
		}
	}
}
