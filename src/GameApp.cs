/*
 * Root MonoBehaviour that publishes itself as GameApp.self, sets up logging and the AssetLoader,
 * and relays Unity's update, fixed update, late update and destroy callbacks to a GameAppFacade.
 * LateUpdate also shows a click effect on left mouse down once InitEffectManager has found the UI
 * camera, and it sends Escape to the Lua Exit function. HandleDebugInfo appends log lines to
 * Log.txt in persistentDataPath.
 */
using UnityEngine;
using System;
using System.IO;


public class GameApp : MonoBehaviour
{
	public static GameApp self;
	private GameAppFacade facade = new GameAppFacade();


    GameObject m_clickEffect;
    Camera uiCamera;

    public bool m_Is1GMem = false;

    public static bool m_IsUseRestoreMap = false;

	// Use this for initialization
	void Start () {

		self = this;

        // -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen on.
        Screen.sleepTimeout = -1;

		GameLogger _logger = GetComponent<GameLogger>();
		if (null == _logger)
		{
			_logger = gameObject.AddComponent<GameLogger>();
		}
		_logger.m_ShowDebugLogGUI = false;


		facade.onInit ();

		GameLogger.Log("&& cur mem size:" + SystemInfo.systemMemorySize + "  maxTextureSize:" + SystemInfo.maxTextureSize);

        // systemMemorySize is in megabytes, so devices reporting under 1500 MB count as
        // low-memory.
        if (SystemInfo.systemMemorySize < 1500)
        {
            m_Is1GMem = true;
        }
        else
        {
            m_Is1GMem = false;
        }
	}

	void Update () 
	{
		facade.onUpdate ();
	}

    /// <summary>
    /// Awake runs before any Start, so the AssetLoader exists when InitEffectManager looks it up.
    /// </summary>
    void Awake()
    {
        if (null == gameObject.GetComponent<AssetLoader>())
        {
            gameObject.AddComponent<AssetLoader>();
        }
    }
    public void InitEffectManager()
    {
        uiCamera = GameObject.Find("UI Root/Camera").GetComponent<Camera>();

        AssetLoader _asset = gameObject.GetComponent<AssetLoader>();
        // The prefab arrives through the callback; until then m_clickEffect is null and clicks
        // spawn nothing.
        _asset.LoadAssetSub("Arts/FX/Prefab/UI/dianjifankui_01", delegate(string assetName, UnityEngine.Object obj)
        {
            m_clickEffect = obj as GameObject;
        });
    }

    void DealInput()
    {
        // These debug keys work only in the editor: F2, F3 and F4 set the Lua time scale to 1.6,
        // 0.2 and 1.0, and F12 prints asset and bundle reference counts.
        if (Application.isEditor || Application.platform == RuntimePlatform.WindowsEditor)
        { 
            if(Input.GetKeyDown(KeyCode.R))
            {
                Debug.Log("&& DoFile(Reload.lua)");
            }

            if (Input.GetKeyDown(KeyCode.F2))
            {
              
				LuaFramework.Util.CallGlobalMethod("SetTimeScale",1.6f);
            }
            else if (Input.GetKeyDown(KeyCode.F3))
            {
                LuaFramework.Util.CallGlobalMethod("SetTimeScale", 0.2f);
            }
            else if (Input.GetKeyDown(KeyCode.F4))
            {
                LuaFramework.Util.CallGlobalMethod("SetTimeScale", 1.0f);
            }
            else if (Input.GetKeyDown(KeyCode.F12))
            {
                AssetManager.Instance.PrintAssetRef();
                Singleton<AssetBundleManager>.Instance.PrintABRefCount();
            }
        }
    }

    void Test02()
    {
        Debug.LogError("Test02()");
    }


    void FixedUpdate()
    {
        facade.onFixedUpdate();
    }

    void LateUpdate()
    {
        facade.onLateUpdate();

        // uiCamera stays null until InitEffectManager runs, so no click effects appear before
        // that.
        if (uiCamera != null && Input.GetMouseButtonDown(0))
        {
            ClickEffectManager.Instance.ShowClickEffect(uiCamera, m_clickEffect);

        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            LuaFramework.Util.CallGlobalMethod("Exit");
        }
    }

    void OnDestroy()
    {
        facade.onRemove();
    }

    void OnApplicationQuit()
    {
        LuaFramework.Util.CallMethod("Battle", "CloseChatNotify");
        LuaFramework.Util.CallMethod("Battle", "ExceptionExit");
        CustomApi.close_all_socket();
    }
	
	public void HandleDebugInfo(string logString, string stackTrace, LogType type)
	{
		if(m_IsWriteLogFile == false)
			return;

		// Warnings are dropped, and exceptions get their stack trace appended as a second entry
		// after the message.
		if (type == LogType.Warning)
		{
			return;
		}
		CreateFile(Application.persistentDataPath, "Log.txt", logString);

		if (LogType.Exception == type)
		{
			CreateFile(Application.persistentDataPath, "Log.txt", stackTrace);
		}
	}

	public bool m_IsWriteLogFile = true;
	public void RemoveLogFile(string path, string name)
	{
		FileInfo t = new FileInfo(path + "//" + name);
		if (t.Exists)
		{
			t.Delete();
		}
		
	}

	public void CreateFile(string path, string name, string info,bool isLine = true)
	{
		StreamWriter sw;
		// Each call opens the file, creates or appends, writes one entry and closes it, so every
		// log line costs a separate open.
		FileInfo t = new FileInfo(path + "//" + name);
		if (!t.Exists)
		{
			sw = t.CreateText();
		}
		else
		{
			sw = t.AppendText();
		}
		if (isLine)
			sw.WriteLine(info);
		else
			sw.Write(info);
		sw.Close();
		sw.Dispose();
	}

}
