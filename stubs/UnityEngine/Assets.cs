// Plain stand-in for Unity's asset access (engine not present): Resources, AssetBundle, AssetBundleManifest, TextAsset,
// ScriptableObject and the async requests, all done at once. Every data asset is a text file in one JSON format
// (read with System.Text.Json; comments and trailing commas allowed):
//   GameObject (prefab): {"type":"GameObject","name":"X","active":true,"tag":"Untagged","layer":0,"position":[x,y,z],
//       "rotation":[x,y,z] (local euler degrees),"scale":[x,y,z],"components":[{"type":"BoxCollider","fields":{...}}],
//       "children":[ same as a GameObject, "type" may be left out ]}   every key but "type" is optional
//   TextAsset: {"type":"TextAsset","text":"..."}; any file that is not a JSON object with a "type" is a TextAsset of its
//       bytes; asked for as TextAsset, every file gives its bytes (an AssetBundle kept in Resources as .bytes)
//   other Object types: {"type":"<type name>","name":"X","fields":{...}}: a ScriptableObject subclass or another
//       Object type, e.g. {"type":"RuntimeAnimatorController","fields":{"animationClips":[{"name":"idle","length":1}]}}
//   AssetBundle: {"type":"AssetBundle","assets":{"<name>":<asset>,...},"scenes":{"<name>":<scene>,...}}; an asset is
//       found by its name or by its file name without folders and extension, ignoring case; a JSON string is a TextAsset
//   AssetBundleManifest: {"type":"AssetBundleManifest","bundles":{"a.ab":["dep1.ab",...],...}}
//   scene (in a bundle, or the file <dataPath>/Scenes/<name>.json): {"type":"Scene","children":[<GameObject>,...]}
// "fields" are set by name on public fields and properties and on [SerializeField] fields: numbers, bools, strings,
// enums (name or number), [x,y], [x,y,z], [x,y,z,w] for Vector2/3/4, Quaternion ([x,y,z] = euler) and Color, arrays
// and List<T> as JSON arrays, plain classes and structs (and inline Objects) as JSON objects of their members,
// {"asset":"path"} for another asset (in a bundle: one of its assets, else Resources), and in a prefab
// {"ref":"Child/Path"} for an object of the prefab ("" = its root; the GameObject, the Transform or a component, with
// "type" beside it the component of that type).
// Type names are short or full names, searched in every loaded assembly (game types live in "Game").
// Resources.Load(path) reads <dataPath>/Resources/<path> with the extensions "", .json, .txt, .bytes, .prefab, .asset
// and gives the same object each time; a missing file is a blank GameObject named like it when a GameObject or any
// Object is asked for, else null. Prefabs are kept as asset templates (not in the scene) that Instantiate clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal byte[] data;

        public byte[] bytes
        {
            get { return data; }
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal ResourceRequest(Object asset)
        {
            this.asset = asset;
            isDone = true;
        }

        public Object asset { get; private set; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest(Object asset)
        {
            this.asset = asset;
            isDone = true;
        }

        public Object asset { get; private set; }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest(AssetBundle bundle)
        {
            assetBundle = bundle;
            isDone = true;
        }

        public AssetBundle assetBundle { get; private set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] extensions = { "", ".json", ".txt", ".bytes", ".prefab", ".asset" };

        static Resources()
        {
            EngineLoop.OnReset += cache.Clear;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static ResourceRequest LoadAsync(string path)
        {
            return new ResourceRequest(Load(path));
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return new ResourceRequest(Load(path, typeof(T)));
        }

        /// <summary>
        /// Nothing is unloaded in this stub, and the cache of Resources keeps every asset it has
        /// loaded, whereas Unity frees the assets that nothing uses any more.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation { isDone = true };
        }

        internal static Object Load(string path, Type type)
        {
            string file = null, name = Path.GetFileName(path);
            string baseName = Path.Combine(Application.dataPath, "Resources", path);
            // The empty extension comes first, so a path given with its extension also finds the
            // file here, while Unity wants the extension left off.
            foreach (string ext in extensions)
            {
                if (File.Exists(baseName + ext))
                {
                    file = baseName + ext;
                    break;
                }
            }
            if (file == null)
            {
                // Unity gives null for a missing resource; this stub instead hands back a cached
                // blank GameObject asset named after the last part of the path when a GameObject
                // or Object is asked for.
                return type.IsAssignableFrom(typeof(GameObject)) ? Cached("?" + path, () => AssetReader.Blank(name)) : null;
            }
            Object asset = Cached(file, () =>
            {
                byte[] data = File.ReadAllBytes(file);
                JsonElement? e = AssetReader.Parse(data);
                string kind = e == null ? null : AssetReader.Str(e.Value, "type");
                return kind == null || kind == "AssetBundle" || kind == "Scene" ? AssetReader.Text(data, name) : AssetReader.Build(e.Value, name, Load);
            });
            if (type.IsInstanceOfType(asset))
            {
                return asset;
            }
            return type == typeof(TextAsset) ? Cached(file + "?", () => AssetReader.Text(File.ReadAllBytes(file), name)) : null;
        }

        static Object Cached(string key, Func<Object> read)
        {
            Object o;
            if (!cache.TryGetValue(key, out o) || !o)
            {
                cache[key] = o = read();
            }
            return o;
        }
    }

    public class AssetBundle : Object
    {
        static readonly List<AssetBundle> open = new List<AssetBundle>();
        readonly Dictionary<string, JsonElement> assets = new Dictionary<string, JsonElement>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, JsonElement> scenes = new Dictionary<string, JsonElement>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        static AssetBundle()
        {
            EngineLoop.OnReset += open.Clear;
        }

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            // The same file can be opened any number of times here, each call adding a new bundle
            // to the open list, whereas Unity refuses a second load of a bundle that is already
            // loaded, logs an error and returns null.
            return LoadFromMemory(File.ReadAllBytes(path));
        }

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            JsonElement? e = binary == null ? null : AssetReader.Parse(binary);
            if (e == null || AssetReader.Str(e.Value, "type") != "AssetBundle")
            {
                Debug.LogError("Failed to decompress data for the AssetBundle 'Memory'.");
                return null;
            }
            AssetBundle ab = new AssetBundle();
            Fill(ab.assets, e.Value, "assets");
            Fill(ab.scenes, e.Value, "scenes");
            open.Add(ab);
            return ab;
        }

        static void Fill(Dictionary<string, JsonElement> into, JsonElement e, string key)
        {
            JsonElement list;
            if (e.TryGetProperty(key, out list))
            {
                foreach (JsonProperty p in list.EnumerateObject())
                {
                    into[p.Name] = p.Value;
                }
            }
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            return new AssetBundleCreateRequest(LoadFromFile(path));
        }

        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary)
        {
            return new AssetBundleCreateRequest(LoadFromMemory(binary));
        }

        static string Match(Dictionary<string, JsonElement> dict, string name)
        {
            if (dict.ContainsKey(name))
            {
                return name;
            }
            foreach (string key in dict.Keys)
            {
                if (string.Equals(Path.GetFileNameWithoutExtension(key), name, StringComparison.OrdinalIgnoreCase) || string.Equals(Path.GetFileName(key), name, StringComparison.OrdinalIgnoreCase))
                {
                    return key;
                }
            }
            return null;
        }

        public Object LoadAsset(string name)
        {
            return LoadAsset(name, typeof(Object));
        }

        internal Object LoadAsset(string name, Type type)
        {
            if (destroyed)
            {
                Debug.LogError("This AssetBundle has been unloaded.");
                return null;
            }
            string key = Match(assets, name);
            if (key == null)
            {
                return null;
            }
            Object o;
            if (!loaded.TryGetValue(key, out o) || !o)
            {
                JsonElement e = assets[key];
                string fileName = Path.GetFileNameWithoutExtension(key);
                loaded[key] = o = e.ValueKind == JsonValueKind.String ? AssetReader.Text(Encoding.UTF8.GetBytes(e.GetString()), fileName)
                    : AssetReader.Build(e, fileName, (p, t) => LoadAsset(p, t) ?? Resources.Load(p, t));
            }
            return type.IsInstanceOfType(o) ? o : null;
        }

        public AssetBundleRequest LoadAssetAsync(string name)
        {
            return new AssetBundleRequest(LoadAsset(name));
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object o in loaded.Values)
                {
                    DestroyImmediate(o);
                }
            }
            loaded.Clear();
            open.Remove(this);
            DestroyImmediate(this);
        }

        // A scene description kept by a loaded bundle, for SceneManager.
        internal static JsonElement? FindScene(string name)
        {
            foreach (AssetBundle ab in open)
            {
                string key = Match(ab.scenes, name);
                if (key != null)
                {
                    return ab.scenes[key];
                }
            }
            return null;
        }
    }

    public class AssetBundleManifest : Object
    {
        internal readonly Dictionary<string, string[]> bundles = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);

        public string[] GetAllDependencies(string assetBundleName)
        {
            List<string> all = new List<string>();
            Collect(assetBundleName, all);
            all.Remove(assetBundleName);
            return all.ToArray();
        }

        void Collect(string name, List<string> into)
        {
            string[] deps;
            if (bundles.TryGetValue(name, out deps))
            {
                foreach (string d in deps)
                {
                    if (!into.Contains(d))
                    {
                        into.Add(d);
                        Collect(d, into);
                    }
                }
            }
        }
    }

    // Reads the asset format described at the top of this file.
    internal static class AssetReader
    {
        static readonly JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Loads another asset by path and type; builds refer to other assets through it.
        internal delegate Object Loader(string path, Type type);

        // The description in data: a JSON object with a "type" string, or null for plain text and binary data.
        internal static JsonElement? Parse(byte[] data)
        {
            int i = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
            while (i < data.Length && data[i] <= ' ')
            {
                i++;
            }
            if (i >= data.Length || data[i] != '{')
            {
                return null;
            }
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(new ReadOnlyMemory<byte>(data, i, data.Length - i), options))
                {
                    JsonElement root = doc.RootElement.Clone();
                    return Str(root, "type") != null ? root : (JsonElement?)null;
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        internal static string Str(JsonElement e, string key)
        {
            JsonElement v;
            return e.ValueKind == JsonValueKind.Object && e.TryGetProperty(key, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;
        }

        internal static TextAsset Text(byte[] data, string name)
        {
            return new TextAsset { data = data, name = name };
        }

        internal static GameObject Blank(string name)
        {
            return new GameObject(name) { isAsset = true };
        }

        // Builds an asset from its description.
        internal static Object Build(JsonElement e, string name, Loader load)
        {
            string type = Str(e, "type");
            Object o;
            if (type == "TextAsset")
            {
                o = Text(Encoding.UTF8.GetBytes(Str(e, "text") ?? ""), name);
            }
            else if (type == "GameObject")
            {
                return Prefab(e, name, load);
            }
            else if (type == "AssetBundleManifest")
            {
                AssetBundleManifest m = new AssetBundleManifest();
                JsonElement list;
                if (e.TryGetProperty("bundles", out list))
                {
                    foreach (JsonProperty p in list.EnumerateObject())
                    {
                        m.bundles[p.Name] = (string[])Value(p.Value, typeof(string[]), null);
                    }
                }
                o = m;
            }
            else
            {
                Type t = FindType(type, typeof(Object));
                if (t == null || typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject))
                {
                    Debug.LogError("Unknown asset type: " + type);
                    return null;
                }
                o = (Object)Activator.CreateInstance(t, true);
                JsonElement fields;
                if (e.TryGetProperty("fields", out fields))
                {
                    SetMembers(o, fields, new Context { load = load });
                }
            }
            o.name = Str(e, "name") ?? name;
            return o;
        }

        // A GameObject hierarchy as an asset template (not in the scene); its component fields are set once all its
        // objects exist.
        internal static GameObject Prefab(JsonElement e, string name, Loader load)
        {
            List<KeyValuePair<object, JsonElement>> fields = new List<KeyValuePair<object, JsonElement>>();
            GameObject root = Node(e, null, fields, name);
            Context ctx = new Context { load = load, root = root.transform };
            foreach (KeyValuePair<object, JsonElement> f in fields)
            {
                SetMembers(f.Key, f.Value, ctx);
            }
            return root;
        }

        static GameObject Node(JsonElement e, Transform parent, List<KeyValuePair<object, JsonElement>> fields, string name)
        {
            GameObject go = new GameObject(Str(e, "name") ?? name);
            Transform t = go.transform;
            if (parent != null)
            {
                t.SetParentRaw(parent);
            }
            else
            {
                go.isAsset = true;
            }
            JsonElement v;
            if (e.TryGetProperty("active", out v))
            {
                go.m_active = v.GetBoolean();
            }
            go.tag = Str(e, "tag") ?? go.tag;
            if (e.TryGetProperty("layer", out v))
            {
                go.layer = v.GetInt32();
            }
            if (e.TryGetProperty("position", out v))
            {
                t.localPosition = (Vector3)Value(v, typeof(Vector3), null);
            }
            if (e.TryGetProperty("rotation", out v))
            {
                t.localRotation = (Quaternion)Value(v, typeof(Quaternion), null);
            }
            if (e.TryGetProperty("scale", out v))
            {
                t.localScale = (Vector3)Value(v, typeof(Vector3), null);
            }
            if (e.TryGetProperty("components", out v))
            {
                foreach (JsonElement c in v.EnumerateArray())
                {
                    Type ct = FindType(Str(c, "type"), typeof(Component));
                    if (ct == null)
                    {
                        Debug.LogError("Unknown component type: " + Str(c, "type"));
                        continue;
                    }
                    Component comp = ct == typeof(Transform) ? t : go.AddComponent(ct);
                    JsonElement f;
                    if (c.TryGetProperty("fields", out f))
                    {
                        fields.Add(new KeyValuePair<object, JsonElement>(comp, f));
                    }
                }
            }
            if (e.TryGetProperty("children", out v))
            {
                foreach (JsonElement c in v.EnumerateArray())
                {
                    Node(c, t, fields, "GameObject");
                }
            }
            return go;
        }

        sealed class Context
        {
            public Loader load;
            public Transform root;
        }

        internal static Type FindType(string name, Type baseType)
        {
            Type found = null;
            string key = baseType.Name + ":" + name;
            if (name == null || types.TryGetValue(key, out found))
            {
                return name == null ? null : found;
            }
            // Loaded assemblies and the ones they reference (a stand-in such as FXMaker may not be loaded yet).
            List<Assembly> all = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            foreach (Assembly a in all.ToArray())
            {
                foreach (AssemblyName r in a.GetReferencedAssemblies())
                {
                    if (!all.Exists(x => x.GetName().Name == r.Name))
                    {
                        try { all.Add(Assembly.Load(r)); } catch (Exception) { }
                    }
                }
            }
            foreach (Assembly a in all)
            {
                Type[] list;
                try
                {
                    list = a.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    list = ex.Types;
                }
                foreach (Type t in list)
                {
                    if (t != null && (t.Name == name || t.FullName == name) && baseType.IsAssignableFrom(t) && !t.IsAbstract)
                    {
                        found = t;
                        break;
                    }
                }
                if (found != null && (found.Assembly == typeof(Object).Assembly || a.GetName().Name == "Game"))
                {
                    break;
                }
            }
            types[key] = found;
            return found;
        }

        static void SetMembers(object target, JsonElement obj, Context ctx)
        {
            foreach (JsonProperty p in obj.EnumerateObject())
            {
                if (p.Name == "type")
                {
                    continue;
                }
                MemberInfo m = FindMember(target.GetType(), p.Name);
                if (m is FieldInfo f)
                {
                    f.SetValue(target, Value(p.Value, f.FieldType, ctx));
                }
                else if (m is PropertyInfo pi)
                {
                    pi.SetValue(target, Value(p.Value, pi.PropertyType, ctx));
                }
                else
                {
                    Debug.LogWarning("No member " + p.Name + " in " + target.GetType().Name);
                }
            }
        }

        static MemberInfo FindMember(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Members);
                if (f != null && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
                {
                    return f;
                }
                PropertyInfo p = t.GetProperty(name, Members);
                if (p != null && p.GetSetMethod(true) != null && p.GetIndexParameters().Length == 0)
                {
                    return p;
                }
            }
            return null;
        }

        static object Value(JsonElement v, Type t, Context ctx)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            if (v.ValueKind == JsonValueKind.Null)
            {
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            }
            if (t.IsEnum)
            {
                return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
            }
            if (t == typeof(string))
            {
                return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            }
            if (t == typeof(bool) && (v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False))
            {
                return v.GetBoolean();
            }
            if (t.IsPrimitive)
            {
                long l;
                object raw = v.ValueKind != JsonValueKind.Number ? v.GetString() : v.TryGetInt64(out l) ? (object)l : v.GetDouble();
                return Convert.ChangeType(raw, t, CultureInfo.InvariantCulture);
            }
            if (v.ValueKind == JsonValueKind.Array && t.IsValueType)
            {
                return Vector(v, t);
            }
            if (t.IsArray)
            {
                Array a = Array.CreateInstance(t.GetElementType(), v.GetArrayLength());
                int i = 0;
                foreach (JsonElement x in v.EnumerateArray())
                {
                    a.SetValue(Value(x, t.GetElementType(), ctx), i++);
                }
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (JsonElement x in v.EnumerateArray())
                {
                    list.Add(Value(x, t.GetGenericArguments()[0], ctx));
                }
                return list;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                string path = Str(v, "asset");
                if (path != null)
                {
                    return ctx.load(path, t);
                }
                string type = Str(v, "type");
                t = type == null ? t : FindType(type, t);
                path = Str(v, "ref");
                if (path != null)
                {
                    Transform tr = path == "" ? ctx.root : ctx.root.Find(path);
                    return tr == null ? null : t == typeof(GameObject) ? tr.gameObject : t.IsInstanceOfType(tr) ? tr : (object)tr.GetComponent(t);
                }
            }
            object o = Activator.CreateInstance(t, true);
            SetMembers(o, v, ctx);
            return o;
        }

        static object Vector(JsonElement v, Type t)
        {
            float[] f = { 0f, 0f, 0f, 1f };
            int n = 0;
            foreach (JsonElement x in v.EnumerateArray())
            {
                f[n++] = x.GetSingle();
            }
            if (t == typeof(Vector2))
            {
                return new Vector2(f[0], f[1]);
            }
            if (t == typeof(Vector3))
            {
                return new Vector3(f[0], f[1], f[2]);
            }
            if (t == typeof(Vector4))
            {
                return new Vector4(f[0], f[1], f[2], n > 3 ? f[3] : 0f);
            }
            if (t == typeof(Quaternion))
            {
                return n == 3 ? Quaternion.Euler(f[0], f[1], f[2]) : new Quaternion(f[0], f[1], f[2], f[3]);
            }
            if (t == typeof(Color32))
            {
                return new Color32((byte)f[0], (byte)f[1], (byte)f[2], n > 3 ? (byte)f[3] : (byte)255);
            }
            return new Color(f[0], f[1], f[2], f[3]);
        }
    }
}
