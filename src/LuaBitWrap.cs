/// <summary>
/// Exposes bit operations to Lua scripts as a static library named "LuaBit", with each exported
/// function backed by the same-named method on LuaBit. Every wrapper follows the same path: it
/// checks the argument count, reads each Lua number and truncates it to int, calls LuaBit, then
/// pushes one integer back to Lua. Any exception thrown along the way is turned into a Lua error
/// instead of crossing into native code. Register must run on a LuaState before scripts can reach
/// these functions.
/// </summary>
public class LuaBitWrap {
	public LuaBitWrap() {
	}

	/// <summary>
	/// The string names given to RegFunction are what scripts call, so renaming one changes the
	/// Lua-facing API but not the C# method it binds to.
	/// </summary>
	public static void Register(LuaInterface.LuaState L) {
		L.BeginStaticLibs("LuaBit");
		L.RegFunction("And", new LuaInterface.LuaCSFunction(And));
		L.RegFunction("Or", new LuaInterface.LuaCSFunction(Or));
		L.RegFunction("OrParams", new LuaInterface.LuaCSFunction(OrParams));
		L.RegFunction("LeftMove", new LuaInterface.LuaCSFunction(LeftMove));
		L.RegFunction("RightMove", new LuaInterface.LuaCSFunction(RightMove));
		L.RegFunction("Not", new LuaInterface.LuaCSFunction(Not));
		L.RegFunction("SelectBit", new LuaInterface.LuaCSFunction(SelectBit));
		L.EndStaticLibs();
	}

	/// <summary>
	/// Marked as a native callback so Lua's C API can call it directly; the int it returns is the
	/// number of values left on the Lua stack.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int And(System.IntPtr L) {
		try {
			// Any count other than exactly two throws, and the catch below reports it to Lua.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// The cast truncates toward zero, so 3.9 becomes 3 and -3.9 becomes -3 before LuaBit
			// ever sees it.
			int left = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			int right = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int result = LuaBit.And(left, right);
			LuaInterface.LuaDLL.lua_pushinteger(L, result);
			// One result was pushed, so one is reported.
			return 1;
		} catch (System.Exception e) {
			// Hands the exception to tolua, which raises it as a Lua error and supplies the return
			// value.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Or(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			int left = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			int right = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int result = LuaBit.Or(left, right);
			LuaInterface.LuaDLL.lua_pushinteger(L, result);
			return 1;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OrParams(System.IntPtr L) {
		try {
			// No fixed count here: lua_gettop gives how many arguments the script passed, and all
			// of them, starting from the first, are collected as objects.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			object[] args = LuaInterface.ToLua.ToParamsObject(L, 1, count);
			int result = LuaBit.OrParams(args);
			LuaInterface.LuaDLL.lua_pushinteger(L, result);
			return 1;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int LeftMove(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			int value = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			int shift = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int result = LuaBit.LeftMove(value, shift);
			LuaInterface.LuaDLL.lua_pushinteger(L, result);
			return 1;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int RightMove(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			int value = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			int shift = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int result = LuaBit.RightMove(value, shift);
			LuaInterface.LuaDLL.lua_pushinteger(L, result);
			return 1;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Not(System.IntPtr L) {
		try {
			// Only a single operand is accepted.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			int value = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			int result = LuaBit.Not(value);
			LuaInterface.LuaDLL.lua_pushinteger(L, result);
			return 1;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SelectBit(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			int value = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			// The bit position is truncated the same way as the value.
			int bit = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int result = LuaBit.SelectBit(value, bit);
			LuaInterface.LuaDLL.lua_pushinteger(L, result);
			return 1;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
