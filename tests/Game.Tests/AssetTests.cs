// Asset loading (AssetLoader -> AssetManager -> AssetBundleManager over the data folder's bundles), scene loading
// from Lua (AssetScene), the scene-entry cleanup (UnloadUnusedAssets) and localised labels and sprites.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using LuaFramework;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class AssetTests : AssetFolderTest
    {
        /// <summary>
        /// AssetTables are refreshed after the base class restores the paths and the asset source,
        /// since Publish fills them from this test's folders.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            AssetTables.Fresh();
        }

        // The data folder after a hot update: bundles listed in files.txt, the manifest (panel needs atlas), a scene.
        static void Publish()
        {
            // A new folder per call keeps each test's files apart: the persistent folder holds the
            // bundles and files.txt, the app folder the Resources file.
            string data = Path.Combine(Path.GetTempPath(), "game-assets-" + Guid.NewGuid().ToString("N"));
            Application.persistentDataPath = data + "/persistent";
            Application.dataPath = data + "/app";
            GlobalDefine.IsUseResources = false;
            // The last path starts with "..", so, combined with the persistent folder, it lands in
            // app/Resources, and it is left out of files.txt.
            var files = new (string, string)[]
            {
                ("raldelia/raldelia", "{\"type\":\"AssetBundle\",\"assets\":{\"AssetBundleManifest\":{\"type\":\"AssetBundleManifest\",\"bundles\":{\"ui/panel.ab\":[\"dependencies/atlas.ab\"]}}}}"),
                ("raldelia/ui/panel.ab", "{\"type\":\"AssetBundle\",\"assets\":{\"panel\":{\"type\":\"GameObject\",\"name\":\"panel\"}}}"),
                ("raldelia/ui/icon.ab", "{\"type\":\"AssetBundle\",\"assets\":{\"icon\":{\"type\":\"GameObject\",\"name\":\"icon\"}}}"),
                ("raldelia/dependencies/atlas.ab", "{\"type\":\"AssetBundle\",\"assets\":{\"atlas\":\"a\"}}"),
                ("raldelia/scenes/dungeon.ab", "{\"type\":\"AssetBundle\",\"scenes\":{\"Dungeon\":{\"type\":\"Scene\",\"children\":[{\"name\":\"DungeonRoot\"}]}}}"),
                ("../app/Resources/UI/res.json", "{\"type\":\"GameObject\",\"children\":[{\"name\":\"fromResources\"}]}"),
            };
            string list = "";
            foreach (var (path, json) in files)
            {
                string p = Path.Combine(Application.persistentDataPath, path);
                Directory.CreateDirectory(Path.GetDirectoryName(p));
                File.WriteAllText(p, json);
                // Each files.txt line reads path=length,x for one bundle.
                if (!path.StartsWith("..")) list += path + "=" + json.Length + ",x\n";
            }
            File.WriteAllText(Application.persistentDataPath + "/files.txt", list);
            // The order matters: tables are refreshed, AssetPosition reads the new files, and the
            // manifest is enabled before InitDepandList builds the dependency list from it.
            AssetTables.Fresh();
            AssetPosition.Instance.Init();
            AssetBundleManager.Instance.IsCanUseManifest = true;
            AssetBundleManager.Instance.InitDepandList();
        }

        // The dependency bundle's reference count, or -1 once it is unloaded.
        static int Dependency(string name)
        {
            // The dependency dictionary is private, so it is read by reflection.
            var d = (IDictionary)typeof(AssetBundleManager).GetField("m_DependAB_Dict", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AssetBundleManager.Instance);
            return d.Contains(name) ? ((ABRefCount)d[name]).refCount : -1;
        }

        [Fact]
        public void LoadersGetCountedAssetsMergedRequestsAndTheLastReleaseUnloadsTheBundle()
        {
            Publish();
            // a loads the panel synchronously, a and b both ask for the icon asynchronously, and a
            // asks for an asset that no bundle holds.
            GameLua.Start("got = {} function load(a, b) " +
                "a:LoadAssetSub('UI/panel', function(n, o) got.a = o end) " +
                "a:LoadAssetSubAsync('UI/icon', function(n, o) got.icon1 = o end) b:LoadAssetSubAsync('UI/icon', function(n, o) got.icon2 = o end) " +
                "a:LoadAssetSub('UI/none', function(n, o) got.none = tostring(o) end) end");
            var a = new GameObject("a").AddComponent<AssetLoader>();
            var b = new GameObject("b").AddComponent<AssetLoader>();
            // Console output is captured so the test can check that the shared icon request never
            // logged "repeated loaded".
            var log = new StringWriter();
            var stdout = Console.Out;
            Console.SetOut(log);
            UnityEngine.Object panel = null, res = null;
            try
            {
                Util.CallGlobalMethod("load", a, b);
                b.LoadAssetSub("UI/panel", (n, o) => panel = o);
                // Resources is the source only for res; the finally block switches it back and
                // restores the console even if a load throws.
                GlobalDefine.IsUseResources = true;
                b.LoadAssetSubAsync("UI/res", (n, o) => res = o);
                GameLua.Steps(10);
            }
            finally
            {
                Console.SetOut(stdout);
                GlobalDefine.IsUseResources = false;
            }
            Assert.DoesNotContain("repeated loaded", log.ToString());
            var r = GameLua.Run("return got.a, got.icon1, got.icon1 == got.icon2, got.none");
            // Both loaders got the same panel and the same icon object, and the missing asset came
            // back as nil.
            Assert.Equal(new object[] { panel, r[1], true, "nil" }, r);
            Assert.Equal("icon", ((GameObject)r[1]).name);
            Assert.NotNull(((GameObject)res).transform.Find("fromResources"));
            // The panel is counted once per loader, 2, while its atlas dependency is held once.
            Assert.Equal(2, AssetManager.Instance.m_AssetObj_Dict["UI/panel"].refCount);
            Assert.Equal(1, Dependency("dependencies/atlas.ab"));

            // Destroying a drops one reference, so the panel and icon survive. Destroying b drops
            // the last, which destroys the panel and brings the atlas count to 0.
            UnityEngine.Object.DestroyImmediate(a.gameObject);
            Assert.True(panel != null && (UnityEngine.Object)r[1] != null);
            UnityEngine.Object.DestroyImmediate(b.gameObject);
            Assert.True(panel == null);
            Assert.Equal(0, Dependency("dependencies/atlas.ab"));
        }

        [Fact]
        public void SceneEntryCleanupTellsLuaAndUnloadsUnreferencedDependencies()
        {
            Publish();
            GameLua.Start("GameMain = { OnLoadMainAwake = function() awake = true end }");
            var loader = new GameObject("loader").AddComponent<AssetLoader>();
            loader.LoadAssetSub("UI/panel", (n, o) => { });
            UnityEngine.Object.DestroyImmediate(loader.gameObject);
            // With the only loader gone, the atlas count is 0 but it is still listed.
            Assert.Equal(0, Dependency("dependencies/atlas.ab"));
            // Adding UnloadUnusedAssets calls GameMain.OnLoadMainAwake and removes the
            // unreferenced atlas, so Dependency reports −1.
            new GameObject("Main").AddComponent<UnloadUnusedAssets>();
            Assert.Equal(true, GameLua.Run("return awake")[0]);
            Assert.Equal(-1, Dependency("dependencies/atlas.ab"));
        }

        [Fact]
        public void LuaLoadsScenesThroughAssetSceneAndUnloadReleasesTheSceneBundle()
        {
            Publish();
            GameLua.Start("log = '' function load(s, async) " +
                "local f = async and s.LoadLevelAsync or s.LoadLevel f(s, 'Dungeon', 0, function(n) log = log .. n .. ',' end) end");
            var app = GameObject.Find("GameApp");
            var scene = app.AddComponent<AssetScene>();
            Util.CallGlobalMethod("load", scene, true);
            // The async load has not finished when load returns; within 10 steps the callback
            // fires and DungeonRoot exists.
            Assert.Equal("", GameLua.Run("return log")[0]);
            GameLua.Steps(10);
            Assert.Equal("Dungeon,", GameLua.Run("return log")[0]);
            Assert.NotNull(GameObject.Find("DungeonRoot"));

            // After UnloadLevel, loading the scene by name through SceneManager alone gives no
            // DungeonRoot. Loading it again through AssetScene's synchronous path brings it back
            // within a step and calls back a second time.
            GameLua.Run("AssetScene.Instance:UnloadLevel('Dungeon')");
            SceneManager.LoadScene("Dungeon", LoadSceneMode.Single);
            GameLua.Steps(1);
            Assert.Null(GameObject.Find("DungeonRoot"));
            Util.CallGlobalMethod("load", scene, false);
            GameLua.Steps(1);
            Assert.Equal("Dungeon,Dungeon,", GameLua.Run("return log")[0]);
            Assert.NotNull(GameObject.Find("DungeonRoot"));
        }

        [Fact]
        public void LabelsAndSpritesTakeTheLanguageAndChangeLanguageRefreshesThem()
        {
            GameLua.Start("lang = 'en' TableData = { getWords = function(w, id) return lang .. ':' .. id end }");
            var label = new GameObject("label");
            // Both objects are built inactive and activated only after Id and source are set, so
            // the components see them when they start.
            label.SetActive(false);
            label.AddComponent<UILabel>();
            label.AddComponent<UIWords>().Id = 7;
            label.SetActive(true);
            var button = new GameObject("button");
            button.SetActive(false);
            button.AddComponent<UISprite>();
            button.AddComponent<UIButton>();
            var sprite = button.AddComponent<UISpriteLanguage>();
            sprite.source = "btn_ok";
            sprite.SpriteTransition = true;
            sprite.tp = TransitionPosition.Button;
            button.SetActive(true);
            Assert.Equal("en:7", label.GetComponent<UILabel>().text);
            // The sprite name is the source with the current language added, btn_ok_english.
            Assert.Equal("btn_ok_english", button.GetComponent<UISprite>().spriteName);

            // ChangeLanguage refreshes both objects. The label asks getWords again and gets fr:7,
            // while the sprite becomes btn_ok_french, and with tp set to Button so does the
            // button's normal sprite.
            GameLua.Run("lang = 'fr' LanguageManager.Instance:ChangeLanguage('french')");
            Assert.Equal("fr:7", label.GetComponent<UILabel>().text);
            Assert.Equal("btn_ok_french", button.GetComponent<UISprite>().spriteName);
            Assert.Equal("btn_ok_french", button.GetComponent<UIButton>().normalSprite);
        }
    }
}
