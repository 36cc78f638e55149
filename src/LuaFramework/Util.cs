using System;
using UnityEngine;

namespace LuaFramework
{
    // Calls into the game's Lua through LuaManager. A call made before the Lua state exists, or to a function
    // that Lua does not define, returns null.
    public static class Util
    {
        // Calls the Lua function module.func with args and returns its results.
        public static object[] CallMethod(string module, string func, params object[] args)
        {
            return CallGlobalMethod(module + "." + func, args);
        }

        // Calls the global Lua function func (a dotted name reaches into tables) with args.
        public static object[] CallGlobalMethod(string func, params object[] args)
        {
            LuaManager mgr = LuaManager.Instance;
            if (mgr == null || mgr.Lua == null)
            {
                return null;
            }
            return mgr.CallFunction(func, args);
        }

        // Frees what nothing holds any more: C# garbage, unused engine assets and Lua garbage.
        public static void ClearMemory()
        {
            GC.Collect();
            Resources.UnloadUnusedAssets();
            LuaManager mgr = LuaManager.Instance;
            if (mgr != null && mgr.Lua != null)
            {
                mgr.LuaGC();
            }
        }
    }
}
