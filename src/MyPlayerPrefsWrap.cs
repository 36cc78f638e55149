/*
 * Exposes the MyPlayerPrefs type to Lua as a set of static calls plus a constructor that takes no
 * arguments. The static calls take their key from slot 1 rather than a receiver, so Lua calls them
 * with dot syntax. Each callback checks the exact argument count, converts its arguments, forwards
 * them to the same-named static method, and pushes any result. Exceptions are handed to
 * toluaL_exception and surface as Lua errors.
 */
using System;
using LuaInterface;

public class MyPlayerPrefsWrap
{
	public static void Register(LuaState L)
	{
		// Registered with System.Object as the base; only __tostring is added as a metamethod, so
		// Lua == on instances is plain identity.
		L.BeginClass(typeof(MyPlayerPrefs), typeof(System.Object));
		L.RegFunction("SetInt", new LuaCSFunction(SetInt));
		L.RegFunction("OffsetInt", new LuaCSFunction(OffsetInt));
		L.RegFunction("OffsetFloat", new LuaCSFunction(OffsetFloat));
		L.RegFunction("OffsetString", new LuaCSFunction(OffsetString));
		L.RegFunction("GetInt", new LuaCSFunction(GetInt));
		L.RegFunction("SetFloat", new LuaCSFunction(SetFloat));
		L.RegFunction("GetFloat", new LuaCSFunction(GetFloat));
		L.RegFunction("SetString", new LuaCSFunction(SetString));
		L.RegFunction("GetString", new LuaCSFunction(GetString));
		L.RegFunction("DeleteKey", new LuaCSFunction(DeleteKey));
		L.RegFunction("HasKey", new LuaCSFunction(HasKey));
		L.RegFunction("SetObject", new LuaCSFunction(SetObject));
		L.RegFunction("GetObject", new LuaCSFunction(GetObject));
		L.RegFunction("Save", new LuaCSFunction(Save));
		L.RegFunction("Restore", new LuaCSFunction(Restore));
		L.RegFunction("SaveSpecailDir", new LuaCSFunction(SaveSpecailDir));
		L.RegFunction("RestoreSpecialDir", new LuaCSFunction(RestoreSpecialDir));
		L.RegFunction("CleanSaveKeys", new LuaCSFunction(CleanSaveKeys));
		L.RegFunction("TestArray", new LuaCSFunction(TestArray));
		// Lua's MyPlayerPrefs.New() maps to the constructor wrapper below.
		L.RegFunction("New", new LuaCSFunction(_CreateMyPlayerPrefs));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateMyPlayerPrefs(IntPtr L)
	{
		try
		{
			// lua_gettop gives the argument count. Only zero is accepted; any argument at all goes
			// to the luaL_throw branch.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				MyPlayerPrefs obj = new MyPlayerPrefs();
				// PushObject wraps the new instance as userdata so Lua holds a reference to it.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MyPlayerPrefs.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetInt(IntPtr L)
	{
		try
		{
			// Exactly two arguments and no receiver. A colon call would add an extra argument and
			// fail this check.
			ToLua.CheckArgsCount(L, 2);
			System.String arg0 = ToLua.CheckString(L, 1);
			// The Lua number is truncated toward zero, so 7.8 is stored as 7.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			MyPlayerPrefs.SetInt(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OffsetInt(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			MyPlayerPrefs.OffsetInt(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OffsetFloat(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.String arg0 = ToLua.CheckString(L, 1);
			// The double is narrowed to float before being passed on.
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			MyPlayerPrefs.OffsetFloat(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OffsetString(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			MyPlayerPrefs.OffsetString(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetInt(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.Int32 o = MyPlayerPrefs.GetInt(arg0);
			// Returned as a Lua integer; GetFloat below pushes a float widened to a Lua number
			// instead.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetFloat(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.String arg0 = ToLua.CheckString(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			MyPlayerPrefs.SetFloat(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetFloat(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			float o = MyPlayerPrefs.GetFloat(arg0);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetString(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			MyPlayerPrefs.SetString(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetString(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String o = MyPlayerPrefs.GetString(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DeleteKey(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			MyPlayerPrefs.DeleteKey(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int HasKey(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.Boolean o = MyPlayerPrefs.HasKey(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetObject(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.String arg0 = ToLua.CheckString(L, 1);
			// ToVarObject converts any Lua value to a C# object without a type check, so whatever
			// Lua passes reaches SetObject.
			System.Object arg1 = ToLua.ToVarObject(L, 2);
			MyPlayerPrefs.SetObject(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetObject(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.Object o = MyPlayerPrefs.GetObject(arg0);
			// ToLua.Push picks the Lua representation from the runtime type of the returned
			// object.
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Save(IntPtr L)
	{
		try
		{
			// Takes no arguments; passing any raises an argument-count error before Save runs.
			ToLua.CheckArgsCount(L, 0);
			MyPlayerPrefs.Save();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Restore(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			// The boolean result of Restore is returned to Lua as true or false.
			System.Boolean o = MyPlayerPrefs.Restore();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SaveSpecailDir(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			// Unlike RestoreSpecialDir below, the argument here must pass CheckString.
			MyPlayerPrefs.SaveSpecailDir(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RestoreSpecialDir(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The argument is read with ToVarObject, so any Lua value is converted and passed on
			// without a string check.
			System.Object arg0 = ToLua.ToVarObject(L, 1);
			System.Boolean o = MyPlayerPrefs.RestoreSpecialDir(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CleanSaveKeys(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			MyPlayerPrefs.CleanSaveKeys();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TestArray(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			// The Int32 array is pushed as one Lua value, so the callback returns 1 regardless of
			// the array's length.
			System.Int32[] o = MyPlayerPrefs.TestArray();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
