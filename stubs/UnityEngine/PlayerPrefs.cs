// Plain stand-in for Unity's PlayerPrefs (engine not present): int and string values kept in a JSON file beside the
// persistent data folder (<persistentDataPath>.playerprefs.json), read when first needed and again after EngineLoop's
// reset; every Set writes the file.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        static PlayerPrefs()
        {
            EngineLoop.OnReset += () => values = null;
        }

        static string FilePath
        {
            get { return Path.TrimEndingDirectorySeparator(Application.persistentDataPath) + ".playerprefs.json"; }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                string path = FilePath;
                // The cache is dropped and the file reread whenever Application.persistentDataPath
                // changes, so each data folder has its own set of keys, whereas Unity keeps one
                // store for the application regardless of that path.
                if (values != null && loadedFrom == path)
                {
                    return values;
                }
                values = new Dictionary<string, object>();
                loadedFrom = path;
                if (File.Exists(path))
                {
                    using (JsonDocument doc = JsonDocument.Parse(File.ReadAllBytes(path)))
                    {
                        foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                        {
                            values[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : p.Value.GetString();
                        }
                    }
                }
                return values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static string GetString(string key)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : "";
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }
    }
}
