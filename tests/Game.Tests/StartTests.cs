// The start through the host: boot scene, Launcher, DownloadManager's hot update against a static server on
// 127.0.0.1 (an HttpListener over a temp cdn folder), the Start scene, LuaManager.InitStart and Main.lua.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests : AssetFolderTest
    {
        const string Dialog = "UI Root/Camera/OkCancelDialog";
        /// <summary>
        /// Each test instance gets its own folder because of the GUID in the name, and Dispose
        /// deletes that folder recursively.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "game-start-" + Guid.NewGuid().ToString("N"));
        readonly HttpListener server = new HttpListener();
        /// <summary>
        /// Serve fills this list on the listener's callback thread and the test thread reads it, so
        /// every access locks the list itself.
        /// </summary>
        readonly List<string> requests = new List<string>();
        readonly string url;
        /// <summary>
        /// When set, Serve answers 503 to every request, whether or not the file exists.
        /// </summary>
        bool down;
        ConcurrentQueue<string> input;
        UILabel dialogInfo;
        /// <summary>
        /// These values are read once at construction and written back in Dispose, because the
        /// static fields outlive the test instance.
        /// </summary>
        readonly string oldUrl1 = GlobalDefine.RequestUrl1, oldUrl2 = GlobalDefine.RequestUrl2;

        /// <summary>
        /// Files here are served under the URL path /3.3.9_pdxandroid/and/, which is the prefix
        /// Fetched strips.
        /// </summary>
        string Base => Path.Combine(root, "cdn", "3.3.9_pdxandroid", "and");

        public StartTests()
        {
            // Binding to port 0 makes the OS pick a free port, and the probe is stopped at once so
            // the HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server.Prefixes.Add(url + "/");
            server.Start();
            // This starts the accept chain, and each Serve call re-arms it for the next request.
            server.BeginGetContext(Serve, null);
            Directory.CreateDirectory(Base);
            // pingip.txt sits at the cdn root, outside Base, so its request stays "/pingip.txt" in
            // Fetched.
            File.WriteAllText(Path.Combine(root, "cdn", "pingip.txt"), "ok");
        }

        public override void Dispose()
        {
            // Closing the server first makes the pending EndGetContext throw, which ends the Serve
            // chain before the folder is deleted.
            server.Close();
            Directory.Delete(root, true);
            base.Dispose();
            GlobalDefine.RequestUrl1 = oldUrl1;
            GlobalDefine.RequestUrl2 = oldUrl2;
            // This clears the singletons that the starts created, so the next test begins with
            // none.
            AssetTables.Fresh();
        }

        void Serve(IAsyncResult ar)
        {
            HttpListenerContext c;
            // BeginGetContext is re-armed before this request is answered, so requests can
            // overlap. After server.Close, EndGetContext throws and the catch ends the chain.
            try { c = server.EndGetContext(ar); server.BeginGetContext(Serve, null); } catch (Exception) { return; }
            string path = c.Request.Url.AbsolutePath;
            lock (requests) requests.Add(path);
            // TrimStart is needed because Path.Combine drops earlier parts when a later one is
            // rooted. For example, "/3.3.9_pdxandroid/and/files.txt" becomes
            // root/cdn/3.3.9_pdxandroid/and/files.txt.
            string file = Path.Combine(root, "cdn", Uri.UnescapeDataString(path).TrimStart('/'));
            // The down flag wins over the file check: the answer is 503, else 200 if the file
            // exists, else 404 with an empty body.
            c.Response.StatusCode = down ? 503 : File.Exists(file) ? 200 : 404;
            if (c.Response.StatusCode == 200)
            {
                byte[] b = File.ReadAllBytes(file);
                c.Response.OutputStream.Write(b, 0, b.Length);
            }
            c.Response.Close();
        }

        /// <summary>
        /// This returns 32 lowercase hex characters, the form written into files.txt and
        /// filesmd5.txt.
        /// </summary>
        static string Md5(byte[] b) => Convert.ToHexString(MD5.HashData(b)).ToLowerInvariant();

        // Writes the files to the CDN with files.txt (path=len,md5), filesmd5.txt and, for the first start, the
        // full-package zip and zipSize.txt; "listed" names files.txt lists without the CDN having them.
        void Publish(Dictionary<string, string> files, params string[] listed)
        {
            // files.txt gets one line per file, for example "lua/main.lua=<text length>,<md5 of
            // its UTF-8 bytes>".
            var list = new StringBuilder();
            foreach (var f in files)
            {
                string p = Path.Combine(Base, f.Key);
                Directory.CreateDirectory(Path.GetDirectoryName(p));
                File.WriteAllText(p, f.Value);
                list.Append(f.Key + "=" + f.Value.Length + "," + Md5(Encoding.UTF8.GetBytes(f.Value)) + "\n");
            }
            // These names get an entry but no file, so a request for them gets 404 from Serve.
            foreach (string l in listed) list.Append(l + "=10,00000000000000000000000000000000\n");
            File.WriteAllText(Path.Combine(Base, "files.txt"), list.ToString());
            // filesmd5.txt holds the md5 of the exact files.txt text.
            File.WriteAllText(Path.Combine(Base, "filesmd5.txt"), Md5(Encoding.UTF8.GetBytes(list.ToString())));
            string zip = Path.Combine(Base, "3.3.9_pdxandroid.zip");
            // ZipArchiveMode.Create needs a file that does not exist yet, and one test publishes
            // twice.
            File.Delete(zip);
            using (var z = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                // The zip holds the published files and both lists, but neither the names passed
                // only as listed nor zipSize.txt.
                foreach (string n in files.Keys.Concat(new[] { "files.txt", "filesmd5.txt" })) z.CreateEntryFromFile(Path.Combine(Base, n), n);
            }
            // The first-start test expects the dialog text to begin with "0.5MB resources".
            File.WriteAllText(Path.Combine(Base, "zipSize.txt"), "0.5");
        }

        static Dictionary<string, string> Package(string mainLua) => new Dictionary<string, string>
        {
            ["lua/main.lua"] = mainLua,
            ["raldelia/raldelia"] = "{\"type\":\"AssetBundle\",\"assets\":{\"AssetBundleManifest\":{\"type\":\"AssetBundleManifest\",\"bundles\":{}}}}",
            ["raldelia/scenes/start.ab"] = "{\"type\":\"AssetBundle\",\"scenes\":{\"Start\":{\"type\":\"Scene\",\"children\":[{\"name\":\"StartScene\"}]}}}",
        };

        /// <summary>
        /// Init and Main append to order, and OnHotUpdateComp sets comp. A Report result of
        /// "Init,Main", true therefore shows that both ran in that order and that the completion
        /// callback came.
        /// </summary>
        const string MainLua = "function Init() order = 'Init' end function Main() order = order .. ',Main' end " +
            "function OnHotUpdateComp() comp = true end function Report() return order, comp end";

        // A fresh process: new engine, new asset tables, the host's settings and boot scene; the lines are the device's.
        void Start(bool installed, string cdn, params string[] lines)
        {
            // Resetting the engine and asset tables gives each call the state of a new process.
            // The data folder under root is kept, and with it whatever earlier starts downloaded.
            EngineLoop.Reset();
            AssetTables.Fresh();
            GlobalDefine.IsUseResources = false;
            Host.Program.Configure(Path.Combine(root, "data"), cdn);
            // This marks the current version as installed; without it, the tests expect a first
            // start that fetches the full zip.
            if (installed) PlayerPrefs.SetInt("VersionCode", GlobalDefine.VersionCode);
            Host.Program.BuildBootScene();
            dialogInfo = GameObject.Find(Dialog + "/Info").GetComponent<UILabel>();
            input = new ConcurrentQueue<string>(lines);
            // Requests from earlier starts are cleared so that Fetched reports only this start.
            lock (requests) requests.Clear();
        }

        void RunUntil(Func<bool> done)
        {
            // This makes at most 150 Frames calls and stops early when done holds or the program
            // has asked to quit. The Assert then fails the test if the condition was never
            // reached.
            for (int i = 0; i < 150 && !done() && !EngineLoop.QuitRequested; i++) Host.Program.Frames(input, 4, 0.025f);
            Assert.True(done());
        }

        static object[] Lua(string func) => LuaFramework.Util.CallGlobalMethod(func);

        string DialogText => dialogInfo.text;

        string[] Fetched()
        {
            // For example, "/3.3.9_pdxandroid/and/lua/main.lua" becomes "lua/main.lua", while
            // "/pingip.txt" has no such prefix and stays as it is.
            lock (requests) return requests.Select(r => r.Replace("/3.3.9_pdxandroid/and/", "")).ToArray();
        }

        /// <summary>
        /// The start is not installed, so it offers the full package, and the queued click on OK
        /// accepts it.
        /// </summary>
        [Fact]
        public void FirstStartDownloadsThePackageOnOkAndRunsMainLua()
        {
            Publish(Package(MainLua));
            Start(false, url, "click " + Dialog + "/OK");
            // The wait ends once the Texture object under the UI camera is gone and Report's
            // second value, comp, is non-null.
            RunUntil(() => GameObject.Find("UI Root/Camera/Texture") == null && Lua("Report") != null && Lua("Report")[1] != null);
            Assert.Equal(new object[] { "Init,Main", true }, Lua("Report"));
            UILabel percent = GameObject.Find("UI Root/Camera").transform.Find("Loading4Update/Percent").GetComponent<UILabel>();
            RunUntil(() => percent.text == "100.00%");
            Assert.StartsWith("0.5MB resources", DialogText);
            Assert.Contains("3.3.9_pdxandroid.zip", Fetched());
            Assert.Equal(GlobalDefine.VersionCode, PlayerPrefs.GetInt("VersionCode"));
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "raldelia/scenes/start.ab")));
            Assert.NotNull(GameObject.Find("StartScene"));
            Assert.True(AssetBundleManager.Instance.m_DepandList_Dict.ContainsKey("scenes/start.ab"));
            Assert.NotNull(LuaFramework.LuaManager.Instance.GetComponent<LuaInterface.LuaLooper>());
        }

        /// <summary>
        /// The first run fetches main.lua and start.ab separately. After only main.lua changes, the
        /// second run is expected to fetch the ping, both lists and main.lua, in that order.
        /// </summary>
        [Fact]
        public void SecondStartDownloadsOnlyTheChangedFiles()
        {
            Publish(Package(MainLua));
            Start(true, url);
            RunUntil(() => Lua("Report") != null);
            Assert.Contains("lua/main.lua", Fetched());
            Assert.Contains("raldelia/scenes/start.ab", Fetched());

            Publish(Package(MainLua + " -- changed"));
            Start(true, url);
            RunUntil(() => Lua("Report") != null);
            // Assert.Equal compares order as well as content, and start.ab is absent because its
            // entry in files.txt did not change.
            Assert.Equal(new[] { "/pingip.txt", "filesmd5.txt", "files.txt", "lua/main.lua" }, Fetched());
        }

        /// <summary>
        /// Main.lua calls AssetScene.Instance:LoadLevelAsync with a callback that stores its
        /// argument, and the test expects the scene name "Start".
        /// </summary>
        [Fact]
        public void MainLuaLoadsASceneThroughTheBootScenesAssetSceneAndItsCallbackComes()
        {
            Publish(Package("function Init() end function Main() AssetScene.Instance:LoadLevelAsync('Start', 0, " +
                "function(n) loaded = n end) end function Report() return loaded end"));
            Start(true, url);
            RunUntil(() => Lua("Report") != null && Lua("Report")[0] != null);
            Assert.Equal("Start", Lua("Report")[0]);
        }

        /// <summary>
        /// Every request gets 503. The test expects exactly 20 ping attempts, then the ConnectFail
        /// dialog, and then the queued Cancel click makes the program quit.
        /// </summary>
        [Fact]
        public void CdnDownRetriesThenConnectFailDialogAndQuitEndsTheProgram()
        {
            down = true;
            Start(false, url, "click " + Dialog + "/Cancel");
            RunUntil(() => EngineLoop.QuitRequested);
            Assert.Equal(GlobalDefine.Words[(int)GlobalDefine.Info.ConnectFail], DialogText);
            Assert.Equal(20, Fetched().Count(r => r == "/pingip.txt"));
        }

        /// <summary>
        /// lua/gone.lua is listed but returns 404. The test expects the HotUpdateFail dialog to
        /// name it and expects no LuaLooper to be attached.
        /// </summary>
        [Fact]
        public void ListedFileMissingOnCdnShowsUpdateFailDialog()
        {
            Publish(Package(MainLua), "lua/gone.lua");
            Start(true, url, "click " + Dialog + "/OK");
            RunUntil(() => EngineLoop.QuitRequested);
            Assert.Contains("name:lua/gone.lua", DialogText);
            Assert.StartsWith(GlobalDefine.Words[(int)GlobalDefine.Info.HotUpdateFail], DialogText);
            Assert.Null(LuaFramework.LuaManager.Instance.GetComponent<LuaInterface.LuaLooper>());
        }
    }

    // Test isolation for the game's process-wide asset tables (Singleton<T>): a fresh start has none.
    static class AssetTables
    {
        /// <summary>
        /// Each closed generic type Singleton&lt;T&gt; has its own static field, so both are
        /// cleared. Reflection sets the private static field "instance" to null.
        /// </summary>
        public static void Fresh()
        {
            foreach (var t in new[] { typeof(Singleton<AssetPosition>), typeof(Singleton<AssetBundleManager>) })
            {
                t.GetField("instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
            }
        }
    }
}
