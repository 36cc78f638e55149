/*
 * Binds the MonoBehaviour UIDragPackItem to Lua with three int fields, current, uniid and pos,
 * each as a read-write variable. No New is registered, so Lua works only on instances handed over
 * by C#. Every getter pushes one integer, and every setter reads slot 2 as a number and truncates
 * it to int.
 */
using System;
using LuaInterface;

/// <summary>
/// Lets Lua set a gear item's area (1 equip, 2 backpack), its unique id and its position, which a drop
/// hands to RoleAndPackLayer.
/// </summary>
public class UIDragPackItemWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UIDragPackItem), typeof(UnityEngine.MonoBehaviour));
		L.RegVar("current", get_current, set_current);
		L.RegVar("uniid", get_uniid, set_uniid);
		L.RegVar("pos", get_pos, set_pos);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_current(IntPtr L)
	{
		object o = null;

		try
		{
			// Slot 1 is self; a nil self leads to the indexing message in the catch.
			o = ToLua.ToObject(L, 1);
			UIDragPackItem obj = (UIDragPackItem)o;
			System.Int32 ret = obj.current;
			// Pushed as a Lua integer.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index current on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_uniid(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UIDragPackItem obj = (UIDragPackItem)o;
			System.Int32 ret = obj.uniid;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index uniid on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_pos(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UIDragPackItem obj = (UIDragPackItem)o;
			// Same pattern as current and uniid.
			System.Int32 ret = obj.pos;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index pos on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_current(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UIDragPackItem obj = (UIDragPackItem)o;
			// Truncates toward zero, so 2.7 stores 2; the code does not limit the range.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.current = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index current on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_uniid(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UIDragPackItem obj = (UIDragPackItem)o;
			// Truncated like current; a non-number raises a Lua error.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.uniid = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index uniid on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_pos(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UIDragPackItem obj = (UIDragPackItem)o;
			// Same conversion as the other two fields.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.pos = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index pos on a nil value" : e.Message);
		}
	}
}
