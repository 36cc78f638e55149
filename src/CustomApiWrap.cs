/*
 * Register binds CustomApi into Lua, and every wrapper below follows one pattern: check the exact
 * argument count, read the arguments by position, call the CustomApi static of the same name, push
 * its result and return how many values were pushed (0 for void calls). Any C# exception,
 * including a wrong count or type, is turned into a Lua error by toluaL_exception and does not
 * cross into native code. Numbers come from Lua as doubles and are cast, so fractions are dropped
 * before CustomApi sees them.
 */
using System;
using LuaInterface;

/// <summary>
/// Exposes CustomApi's socket, HTTP and number helpers. Every function is a static call with no
/// receiver, so scripts call CustomApi.socket_create(host, port, timeout) with a dot.
/// </summary>
public class CustomApiWrap
{
	/// <summary>
	/// Must run on a LuaState before scripts use CustomApi; the class is registered with
	/// System.Object as its base, and its __tostring uses the object's ToString.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(CustomApi), typeof(System.Object));
		L.RegFunction("socket_create", new LuaCSFunction(socket_create));
		L.RegFunction("socket_connect", new LuaCSFunction(socket_connect));
		L.RegFunction("socket_send", new LuaCSFunction(socket_send));
		L.RegFunction("socket_getevent", new LuaCSFunction(socket_getevent));
		L.RegFunction("socket_close", new LuaCSFunction(socket_close));
		L.RegFunction("close_all_socket", new LuaCSFunction(close_all_socket));
		L.RegFunction("AsyncHttpGet", new LuaCSFunction(AsyncHttpGet));
		L.RegFunction("AsyncHttpGetByHeaders", new LuaCSFunction(AsyncHttpGetByHeaders));
		L.RegFunction("GetHttpResponse", new LuaCSFunction(GetHttpResponse));
		L.RegFunction("mkint64", new LuaCSFunction(mkint64));
		L.RegFunction("mkuint64", new LuaCSFunction(mkuint64));
		L.RegFunction("cmpint64", new LuaCSFunction(cmpint64));
		L.RegFunction("cmpuint64", new LuaCSFunction(cmpuint64));
		L.RegFunction("high32", new LuaCSFunction(high32));
		L.RegFunction("low32", new LuaCSFunction(low32));
		L.RegFunction("encode_int64", new LuaCSFunction(encode_int64));
		L.RegFunction("encode_uint64", new LuaCSFunction(encode_uint64));
		L.RegFunction("decode_int64", new LuaCSFunction(decode_int64));
		L.RegFunction("decode_uint64", new LuaCSFunction(decode_uint64));
		L.RegFunction("bitShiftLeft", new LuaCSFunction(bitShiftLeft));
		L.RegFunction("bitShiftRight", new LuaCSFunction(bitShiftRight));
		L.RegFunction("SHA256Encrypt", new LuaCSFunction(SHA256Encrypt));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets native Lua call back into this static method under ahead-of-time
	/// compilation; every wrapper here carries it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int socket_create(IntPtr L)
	{
		try
		{
			// Exactly three arguments: a string, then two numbers; the int result is pushed for
			// the script to keep.
			ToLua.CheckArgsCount(L, 3);
			System.String arg0 = ToLua.CheckString(L, 1);
			// luaL_checknumber raises a Lua error when the argument is not a number; the cast then
			// drops any fraction, so 8080.9 becomes 8080.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			System.Int32 o = CustomApi.socket_create(arg0, arg1, arg2);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			// Every catch in this class does the same: the exception becomes a Lua error raised in
			// the calling script, with no message of its own.
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int socket_connect(IntPtr L)
	{
		try
		{
			// This and the other socket_ wrappers take an int first, the same type that
			// socket_create pushes back.
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			CustomApi.socket_connect(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int socket_send(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			CustomApi.socket_send(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int socket_getevent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String o = CustomApi.socket_getevent(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int socket_close(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			CustomApi.socket_close(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int close_all_socket(IntPtr L)
	{
		try
		{
			// Takes no arguments; passing any makes CheckArgsCount raise an error.
			ToLua.CheckArgsCount(L, 0);
			CustomApi.close_all_socket();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AsyncHttpGet(IntPtr L)
	{
		try
		{
			// Two strings and a number; the int pushed back is the type that GetHttpResponse
			// takes.
			ToLua.CheckArgsCount(L, 3);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			System.Int32 o = CustomApi.AsyncHttpGet(arg0, arg1, arg2);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AsyncHttpGetByHeaders(IntPtr L)
	{
		try
		{
			// Five arguments: the second is read as a string array, the third as a number and the
			// others as strings.
			ToLua.CheckArgsCount(L, 5);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String[] arg1 = ToLua.CheckObjectArray<System.String>(L, 2);
			System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			System.String arg3 = ToLua.CheckString(L, 4);
			System.String arg4 = ToLua.CheckString(L, 5);
			System.Int32 o = CustomApi.AsyncHttpGetByHeaders(arg0, arg1, arg2, arg3, arg4);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetHttpResponse(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// Takes an int, the type AsyncHttpGet and AsyncHttpGetByHeaders return, and pushes a
			// string.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String o = CustomApi.GetHttpResponse(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int mkint64(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Each half is cast to UInt32, so 3.7 arrives as 3; the result goes back to Lua as a
			// string, not a number.
			System.UInt32 arg0 = (System.UInt32)LuaDLL.luaL_checknumber(L, 1);
			System.UInt32 arg1 = (System.UInt32)LuaDLL.luaL_checknumber(L, 2);
			System.String o = CustomApi.mkint64(arg0, arg1);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int mkuint64(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Reads its arguments the same way as mkint64; only the CustomApi call differs.
			System.UInt32 arg0 = (System.UInt32)LuaDLL.luaL_checknumber(L, 1);
			System.UInt32 arg1 = (System.UInt32)LuaDLL.luaL_checknumber(L, 2);
			System.String o = CustomApi.mkuint64(arg0, arg1);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int cmpint64(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Both values arrive as strings, and the int result is pushed as a Lua integer.
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Int32 o = CustomApi.cmpint64(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int cmpuint64(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Int32 o = CustomApi.cmpuint64(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int high32(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			// A UInt32 always fits a double exactly, so lua_pushnumber keeps all 32 bits;
			// 4294967295 arrives in Lua unchanged.
			System.UInt32 o = CustomApi.high32(arg0);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int low32(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			// As in high32, the UInt32 goes out as a Lua number with no loss.
			System.UInt32 o = CustomApi.low32(arg0);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int encode_int64(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			// String in, string out; no number conversion happens in this wrapper.
			System.String o = CustomApi.encode_int64(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int encode_uint64(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String o = CustomApi.encode_uint64(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int decode_int64(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The encode_ and decode_ wrappers all take one string and push back one string.
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String o = CustomApi.decode_int64(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int decode_uint64(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String o = CustomApi.decode_uint64(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int bitShiftLeft(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Both operands are cast to Int32, and the result is returned as a string.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.String o = CustomApi.bitShiftLeft(arg0, arg1);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int bitShiftRight(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			// As with bitShiftLeft, the result comes back as a string.
			System.String o = CustomApi.bitShiftRight(arg0, arg1);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SHA256Encrypt(IntPtr L)
	{
		try
		{
			// Takes one string and pushes the string that CustomApi.SHA256Encrypt returns.
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String o = CustomApi.SHA256Encrypt(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
