/*
 * Binds DropItem, a MonoBehaviour, into Lua. It registers two instance methods, the equality and
 * tostring metamethods, and read/write accessors for five public fields. Method callbacks check
 * the argument count and types with ToLua Check calls before they call into DropItem. Field
 * accessors instead fetch the instance with an unchecked ToObject and convert the value
 * themselves. Each callback returns the number of values it pushed and turns any exception into a
 * Lua error; accessors replace the message when the instance is nil. Register has to run on the
 * LuaState before scripts use DropItem.
 */
using System;
using UnityEngine;
using LuaInterface;

public class DropItemWrap
{
	public static void Register(LuaState L)
	{
		// Like DownloadManager, DropItem is registered with MonoBehaviour as its Lua base.
		L.BeginClass(typeof(DropItem), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("initData", initData);
		L.RegFunction("OnPickUp", OnPickUp);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each field is registered with both a getter and a setter, so Lua can read and assign all
		// five directly.
		L.RegVar("_aniDropTime", get__aniDropTime, set__aniDropTime);
		L.RegVar("_cubeHeight", get__cubeHeight, set__cubeHeight);
		L.RegVar("_bDrop", get__bDrop, set__bDrop);
		L.RegVar("_itemId", get__itemId, set__itemId);
		L.RegVar("_bPacking", get__bPacking, set__bPacking);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int initData(IntPtr L)
	{
		try
		{
			// Six values are required: the instance, then the five initData arguments in stack
			// order 2 through 6.
			ToLua.CheckArgsCount(L, 6);
			DropItem obj = (DropItem)ToLua.CheckObject(L, 1, typeof(DropItem));
			System.String arg0 = ToLua.CheckString(L, 2);
			// luaL_checknumber yields a double and the cast truncates toward zero, so a Lua 3.9
			// arrives as 3 and -3.9 arrives as -3. The same applies at index 4.
			System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
			// Positions 5 and 6 are converted with ToVector3 rather than a Check call. They become
			// the fourth and fifth initData arguments in that order.
			UnityEngine.Vector3 arg3 = ToLua.ToVector3(L, 5);
			UnityEngine.Vector3 arg4 = ToLua.ToVector3(L, 6);
			obj.initData(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnPickUp(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DropItem obj = (DropItem)ToLua.CheckObject(L, 1, typeof(DropItem));
			// CheckUnityObject requires a Transform at index 2; a value of another type raises a
			// Lua error before OnPickUp runs.
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Transform));
			obj.OnPickUp(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// This is UnityEngine.Object's == operator, so a destroyed DropItem compares equal to
			// a null reference.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get__aniDropTime(IntPtr L)
	{
		object o = null;

		try
		{
			// In field getters the instance is at index 1. A nil there leaves o null, the field
			// read throws, and the catch reports the index-on-nil message.
			o = ToLua.ToObject(L, 1);
			DropItem obj = (DropItem)o;
			System.Single ret = obj._aniDropTime;
			// The float is pushed as a Lua number and one result is reported.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _aniDropTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get__cubeHeight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DropItem obj = (DropItem)o;
			System.Single ret = obj._cubeHeight;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _cubeHeight on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get__bDrop(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DropItem obj = (DropItem)o;
			System.Boolean ret = obj._bDrop;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _bDrop on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get__itemId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DropItem obj = (DropItem)o;
			System.Int32 ret = obj._itemId;
			// _itemId is an Int32, so it is pushed with lua_pushinteger rather than as a float
			// number.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _itemId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get__bPacking(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DropItem obj = (DropItem)o;
			System.Boolean ret = obj._bPacking;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _bPacking on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set__aniDropTime(IntPtr L)
	{
		object o = null;

		try
		{
			// Setters take the instance at index 1 and the new value at index 2.
			o = ToLua.ToObject(L, 1);
			DropItem obj = (DropItem)o;
			// The value must be a number; the double is narrowed to float before it is stored.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj._aniDropTime = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _aniDropTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set__cubeHeight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DropItem obj = (DropItem)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj._cubeHeight = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _cubeHeight on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set__bDrop(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DropItem obj = (DropItem)o;
			// luaL_checkboolean requires an actual Lua boolean at index 2.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj._bDrop = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _bDrop on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set__itemId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DropItem obj = (DropItem)o;
			// The same truncation as in initData applies, so assigning 7.5 from Lua stores 7.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj._itemId = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _itemId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set__bPacking(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DropItem obj = (DropItem)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			// Setters return 0 because an assignment produces no Lua values.
			obj._bPacking = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _bPacking on a nil value" : e.Message);
		}
	}
}
