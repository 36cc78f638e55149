using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

// Loads and unloads scenes for Lua through AssetBundleManager (the scene's bundle first, unless
// GlobalDefine.IsUsePrefab), then calls back with the scene name.
public class AssetScene : MonoBehaviour
{
    public delegate void LoadLevelCallback(string levelName);

    public static AssetScene Instance;

    private bool m_bMainOk;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public static LoadLevelCallback LoadLevelDelegate(LuaInterface.LuaFunction func)
    {
        return (levelName) =>
        {
            func.Call(levelName);
        };
    }

    public void LoadLevel(string levelName, LoadSceneMode mode, LoadLevelCallback callback)
    {
        AssetBundleManager.Instance.LoadLevelAB(levelName, mode);
        if (callback != null)
        {
            callback(levelName);
        }
    }

    // The callback runs once the scene's load operation has finished, a frame or more later.
    public void LoadLevelAsync(string levelName, LoadSceneMode mode, LoadLevelCallback callback)
    {
        StartCoroutine(loadLevelAsync(levelName, mode, callback));
    }

    private IEnumerator loadLevelAsync(string levelName, LoadSceneMode mode, LoadLevelCallback callback)
    {
        yield return AssetBundleManager.Instance.LoadLevelABAsync(levelName, mode, new YieldArg());
        if (callback != null)
        {
            callback(levelName);
        }
    }

    // Releases the scene's bundle.
    public void UnloadLevel(string levelName)
    {
        AssetBundleManager.Instance.UnLoadLevelAB(levelName);
    }

    // Lua marks whether the main scene has finished setting up.
    public void SetMainOk(bool bSet)
    {
        m_bMainOk = bSet;
    }
}
