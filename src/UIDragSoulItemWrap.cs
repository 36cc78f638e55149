/*
 * Gives Lua read and write access to two fields of a UIDragSoulItem, registered under
 * UnityEngine.MonoBehaviour so that inherited members are found through the base chain. Each
 * accessor reads the component from stack slot 1, touches one field, and returns the count of
 * values it pushed onto the Lua stack.
 */
using System;
using LuaInterface;

/// <summary>
/// Lets Lua set a soul item's uid, which a drop hands to UI.UISoulBinding, and mark it as added (a drop
/// elsewhere then resets the pack).
/// </summary>
public class UIDragSoulItemWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UIDragSoulItem), typeof(UnityEngine.MonoBehaviour));
		L.RegVar("uid", get_uid, set_uid);
		L.RegVar("bAddSoul", get_bAddSoul, set_bAddSoul);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets the native Lua runtime call this static method when code is compiled
	/// ahead of time, and every accessor below carries it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_uid(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UIDragSoulItem obj = (UIDragSoulItem)o;
			System.Int32 ret = obj.uid;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// A nil self makes the field access throw NullReferenceException, which becomes this
			// message; any other failure, such as an InvalidCastException for a wrong self type,
			// keeps its own text.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index uid on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_bAddSoul(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UIDragSoulItem obj = (UIDragSoulItem)o;
			System.Boolean ret = obj.bAddSoul;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index bAddSoul on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_uid(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UIDragSoulItem obj = (UIDragSoulItem)o;
			// The Lua number arrives as a double, and the cast drops the fraction toward zero: 3.9
			// stores 3 and -3.9 stores -3.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.uid = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index uid on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_bAddSoul(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UIDragSoulItem obj = (UIDragSoulItem)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.bAddSoul = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index bAddSoul on a nil value" : e.Message);
		}
	}
}
