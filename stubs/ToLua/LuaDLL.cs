// Small working replacement of ToLua's LuaDLL and its small types, over KeraLua (Lua 5.4).
// The lua_* calls forward to KeraLua. luaL_throw and toluaL_exception only record the error: the trampoline that runs
// every registered C# function (LuaState) raises it in Lua once the C# function has returned, so no Lua error ever
// unwinds through .NET frames.
using System;
using KeraLua;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr luaState);

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type t)
        {
        }
    }

    public enum LuaTypes
    {
        /// <summary>
        /// This is the only type named here, where ToLua names every Lua type. lua_type casts
        /// KeraLua's type code straight into this enum, so any other type comes back as an unnamed
        /// value.
        /// </summary>
        LUA_TFUNCTION = 6,
    }

    public enum LuaGCOptions
    {
        /// <summary>
        /// Only the full-collection option exists here, unlike ToLua, which names each collector
        /// option.
        /// </summary>
        LUA_GCCOLLECT = 2,
    }

    public class LuaIndexes
    {
        /// <summary>
        /// Read from KeraLua's Lua 5.4 registry index rather than ToLua's fixed -10000, so callers
        /// must use this field and never the number.
        /// </summary>
        public static int LUA_REGISTRYINDEX = (int)LuaRegistry.Index;
    }

    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }

    public static class LuaDLL
    {
        public static int lua_gettop(IntPtr luaState)
        {
            return Lua.FromIntPtr(luaState).GetTop();
        }

        public static LuaTypes lua_type(IntPtr luaState, int index)
        {
            return (LuaTypes)(int)Lua.FromIntPtr(luaState).Type(index);
        }

        public static int lua_isuserdata(IntPtr luaState, int stackPos)
        {
            return Lua.FromIntPtr(luaState).IsUserData(stackPos) ? 1 : 0;
        }

        public static bool lua_toboolean(IntPtr luaState, int idx)
        {
            return Lua.FromIntPtr(luaState).ToBoolean(idx);
        }

        public static double lua_tonumber(IntPtr luaState, int idx)
        {
            return Lua.FromIntPtr(luaState).ToNumber(idx);
        }

        public static void lua_pushboolean(IntPtr luaState, bool value)
        {
            Lua.FromIntPtr(luaState).PushBoolean(value);
        }

        public static void lua_pushinteger(IntPtr L, int n)
        {
            Lua.FromIntPtr(L).PushInteger(n);
        }

        public static void lua_pushnumber(IntPtr luaState, double number)
        {
            ToLua.PushNumber(Lua.FromIntPtr(luaState), number);
        }

        public static void lua_pushstring(IntPtr luaState, string str)
        {
            ToLua.PushString(Lua.FromIntPtr(luaState), str);
        }

        public static double luaL_checknumber(IntPtr L, int stackPos)
        {
            Lua l = Lua.FromIntPtr(L);
            double? d = l.ToNumberX(stackPos);
            if (d == null)
            {
                throw ToLua.ArgError(l, stackPos, "number");
            }
            return d.Value;
        }

        public static bool luaL_checkboolean(IntPtr luaState, int index)
        {
            Lua l = Lua.FromIntPtr(luaState);
            if (l.Type(index) != LuaType.Boolean)
            {
                throw ToLua.ArgError(l, index, "boolean");
            }
            return l.ToBoolean(index);
        }

        public static int luaL_throw(IntPtr L, string message)
        {
            LuaState.pending = message ?? "error";
            return 0;
        }

        public static int toluaL_exception(IntPtr L, Exception e, string msg = null)
        {
            LuaState.pending = msg ?? e.Message;
            return 0;
        }

        // Stand-ins for the native libraries: each leaves an empty module table, kept in package.loaded.
        public static int luaopen_pb(IntPtr L)
        {
            return OpenEmpty(L, "pb");
        }

        public static int luaopen_lpeg(IntPtr L)
        {
            return OpenEmpty(L, "lpeg");
        }

        public static int luaopen_bit(IntPtr L)
        {
            return OpenEmpty(L, "bit");
        }

        public static int luaopen_socket_core(IntPtr L)
        {
            return OpenEmpty(L, "socket.core");
        }

        public static int luaopen_cjson(IntPtr L)
        {
            return OpenEmpty(L, "cjson");
        }

        public static int luaopen_cjson_safe(IntPtr L)
        {
            return OpenEmpty(L, "cjson.safe");
        }

        static int OpenEmpty(IntPtr L, string name)
        {
            Lua l = Lua.FromIntPtr(L);
            l.GetSubTable((int)LuaRegistry.Index, "_LOADED");
            l.GetSubTable(-1, name);
            l.Remove(-2);
            return 1;
        }
    }
}
