/*
 * Runs the startup resource update for a Unity client. It picks a reachable resource server and
 * fetches the remote file and MD5 lists. It then hashes local files to find the ones that differ,
 * downloads and saves those under GlobalDefine.UserDataPath, loads the Start scene and starts Lua.
 * RealStart is a coroutine loop that re-checks a chain of DownInfo step flags every few hundredths
 * of a second, with IsRunning acting as a lock so only one step is in flight. Dialog buttons,
 * Update and timers set the same flags, and several paths restart RealStart rather than continuing
 * it.
 */
using UnityEngine;
using System.IO;
using System.Net;
using System.Collections;
using System;
using System.Collections.Generic;
using raldelia;
using BRABEDEX;

// 逻辑流程
// -> 10%:ping服务器
// -> 20%:读取文件列表
// -> 50%:读取文件交验列表 ->
// -> 60% -> 确认版本是否有效 -> 
// -> 70%:下载资源文件 ->
// -> 100%:逻辑完成
public enum RLStatus
{
    ChoseServer,
    ReadyLoad,
    Download,
    Check,
    Finish,
}

public class DownloadManager : MonoBehaviour
{
    /// <summary>
    /// Progress state shared by RealStart, its callbacks, Update and the dialog handlers. A single
    /// instance is made in Start and is not recreated when RealStart restarts, so flags set by
    /// earlier passes persist.
    /// </summary>
    public class DownInfo
    {
        public bool IsFinished = false;
        /// <summary>
        /// Set when a step begins and cleared when it ends, and while it is true no other step in
        /// RealStart starts. When step 4 shows the download prompt it leaves this set until the
        /// user answers.
        /// </summary>
        public bool IsRunning = false;

        public bool Step1Over = false;
        public bool Step2Over = false;
        public bool Step3Over = false;
        public bool Step4Over = false;
        public bool Step5Over = false;
        public bool Step6Over = false;

        /// <summary>
        /// Sum of len over CurLoadList, computed after CheckFiles. It feeds the prompt text, the
        /// Wi-Fi size threshold and the download progress fraction.
        /// </summary>
        public int DownLoadBytes = 0;
        /// <summary>
        /// Files whose local copy is missing or whose MD5 differs. CheckFiles fills it and
        /// LoadRes4Save consumes it.
        /// </summary>
        public List<AssetPosition.AssetStateEx> CurLoadList = null;

        /// <summary>
        /// Text placed before the AllResUpdate word in the full-package prompt. getZipSize replaces
        /// it with the server's response text, and on failure this default stays.
        /// </summary>
        public string DownZipSize = "240";
    }

    /// <summary>
    /// Base server URL chosen by PingServer2, without the pingip.txt suffix. It stays empty when
    /// updates are off, and GetBaseUrl builds every download URL from it.
    /// </summary>
    private string m_CurResUrl = string.Empty;

    /// <summary>
    /// Result of the last PingServer2 run, read right after it in RealStart.
    /// </summary>
    private bool m_IsServerOk = false;

    /// <summary>
    /// Set by a failed list or file download; the step callbacks read it to mark the whole run
    /// finished.
    /// </summary>
    private bool m_IsError = false;

    private DownInfo m_DownInfo = null;

    /// <summary>
    /// Maps a prompt id to a string.Format template with one {0} slot. Id 1 is the download-size
    /// prompt used by ShowContinueDownDialog.
    /// </summary>
    private Dictionary<int, string> m_HotConfig_Dict = new Dictionary<int, string>();

    /// <summary>
    /// Becomes true when the user accepts the download, when it starts automatically, or when
    /// nothing needs downloading. Step 5 waits on it, and step 4 cannot run again once it is set.
    /// </summary>
    private bool m_IsContinueLoad = false;

    /// <summary>
    /// Set in Awake to the instance that woke last.
    /// </summary>
    public static DownloadManager self;

    private GameObject m_UILoading;

    private GameObject m_UIOKDialog;

    private AndroidJavaObject m_JavaActivityObj;
    /// <summary>
    /// Logs when the activity reference is missing but still returns it, so callers must check for
    /// null themselves, as CheckIsExistNewApk does.
    /// </summary>
    public AndroidJavaObject JavaActivityObj
    {
        get
        {
            if (m_JavaActivityObj == null)
            {
                GameLogger.LogError("[DownloadManager] error: m_JavaActivityObj == null");
            }

            return m_JavaActivityObj;
        }
    }

    /// <summary>
    /// Counts failed server checks; it is not reset on success. The tenth failure shows a retry
    /// dialog and resets it to zero.
    /// </summary>
    private int m_ReconnectNum = 0;

    /// <summary>
    /// In-flight full-package download. startDownZip assigns it before setting m_bDownZip, so
    /// Update never reads its progress while it is null.
    /// </summary>
    private WWW m_uDownZipWWW = null;

    private MyZip m_uMyZip = null;

    /// <summary>
    /// m_bDownZip makes Update follow the full-package flow. m_bDownZipComp switches Update from
    /// download progress to unzip progress.
    /// </summary>
    private bool m_bDownZipComp = false;
    private bool m_bDownZip = false;

    /// <summary>
    /// Download size in millions of bytes, passed to the Lua OnHotUpdateStart and OnHotUpdateComp
    /// calls. It stays 0 when nothing is downloaded.
    /// </summary>
    private float m_fHotUpdateSize;

    private bool m_bWifi = false;

    /// <summary>
    /// Holds the download start time, then is overwritten with the elapsed seconds once
    /// LoadRes4Save finishes.
    /// </summary>
    private float m_iHotTime = 0;
   
    
    void Awake()
    {
        // Keeps the current Android activity from UnityPlayer for later Java calls. It then picks
        // a full-screen resolution that keeps the 640x1136 design size on the limiting axis.
        self = this;
        AndroidJavaClass jcla = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        m_JavaActivityObj = jcla.GetStatic<AndroidJavaObject>("currentActivity");
    
        float fDeviceWidth = (float)Screen.currentResolution.width;
        float fDeviceHeight = (float)Screen.currentResolution.height;

        float designWidth = 640f;
        float designHeight = 1136f;
        float scaleRate = designHeight / designWidth;
        float triggerValue = fDeviceHeight / fDeviceWidth;
        // If the device is taller than 1136/640 (1.775), width is fixed at 640; e.g. 1080x2340
        // gives 640 by floor(2340/1.6875)=1386. Otherwise height is fixed at 1136; e.g. 1536x2048
        // gives floor(1536/(2048/1136))=852 by 1136.
        if (scaleRate < triggerValue)
        {
            Screen.SetResolution((int)designWidth, Mathf.FloorToInt(fDeviceHeight / (fDeviceWidth / designWidth)), true);
        }
        else
        {
            Screen.SetResolution(Mathf.FloorToInt(fDeviceWidth / (fDeviceHeight / designHeight)), (int)designHeight, true);
        }
    }

    void Start()
    {
        m_IsError = false;
        // m_DownInfo is created only here, so StartDown and RealStart need Start to have run
        // first.
        m_DownInfo = new DownInfo();
    }

    /// <summary>
    /// Called from the size prompt or the auto-download branch. Passing true also clears IsRunning,
    /// which step 4 left set, so step 5 can start on the next pass.
    /// </summary>
    public void SetContinueLoad(bool b)
    {
        m_IsContinueLoad = b;
        if (b)
        {
            m_DownInfo.IsRunning = false;
        }
    }

    /// <summary>
    /// Both UI objects are found by fixed hierarchy paths. If either is missing the update never
    /// starts, because the loading bar and every dialog use them.
    /// </summary>
    public void StartDown()
    {
        m_UIOKDialog = GameObject.Find("UI Root/Camera/OkCancelDialog");
        m_UILoading = GameObject.Find("UI Root/Camera/Loading4Update");

        if (null == m_UILoading)
        {
            GameLogger.LogError("[DownloadManager] StartDown() error: can not find m_UILoading");
            return;
        }
        if (null == m_UIOKDialog)
        {
            GameLogger.LogError("[DownloadManager] StartDown() error: can not find m_UIOKDialog");
            return;
        }

        StartCoroutine(RealStart());   
    }

    /// <summary>
    /// Counts as a first open whenever the stored VersionCode differs from
    /// GlobalDefine.VersionCode, including when none was stored (default 0). The pref is written by
    /// ClearUserFolder and after a full-package unzip.
    /// </summary>
    bool isFirstOpenGame()
    {
        string VERSION_CODE = "VersionCode";
        int iCode = PlayerPrefs.GetInt(VERSION_CODE, 0);
        if (iCode == GlobalDefine.VersionCode)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Used for a mini package on first open. If an OBB file sits at the platform's OBB path it is
    /// unzipped straight into UserDataPath; otherwise a dialog offers downloading the full package
    /// or quitting.
    /// </summary>
    void showDownZipDialog()
    {
        string obbPath = PlatformMrg.getInstance().getObbPath();
        string name = obbPath + "/" + GlobalDefine.AndroidObbName;
        if (!obbPath.Equals(string.Empty) && File.Exists(name))
        {
            SetProgress(0, GlobalDefine.Words[(int)GlobalDefine.Info.ResDecompression]);
            // Both flags are set at once because nothing is downloaded here. Update goes straight
            // to showing unzip progress and restarts RealStart when unzipping completes.
            m_bDownZip = true;
            m_bDownZipComp = true;
            m_uMyZip = new MyZip();
            m_uMyZip.UnZipFile(name, GlobalDefine.UserDataPath);
            return;
        }

        UIEventListener.VoidDelegate okFunc = delegate(GameObject obj)
        {
            StartCoroutine(startDownZip());
            m_UIOKDialog.SetActive(false);
        };

        UIEventListener.VoidDelegate cancelFunc = delegate(GameObject obj)
        {
            m_UIOKDialog.SetActive(false);
            Application.Quit();
        };

        _RealShowDialog(m_DownInfo.DownZipSize + GlobalDefine.Words[(int)GlobalDefine.Info.AllResUpdate], okFunc, cancelFunc,
            GlobalDefine.Words[(int)GlobalDefine.Info.OK], GlobalDefine.Words[(int)GlobalDefine.Info.Quit]);
    }

    /// <summary>
    /// Downloads &lt;AppVersionID&gt;.zip from GetBaseUrl and unzips it. Update shows download and
    /// then unzip progress, and restarts RealStart when unzipping completes.
    /// </summary>
    IEnumerator startDownZip()
    {
        string url = GetBaseUrl() + "/" + GlobalDefine.AppVersionID + ".zip";
        m_uDownZipWWW = new WWW(url);
        m_bDownZip = true;
        yield return m_uDownZipWWW;
        if (string.IsNullOrEmpty(m_uDownZipWWW.error))
        {
            SetProgress(0, GlobalDefine.Words[(int)GlobalDefine.Info.ResDecompression]);
            m_bDownZipComp = true;
            m_uMyZip = new MyZip();
            m_uMyZip.UnZipFile(m_uDownZipWWW, 0x13ae,
                GlobalDefine.UserDataPath);
        }
        else
        {
            // m_bDownZip is cleared before the request is disposed, which stops Update from
            // reading its progress. The only way forward is then the Quit dialog.
            m_bDownZip = false;
            m_uDownZipWWW.Dispose();
            m_uDownZipWWW = null;

            UIEventListener.VoidDelegate okFunc = delegate(GameObject obj)
            {
                m_UIOKDialog.SetActive(false);
                Application.Quit();
            };
            _RealShowOneBtnDialog(GlobalDefine.Words[(int)GlobalDefine.Info.AllResUpdateFail] + "\n" + GlobalDefine.Words[(int)GlobalDefine.Info.CheckNetwork],
                GlobalDefine.Words[(int)GlobalDefine.Info.Quit], okFunc);
            yield break;
        }
    }

    /// <summary>
    /// Each pass waits briefly and tries every step in order. A step starts only when its
    /// predecessor's flag is set, its own flag is not, and IsRunning is false. The loop runs until
    /// IsFinished, which is set on success, on errors reported through callbacks, or when a step
    /// hands control to a dialog.
    /// </summary>
    IEnumerator RealStart()
    {
        // Runs before the copy so that on an iOS first open the user folder is emptied before
        // bundled resources are copied into it.
        yield return ClearUserFolder();

        // 拷贝资源文件夹到安装目录 
        yield return CopyRes2UserFolder();

        while (!m_DownInfo.IsFinished)
        {
            ShowLoading(true);
            yield return new WaitForSeconds(0.01f);
            // 选择服务器
            if (!m_DownInfo.Step1Over && !m_DownInfo.IsRunning)
            {
                SetProgress(0.1f, "check resources server");
                m_DownInfo.IsRunning = true;

                yield return PingServer2();

                if (!m_IsServerOk)
                {
                    // Below ten failures, a fresh RealStart is launched and this one ends. The new
                    // run repeats ClearUserFolder and CopyRes2UserFolder, which return early once
                    // their prefs are set.
                    m_ReconnectNum++;
                    if (m_ReconnectNum >= 10)
                    {
                        m_ReconnectNum = 0;
                        _RealShowDialog(GlobalDefine.Words[(int)GlobalDefine.Info.ConnectFail],
                            delegate(GameObject obj) {
                            m_UIOKDialog.SetActive(false);
                            m_DownInfo.IsFinished = false;
                            m_DownInfo.IsRunning = false;
                            StartCoroutine(RealStart());
                        }, delegate(GameObject obj) {
                            Application.Quit();
                        }, GlobalDefine.Words[(int)GlobalDefine.Info.OK], GlobalDefine.Words[(int)GlobalDefine.Info.Quit]);
                        // Ending the loop here leaves the dialog in charge: OK resets the flags
                        // and starts a new RealStart, and Quit exits.
                        m_DownInfo.IsFinished = true;
                    }
                    else
                    {
                        m_DownInfo.IsFinished = false;
                        m_DownInfo.IsRunning = false;
                        StartCoroutine(RealStart());

                        Debug.Log("reconnect time ==="+ Time.realtimeSinceStartup);
                    }
                    yield break;
                }

                GameLogger.Log("&& PingResServer() cur ip:" + m_CurResUrl);

                m_DownInfo.Step1Over = true;
                m_DownInfo.IsRunning = false;
            }
            yield return new WaitForSeconds(0.01f);
            // 更新资源列表
            if (m_DownInfo.Step1Over && !m_DownInfo.Step2Over && !m_DownInfo.IsRunning)
            {



                // A mini-package first open leaves the normal flow: the size is fetched for the
                // prompt and the loop ends. Update restarts RealStart after the full package is
                // unzipped.
                if (GlobalDefine.IsMiniPackage && (isFirstOpenGame()))
                {
                    yield return getZipSize();
                    m_DownInfo.IsFinished = true;
                    showDownZipDialog();
                    yield break;
                }

                SetProgress(0.2f, "load resources list");
                m_DownInfo.IsRunning = true;

                // The callback runs only on success. On a failed download, LoadMd5File shows a
                // quit dialog and returns without calling it, so IsRunning stays set and no later
                // step starts.
                StartCoroutine(LoadMd5File(delegate {
                    m_DownInfo.Step2Over = true;
                    m_DownInfo.IsRunning = false;

                    if (m_IsError)
                    {
                        m_DownInfo.IsFinished = true;
                    }
                }));
            }
            yield return new WaitForSeconds(0.01f);
            // 更新校验文件
            if (m_DownInfo.Step2Over && !m_DownInfo.Step3Over && !m_DownInfo.IsRunning)
            {
                SetProgress(0.5f, "load resources list");
                m_DownInfo.IsRunning = true;

                // If CompareMd5 reports the MD5 list as equal and the file list already exists
                // locally, the file list is not fetched again.
                AssetPosition.Instance.CompareMd5();
                string fileName = GlobalDefine.UserDataPath + "/" + GlobalDefine.FileListName;
                if (AssetPosition.Instance.m_IsMd5Equal && File.Exists(fileName))
                {
                    m_DownInfo.Step3Over = true;
                    m_DownInfo.IsRunning = false;
                    
                }
                else
                {
                    StartCoroutine(LoadFilesTxt(delegate
                    {
                        m_DownInfo.Step3Over = true;
                        m_DownInfo.IsRunning = false;

                        if (m_IsError)
                        {
                            m_DownInfo.IsFinished = true;
                        }
                }));
                }

                yield return 0;
            }
            yield return new WaitForSeconds(0.06f);
            // 计算需要下载的文件 
            if (m_DownInfo.Step3Over && !m_IsContinueLoad && !m_DownInfo.IsRunning)
            {
                SetProgress(0.6f, "check load files");
                m_DownInfo.IsRunning = true;

                AssetPosition.Instance.Init();
                // A false result ends the loop without downloading anything.
                bool b = ReadHotConfig();
                if (!b)
                {
                    m_DownInfo.IsFinished = true;
                    yield break;
                }

                if (m_DownInfo.CurLoadList == null)
                {
                    m_DownInfo.CurLoadList = new List<AssetPosition.AssetStateEx>();
                }
                // CheckFiles appends to CurLoadList rather than replacing it, which is why the
                // list is only created when absent.
                yield return CheckFiles(AssetPosition.Instance.m_AssetLoadList);

                m_DownInfo.DownLoadBytes = GetAllFilesSize(m_DownInfo.CurLoadList);

                if (m_DownInfo.DownLoadBytes > 0)
                {
                    if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
                    {
                        m_bWifi = true;
                        //已是wifi环境
                        //小于100m自动下载
                        int mb = m_DownInfo.DownLoadBytes / 1000000;
                        if (mb >= 100)
                        {
                            ShowContinueDownDialog();
                        }
                        else
                        {
                            SetContinueLoad(true);
                        } 
                    }
                    else
                    {
                        ShowContinueDownDialog();
                    }
                }
                else
                {
                    // Nothing differs locally, so the download step is unblocked directly. It runs
                    // with a list whose sizes sum to zero and still initialises the manifest in
                    // its callback.
                    m_DownInfo.IsRunning = false;
                    m_IsContinueLoad = true;
                }
            }
            yield return new WaitForSeconds(0.01f);
            // 下载资源
            if (!m_DownInfo.Step4Over && m_IsContinueLoad && !m_DownInfo.IsRunning)
            {
                SetProgress(0.7f, "load files");
                m_DownInfo.IsRunning = true;

                m_iHotTime = Time.realtimeSinceStartup;

                StartCoroutine(LoadRes4Save(m_DownInfo.CurLoadList, delegate
                {
                    // These run after the last file is saved and before Step4Over is set, so the
                    // final step's scene load comes after the dependency list is rebuilt.
                    AssetBundleManager.Instance.IsCanUseManifest = true;
                    AssetBundleManager.Instance.InitDepandList();

                    m_DownInfo.Step4Over = true;
                    m_DownInfo.IsRunning = false;

                    m_iHotTime = Time.realtimeSinceStartup - m_iHotTime;

                    if (m_IsError)
                    {
                        m_DownInfo.IsFinished = true;
                    }
                }));
            }
            yield return new WaitForSeconds(0.01f);
            // 逻辑完成 
            if (m_DownInfo.Step4Over && !m_DownInfo.IsFinished)
            {
                m_DownInfo.IsFinished = true;
                SetProgress(1, "load resources");
                // begin load start scene
                AssetBundleManager.Instance.LoadLevelAB("Start", UnityEngine.SceneManagement.LoadSceneMode.Single);
                TimerManager.self.AddOneTimer(0.1f, delegate (object[] args)
                {
                    GameApp.self.InitEffectManager();
                    LuaFramework.LuaManager.Instance.InitStart();
                    LuaFramework.Util.CallGlobalMethod("OnHotUpdateComp", m_fHotUpdateSize, m_bWifi, m_iHotTime);
                });

                //等待后 删掉背景
                TimerManager.self.AddOneTimer(0.2f, delegate (object[] args)
                {
                    //删除掉 背景图
                    HideLaucherTexture();
                });

                ShowLoading(false);

            }
        }
        yield return 0;
    }

    /// <summary>
    /// Queues a fixed set of UI and effect assets on the attached AssetLoader. The registered
    /// callback unloads each of them from the loader again, and LoadingAsset is called only after
    /// the callback is in place.
    /// </summary>
    IEnumerator PreloadRes()
    {
        yield return 0;

        List<string> resList = new List<string>();
        #region 提前加载图片
        resList.Add("UI/Common/Loading");
        resList.Add("Arts/FX/Prefab/UI/dianjifankui_01");
        resList.Add("UI/Common/UICollider");
        resList.Add("UI/UILogin/UIBg");
        resList.Add("UI/UILogin/UICreateUser");
        resList.Add("UI/Loading/Loading");
        #endregion 

        AssetLoader loader = GetComponent<AssetLoader>();
        if (null == loader)
        {
            GameLogger.LogError("PreloadRes() can not find AssetLoader");
            yield break;
        }

        foreach (string name in resList)
        {
            loader.LoadAssetAsync(name);
        }
        loader.RegisterCallBack(delegate 
        {
            foreach (string name in resList)
            {
                loader.UnloadAssetInLoader(name);
            }
        });

        loader.LoadingAsset();
    }

    /// <summary>
    /// 需要下载时显示的提示框
    /// </summary>
    void ShowContinueDownDialog()
    {
        // Units are decimal and the thresholds are strict. 2,500,000 bytes shows "2MB", exactly
        // 1,000,000 shows "1000KB", and 999 shows "999B".
        string strVal = string.Empty;
        if (m_DownInfo.DownLoadBytes > 1000000)
        {
            int val = m_DownInfo.DownLoadBytes / 1000000;
            strVal = string.Empty + val + "MB";
        }
        else 
        if (m_DownInfo.DownLoadBytes > 1000)
        {
            int val = m_DownInfo.DownLoadBytes / 1000;
            strVal = string.Empty + val + "KB";
        }
        else
        {
            strVal = string.Empty + m_DownInfo.DownLoadBytes + "B";
        }

        // Template 1 from m_HotConfig_Dict gets the size text in its {0} slot, so ReadHotConfig
        // must have filled the dictionary first.
        string strHotConfig = GetHotConfig(1);
        string strInfo = string.Format(strHotConfig, strVal);

        UIEventListener.VoidDelegate okFunc = delegate (GameObject obj)
        {
            SetContinueLoad(true);
            m_UIOKDialog.SetActive(false);
        };

        UIEventListener.VoidDelegate cancelFunc = delegate (GameObject obj)
        {
            m_UIOKDialog.SetActive(false);
            SetContinueLoad(false);
            Application.Quit();
        };
         
        _RealShowDialog(strInfo, okFunc, cancelFunc, GlobalDefine.Words[(int)GlobalDefine.Info.OK], 
            GlobalDefine.Words[(int)GlobalDefine.Info.Quit]);
    }

    /// <summary>
    /// Reuses the shared dialog: m_ArrTransform[0] is the OK button, [1] is cancel and [2] is the
    /// message label. Cancel is hidden and OK is moved to x=0. Only the default handler, used when
    /// okFunc is null, moves OK back to x=113 and shows cancel again.
    /// </summary>
    void _RealShowOneBtnDialog(string info, string strBtn, UIEventListener.VoidDelegate okFunc)
    {
        m_UIOKDialog.SetActive(true);

        UILuaController lua = m_UIOKDialog.GetComponent<UILuaController>();
        if (lua == null)
        {
            GameLogger.LogError("_InitDialog() error : UILuaController == null");
            return;
        }

        UILabel labelInfo = lua.m_ArrTransform[2].GetComponent<UILabel>();
        labelInfo.text = info;

        GameObject okBtn = lua.m_ArrTransform[0].gameObject;
        GameObject cancelBtn = lua.m_ArrTransform[1].gameObject;
        cancelBtn.SetActive(false);

        UILabel labelOk = okBtn.transform.Find("Label").GetComponent<UILabel>();
        labelOk.text = strBtn;

        okBtn.transform.localPosition = new Vector3(0, -98.8f, 0);

        if (okFunc == null)
        {
            UIEventListener.Get(okBtn).onClick = delegate (GameObject go)
            {
                m_UIOKDialog.SetActive(false);
                okBtn.transform.localPosition = new Vector3(113, -98.8f, 0);
                cancelBtn.SetActive(true);
            };
        }
        else
        {
            UIEventListener.Get(okBtn).onClick = okFunc;
        }
    }

    /// <summary>
    /// Fills the same shared dialog with two buttons, and a null handler becomes one that just
    /// hides the dialog. Assigning onClick replaces any handler left from an earlier dialog instead
    /// of adding to it.
    /// </summary>
    void _RealShowDialog(string info, UIEventListener.VoidDelegate okFunc, UIEventListener.VoidDelegate cancelFunc, string strOk, string strCancel)
    {
        m_UIOKDialog.SetActive(true);

        UILuaController lua = m_UIOKDialog.GetComponent<UILuaController>();
        if ( lua == null)
        {
            GameLogger.LogError("_InitDialog() error : UILuaController == null");
            return;
        }

        UILabel labelInfo = lua.m_ArrTransform[2].GetComponent<UILabel>();
        labelInfo.text = info;

        GameObject okBtn = lua.m_ArrTransform[0].gameObject;
        GameObject cancelBtn = lua.m_ArrTransform[1].gameObject;

        UILabel labelOk = okBtn.transform.Find("Label").GetComponent<UILabel>();
        UILabel labelCancel = cancelBtn.transform.Find("Label").GetComponent<UILabel>();

        labelOk.text = strOk;
        labelCancel.text = strCancel;

        if (okFunc == null)
        {
            UIEventListener.Get(okBtn).onClick = delegate (GameObject go)
            {
                m_UIOKDialog.SetActive(false);
            };
        }
        else
        {
            UIEventListener.Get(okBtn).onClick = okFunc;
        }

        if (cancelFunc == null)
        {
            UIEventListener.Get(cancelBtn).onClick = delegate (GameObject go)
            {
                m_UIOKDialog.SetActive(false);
            };
        }
        else
        {
            UIEventListener.Get(cancelBtn).onClick = cancelFunc;
        }
    }

    /// <summary>
    /// obj starts as null, so right after the asset is verified the two default templates built
    /// from GlobalDefine.Words are added under ids 1 and 2 and the method returns true.
    /// </summary>
    bool ReadHotConfig()
    {
        string name = "Config/Design/HotUpdate/HotConfig";
        Singleton<AssetPosition>.Instance.ForceVerifyAsset(name.ToLower() + GlobalDefine.AssetBundleExt);

        UnityEngine.Object obj = null;
        if (null == obj)
        {
            m_HotConfig_Dict.Add(1, GlobalDefine.Words[(int)GlobalDefine.Info.HotUpdate1] + " {0} , " + GlobalDefine.Words[(int)GlobalDefine.Info.HotUpdate2] + "?");
            m_HotConfig_Dict.Add(2, GlobalDefine.Words[(int)GlobalDefine.Info.HotUpdate3] + " {0} , " + GlobalDefine.Words[(int)GlobalDefine.Info.HotUpdate2] + "?");
            return true;
        }
        TextAsset textAsset = obj as TextAsset;

        MemoryStream mStream = new MemoryStream(textAsset.bytes);
        StreamReader sr = new StreamReader(mStream);

        int iloop = 0;
        int id = 0;
        string strLine;
        while ((strLine = sr.ReadLine()) != null && strLine.Length > 0)
        {
            int iP = iloop % 2;
            if (iP == 0)
            {
                if (!int.TryParse(strLine, out id))
                {
                    Debug.LogError("[DownloadManager] ReadHotConfig() error: data is error");
                    return false;
                }
            }
            else if (iP == 1)
            {
                m_HotConfig_Dict.Add(id, strLine);
            }
            iloop++;
        }

        Singleton<AssetBundleManager>.Instance.UnloadAB(name);
        return true;
    }

    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException for an id that ReadHotConfig did not add.
    /// </summary>
    string GetHotConfig(int id)
    {
        return m_HotConfig_Dict[id];
    }

    /// <summary>
    /// Root of all resource URLs: &lt;m_CurResUrl&gt;/&lt;AppVersionID&gt;/&lt;Platform&gt;. It
    /// points at a server only after PingServer2 has succeeded.
    /// </summary>
    public string GetBaseUrl()
    {
        return m_CurResUrl + "/" + GlobalDefine.AppVersionID + "/" + GlobalDefine.Platform;
    }

    /// <summary>
    /// With updates on, downloads the file list into UserDataPath. With updates off, it only makes
    /// sure a local file exists, creating an empty one, so later File.Exists checks pass. A failed
    /// download shows a quit dialog, sets m_IsError and returns without calling the callback.
    /// </summary>
    IEnumerator LoadFilesTxt(Action callback)
    {
        string fileName = GlobalDefine.UserDataPath + "/" + GlobalDefine.FileListName;
        if (GlobalDefine.IsNeedUpdate)
        {
            
            string url = GetBaseUrl() + "/" + GlobalDefine.FileListName;
            WWW w = new WWW(url);
            yield return w;
            if (string.IsNullOrEmpty(w.error))
            {
                SaveFile(w.bytes, fileName);
                w.Dispose();
            }
            else
            {
                w.Dispose();
                ShowDialog("Load  files.txt fail!");
                GameLogger.LogError("[DownloadManager] LoadFilesTxt() files.txt is not exist!");
                m_IsError = true;
                yield break;
            }
        }
        else
        {
            FileInfo info = new FileInfo(fileName);
            if (!info.Exists)
            {
                StreamWriter sw = info.CreateText();
                sw.Close();
                sw.Dispose();
            }
        }

        if (callback != null)
        {
            callback();
        }
    }
    /// <summary>
    /// Same flow as LoadFilesTxt, applied to the MD5 list file. Step 2 of RealStart moves on only
    /// through this callback.
    /// </summary>
    IEnumerator LoadMd5File(Action callback)
    {
        string fileName = GlobalDefine.UserDataPath + "/" + GlobalDefine.Md5FileName;
        if (GlobalDefine.IsNeedUpdate)
        {
            string url = GetBaseUrl() + "/" + GlobalDefine.Md5FileName;
            WWW w = new WWW(url);
            yield return w;
            if (string.IsNullOrEmpty(w.error))
            {
                SaveFile(w.bytes, fileName);
                w.Dispose();
            }
            else
            {
                w.Dispose();
                ShowDialog("Load  filesmd5.txt fail!");
                GameLogger.LogError("[DownloadManager] LoadFilesTxt() filesmd5.txt is not exist!");
                m_IsError = true;
                yield break;
            }
            
        }
        else
        {
            FileInfo info = new FileInfo(fileName);
            if (!info.Exists)
            {
                StreamWriter sw = info.CreateText();
                sw.Close();
                sw.Dispose();
            }
        }

         
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Hashes each listed asset under UserDataPath and queues those that are missing or whose MD5
    /// string differs. Progress is bytes scanned over a fixed 220,000,000 and is refreshed, with a
    /// one-frame yield, once more than 3,000,000 bytes pass since the last refresh. For example,
    /// after 3,000,001 bytes the bar shows about 1.36%.
    /// </summary>
    IEnumerator CheckFiles(List<AssetPosition.AssetStateEx> assetList)
    {
        yield return 0;

        int iCount = 0;
        int iSize = 0;

        float fTotal = 220000000;

        foreach (var ase in assetList)
        {
            iCount += ase.len;
            iSize += ase.len;
            if (iCount > 3000000)
            {
                iCount = 0;
                float num = iSize / (float)fTotal;
                SetProgress(num, GlobalDefine.Words[(int)GlobalDefine.Info.CheckResources] + "...");
                yield return 0;
            }

            string fullName = GlobalDefine.UserDataPath + "/" + ase.AssetPath;
            // Entries whose path resolves outside UserDataPath, for example through ".." segments,
            // are logged and skipped, so they are neither hashed nor downloaded.
            if (!IsInUserDataPath(fullName))
            {
                GameLogger.LogError("[DownloadManager] CheckFiles() invalid asset path:" + ase.AssetPath);
                continue;
            }
            if (!File.Exists(fullName))
            {
                m_DownInfo.CurLoadList.Add(ase);
                continue;
            }

            string md5 = MD5Util.md5file(fullName);
            // A file that exists but whose hash differs is queued too, and LoadRes4Save overwrites
            // it.
            if (md5.CompareTo(ase.md5) != 0)
            {
                m_DownInfo.CurLoadList.Add(ase);
            }
        }
    }

    /// <summary>
    /// Blocking counterpart of PingServer2, built on PingIP. It tries RequestUrl1 and then
    /// RequestUrl2 and stores the first that answers 200 in m_CurResUrl. With updates off it
    /// returns true without any request.
    /// </summary>
    public bool PingResServer()
    {
        if (!GlobalDefine.IsNeedUpdate)
        {
            return true;
        }

        if (PingIP(GlobalDefine.RequestUrl1))
        {
            m_CurResUrl = GlobalDefine.RequestUrl1;
        }
        else if (PingIP(GlobalDefine.RequestUrl2))
        {
            m_CurResUrl = GlobalDefine.RequestUrl2;
        }
        else
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Coroutine used by RealStart. It probes pingip.txt on RequestUrl1, then RequestUrl2, and
    /// stores the configured base URL of the first that answers without error. The outcome goes to
    /// m_IsServerOk; with updates off it reports success at once and m_CurResUrl stays empty.
    /// </summary>
    public IEnumerator PingServer2()
    {
        if (!GlobalDefine.IsNeedUpdate)
        {
            m_IsServerOk = true;
            yield break;
        }
        string url1 = GlobalDefine.RequestUrl1;
        if (!url1.EndsWith("pingip.txt"))
        {
            url1 += "/pingip.txt";
        }
        Debug.Log("rul===="+url1);
        WWW www = new WWW(url1);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            m_IsServerOk = true;
            m_CurResUrl = GlobalDefine.RequestUrl1;
            www.Dispose();
            yield break;
        }
        www.Dispose();
        m_IsServerOk = false;
        string url2 = GlobalDefine.RequestUrl2;
        if (!url2.EndsWith("pingip.txt"))
        {
            url2 += "/pingip.txt";
        }
        www = new WWW(url2);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            m_IsServerOk = true;
            m_CurResUrl = GlobalDefine.RequestUrl2;
            www.Dispose();
        }
        else
        {
            www.Dispose();
            m_IsServerOk = false;
        }
        yield break;
    }
    //获取几百mb包的 wifi下大小
    public IEnumerator getZipSize()
    {
        // Reads zipSize.txt under RequestUrl1 directly rather than m_CurResUrl. On error,
        // DownZipSize keeps its previous text.
        string url1 = GlobalDefine.RequestUrl1 + "/" + GlobalDefine.AppVersionID + "/" + GlobalDefine.Platform +"/zipSize.txt";

        WWW www = new WWW(url1);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            m_DownInfo.DownZipSize = www.text;
            www.Dispose();
            yield break;
        }
        www.Dispose();
        yield break;
    }


    /// <summary>
    /// Sends a synchronous HTTP/1.0 GET to &lt;url&gt;/pingip.txt, blocking the caller for up to 60
    /// s, or 5 s for addresses containing "192.168". Only a 200 response returns true. Error
    /// statuses raise WebException in GetResponse and, like timeouts and other exceptions, are
    /// logged and return false.
    /// </summary>
    public static bool PingIP(string url)
    {
        if (!url.EndsWith("pingip.txt"))
        {
            url += "/pingip.txt";
        }

        int timeout = 60000;

        if (url.Contains("192.168"))
        {
            timeout = 5000;
        }
        
        try
        {
            HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(url);
            req.Method = "GET";
            req.Timeout = timeout;
            req.Proxy = null;
            req.KeepAlive = true;
            req.UserAgent = "Mozilla/5.0 (Windows NT 10.0; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/51.0.2704.103 Safari/537.36";
            req.ContentType = "application/x-www-form-urlencoded";
            req.ContentLength = 0;
            req.ProtocolVersion = HttpVersion.Version10;

            using (WebResponse wr = req.GetResponse())
            {
                HttpWebResponse myreq = (HttpWebResponse)wr;
                
                if (myreq != null && myreq.StatusCode == HttpStatusCode.OK)
                {
                    return true;
                }
            }

            return false;
        }
        catch (WebException ex)
        {
            Debug.LogError("[DownloadManager] PingIP() error : " + ex.Status);
            return false;
        }
        catch (Exception e)
        {
            Debug.LogError("[DownloadManager] PingIP() error : " +e.Message);
            return false;
        }
    }

    int GetAllFilesSize(List<AssetPosition.AssetStateEx> loadList)
    {

        int size = 0;

        foreach (var ase in loadList)
        {
            size += ase.len;
        }

        return size;
    }

    /// <summary>
    /// Downloads each queued file from GetBaseUrl one at a time and saves it under the same
    /// relative path in UserDataPath. Progress is saved bytes over DownLoadBytes; e.g. 30,000,000
    /// of 120,000,000 shows 0.25 with "30000000B/120000000B". A failed file ends the run with a
    /// quit dialog and m_IsError set, without calling the callback.
    /// </summary>
    IEnumerator LoadRes4Save(List<AssetPosition.AssetStateEx> loadList, Action callback)
    {
        ShowLoading(true);

        int iCount = m_DownInfo.DownLoadBytes;
        int iCurVal = 0;
        int iVal = 0;

        if (iCount > 0)
        {
            m_fHotUpdateSize = ((float)iCount /1000000f);
        }

        LuaFramework.Util.CallGlobalMethod("OnHotUpdateStart", m_fHotUpdateSize, m_bWifi);

        foreach (var ase in loadList)
        {
            if (!IsInUserDataPath(GlobalDefine.UserDataPath + "/" + ase.AssetPath))
            {
                GameLogger.LogError("[DownloadManager] LoadRes4Save() invalid asset path:" + ase.AssetPath);
                continue;
            }

            string url = GetBaseUrl() + "/";
            // Only spaces are encoded, as %20; other characters go into the URL unchanged.
            if (ase.AssetPath.Contains(" "))
            {
                string newName = ase.AssetPath.Replace(" ", "%20");
                url += newName;
            }
            else
            {
                url += ase.AssetPath;
            }

            WWW w = new WWW(url);

            if (ase.len > 5000000)
            {
                while (!w.isDone)
                {
                    string info = GlobalDefine.Words[(int)GlobalDefine.Info.Updating];
                    SetProgress(w.progress, info);
                    yield return new WaitForSeconds(0.2f);
                }
            }
            
            yield return w;
            
            if (string.IsNullOrEmpty(w.error))
            {
                iCurVal += ase.len;
                iVal += ase.len;

                string savePath = GlobalDefine.UserDataPath + "/" + ase.AssetPath;
                SaveFile(w.bytes, savePath);

                float fProgress = (float)iCurVal / iCount;
 
                string info = GlobalDefine.Words[(int)GlobalDefine.Info.Updating] + "   " + iCurVal + "B" + "/" + iCount + "B";
                
                SetProgress(fProgress, info);
 
                w.Dispose();
                
                // After each 3,000,000 or more bytes saved since the last cleanup, a GC and
                // UnloadUnusedAssets run. The loop waits for the unload plus one frame before the
                // next download.
                if (iVal >= 3000000)
                {
                    iVal = 0;
                    GC.Collect();
                    AsyncOperation ao = Resources.UnloadUnusedAssets();
                    yield return ao;
                    yield return 0;
                }
            }
            else
            {
                w.Dispose();
                GameLogger.LogError("[DownloadManager] LoadRes4Save() file is not exist:" + ase.AssetPath);

                UIEventListener.VoidDelegate okFunc = delegate (GameObject obj)
                {
                    m_UIOKDialog.SetActive(false);
                    Application.Quit();
                };
                _RealShowOneBtnDialog(GlobalDefine.Words[(int)GlobalDefine.Info.HotUpdateFail] + "\nname:" + ase.AssetPath + "\n" +
                    GlobalDefine.Words[(int)GlobalDefine.Info.CheckNetwork],
                    GlobalDefine.Words[(int)GlobalDefine.Info.Quit], okFunc);

                m_IsError = true;
                yield break;
            }
        }

        yield return 0;

        // Hidden here only when something was downloaded; the final RealStart step hides it again
        // in every case.
        if (m_DownInfo.DownLoadBytes > 0)
        {
            ShowLoading(false);
        }

        if (callback != null)
        {
            callback();
        }
    }

    
    void SaveFile(byte[] bytes, string path)
    { 
        FileUtil.SaveFileData(path, bytes); 
    }

    /// <summary>
    /// Both paths are made absolute, which resolves ".." segments, and the root keeps a trailing
    /// separator so a sibling folder whose name starts with the same text does not match. Malformed
    /// paths that make GetFullPath throw count as outside.
    /// </summary>
    private static bool IsInUserDataPath(string path)
    {
        try
        {
            string root = Path.GetFullPath(GlobalDefine.UserDataPath + "/");
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.Ordinal);
        }
        catch (Exception)
        {
            return false;
        }
    }

    // Update is called once per frame
    void Update()
    {

        // While m_bDownZip is set, shows download progress until the zip arrives, then unzip
        // progress from progressOverall as a percentage. When unzipping completes it saves
        // VersionCode so the next pass is not a first open. It also clears IsFinished, IsRunning
        // and Step1Over, then restarts RealStart after 0.2 s with a full garbage collection.
        if (m_bDownZip)
        {
            if (m_bDownZipComp)
            {
                if (m_uMyZip.m_bUnZipCom)
                {

                    SetProgress(1.0f, GlobalDefine.Words[(int)GlobalDefine.Info.ResDecompression]);
                    m_bDownZip = false;
                    PlayerPrefs.SetInt("VersionCode", GlobalDefine.VersionCode);

                    m_DownInfo.IsFinished = false;
                    m_DownInfo.IsRunning = false;
                    m_DownInfo.Step1Over = false;

                    TimerManager.self.AddOneTimer(0.2f, delegate (object[] args)
                    {
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                        GC.Collect();
                        StartCoroutine(RealStart());
                    });
                }
                else
                {
                    SetProgress((float)m_uMyZip.progressOverall / 100.0f, GlobalDefine.Words[(int)GlobalDefine.Info.ResDecompression]);
                }
            }
            else
            {
                SetProgress((float)m_uDownZipWWW.progress, GlobalDefine.Words[(int)GlobalDefine.Info.Updating]);
            }
            
        }
    }

    /// <summary>
    /// One-button error dialog whose only action quits; the CheckNetwork text is added on its own
    /// line.
    /// </summary>
    void ShowDialog(string info)
    {
        UIEventListener.VoidDelegate okFunc = delegate (GameObject obj)
        {
            m_UIOKDialog.SetActive(false);
            Application.Quit();
        };
        _RealShowOneBtnDialog(info + "\n" + GlobalDefine.Words[(int)GlobalDefine.Info.CheckNetwork],
            GlobalDefine.Words[(int)GlobalDefine.Info.Quit], okFunc);
    }

    void ShowLoading(bool isShow)
    {
        m_UILoading.SetActive(isShow);
    }
    /// <summary>
    /// Finds the launcher background by its fixed path and destroys it; does nothing if it is
    /// already gone.
    /// </summary>
    void HideLaucherTexture()
    {
        GameObject texture = GameObject.Find("UI Root/Camera/Texture");
        if (null == texture)
        {
            return;
        }
        GameObject.Destroy(texture);
    }

    /// <summary>
    /// Animates the bar toward num, capped at 1, in ten equal steps 0.01 s apart; e.g. from 0.2 to
    /// 0.5 it moves 0.03 per tick. A target below the current value is set at once, so the bar can
    /// move backward, as when CheckFiles reports its first small fraction after step 4's 0.6.
    /// </summary>
    void SetProgress(float num, string info)
    {
        UILuaController lua = m_UILoading.GetComponent<UILuaController>();
        if (null == lua)
        {
            GameLogger.LogError("[DownloadManager] SetProgress() error: can not find UILuaController");
            return;
        }

        UISlider slider = lua.m_ArrTransform[3].GetComponent<UISlider>();

        float curVal = slider.value;
        num = num > 1 ? 1 : num;
        if (curVal > num)
        {
            __RealSetProgress(num, info);
        }
        else
        {
            float delta = (num - curVal) / 10;
            __StepProgress(curVal, num, delta, info);
        }
    }

    /// <summary>
    /// Each tick is a one-shot timer that schedules the next. An equal target still writes once,
    /// because the first tick sets curVal to num and stops. Overlapping calls each run their own
    /// chain on the same slider.
    /// </summary>
    private void __StepProgress(float curVal, float num, float delta, string info)
    {
        TimerManager.self.AddOneTimer(0.01f, delegate (object[] args)
        {
            curVal = Mathf.Min(curVal + delta, num);
            __RealSetProgress(curVal, info);
            if (curVal < num)
            {
                __StepProgress(curVal, num, delta, info);
            }
        });
    }
    /// <summary>
    /// m_ArrTransform[2] shows the percentage with two decimals, e.g. 0.7 as "70.00%", and [1]
    /// shows the status text.
    /// </summary>
    void __RealSetProgress(float num, string info)
    {
        if (null == m_UILoading)
        { 
            return;
        }

        UILuaController lua = m_UILoading.GetComponent<UILuaController>();
        if (null == lua)
        {
            GameLogger.LogError("[DownloadManager] SetProgress() error: can not find UILuaController");
            return;
        }

        UISlider slider = lua.m_ArrTransform[3].GetComponent<UISlider>();
        slider.value = num;

        UILabel labelNum = lua.m_ArrTransform[2].GetComponent<UILabel>();
        labelNum.text = ((num*100).ToString("f2") + "%");

        UILabel labelInfo = lua.m_ArrTransform[1].GetComponent<UILabel>();
        labelInfo.text = info;
 
    }

    /// <summary>
    /// Copies every file named in the bundled file list into UserDataPath, then the file list and
    /// MD5 list themselves. It is skipped when the copy flag is set, the stored AppVersionID
    /// matches and both list files exist. The prefs are written only after the last copy, so an
    /// interrupted copy is redone on the next launch.
    /// </summary>
    IEnumerator CopyRes2UserFolder()
    {
        if (!GlobalDefine.IsCopy2UserFolder)
        {
            yield break;
        }

        string prefResCopyed = "IS_RES_COPYED";
        string prefVersion = "GAME_VERSION";
        if (PlayerPrefs.HasKey(prefResCopyed) && PlayerPrefs.HasKey(prefVersion) 
            && PlayerPrefs.GetString(prefVersion).Equals(GlobalDefine.AppVersionID)
            && File.Exists(GlobalDefine.UserDataPath + "/" + GlobalDefine.FileListName)
            && File.Exists(GlobalDefine.UserDataPath + "/" + GlobalDefine.Md5FileName))
        {
            yield break;
        }

        List<string> strList = new List<string>();
        if (!ReadFileList(ref strList))
        {
            yield break;
        }

        ShowLoading(true);

        string info = GlobalDefine.Words[(int)GlobalDefine.Info.ResDecompression];

        SetProgress(0, info);

        int iCount = 0;
        float fTotal = strList.Count;
        foreach (var file in strList)
        {
            // Yields one frame every 37 files. Progress is files copied over total, e.g. 74 of 200
            // gives 0.37.
            if (iCount % 37 == 0)
            {
                yield return 0;
            }
            float f = iCount / fTotal;

            SetProgress(f, info);

            FileUtil.CopyResFile2UserFolder(GlobalDefine.UserDataPath, file);
            iCount++;
        }

        FileUtil.CopyResFile2UserFolder(GlobalDefine.UserDataPath, GlobalDefine.FileListName);
        FileUtil.CopyResFile2UserFolder(GlobalDefine.UserDataPath, GlobalDefine.Md5FileName);

        PlayerPrefs.SetInt(prefResCopyed, 1);
        PlayerPrefs.SetString(prefVersion, GlobalDefine.AppVersionID);

        GameLogger.Log("CopyRes2UserFolder() end");
    }
    /// <summary>
    /// Runs only for non-mini packages on iOS, on a first open of this VersionCode. It deletes the
    /// children of UserDataPath and records VersionCode, so it does not repeat for the same
    /// version, and CopyRes2UserFolder then finds the list files gone and copies again.
    /// </summary>
    IEnumerator ClearUserFolder()
    {
        if (GlobalDefine.IsMiniPackage)
        {
            yield break;
        }
        if (!GlobalDefine.Platform.Equals("ios"))
        {
            yield break;
        }
        if (!isFirstOpenGame())
        {
            yield break;
        }
        FileUtil.DeleteChildFloder(GlobalDefine.UserDataPath);

        PlayerPrefs.SetInt("VersionCode", GlobalDefine.VersionCode);
        GameLogger.Log("ClearUserFolder() end");
    }

    /// <summary>
    /// Parses the file list bundled under Resources. Each line must have exactly one comma and,
    /// before it, exactly one '='. The text before '=' is the file name, e.g. "ui/bg.ab=1,2" yields
    /// "ui/bg.ab". Malformed lines are logged and skipped, and reading stops at the first empty
    /// line.
    /// </summary>
    bool ReadFileList(ref List<string> strList)
    {
        TextAsset txtAsset = Resources.Load<TextAsset>(GlobalDefine.FileListName);


        if (null == txtAsset)
        {
            GameLogger.LogError("[DownloadManager] ReadFileList() error 3, android load error, name:" + GlobalDefine.FileListName);
            return false;
        }

        MemoryStream mStream = new MemoryStream(txtAsset.bytes);
        StreamReader sr = new StreamReader(mStream);

        string strLine;

        while ((strLine = sr.ReadLine()) != null && strLine.Length > 0)
        {
            string[] strArr = strLine.Split(',');
            if (strArr.Length != 2)
            {
                GameLogger.LogError("[DownloadManager] ReadFileList() error 1, split error, name:" + strLine);
                continue;
            }
            string[] strArr1 = strArr[0].Split('=');
            if (strArr1.Length != 2)
            {
                GameLogger.LogError("[DownloadManager] ReadFileList() error 2, split error, name:" + strArr[0]);
                continue;
            }
            string name = strArr1[0];
            strList.Add(name);
        }

        sr.Close();
        sr.Dispose();

        mStream.Close();
        mStream.Dispose();

        return true;
    }

    /// <summary>
    /// When signature checking is on and fails, both dialog buttons quit and IsFinished is set, so
    /// a running RealStart loop ends. Otherwise only a log entry is written.
    /// </summary>
    IEnumerator CheckSignature()
    {
        if (GlobalDefine.IsCheckSign)
        {
            if (!SignatureCheck.Check())
            {
                _RealShowDialog(GlobalDefine.Words[(int)GlobalDefine.Info.SignFail],
                    delegate (GameObject obj)
                    {
                        Application.Quit();
                    },
                    delegate (GameObject obj)
                    {
                        Application.Quit();
                    },
                    GlobalDefine.Words[(int)GlobalDefine.Info.OK],
                    GlobalDefine.Words[(int)GlobalDefine.Info.DownLoadSelf]);

                GameLogger.Log("sign check fail!");

                m_DownInfo.IsFinished = true;
            }
            else
            {
                GameLogger.Log("sign check success!");
            }
        }

        yield return 0;
    }

    /// <summary>
    /// On Android, looks for .apk files named by an integer version in UserDataPath/GameName, and
    /// RemoveUnusedApk prunes extras to the highest. If that version is greater than HotVersionID,
    /// the activity's InstallPackage is called with the file and bundle id, and the app quits and
    /// returns true.
    /// </summary>
    bool CheckIsExistNewApk()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return false;
        }

        string apkDir = GlobalDefine.UserDataPath + "/" + GlobalDefine.GameName;
        string[] files = Directory.GetFiles(apkDir, "*.apk", SearchOption.TopDirectoryOnly);
        if (files.Length == 0)
        {
            return false;
        }

        int curVersionId = -1;
        bool b = int.TryParse(GlobalDefine.HotVersionID, out curVersionId);
        if (!b)
        {
            GameLogger.LogError("CheckIsExistNewApk() int.TryParse curVersionId " + GlobalDefine.HotVersionID + " fail!");
            return false;
        }

        if (files.Length > 1)
        {
            if (!RemoveUnusedApk(ref files))
            {
                return false;
            }
        }

        string newVersionStr = Path.GetFileNameWithoutExtension(files[0]);
        int newVersionId = -1;
        b = int.TryParse(newVersionStr, out newVersionId);
        if (!b)
        {
            GameLogger.LogError("CheckIsExistNewApk() int.TryParse newVersionId " + GlobalDefine.HotVersionID + " fail!");
            return false;
        }

        if (newVersionId > curVersionId)
        {
            if (JavaActivityObj == null)
            {
                return false;
            }
            m_JavaActivityObj.Call("InstallPackage", files[0], Application.bundleIdentifier);
            Application.Quit();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Keeps only the apk whose file name equals the highest parsed id and deletes the rest; e.g.
    /// 5.apk and 7.apk leave ["7.apk"]. A name that does not parse is deleted and the method
    /// returns false, leaving the other files. A name like "07" parses to 7 but fails the string
    /// match, so it is deleted; if no exact match remains, the result is false.
    /// </summary>
    bool RemoveUnusedApk(ref string[] apkArr)
    {
        if (apkArr.Length <= 1)
        {
            return false;
        }

        int maxId = -1;
        foreach (var item in apkArr)
        {
            string strId = Path.GetFileNameWithoutExtension(item);
            int id = -1;
            bool b = int.TryParse(strId, out id);
            if (!b)
            {
                File.Delete(item);
                GameLogger.LogError("RemoveUnusedApk() int.TryParse strId " + strId + " fail!");
                return false;
            }

            if (id > maxId)
            {
                maxId = id;
            }
        }

        if (maxId == -1)
        {
            GameLogger.LogError("RemoveUnusedApk() id == -1");
            return false;
        }

        string[] retArr = null;
        foreach (var item in apkArr)
        {
            string key = Path.GetFileNameWithoutExtension(item);
            if (key.Equals(maxId.ToString()))
            {
                retArr = new string[] { item };
            }
            else
            {
                File.Delete(item);
            }
        }

        if (retArr == null)
        {
            GameLogger.LogError("RemoveUnusedApk() retArr == null!");
            return false;
        }

        apkArr = retArr;
        return true;
    }
    
}
