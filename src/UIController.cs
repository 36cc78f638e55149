/*
 * Persistent UI root that loads UI prefabs through AssetLoader under a "UI/" prefix, instantiates
 * them as children of the UI camera and records them in m_dicPanel. Awake registers the singleton
 * and caches the camera, loader, 3D camera and audio source, so the other methods rely on it
 * having run. The component also forwards application focus changes to a Lua global and can
 * rebuild an Adjust component at runtime.
 */
using UnityEngine;
using System.Collections.Generic;
using com.adjust.sdk;

[RequireComponent(typeof(AssetLoader))]
public class UIController : MonoBehaviour
{
    public delegate void CreateDelegate(GameObject obj);
    public delegate void OpenDelegate(GameObject obj);

    #region 静态变量
    /// <summary>
    /// Set in Awake; a later UIController's Awake overwrites it.
    /// </summary>
    public static UIController _instance;
    #endregion

    #region 公共变量
    public AssetLoader m_assetLoader;
    public UICamera m_camera;
    public Camera m_3dCamera;
    public Dictionary<string, GameObject> m_dicPanel = new Dictionary<string, GameObject>();
    [HideInInspector]
    public AudioSource m_uiAudio;
    #endregion

    #region 静态方法
    public static UIController getInstance()
    {
        return _instance;
    }
    #endregion

    #region 保护方法
    void Awake()
    {
        _instance = this;

        Pair2Dic();
        DontDestroyOnLoad(gameObject);
        // Requires a child named Camera carrying a UICamera, which also supplies the Camera and
        // AudioSource below.
        m_camera = transform.Find("Camera").GetComponent<UICamera>();
        m_assetLoader = GetComponent<AssetLoader>();
        m_3dCamera = m_camera.GetComponent<Camera>();
        m_uiAudio = m_camera.GetComponent<AudioSource>();
    }

    void Pair2Dic()
    {

    }
    #endregion

    #region 公共方法

    public void Open(string uiName)
    {
        // No callback is passed, so LoadCallback receives an empty args array and only creates the
        // panel.
        m_assetLoader.LoadAssetSubArgs("UI/" + uiName, LoadCallback);
    }

    public Object GetAssetObject(string uiName)
    {
        return m_assetLoader.GetAssetSub("UI/" + uiName);
    }

    public void Open(string uiName, OpenDelegate callBack)
    {
        m_assetLoader.LoadAssetSubArgs("UI/" + uiName, LoadCallback, callBack);
    }

    /// <summary>
    /// Uses the loader's async path, so the panel and callback appear only once LoadCallback runs.
    /// </summary>
    public void OpenAsync(string uiName, OpenDelegate callBack)
    {
        m_assetLoader.LoadAssetSubArgsAsync("UI/" + uiName, LoadCallback, callBack);
    }

    public void LoadCallback(string uiName, Object ui, params object[] args)
    {

        // Placed under the UI camera at zero local position and unit scale. It is stored under the
        // name the loader passes, which replaces any earlier entry without destroying that object.
        GameObject go = GameObject.Instantiate(ui) as GameObject;
        go.name = uiName;
        go.transform.parent = m_camera.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        m_dicPanel[uiName] = go;
        // Only the first extra argument is read, and it is cast to OpenDelegate.
        if (args.Length > 0)
        {
            OpenDelegate callback = (OpenDelegate)args[0];
            if (callback != null)
            {
                callback(go);
            }
        }
    }

    public void CloseAll()
    {
        // Destroy is deferred to the end of the frame, so childCount doesn't shrink during the
        // loop and every child is visited. Children with the three listed names are kept.
        for (int i = 0; i < m_camera.transform.childCount; i++)
        {
            GameObject go = m_camera.transform.GetChild(i).gameObject;
            if(!go.name.Equals("UI/Loading/Loading")&&!go.name.Equals("TopSprite")&&!go.name.Equals("BotSprite"))
                GameObject.Destroy(go);
        }
    }

    public void Close(string uiName)
    {
        // A name without a matching "UI/"-prefixed entry is ignored, and then nothing is unloaded.
        string key = "UI/" + uiName;
        if (!m_dicPanel.ContainsKey(key))
        {
            return;
        }
        GameObject.Destroy(m_dicPanel[key]);
        m_dicPanel.Remove(key);
        m_assetLoader.UnloadAssetSub("UI/" + uiName);
    }

    void OnApplicationFocus(bool bPause)
    {
        // Unity passes true when focus is gained; the flag goes unchanged to the Lua global.
        LuaFramework.Util.CallGlobalMethod("LuaOnApplicationFocus", bPause);
    }

    public void addAdjustSDK(string token, int testType)
    {
       
        // An existing Adjust component is removed at once with DestroyImmediate, so AddComponent
        // yields a fresh one that uses the settings below.
        Adjust adjust = GetComponent<Adjust>();
        if (adjust)
        {
            DestroyImmediate(adjust);
            adjust = null;
        }
        adjust = gameObject.AddComponent<Adjust>();
        adjust.appToken = token;
        adjust.startManually = false;
        adjust.eventBuffering = false;
        adjust.sendInBackground = false;
        adjust.launchDeferredDeeplink = true;
        // Only testType 1 selects Production; any other value uses Sandbox.
        if (testType == 1)
        {
            adjust.environment = AdjustEnvironment.Production;
        }
        else
        {
            adjust.environment = AdjustEnvironment.Sandbox;
        }
        adjust.startAdjust();
    }

    #endregion
}
