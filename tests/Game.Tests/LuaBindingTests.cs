// Lua start, Lua -> C# through the wraps, C# -> Lua, keys and quit, timers and the save store, each started the
// way the program starts it (LuaManager, the player loop, the host's device lines, Lua through LuaBinder).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LuaBindingTests : AssetFolderTest
    {
        public override void Dispose()
        {
            base.Dispose();
            // Runs after the base cleanup, so asset tables rebuilt from a test's temporary
            // files.txt are reset before the next test instead of carried over.
            AssetTables.Fresh();
        }

        static string Temp(string name)
        {
            // A GUID in "N" form (32 hex digits, no dashes) gives every call a new folder, so a
            // test never sees files left by another test; the name only tells folders apart.
            string dir = Path.Combine(Path.GetTempPath(), "game-lua-" + name + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        static T Inactive<T>(string name) where T : Component
        {
            var go = new GameObject(name);
            // Deactivating before AddComponent keeps Unity from calling the new component's Awake
            // and OnEnable. A test can then fill fields such as m_arrPair and call SetActive(true)
            // to run those hooks with the fields set.
            go.SetActive(false);
            return go.AddComponent<T>();
        }

        // The inverse of EncryptLua's transform, to make a marked file for the loader (text starting "--\r\n").
        static byte[] Encrypt(string text)
        {
            byte[] p = Encoding.UTF8.GetBytes(text), e = (byte[])p.Clone();
            // e starts as a copy of p, so byte 0 is kept as is. Each later byte mixes in the plain
            // previous byte p[i - 1], not the encoded one, so decoding must run forward from byte
            // 0. The arithmetic is in int, and the byte cast keeps the low 8 bits when a
            // subtraction goes negative.
            for (int i = 1; i < p.Length; i++) e[i] = (byte)(((((p[i] ^ 147) - 58) ^ p[i - 1]) ^ 141) - 119);
            return e;
        }

        [Fact]
        public void LuaStartRunsMarkedMainLuaInitThenMainThenOnUpdateFrameEachFixedStep()
        {
            Application.persistentDataPath = Temp("start");
            // The text opens with "--\r\n", a Lua comment line that serves as the mark.
            // OnUpdateFrame starts ticks from nil on its first call.
            byte[] main = Encrypt("--\r\norder = '' function Init() order = order .. 'Init,' end function Main() order = order .. 'Main' end " +
                "function OnUpdateFrame() ticks = (ticks or 0) + 1 end");
            // Pins the first four encoded bytes, so a change in Encrypt fails here rather than as
            // a load error later.
            Assert.Equal(new byte[] { 0x2D, 0xAD, 0x4D, 0x68 }, main.Take(4));
            Directory.CreateDirectory(Application.persistentDataPath + "/lua");
            File.WriteAllBytes(Application.persistentDataPath + "/lua/main.lua", main);
            // The entry's number must be the byte length of the encoded file written on the line
            // above.
            File.WriteAllText(Application.persistentDataPath + "/files.txt", "lua/main.lua=" + main.Length + ",x\n");
            AssetTables.Fresh();
            AssetPosition.Instance.Init();
            GlobalDefine.IsUseResources = false;
            GameLua.Start();
            LuaManager.Instance.InitStart();
            // Three steps give three OnUpdateFrame calls, hence ticks == 3. "Init,Main" shows that
            // Init and Main each ran once, Init first.
            GameLua.Steps(3);
            var r = GameLua.Run("return order, ticks");
            Assert.Equal("Init,Main", r[0]);
            Assert.Equal(3.0, Convert.ToDouble(r[1]));
        }

        [Fact]
        public void LuaReadsEnumsAndCallsStaticLibraries()
        {
            GameLua.Start();
            // LuaBit.And(6, 3) is 110 & 011 = 010, which is 2.
            var r = GameLua.Run("return ActorCamp.Camp_A == ActorCamp.IntToEnum(0), LuaBit.And(6, 3)");
            Assert.Equal(true, r[0]);
            Assert.Equal(2.0, Convert.ToDouble(r[1]));
        }

        [Fact]
        public void LuaCallsConstructorsInstanceFunctionsFieldsAndEq()
        {
            GameLua.Start("function take(a, b) c, o = a, b end");
            var ctl = Inactive<UILuaController>("ui");
            ctl.m_ArrTransform = new[] { new GameObject("child").transform };
            ctl.m_arrPair = new UILuaController.Pair[0];
            Util.CallGlobalMethod("take", ctl, new GameObject("other").AddComponent<UILuaTransform>());
            // Writing c.m_LuaFileName from Lua must reach the C# object, checked below. c == o
            // compares two different components, so it is false while c == c is true.
            var r = GameLua.Run("local s = SkillBase.New() s.m_maxCd = 2.5 c.m_LuaFileName = 'ui/x' " +
                "return s.m_maxCd, c:GetTransform(0) == c.m_ArrTransform[0], c == c, c == o");
            Assert.Equal(new object[] { 2.5, true, true, false }, r);
            Assert.Equal("ui/x", ctl.m_LuaFileName);
        }

        [Fact]
        public void WrongArgumentRaisesLuaErrorNamingTheCall()
        {
            GameLua.Start();
            // One string instead of two numbers makes the wrap's argument check raise a Lua error,
            // which surfaces in C# as LuaException.
            var e = Assert.Throws<LuaException>(() => GameLua.Run("LuaBit.And('x')"));
            Assert.Contains("LuaBit.And", e.Message);
        }

        [Fact]
        public void BinderRegistersEveryWrapOfSrc()
        {
            // bound(n) is true when n is a global, or when n splits at its first underscore into a
            // global table and a key in it. For example, "UnityEngine_GameObject" gives m =
            // "UnityEngine" and c = "GameObject", then checks _G.UnityEngine.GameObject.
            GameLua.Start("function bound(n) local m, c = n:match('^(%a+)_(.+)$') " +
                "return _G[n] ~= nil or (m ~= nil and type(_G[m]) == 'table' and _G[m][c] ~= nil) end");
            var wraps = typeof(LuaBinder).Assembly.GetTypes().Where(t => t.Name.EndsWith("Wrap") && t.GetMethod("Register") != null);
            // Drops the four-letter suffix ("ActorCampWrap" becomes "ActorCamp") and keeps the
            // names bound rejects; comparing with an empty array makes a failure list every
            // unbound name.
            Assert.Equal(new string[0], wraps.Select(t => t.Name.Substring(0, t.Name.Length - 4)).Where(n => !(bool)Util.CallGlobalMethod("bound", n)[0]).ToArray());
        }

        [Fact]
        public void GenerateObjHooksRunInThePlayerLoopForSingleLuaCtrllerAndUILuaController()
        {
            // The hooks that GenerateObj installs append their event name to log[file], so each
            // controller builds its own order string under its Lua file name.
            GameLua.Start("log = {} LuaObjGenerate = { GenerateObj = function(file, c) " +
                "local function add(e) return function() log[file] = (log[file] or '') .. e end end " +
                "c:SetAwakeFunc(add('awake,')) c:SetStartFunc(add('start,')) c:SetFixedUpdateFunc(add('fixed,')) c:SetDestroyFunc(add('destroy')) end }");
            var room = new GameObject("room").AddComponent<Room>();
            var ui = Inactive<UILuaController>("ui");
            ui.m_LuaFileName = "UI.Panel";
            ui.m_arrPair = new UILuaController.Pair[0];
            ui.gameObject.SetActive(true);
            GameLua.Steps(1);
            // DestroyImmediate runs the destroy hooks now, before log is read; Destroy would defer
            // them to the end of the frame.
            UnityEngine.Object.DestroyImmediate(room.gameObject);
            UnityEngine.Object.DestroyImmediate(ui.gameObject);
            Assert.Equal(new object[] { "awake,start,fixed,destroy", "awake,start,fixed,destroy" }, GameLua.Run("return log['Battle.Scene.RoomLua'], log['UI.Panel']"));
        }

        [Fact]
        public void ModuleComponentsTriggersAndLuaDataCallIntoLua()
        {
            GameLua.Start("log = '' Panel = { Awake = function(go) log = log .. 'awake,' end, Start = function() log = log .. 'start,' end, " +
                "OnDestroy = function() log = log .. 'destroy,' end } Door = { open = function(p) log = log .. 'open ' .. p .. ',' end } " +
                "Comp = { Start = function() log = log .. 'cstart,' end, Update = function() log = log .. 'cupdate,' end } " +
                "Cfg = { speed = 2.5, name = 'hero' } function attach(t) UnityEngine.GameObject.Find('comp'):GetComponent('LuaComponent'):SetLuaTable(Comp) return t:GetTransform('hand') == t:GetTransform(0) end");
            var panel = Inactive<UILuaBehaviour>("panel");
            panel.m_luaModule = "Panel";
            panel.m_arrPair = new UILuaBehaviour.Pair[0];
            panel.gameObject.SetActive(true);
            var hand = new GameObject("hand").transform;
            var lt = Inactive<UILuaTransform>("lt");
            lt.m_arrTransform = new[] { hand };
            lt.m_arrPair = new[] { new UILuaTransform.Pair { m_key = "hand", m_transform = hand } };
            lt.gameObject.SetActive(true);
            new GameObject("comp").AddComponent<LuaComponent>();
            Assert.Equal(true, Util.CallGlobalMethod("attach", lt)[0]);
            var trigger = new GameObject("door");
            trigger.AddComponent<BoxCollider>().isTrigger = true;
            var call = trigger.AddComponent<TriggerCallLuaMethod>();
            call.module = "Door";
            call.func = "open";
            call.param = "north";
            // Both controllers sit inside the trigger at the origin, yet the expected log holds
            // one "open north," entry, so only one of the two entries reaches Lua.
            new GameObject("player").AddComponent<CharacterController>();
            new GameObject("npc").AddComponent<CharacterController>();
            GameLua.Steps(1);
            UnityEngine.Object.DestroyImmediate(panel.gameObject);
            // The order is checked as well: panel Awake and Start, the component's Start, the
            // trigger call, the component's Update, then the panel's OnDestroy.
            Assert.Equal("awake,start,cstart,open north,cupdate,destroy,", GameLua.Run("return log")[0]);
            Assert.Equal(2, LuaData.getInstance().TryInt("Cfg", "speed"));
            Assert.Equal("hero", LuaData.getInstance().TryString("Cfg", "name"));
        }

        [Fact]
        public void EscapeCallsLuaExitWhoseQuitEndsTheRunAndTellsLuaAndClosesSockets()
        {
            var peer = new TcpListener(IPAddress.Loopback, 0);
            peer.Start();
            // CloseChatNotify sets quit and ExceptionExit appends to it, so "chat,exit" proves
            // both ran in that order. With ExceptionExit first, the concatenation with nil would
            // raise.
            GameLua.Start("exits = 0 function Exit() exits = exits + 1 MyProfiler.QuitGame() end " +
                "Battle = { CloseChatNotify = function() quit = 'chat' end, ExceptionExit = function() quit = quit .. ',exit' end }");
            CustomApi.socket_connect(CustomApi.socket_create("127.0.0.1", ((IPEndPoint)peer.LocalEndpoint).Port, 2000));
            var far = peer.AcceptTcpClient();
            // Bounds the Read below to 2 s, so a socket left open fails the test instead of
            // blocking it.
            far.ReceiveTimeout = 2000;
            Host.Program.Device("key Escape");
            GameLua.Steps(1);
            Assert.True(EngineLoop.QuitRequested);
            Host.Program.Run(new ConcurrentQueue<string>(), 0, 0.02f);
            Assert.Equal(new object[] { 1.0, "chat,exit" }, GameLua.Run("return exits, quit").Select(v => v is string ? v : Convert.ToDouble(v)));
            // A graceful close makes Read return 0 bytes. A reset surfaces as an IOException
            // wrapping SocketError.ConnectionReset. Both count as closed.
            try { Assert.Equal(0, far.GetStream().Read(new byte[1], 0, 1)); }
            catch (IOException e) when ((e.InnerException as SocketException)?.SocketErrorCode == SocketError.ConnectionReset) { }
            peer.Stop();
        }

        [Fact]
        public void TimersFireFromGameAppUpdateWithTheirArgumentsAndRemovedOnesStop()
        {
            GameLua.Start();
            var log = new List<string>();
            var tm = BRABEDEX.TimerManager.self;
            // The extra arguments arrive as the array a, so a[0] is "x".
            tm.AddOneTimer(0.1f, a => log.Add("once " + a[0]), "x");
            uint loop = tm.AddLoopTimer(0.05f, a => log.Add("loop"));
            tm.RemoveOneTimer(tm.AddOneTimer(0.01f, a => log.Add("removed")));
            var clock = Stopwatch.StartNew();
            // The timers run on wall-clock time, so the loop steps for 400 ms of real time. A 0.05
            // s loop fires about 400 / 50 = 8 times, and the range below allows for scheduling
            // slack.
            while (clock.ElapsedMilliseconds < 400) { GameLua.Steps(1); Thread.Sleep(5); }
            tm.RemoveLoopTimer(loop);
            int loops = log.Count(l => l == "loop");
            // Waits longer than two loop periods and steps again; an unchanged loop count shows
            // RemoveLoopTimer stopped the timer.
            Thread.Sleep(120);
            GameLua.Steps(1);
            Assert.Equal(new[] { "once x" }, log.Where(l => l != "loop"));
            Assert.InRange(loops, 3, 9);
            Assert.Equal(loops, log.Count(l => l == "loop"));
        }

        [Fact]
        public void CheckFpsStoresFogOffAfterItsSamplesBelow25FpsThenRemovesItself()
        {
            Application.persistentDataPath = Temp("fps");
            GameLua.Start();
            var fast = new GameObject("fast").AddComponent<CheckFps>();
            // 1000 steps of 1/30 s is about 33 s at 30 fps, above 25. The component has destroyed
            // itself (Unity's == reports that as null) and never wrote bShowFog.
            GameLua.Steps(1000, 1 / 30f);
            Assert.True(fast == null);
            Assert.Equal(-1, PlayerPrefs.GetInt("bShowFog", -1));
            var check = new GameObject("fps").AddComponent<CheckFps>();
            // 700 steps of 0.05 s is 35 s at 20 fps, below 25. This stores bShowFog = 1 before the
            // component removes itself.
            GameLua.Steps(700, 0.05f);
            Assert.Equal(1, PlayerPrefs.GetInt("bShowFog", -1));
            Assert.True(check == null);
        }

        [Fact]
        public void SaveStoreKeepsValuesByTypeAndRestoresSaveKeysFromItsFile()
        {
            // The prefs file goes under a Resources folder of this dataPath, which is where
            // Resources.Load finds it for the restore.
            Application.dataPath = Temp("prefs");
            Directory.CreateDirectory(Application.dataPath + "/Resources");
            string file = Application.dataPath + "/Resources/prefs.txt";
            GameLua.Start("function restore(ta) local ok = MyPlayerPrefs.RestoreSpecialDir(ta) " +
                "return ok, MyPlayerPrefs.GetInt('save_level'), MyPlayerPrefs.GetFloat('save_speed'), #MyPlayerPrefs.GetString('save_name') end");
            // After saving, CleanSaveKeys clears save_level (it reads back -1) but leaves temp at
            // 3.
            var r = GameLua.Run("MyPlayerPrefs.SetInt('save_level', 7) MyPlayerPrefs.SetFloat('save_speed', 1.5) " +
                "MyPlayerPrefs.SetString('save_name', string.rep('k', 1000)) MyPlayerPrefs.SetInt('temp', 3) " +
                "MyPlayerPrefs.SaveSpecailDir('" + file + "') MyPlayerPrefs.CleanSaveKeys() " +
                "return MyPlayerPrefs.GetInt('save_level'), MyPlayerPrefs.GetInt('temp')");
            Assert.Equal(new object[] { -1.0, 3.0 }, r.Select(Convert.ToDouble).Cast<object>());
            r = Util.CallGlobalMethod("restore", Resources.Load<TextAsset>("prefs"));
            // Restore brings back each value with its type: int 7, float 1.5, and the full
            // 1000-character string, checked by length through #.
            Assert.Equal(new object[] { true, 7.0, 1.5, 1000.0 }, r.Select(v => v is bool ? v : Convert.ToDouble(v)));
        }
    }
}
