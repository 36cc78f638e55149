// Test helper: a fresh engine with the game's kept objects (GameApp, AssetManager, LuaManager and
// "UI Root/Camera" on the UI layer), where LuaManager.Start makes the Lua state, opens the libraries and binds every
// wrap through LuaBinder, as the program does; then test Lua runs in that state.
using System;
using KeraLua;
using LuaFramework;
using LuaInterface;
using UnityEngine;

namespace Game.Tests
{
    public static class GameLua
    {
        public static LuaState State
        {
            get { return LuaManager.Instance.Lua; }
        }

        public static GameObject Start(string code = null)
        {
            EngineLoop.Reset();
            var app = new GameObject("GameApp");
            app.AddComponent<GameApp>();
            app.AddComponent<AssetManager>();
            app.AddComponent<LuaManager>();
            UnityEngine.Object.DontDestroyOnLoad(app);
            var uiRoot = new GameObject("UI Root");
            var camera = new GameObject("Camera");
            camera.transform.SetParent(uiRoot.transform, false);
            uiRoot.layer = camera.layer = LayerMask.NameToLayer("UI");
            camera.AddComponent<Camera>();
            UnityEngine.Object.DontDestroyOnLoad(uiRoot);
            EngineLoop.Step(0.02f);
            if (code != null)
            {
                Run(code);
            }
            return app;
        }

        /// <summary>Runs a Lua chunk in the game's state and gives back its results.</summary>
        public static object[] Run(string code)
        {
            object[] results = null;
            string error = null;
            State.OpenLibs(L =>
            {
                var lua = KeraLua.Lua.FromIntPtr(L);
                int top = lua.GetTop();
                if (lua.LoadString(code, "test") != LuaStatus.OK || lua.PCall(0, -1, 0) != LuaStatus.OK)
                {
                    error = lua.ToString(-1);
                }
                else
                {
                    results = new object[lua.GetTop() - top];
                    for (int i = 0; i < results.Length; i++)
                    {
                        results[i] = ToLua.ToObject(L, top + 1 + i);
                    }
                }
                lua.SetTop(top);
                return 0;
            });
            if (error != null)
            {
                throw new LuaException(error);
            }
            return results;
        }

        /// <summary>The UI camera as the host's fingers meet it: orthographic at position, a screen pixel a unit.</summary>
        public static void PixelUiCamera(Vector3 position)
        {
            Camera ui = GameObject.Find("UI Root/Camera").GetComponent<Camera>();
            ui.transform.position = position;
            ui.orthographic = true;
            ui.orthographicSize = Screen.height / 2f;
        }

        /// <summary>A button's collider on the UI layer at position, where the UI camera's ray under a finger meets it.</summary>
        public static BoxCollider UiButton(Vector3 position)
        {
            var button = new GameObject("Button");
            button.layer = LayerMask.NameToLayer("UI");
            button.transform.position = position;
            return button.AddComponent<BoxCollider>();
        }

        /// <summary>The host's device lines, each played out over the frames it takes.</summary>
        public static void Device(params string[] lines)
        {
            foreach (string line in lines)
            {
                while (!Host.Program.Device(line)) Steps(1);
            }
        }

        public static void Steps(int frames, float dt = 0.02f)
        {
            for (int i = 0; i < frames; i++)
            {
                EngineLoop.Step(dt);
            }
        }
    }
}
