// Small working replacement of ToLua's LuaFileUtils, LuaLooper, LuaCoroutine and LuaMisc, over KeraLua.
// LuaFileUtils.Instance reads every Lua file (DoFile and require); the game's LuaLoader replaces it by setting instance.
// LuaLooper calls the Lua globals Update(deltaTime, unscaledDeltaTime), LateUpdate() and FixedUpdate(deltaTime) each
// frame when they exist.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace LuaInterface
{
    public class LuaFileUtils
    {
        protected static LuaFileUtils instance;
        readonly List<string> searchPaths = new List<string>();

        public static LuaFileUtils Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LuaFileUtils();
                }
                return instance;
            }
        }

        internal void AddSearchPath(string path)
        {
            if (!searchPaths.Contains(path))
            {
                searchPaths.Add(path);
            }
        }

        public virtual byte[] ReadFile(string fileName)
        {
            if (!fileName.EndsWith(".lua"))
            {
                fileName += ".lua";
            }
            if (Path.IsPathRooted(fileName))
            {
                return File.Exists(fileName) ? File.ReadAllBytes(fileName) : null;
            }
            foreach (string dir in searchPaths)
            {
                string path = Path.Combine(dir, fileName);
                if (File.Exists(path))
                {
                    return File.ReadAllBytes(path);
                }
            }
            return null;
        }
    }

    public class LuaLooper : MonoBehaviour
    {
        public LuaState luaState;

        void Update()
        {
            Beat("Update", Time.deltaTime, Time.unscaledDeltaTime);
        }

        void LateUpdate()
        {
            Beat("LateUpdate");
        }

        void FixedUpdate()
        {
            Beat("FixedUpdate", Time.deltaTime);
        }

        void Beat(string name, params object[] args)
        {
            if (luaState == null || luaState.disposed)
            {
                return;
            }
            luaState.Collect();
            LuaFunction f = luaState.GetFunction(name, false);
            if (f == null)
            {
                return;
            }
            try
            {
                f.Call(args);
            }
            catch (LuaException e)
            {
                Debug.LogError(e.Message);
            }
            finally
            {
                f.Dispose();
            }
        }

        public void Destroy()
        {
            luaState = null;
            UnityEngine.Object.Destroy(this);
        }
    }

    public static class LuaCoroutine
    {
        // ToLua registers its Lua coroutine helpers (WaitForSeconds and the like) here; no Lua library here uses them.
        public static void Register(LuaState state, MonoBehaviour behaviour)
        {
        }
    }

    public static class LuaMisc
    {
        // The delegate now held by an event's backing field (obj null for a static event).
        public static Delegate GetEventHandler(object obj, Type t, string eventName)
        {
            FieldInfo f = t.GetField(eventName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
            return f != null ? f.GetValue(obj) as Delegate : null;
        }
    }
}
