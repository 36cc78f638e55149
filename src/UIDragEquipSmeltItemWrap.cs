/*
 * Binds the MonoBehaviour UIDragEquipSmeltItem to Lua. It exposes SetRestriction and the int
 * fields uid and itemid as read-write variables. No New is registered, so Lua works only on
 * instances handed over by C#. Methods check their argument count and self's type; field accessors
 * only cast slot 1.
 */
using System;
using LuaInterface;

/// <summary>
/// Lets Lua set a smelt item's uid and item id, which a drop hands to UI.UIEquip, and limit its drag to
/// vertical moves.
/// </summary>
public class UIDragEquipSmeltItemWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UIDragEquipSmeltItem), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("SetRestriction", SetRestriction);
		L.RegVar("uid", get_uid, set_uid);
		L.RegVar("itemid", get_itemid, set_itemid);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetRestriction(IntPtr L)
	{
		try
		{
			// Two slots are required: self and the flag, called as item:SetRestriction(true).
			ToLua.CheckArgsCount(L, 2);
			// Unlike the field accessors, CheckObject verifies self's type up front and raises a
			// Lua error for any other object.
			UIDragEquipSmeltItem obj = (UIDragEquipSmeltItem)ToLua.CheckObject(L, 1, typeof(UIDragEquipSmeltItem));
			// Must be a real Lua boolean; nil or a number raises an error.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetRestriction(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_uid(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UIDragEquipSmeltItem obj = (UIDragEquipSmeltItem)o;
			// Read from the component as an int and pushed as a Lua integer.
			System.Int32 ret = obj.uid;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index uid on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_itemid(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UIDragEquipSmeltItem obj = (UIDragEquipSmeltItem)o;
			System.Int32 ret = obj.itemid;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// The nil-self message is chosen only when ToObject gave null.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index itemid on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_uid(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UIDragEquipSmeltItem obj = (UIDragEquipSmeltItem)o;
			// Truncated toward zero, so 7.5 stores 7.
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
	static int set_itemid(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UIDragEquipSmeltItem obj = (UIDragEquipSmeltItem)o;
			// Same conversion as uid.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.itemid = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index itemid on a nil value" : e.Message);
		}
	}
}
