/*
 * Loads asset bundles for the game and finds where each bundle is stored through AssetPosition,
 * and it reference-counts the dependency bundles that each one needs. Main bundles live in
 * m_AssetBundle_Dict, keyed by name plus AssetBundleExt, with one entry per bundle and no
 * per-caller count. Dependency bundles live in m_DependAB_Dict and gain a reference each time a
 * main bundle needs them. The synchronous paths (GetAsset, LoadLevelAB) load the main bundle and
 * then its dependencies. The coroutine paths (GetAssetAsync, LoadLevelABAsync) load dependencies
 * first and report results through a YieldArg. UnloadAB releases a main bundle and decrements its
 * dependencies, which are freed at once or later by UnloadUnusedAssetBundle, depending on
 * GlobalDefine.IsUnloadABNow.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AssetBundleManager : Singleton<AssetBundleManager>
{
    
    /// <summary>
    /// Only the gameManifest getter checks this, and when it is false the getter logs an error but
    /// still goes on to load the manifest.
    /// </summary>
    public bool IsCanUseManifest;

    // 所有现在进行中的 load了 的AssetBundle
    private Dictionary<string, ABObjRef> m_AssetBundle_Dict = new Dictionary<string, ABObjRef>();
    // 所有现在进行中的 load了 的 依赖资源
    private Dictionary<string, ABRefCount> m_DependAB_Dict = new Dictionary<string, ABRefCount>();

    /// <summary>
    /// Cache of dependency lists keyed by bundle name without the game-name prefix, filled by
    /// InitDepandList and read by MyGetDeps when m_IsUseNewMenifest is true.
    /// </summary>
    public Dictionary<string, string[]> m_DepandList_Dict = new Dictionary<string, string[]>();
    /// <summary>
    /// When true, dependency lookups go through m_DepandList_Dict and a bundle absent from it is
    /// treated as having no dependencies; when false, each lookup asks the manifest directly.
    /// </summary>
    private bool m_IsUseNewMenifest = true;

    AssetBundle _gameBundle = null;
    AssetBundleManifest _gameManifest = null;
    /// <summary>
    /// Loads the manifest lazily on first access from the bundle named GlobalDefine.GameName, then
    /// unloads that bundle with false so the manifest object stays usable while the bundle itself
    /// is released. If loading fails it logs and returns null, and the next access tries again.
    /// </summary>
    public AssetBundleManifest gameManifest
    {
        get
        {
            if (!IsCanUseManifest)
            {
                GameLogger.LogError("&& [AssetBundleManager] error: IsCanUseManifest is false!");
            }

            if (null == _gameManifest)
            {
                _gameBundle = __RealGetAssetBundle(GlobalDefine.GameName);
                if (_gameBundle)
                {
                    _gameManifest = (AssetBundleManifest)_gameBundle.LoadAsset("AssetBundleManifest");
                    _gameBundle.Unload(false);
                }
                else
                {
                    GameLogger.LogError("&& [AssetBundleManager] error: _gameBundle == null!");
                }
            }
            return _gameManifest;
        }
    }

    /// <summary>
    /// Precomputes dependency lists for each registered path that is longer than 19 characters, is
    /// not a .lua file and does not have "dependencies" in the 12 characters starting at index 7.
    /// The key drops the leading GameName plus its slash, so with game name "demo" the path
    /// "demo/ui/panel" is stored as "ui/panel".
    /// </summary>
    public void InitDepandList()
    {
        Dictionary<string, AssetPosition.AssetState> assList = Singleton<AssetPosition>.Instance.m_AssetPath_Dict;
        foreach (string ass in assList.Keys)
        {
            if (ass.Length > 19 && !ass.EndsWith(".lua") && ass.Substring(7, 12) != "dependencies")
            {
                string str = ass.Substring(GlobalDefine.GameName.Length + 1);
                string[] strArr = gameManifest.GetAllDependencies(str);
                m_DepandList_Dict[str] = strArr;
            }
        }
    }

    /// <summary>
    /// AssetBundleManifest.GetAllDependencies already includes indirect dependencies, which is why
    /// the loaders below never recurse into the returned names.
    /// </summary>
    private string[] MyGetDeps(string str)
    {
        if (!m_IsUseNewMenifest)
        {
            return gameManifest.GetAllDependencies(str);
        }

        // Lower-cased before lookup, so an entry in m_DepandList_Dict is only found if its key is
        // lower case too.
        string a = str.ToLower();
        if (m_DepandList_Dict.ContainsKey(a))
        {
             return m_DepandList_Dict[a];
        }

        // Unknown names yield an empty array rather than null, so the callers' loops simply do
        // nothing.
        return new string[0]; 
    }

    /// <summary>
    /// Example: with CurDataPath "/data" and resName "ui/a" this returns "/data/ui/a"; separators
    /// are not normalised.
    /// </summary>
    public string Relation2FullPath(string resName)
    {
        return string.Format("{0}/{1}", GlobalDefine.CurDataPath, resName);
    }
    public string FullPath2Relation(string fullPath)
    {
        // Backslashes become forward slashes first so Windows paths can match
        // Application.dataPath; with dataPath "C:/proj/Assets", "C:\proj\Assets\x.png" becomes
        // "Assets/x.png", and a path outside dataPath only has its slashes changed.
        fullPath = fullPath.Replace('\\', '/');
        string dataPath = Application.dataPath;
        string relation_path = fullPath.Replace(dataPath, "Assets");
        return relation_path;
    }

    public Object GetAsset(string resName)
    {
        return __GetAsset(resName);
    }

    /// <summary>
    /// The bundle key is the name with AssetBundleExt appended if missing, and the asset name is
    /// the file name without directory or extension, so "ui/panel" looks up the bundle "ui/panel"
    /// plus the extension and the asset "panel" inside it.
    /// </summary>
    private Object __GetAsset(string resName)
    {
        if (GlobalDefine.IsABLog)
        {
            GameLogger.Log("[AssetBundleManager]:__GetAsset() log: resName:" + resName);
        }

        string resExtName = CheckExtension(resName);
        string fileName = Path.GetFileNameWithoutExtension(resName);

        // A cached bundle returns the object stored on first load; nothing is counted, so a single
        // UnloadAB releases it for every caller.
        if (m_AssetBundle_Dict.ContainsKey(resExtName))
        {
            return m_AssetBundle_Dict[resExtName].obj;
        }

        // LoadResource also loads and counts the dependencies, so any failure after this point has
        // to give those references back.
        AssetBundle ab = LoadResource(resExtName);
        if (null == ab)
        {
            GameLogger.Log("[AssetBundleManager]:__GetAsset() : load ab fail, name:" + resName);
            return null;
        }
        Object ret = ab.LoadAsset(fileName);
        if (null == ret)
        {
            GameLogger.Log("[AssetBundleManager]:__GetAsset() : ab name:" + resName + " has not object:" + fileName);
            // A bundle without the requested asset is never cached, so it is unloaded here and its
            // dependency references are released to keep the counts balanced.
            ab.Unload(true);
            __UnloadDependences(resExtName);
            return null;
        }
        m_AssetBundle_Dict[resExtName] = new ABObjRef(ret,ab);
        
        
        return ret;
    }
		
    /// <summary>
    /// Loads a scene's bundle so SceneManager can find the scene by name. The key is ScenesPath and
    /// the level name, both lower-cased, plus the extension, and the entry holds a null object
    /// because no asset is loaded from a scene bundle.
    /// </summary>
    private void __RealLoadLevel(string levelName)
    {
        string abName = levelName;
        levelName = GlobalDefine.ScenesPath.ToLower() + "/" + levelName.ToLower();
        string resExtName = CheckExtension(levelName);
        if (m_AssetBundle_Dict.ContainsKey(resExtName))
        {
            return;
        }

        AssetBundle ab = LoadResource(resExtName);
        if (null == ab)
        {
            GameLogger.LogError("[AssetBundleManager]:__RealLoadLevel() error: load ab fail, name:" + levelName);
            return;
        }
        Object obj = null;
        m_AssetBundle_Dict[resExtName] = new ABObjRef(obj, ab);
    }

    /// <summary>
    /// Appends AssetBundleExt only when absent, so "a" and "a" plus the extension map to the same
    /// dictionary key.
    /// </summary>
    public string CheckExtension(string resName)
    {
        if (!resName.EndsWith(GlobalDefine.AssetBundleExt))
        {
            return resName + GlobalDefine.AssetBundleExt;
        }
        else
        {
            return resName;
        }
    }

    /// <summary>
    /// Synchronously loads a bundle and then its dependencies; an empty path or a bundle that
    /// cannot be found returns null without touching any dependency count.
    /// </summary>
    public AssetBundle LoadResource(string _path)
    {
        if (GlobalDefine.IsABLog)
        {
            GameLogger.Log("[AssetBundleManager]:LoadResource() log: _path:" + _path);
        }

        if (string.IsNullOrEmpty(_path))
        {
            Debug.Log("[AssetBundleManager]::LoadResource() error: _path is null");
            return null;
        }
        AssetBundle assetBundle = __RealGetAssetBundle(_path);
        if (null == assetBundle)
        {
            Debug.Log("[AssetBundleManager]::LoadResource() : AssetBundle load fail, name:" + _path);
            return null;
        }
        // Dependencies are counted only after the main bundle loaded, so a failed load leaves
        // nothing to undo.
        __LoadDependences(_path);
        return assetBundle;
    }
    /** 加载依赖关系 **/
    private void __LoadDependences(string _prefabPath)
    {
        // Reading gameManifest may load the manifest on first use; without it no dependencies are
        // loaded, and __UnloadDependences makes the same check so loads and unloads stay matched.
        if (null == gameManifest)
        {
            return;
        }
        
        string[] dependencies = MyGetDeps(_prefabPath);
        if (dependencies != null && dependencies.Length > 0)
        {
            // Record and load all dependencies.	
            foreach (string dp in dependencies)
            {
                if (string.IsNullOrEmpty(dp))
                {
                    continue;
                }
                __LoadDependNotIterate(dp);
            }
        }
    }
    /** 不迭代地获取依赖关系加载 **/
    private void __LoadDependNotIterate(string _path)
    {
        // An already loaded dependency only gains a reference. A dependency that fails to load is
        // logged and left out of the dictionary, so later unloads skip it.
        if (m_DependAB_Dict.ContainsKey(_path))
        {
            var abr = m_DependAB_Dict[_path];
            abr.refCount++;
        }
        else
        {
            AssetBundle assetBd = __RealGetAssetBundle(_path);
            if (null == assetBd)
            {
                Debug.LogError("[AssetBundleManager]::__LoadDependNotIterate() error: AssetBundle load fail, _path:" + _path);
                return;
            }		
            var abr = new ABRefCount(assetBd);
            m_DependAB_Dict.Add(_path, abr);
        }
    }

    /// <summary>
    /// Mirrors __LoadDependences: it gives back one reference for each dependency of the given
    /// bundle, using the same manifest check and dependency list.
    /// </summary>
    private void __UnloadDependences(string _prefabPath)
    {
        if (null == gameManifest)
        {
            return;
        }
        
        string[] dependencies = MyGetDeps(_prefabPath);
        if (dependencies != null && dependencies.Length > 0)
        {
            foreach (string dp in dependencies)
            {
                __UnloadDependNotIterate(dp);
            }
        }
    }

    private void __UnloadDependNotIterate(string _path)
    {
        if (m_DependAB_Dict.ContainsKey(_path))
        {
            var abr = m_DependAB_Dict[_path];
            abr.refCount--;

            // With IsUnloadABNow the bundle is unloaded with true, destroying objects loaded from
            // it, once its count drops to zero or below; otherwise it stays in the dictionary for
            // UnloadUnusedAssetBundle. Names never registered are ignored.
            if (GlobalDefine.IsUnloadABNow && abr.refCount <= 0)
            {
                abr.ab.Unload(true);
                m_DependAB_Dict.Remove(_path);
            }
        }
    }

    /// <summary>
    /// 卸载没有Ref的AssetBundle
    /// </summary>
    public void UnloadUnusedAssetBundle()
    {
        // Under IsUnloadABNow, zero-count bundles were already removed by
        // __UnloadDependNotIterate, so there is nothing left to sweep.
        if (GlobalDefine.IsUnloadABNow)
        {
            return;
        }
        // Keys are collected and removed after the loop because changing a Dictionary while
        // enumerating it throws InvalidOperationException.
        List<string> keys = new List<string>();
        foreach (KeyValuePair<string, ABRefCount> it in m_DependAB_Dict)
        {
            if (it.Value.refCount <= 0)
            {
                keys.Add(it.Key);
                it.Value.ab.Unload(true);
            }
        }
        foreach (string key in keys)
        {
            m_DependAB_Dict.Remove(key);
        }
    }
    private AssetBundle __RealGetABNoAssetPosition(string _path)
    {
        return null;
    }
    /// <summary>
    /// Looks the bundle up in AssetPosition under GameName + "/" + the lower-cased path. A
    /// Resources position loads the bundle from the bytes of a TextAsset, and an absolute-path
    /// position loads it from disk if the file exists. Unregistered names, missing files and any
    /// other position return null.
    /// </summary>
    private AssetBundle __RealGetAssetBundle(string _path)
    {
        if (GlobalDefine.IsABLog)
        {
            GameLogger.Log("&& [AssetBundleManager]:__RealGetAssetBundle() log: _path:" + _path);
        }

        AssetPosition.AssetState ass = Singleton<AssetPosition>.Instance.GetAssetState(GlobalDefine.GameName + "/" + _path.ToLower());
        if (ass == null)
        {
            return null;
        }

        if (ass.ApPos == ASSET_POSITION.AP_RESOURCES)
        {
            TextAsset ta = UnityEngine.Resources.Load<TextAsset>(ass.AssetPath);
            if(null == ta)
            {
                return null;
            }
            return AssetBundle.LoadFromMemory(ta.bytes);
        }
        if (ass.ApPos == ASSET_POSITION.AP_ABSOLUTE_PATH)
        {
            if (File.Exists(ass.AssetPath))
            {
                return AssetBundle.LoadFromFile(ass.AssetPath);
            }
        }
        return null;
    }

    /// <summary>
    /// The entry is removed before unloading so the cache never holds an unloaded bundle, and
    /// Unload(true) also destroys objects loaded from it. Names not loaded are ignored, and
    /// dependencies are released only when the main bundle was found.
    /// </summary>
    public void UnloadAB(string _path)
    {
        string resExtName = CheckExtension(_path);
        
        if (m_AssetBundle_Dict.ContainsKey(resExtName))
        {
            ABObjRef bundle = m_AssetBundle_Dict[resExtName];
            m_AssetBundle_Dict.Remove(resExtName);
            bundle.obj = null;
            bundle.ab.Unload(true);

            //unload 依赖关系中的 AssetBundle
            __UnloadDependences(resExtName);
        }
    }
	
    /// <summary>
    /// Logs each loaded main bundle name, then each dependency bundle with its current reference
    /// count.
    /// </summary>
    public void PrintABRefCount()
    {
        GameLogger.Log("[AssetBundleManager]========================================");
        
        foreach (KeyValuePair<string, ABObjRef> it in m_AssetBundle_Dict)
        {
            GameLogger.Log(it.Key);
        }

        GameLogger.Log("[AssetBundleManager]========================================");
        
        foreach (KeyValuePair<string, ABRefCount> it in m_DependAB_Dict)
        {
            GameLogger.Log(it.Key + " ==== ref count:" + it.Value.refCount);
        }
    }

    public void LoadLevelAB(string levelName, LoadSceneMode mode)
    {
        // Unless IsUsePrefab is set, the scene bundle is loaded first so LoadScene can resolve the
        // scene from it; the scene load is attempted even if the bundle failed.
        if (!GlobalDefine.IsUsePrefab)
        {
            __RealLoadLevel(levelName);
        }
        SceneManager.LoadScene(levelName, mode);
        
    }

	public void UnLoadLevelAB(string levelName)
	{
        // Builds the same lower-cased ScenesPath key as __RealLoadLevel, and UnloadAB adds the
        // extension, so the scene bundle and its dependencies are released.
        string _path = GlobalDefine.ScenesPath.ToLower() + "/" + levelName.ToLower();
	    UnloadAB(_path);
	}

    /**异步模式**/
    public IEnumerator GetAssetAsync(string resName,YieldArg yarg)
    {
        // Waits one frame before starting; the result arrives in yarg.m_Obj, which stays unchanged
        // when the load fails.
        yield return 0;
        yield return __GetAssetAsync(resName,yarg);
    }

    /// <summary>
    /// Serialises coroutine loads: __GetAssetAsync and __RealLoadLevelAsync wait frame by frame
    /// while it is true, and each of their exit paths sets it back to false.
    /// </summary>
    private bool m_IsLoading = false;
    private IEnumerator __GetAssetAsync(string resName, YieldArg yarg)
    {
        while (m_IsLoading)
        {
            yield return 0;
        }
        m_IsLoading = true;
        if (GlobalDefine.IsABLog)
        {
            GameLogger.Log("[AssetBundleManager]:__GetAssetAsync() log: resName:" + resName);
        }

        string resExtName = CheckExtension(resName);
        string fileName = Path.GetFileNameWithoutExtension(resName);
        // A cache hit fills yarg.m_Obj at once and leaves yarg.m_AB untouched.
        if (m_AssetBundle_Dict.ContainsKey(resExtName))
        {
            yarg.m_Obj = m_AssetBundle_Dict[resExtName].obj;
            m_IsLoading = false;
            yield break;
        }

        // LoadResourceAsync writes the main bundle to yarg.m_AB, so a null there afterwards means
        // the bundle was not loaded.
        yield return LoadResourceAsync(resExtName,yarg);
        if (null == yarg.m_AB)
        {
            GameLogger.LogError("[AssetBundleManager]:__GetAssetAsync() error: load ab fail, name:" + resName);
            m_IsLoading = false;
            yield break;
        }
        AssetBundleRequest abr = yarg.m_AB.LoadAssetAsync(fileName);
        yield return abr;
        if (!abr.isDone)
        {
            yield return 0;
        }
        if (null == abr.asset)
        {
            GameLogger.LogError("[AssetBundleManager]:__GetAssetAsync() error: ab name:" + resName + " has not object:" + fileName);
            // As in the synchronous path, the uncached bundle is unloaded and its dependency
            // references are given back.
            yarg.m_AB.Unload(true);
            __UnloadDependences(resExtName);
            m_IsLoading = false;
            yield break;
        }
        m_AssetBundle_Dict[resExtName] = new ABObjRef(abr.asset, yarg.m_AB);
        yarg.m_Obj = abr.asset;
        m_IsLoading = false;
    }

    /// <summary>
    /// Unlike LoadResource, this loads and counts the dependencies before the main bundle.
    /// </summary>
    private IEnumerator LoadResourceAsync(string _path, YieldArg yarg)
    {
        yield return 0;
        if (GlobalDefine.IsABLog)
        {
            GameLogger.Log("[AssetBundleManager]:LoadResourceAsync() log: _path:" + _path);
        }

        if (string.IsNullOrEmpty(_path))
        {
            Debug.LogError("[AssetBundleManager]::LoadResourceAsync() error: _path is null");
            yield break;
        }
        yield return __LoadDependencesAsync(_path, yarg);
        yield return __RealGetAssetBundleAsync(_path, yarg);
        if (null == yarg.m_AB)
        {
            Debug.LogError("[AssetBundleManager]::LoadResourceAsync() error: AssetBundle load fail, name:" + _path);
            yield break;
        }
    }
    /// <summary>
    /// Loads dependencies one after another, each finishing before the next starts; yarg is passed
    /// along but dependency bundles are never written into it.
    /// </summary>
    private IEnumerator __LoadDependencesAsync(string _prefabPath, YieldArg yarg)
    {
        if (null == gameManifest)
        {
            yield break;
        }
        string[] dependencies = MyGetDeps(_prefabPath);
        if (dependencies != null && dependencies.Length > 0)
        {
            // Record and load all dependencies.	
            foreach (string dp in dependencies)
            {
                if (string.IsNullOrEmpty(dp))
                {
                    continue;
                }
                yield return __LoadDependNotIterateAsync(dp, yarg);
            }
        }
    }
    private IEnumerator __LoadDependNotIterateAsync(string _path,YieldArg yarg)
    {
        if (m_DependAB_Dict.ContainsKey(_path))
        {
            var abr = m_DependAB_Dict[_path];
            abr.refCount++;
        }
        else
        {
            // A fresh YieldArg per dependency keeps dependency bundles out of the caller's
            // yarg.m_AB, which must end up holding only the main bundle.
            YieldArg curYarg = new YieldArg();
            yield return __RealGetAssetBundleAsync(_path, curYarg);
            if (null == curYarg.m_AB)
            {
                Debug.LogError("[AssetBundleManager]::__LoadDependNotIterateAsync() error: AssetBundle load fail, _path:" + _path);
                yield break;
            }
            var abr = new ABRefCount(curYarg.m_AB);
            m_DependAB_Dict.Add(_path, abr);
        }
    }
    /// <summary>
    /// Async counterpart of __RealGetAssetBundle with the same lookup; it sets yarg.m_AB on success
    /// and leaves it as it was on any failure.
    /// </summary>
    private IEnumerator __RealGetAssetBundleAsync(string _path, YieldArg yarg)
    {
        if (GlobalDefine.IsABLog)
        {
            GameLogger.Log("&& [AssetBundleManager]:__RealGetAssetBundleAsync() log: _path:" + _path);
        }

        AssetPosition.AssetState ass = Singleton<AssetPosition>.Instance.GetAssetState(GlobalDefine.GameName + "/" + _path.ToLower());
        if (ass == null)
        {
            GameLogger.Log("[AssetBundleManager]:__RealGetAssetBundleAsync() log: can not find _path:" + _path);
            yield break;
        }

        if (ass.ApPos == ASSET_POSITION.AP_RESOURCES)
        {
            ResourceRequest rr = Resources.LoadAsync<TextAsset>(ass.AssetPath);
            yield return rr;
            if (!rr.isDone)
            {
                yield return 0;
                yield break;
            }
            TextAsset ta = (TextAsset)rr.asset;
            if(null == ta)
            {
                GameLogger.Log("[AssetBundleManager]:__RealGetAssetBundleAsync() log: TextAsset == null path:" + _path);
                yield break;
            }
            AssetBundleCreateRequest abcr = AssetBundle.LoadFromMemoryAsync(ta.bytes);
            yield return abcr;
            if(!abcr.isDone)
            {
                yield return 0;
                yield break;
            }
            yarg.m_AB = abcr.assetBundle;
        }
        if (ass.ApPos == ASSET_POSITION.AP_ABSOLUTE_PATH)
        {
            if (File.Exists(ass.AssetPath))
            {
                AssetBundleCreateRequest abcr = AssetBundle.LoadFromFileAsync(ass.AssetPath);
                yield return abcr;
                if(!abcr.isDone)
                {
                    yield return 0;
                    yield break;
                }
                yarg.m_AB = abcr.assetBundle;
            }
        }
    }

    /// <summary>
    /// Waits a frame, loads the scene bundle unless IsUsePrefab is set, then starts LoadSceneAsync
    /// and waits until it finishes.
    /// </summary>
    public IEnumerator LoadLevelABAsync(string levelName, LoadSceneMode mode, YieldArg yarg)
    {
        yield return 0;
        if (!GlobalDefine.IsUsePrefab)
        {
            yield return __RealLoadLevelAsync(levelName,yarg);
        }
        AsyncOperation ao = SceneManager.LoadSceneAsync(levelName, mode);
        yield return ao;
    }

    /// <summary>
    /// Same key and caching as __RealLoadLevel, but queued behind m_IsLoading so it never overlaps
    /// an asset load started through GetAssetAsync.
    /// </summary>
    private IEnumerator __RealLoadLevelAsync(string levelName, YieldArg yarg)
    {
        while (m_IsLoading)
        {
            yield return 0;
        }
        m_IsLoading = true;
        string abName = levelName;
        levelName = GlobalDefine.ScenesPath.ToLower() + "/" + levelName.ToLower();
        string resExtName = CheckExtension(levelName);
        if (m_AssetBundle_Dict.ContainsKey(resExtName))
        {
            m_IsLoading = false;
            yield break;
        }

        yield return LoadResourceAsync(resExtName,yarg);
        if (null == yarg.m_AB)
        {
            GameLogger.LogError("[AssetBundleManager]:__RealLoadLevel() error: load ab fail, name:" + levelName);
            m_IsLoading = false;
            yield break;
        }
        Object obj = null;
        m_AssetBundle_Dict[resExtName] = new ABObjRef(obj, yarg.m_AB);
        m_IsLoading = false;
    }
}
