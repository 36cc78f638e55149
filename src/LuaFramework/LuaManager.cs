/*
 * Owns the single Lua state for the game, keeps it across scene loads, and drives the scripts each
 * fixed step. Start builds the state and opens native libraries. InitStart must then be called to
 * start the VM, run Main.lua's Init and Main, and attach a looper, after which FixedUpdate calls
 * the global OnUpdateFrame. It also runs HTTP requests as coroutines that write each response into
 * CustomApi.s_http_reponses under the request's id, and Close disposes the state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LuaInterface;
using System.Net.Sockets;
using System.Text;
using System;

using UnityEngine.SceneManagement;

namespace LuaFramework {
    public class LuaManager : MonoBehaviour
    {
        static LuaManager instance;
        public static LuaManager Instance
        {
            get { return instance; }
        }

        private LuaState lua;
        public LuaState Lua
        {
            get { return lua; }
        }

        LuaLoader loader;
        LuaLooper loop = null;
        bool m_IsInited = false;

        void Awake()
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }

		void LoadLua()
		{
		}

        void Start()
        {
            // The loader is constructed before the state, so it is already registered when
            // LuaState is built.
            loader = new LuaLoader();
            lua = new LuaState();
            this.OpenLibs();
            // Clears the stack, including the _LOADED table that OpenCJson leaves behind.
            lua.LuaSetTop(0);

            LuaBinder.Bind(lua);
			LuaCoroutine.Register(lua, this);
        }




        void FixedUpdate()
        {
            // Stays silent until InitStart finishes, so no Lua call happens before Main.lua has
            // run.
            if (!m_IsInited)
                return;

            this.CallFunction("OnUpdateFrame");
        }


        public void InitStart()
        {
            InitLuaPath();
            InitLuaBundle();
            this.lua.Start();    //启动LUAVM
            this.StartMain();
            this.StartLooper();
            // Set last, so FixedUpdate only starts calling OnUpdateFrame once every step above has
            // run.
            m_IsInited = true;
        }

        void StartLooper()
        {
            loop = gameObject.AddComponent<LuaLooper>();
            loop.luaState = lua;
        }

        protected void OpenCJson()
        {
            // Pushes the _LOADED table. Each SetField(-2, name) then stores the module on top into
            // it and pops the module, so require("cjson") and require("cjson.safe") find them.
            lua.LuaGetField(LuaIndexes.LUA_REGISTRYINDEX, "_LOADED");
            lua.OpenLibs(LuaDLL.luaopen_cjson);
            lua.LuaSetField(-2, "cjson");

            lua.OpenLibs(LuaDLL.luaopen_cjson_safe);
            lua.LuaSetField(-2, "cjson.safe");
        }

        void StartMain()
        {
            lua.DoFile("Main.lua");

            // Init is called before Main, and each function reference is disposed right after its
            // call.
            LuaFunction init = lua.GetFunction("Init");
            init.Call();
            init.Dispose();
            init = null;

            LuaFunction main = lua.GetFunction("Main");
            main.Call();
            main.Dispose();
            main = null;
        }

        void OpenLibs()
        {
            lua.OpenLibs(LuaDLL.luaopen_pb);
            lua.OpenLibs(LuaDLL.luaopen_lpeg);
            lua.OpenLibs(LuaDLL.luaopen_bit);
            lua.OpenLibs(LuaDLL.luaopen_socket_core);

            OpenCJson();
        }

        void InitLuaPath()
        {
            lua.AddSearchPath(GlobalDefine.LuaDataPath);
        }

        void InitLuaBundle()
        {
        }

        public object[] DoFile(string filename)
        {
            return lua.DoFile(filename);
        }

        public object[] CallFunction(string funcName, params object[] args)
        {
            // If the lookup gives null, nothing is called and null is returned, so a missing
            // function is tolerated.
            LuaFunction func = lua.GetFunction(funcName, true);
            if (func != null)
            {
                return func.Call(args);
            }

            return null;
        }

        public void LuaGC()
        {
            lua.LuaGC(LuaGCOptions.LUA_GCCOLLECT);
        }

        public void Close()
        {
            // Only a manager that reached StartLooper is torn down; clearing loop makes a second
            // call a no-op.
            if (null == loop)
                return;

            loop.Destroy();
            loop = null;

            lua.Dispose();
            lua = null;
            loader = null;
		}

        void OnDestroy()
        {
            Close();
        }

        

        public class HttpRequest
        {
            public int reqid;       /// 请求标识
            public string url;      /// URL
            public string param_list_str;
            public int timeout;
        };

        static void ParserHttpParamList(string param_list_str, Dictionary<string, string> param_list)
        {
            // For example "a=1&b=2" gives a=1 and b=2. A pair with no '=' is dropped, "k=v=w"
            // keeps only v, and a repeated key keeps its last value.
            string[] pairs = param_list_str.Split('&');
            foreach (string pair in pairs)
            {
                string[] kv = pair.Split('=');
                if (kv.Length > 1)
                {
                    param_list[kv[0]] = kv[1];
                }
            }
        }

        public IEnumerator Co_GetData(HttpRequest req)
        {

            string final_url = req.url;

            Dictionary<string, string> param_list = new Dictionary<string, string>();
            ParserHttpParamList(req.param_list_str, param_list);

            if (final_url.IndexOf('?') < 0)
            {
                final_url += "?";
            }
            foreach (var param in param_list)
            {
                final_url += "&" + param.Key + "=" + param.Value;
            }


            WWW www = new WWW(final_url);
            yield return www;


            if (string.IsNullOrEmpty(www.error))
            {
                string response = www.text;
                // Locked because this dictionary is the shared hand-off point keyed by reqid, also
                // written by Co_GetDataByHeaders.
                lock (CustomApi.s_http_reponses)
                {
                    CustomApi.s_http_reponses[req.reqid] = response;
                }
                www.Dispose();
                www = null;
            }
            else
            {
                GameLogger.LogError("Co_GetData() url:" + req.url + "error: " + www.error);
                lock (CustomApi.s_http_reponses)
                {
                    CustomApi.s_http_reponses[req.reqid] = "www.error";
                }
                www.Dispose();
                www = null;
            }



        }

        public IEnumerator Co_GetDataByHeaders(HttpRequest req, Dictionary<string, string> headers,string type,string bodies)
        {
            UnityEngine.Networking.UnityWebRequest request;
            // Only POST gets a body, sent as UTF-8 with a JSON content type; other verbs go out
            // without one.
            if(type == "POST")
            {
                request = new UnityEngine.Networking.UnityWebRequest(req.url,"POST");
                byte[] bodyRaw = System.Text.Encoding.UTF8.GetBytes(bodies);
                request.uploadHandler = new UnityEngine.Networking.UploadHandlerRaw(bodyRaw);
                request.SetRequestHeader("Content-Type", "application/json");
            }
            else
            {

                request = new UnityEngine.Networking.UnityWebRequest(req.url,type);
            }

            request.downloadHandler = new UnityEngine.Networking.DownloadHandlerBuffer();
            foreach (var kvp in headers)
                request.SetRequestHeader(kvp.Key, kvp.Value);

            // The downloaded text is stored whatever the outcome, with no separate error branch.
            yield return request.Send();

            string response = request.downloadHandler.text;
            lock (CustomApi.s_http_reponses)
            {
                CustomApi.s_http_reponses[req.reqid] = response;
            }
        }

        public void HttpGet(HttpRequest req)
        {
            // Returns at once; the response appears later in CustomApi.s_http_reponses under
            // req.reqid.
            StartCoroutine(Co_GetData(req));
        }

        public void HttpGetByHeaders(HttpRequest req, Dictionary<string, string> headers,string type,string bodies)
        {
            StartCoroutine(Co_GetDataByHeaders(req, headers,type,bodies));
        }

        public void OnApplicationQuit()
        {
            Util.CallMethod("GameMain", "OnApplicationQuit");
        }
    }
}
