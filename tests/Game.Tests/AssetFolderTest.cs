// Test helper for tests that load assets from a temp folder: Resource writes one Resources file, and the base class
// puts back after each test what such tests change for the whole process (the data folders and the asset source).
using System;
using System.IO;
using UnityEngine;

namespace Game.Tests
{
    public abstract class AssetFolderTest : IDisposable
    {
        readonly string dataPath = Application.dataPath, persistentDataPath = Application.persistentDataPath;
        readonly bool useResources = GlobalDefine.IsUseResources;

        public virtual void Dispose()
        {
            Application.dataPath = dataPath;
            Application.persistentDataPath = persistentDataPath;
            GlobalDefine.IsUseResources = useResources;
        }

        // Writes dir/Resources/<path>.json, which Resources.Load(path) reads while Application.dataPath is dir.
        internal static void Resource(string dir, string path, string json)
        {
            string file = Path.Combine(dir, "Resources", path + ".json");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, json);
        }
    }
}
