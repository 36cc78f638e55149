// Plain stand-in for Unity's SceneManager (engine not present): a load takes place at the start of the next frame.
// Single mode destroys every scene object not kept by DontDestroyOnLoad (asset templates are not in the scene); then
// the scene's objects are built from its description in a loaded AssetBundle or in <dataPath>/Scenes/<name>.json
// (format at the top of Assets.cs); a scene with neither is empty.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0
    }

    public static class SceneManager
    {
        sealed class Request
        {
            public string name;
            public LoadSceneMode mode;
            public AsyncOperation op = new AsyncOperation();
        }

        static readonly List<Request> pending = new List<Request>();

        static SceneManager()
        {
            EngineLoop.BeforeFrame += Run;
            EngineLoop.OnReset += pending.Clear;
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            LoadSceneAsync(sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            Request r = new Request { name = sceneName, mode = mode };
            pending.Add(r);
            return r.op;
        }

        static void Run()
        {
            Request[] list = pending.ToArray();
            pending.Clear();
            foreach (Request r in list)
            {
                if (r.mode == LoadSceneMode.Single)
                {
                    GameObject.DestroySceneObjects();
                }
                JsonElement? scene = AssetBundle.FindScene(r.name);
                string file = Path.Combine(Application.dataPath, "Scenes", r.name + ".json");
                if (scene == null && File.Exists(file))
                {
                    scene = AssetReader.Parse(File.ReadAllBytes(file));
                }
                JsonElement children;
                if (scene != null && scene.Value.TryGetProperty("children", out children))
                {
                    List<GameObject> roots = new List<GameObject>();
                    foreach (JsonElement c in children.EnumerateArray())
                    {
                        roots.Add(AssetReader.Prefab(c, "GameObject", Resources.Load));
                    }
                    foreach (GameObject root in roots)
                    {
                        root.isAsset = false;
                        root.Activate();
                    }
                }
                r.op.isDone = true;
            }
        }
    }
}
