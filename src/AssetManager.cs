/*
 * Loads assets by path on the thread that ran Awake, keeps each loaded asset with a reference
 * count, and merges concurrent requests for one path into a single load. LoadAsset first serves a
 * cached asset, then chains the caller onto any load already registered for that path, and
 * otherwise hands the path to a free AssetRequest from a fixed pool or queues it. AssetRequest
 * reports back through OnLoadAsset, which caches the asset and fires the merged callbacks through
 * DoCallback. FixedUpdate periodically moves queued paths into freed requests, and UnloadAsset
 * drops references and releases the bundle at zero.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// 资源管理器
/// </summary>
public class AssetManager : MonoBehaviour
{
    /// <summary>
    /// Receives the requested path and the loaded object, or null when the load failed or was
    /// refused.
    /// </summary>
    public delegate void LoadAssetCallback(string assetPath, Object asset);

    /// <summary>
    /// Seconds accumulated by FixedUpdate; once the total passes m_UpdateTime the waiting queue is
    /// retried and the counter restarts at zero.
    /// </summary>
    private float m_CurTime = 0.0f;
    private static float m_UpdateTime = 0.1f;
    /// <summary>
    /// Overwritten in Awake, so LoadAsset compares callers against the thread that ran Awake rather
    /// than the one that constructed the component.
    /// </summary>
    private int m_CurThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
    /// <summary>
    /// Size of the AssetRequest pool built in Init, which caps how many loads run at once; further
    /// paths wait in m_WaitingAssets.
    /// </summary>
    private int m_RequestMax = 20;  //支持请求量
    
    /// <summary>
    /// Set by Awake, so Instance is null until an AssetManager has woken, and a later instance
    /// replaces an earlier one.
    /// </summary>
    private static AssetManager __Instance;

    /// <summary>
    /// An entry appears only after a load succeeds. Cache hits in LoadAsset raise refCount, and
    /// each callback merged into one load counts as a reference when it completes.
    /// </summary>
    public Dictionary<string, ObjRefCount> m_AssetObj_Dict = new Dictionary<string, ObjRefCount>();
    /// <summary>
    /// Paths that have no free request yet, kept in arrival order and started by LoadWaitingAssets.
    /// </summary>
    public List<string> m_WaitingAssets = new List<string>();
    /// <summary>
    /// One multicast delegate per pending path, removed by DoCallback after it fires. A key here
    /// marks a load that is queued or running and had at least one non-null callback.
    /// </summary>
    public Dictionary<string, LoadAssetCallback> m_Callback_Dict = new Dictionary<string, LoadAssetCallback>();
    private List<AssetRequest> m_FreeRequest_List = new List<AssetRequest>();   //空闲request
    /// <summary>
    /// Paths missing here count as synchronous in GetAssetInfo; the flag decides which AssetRequest
    /// start method __RealStartLoad uses.
    /// </summary>
    private Dictionary<string, bool> m_AssetInfo_Dict = new Dictionary<string, bool>();     //存放资源是否是异步加载的

    public static AssetManager Instance
    {
        get
        {
            return __Instance;
        }
    }

    private void Awake()
    {
        __Instance = this;
        // Keeps the manager alive across scene loads, which matters because AssetRequest starts
        // its loading coroutines on this component.
        DontDestroyOnLoad(this.gameObject);
        m_CurThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
        Init();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < m_RequestMax; ++i)
        {
            m_FreeRequest_List.Add(new AssetRequest());
        }
    }
	
    /// <summary>
    /// 异步加载资源
    /// </summary>
    /// <param name="assetPath">资源路径</param>
    /// <param name="callBack">回调函数</param>
    public void LoadAssetAsync(string assetPath, LoadAssetCallback callBack)
    {
        // The flag is stored before LoadAsset so __RealStartLoad sees it if the load starts now;
        // it stays set for later loads of the same path until UnloadAsset removes it.
        AddAssetInfo(assetPath, true);
        LoadAsset(assetPath, callBack);
    }

    /// <summary>
    /// 同步加载资源
    /// </summary>
    /// <param name="assetPath">资源路径</param>
    /// <param name="callBack">"回调函数（注：同步资源不可以使用协程加载，Unity的机制。假设方法是"LoadAsset", 使用yield调用LoadAsset, 外部就收不到回调)</param>
    public void LoadAsset(string assetPath, LoadAssetCallback callBack)
    {
        // Calls from any other thread get an immediate null callback and start nothing.
        if (Thread.CurrentThread.ManagedThreadId != m_CurThreadId)
        {
            //多线程防御性检查 Mult Thread
            Debug.LogError("[AssetManager]: LoadAsset() error: can not use LoadAsset on the Mult Thread! assetPath:" + assetPath);
            if (callBack != null)
            {
                callBack(assetPath, null);
            }
            return;
        }

        //已经在播放引用池中
        if (m_AssetObj_Dict.ContainsKey(assetPath) == true)
        {
            // A cache hit counts as a new reference only when there is a callback to receive the
            // asset; a null callback leaves refCount unchanged.
            if (callBack != null)
            {
                ObjRefCount objrc = m_AssetObj_Dict[assetPath];
                objrc.refCount++;
                callBack(assetPath, objrc.obj);
            }
            return;
        }

        //判断正在加载的资源是否存在
        if (m_Callback_Dict.ContainsKey(assetPath) == false)
        {
            //添加加载回调
            if (callBack != null)
            {
                // First caller for this path: its callback heads the chain that OnLoadAsset counts
                // and DoCallback fires. With a null callback no entry is made and execution still
                // goes on to start a load.
                m_Callback_Dict.Add(assetPath, callBack);
            }
        }
        else
        {
            //加载的资源存在，则直接注册回调
            if (callBack != null)
            {
                // Joining a load already in progress: the caller is appended to the chain and no
                // second request starts. Three callers before completion give an invocation list
                // of length 3.
                m_Callback_Dict[assetPath] += callBack;
            }
            return;
        }

        //已经在等待队列
        if (m_WaitingAssets.Contains(assetPath) == true)
        {
            // Already queued; the callback registered above fires when that queued load completes.
            return;
        }
        AssetRequest ar = GetFreeRequest();
        if (ar == null)
        {
            // Every pooled request is busy; FixedUpdate retries this path later through
            // LoadWaitingAssets.
            m_WaitingAssets.Add(assetPath);
        }
        else
        {
            __RealStartLoad(ar, assetPath);
        }
    }

    /// <summary>
    /// 获得一个空闲Request
    /// </summary>
    /// <returns></returns>
    private AssetRequest GetFreeRequest()
    {
        // Returns the first idle request in pool order, or null when all m_RequestMax requests are
        // busy.
        foreach(AssetRequest ar in m_FreeRequest_List)
        {
            if(ar.IsFree == true)
            {
                return ar;
            }
        }
        return null;
    }
    
    /// <summary>
    /// 加载回调事件
    /// </summary>
    /// <param name="assetPath">资源路径</param>
    /// <param name="asset">加载的资源</param>
    /// <param name="request">异步请求</param>
    /// <param name="error"></param>
    public void OnLoadAsset(string assetPath, Object asset, AssetRequest request, string error)
    {
        // Failure: every merged callback receives null and nothing is cached, so a later LoadAsset
        // for the path starts a fresh load.
        if (string.IsNullOrEmpty(error) == false || asset == null)
        {
            Debug.LogError("[AssetManager]: OnLoadAsset() error : " + assetPath + " " + error);
            DoCallback(assetPath, null);
            return;
        }

        if (m_AssetObj_Dict.ContainsKey(assetPath) == true)
        {
            // An earlier load of the same path finished first; the waiting callbacks still receive
            // this asset, but no references are added for them.
            Debug.LogError("[AssetManager]: OnLoadAsset() error : repeated loaded:" + assetPath);
            DoCallback(assetPath, asset);   //贴补
            return; //重复加载，则丢弃
        }

        ObjRefCount newObjrc = new ObjRefCount(asset);
        if (m_Callback_Dict.ContainsKey(assetPath) == true && m_Callback_Dict[assetPath] != null)
        {
            // Every callback in the chain becomes a reference: the list length minus one is added
            // to the count set by the ObjRefCount constructor. Three merged callers add 2.
            newObjrc.refCount += m_Callback_Dict[assetPath].GetInvocationList().Length - 1;
        }
        // Cached before the callbacks run, so a callback that calls LoadAsset for the same path
        // hits the cache instead of starting another load.
        m_AssetObj_Dict.Add(assetPath, newObjrc);
        DoCallback(assetPath, asset);
    }

    /// <summary>
    /// 执行加载完成后的回调函数
    /// </summary>
    /// <param name="assetPath">资源路径</param>
    /// <param name="asset">加载资源</param>
    private void DoCallback(string assetPath, Object asset)
    {
        if (m_Callback_Dict.ContainsKey(assetPath) == true)
        {
            //已经被卸载掉
            if (m_Callback_Dict[assetPath] == null)
            {
                return;
            }

            // A null entry returns early above and stays in the dictionary; otherwise the whole
            // chain is invoked once and the entry removed afterwards.
            m_Callback_Dict[assetPath](assetPath, asset);
            m_Callback_Dict.Remove(assetPath);
        }
    }       

    /// <summary>
    /// 加载等待的资源
    /// </summary>
    private void LoadWaitingAssets()
    {
        if (m_WaitingAssets.Count > 0)
        {
            // Iterates a copy because started paths are removed from m_WaitingAssets inside the
            // loop; it stops as soon as no request is free, so the remaining paths keep their
            // order.
            string[] tempAssets = m_WaitingAssets.ToArray();

			foreach(string assetName in tempAssets)
			{
				AssetRequest ar = GetFreeRequest();
	            if (ar != null)
	            {
	                m_WaitingAssets.Remove(assetName);
	                __RealStartLoad(ar, assetName);
	            }
	            else
	            {
	                return;
	            }
			}
        }
    }

    /// <summary>
    /// 真正的加载资源
    /// </summary>
    /// <param name="ar"></param>
    /// <param name="assetPath"></param>
    void __RealStartLoad(AssetRequest ar, string assetPath)
    {
        //从AssetBundle异步加载
        if (GetAssetInfo(assetPath) == true)    //根据资源名获得是否异步加载
        {
            // The path was flagged async by LoadAssetAsync and not yet cleared; every other path
            // takes the synchronous start below.
            ar.StartRequestAsync(assetPath, OnLoadAsset);
        }
        else
        {
            ar.StartRequest(assetPath, OnLoadAsset);
        }
    }

    /// <summary>
    /// 卸载资源
    /// </summary>
    /// <param name="assetPath">资源路径</param>
    public void UnloadAsset(string assetPath)
    {
        if (m_AssetObj_Dict.ContainsKey(assetPath) == false)
        {
            return;
        }

        ObjRefCount objrc = m_AssetObj_Dict[assetPath];
        // Each call drops one reference; at zero or below the entry is removed and
        // AssetBundleManager unloads the bundle for this path. The async flag is cleared on every
        // call, even while references remain.
        objrc.refCount--;
        if (objrc.refCount <= 0)
        {
            m_AssetObj_Dict.Remove(assetPath);
            Singleton<AssetBundleManager>.Instance.UnloadAB(assetPath);
        }

        //移除资源是否是异步加载的
        RemoveAssetInfo(assetPath);
    }
    
    /// <summary>
    /// Runs on the fixed timestep, where Time.deltaTime returns the fixed step length; the queue is
    /// retried about every m_UpdateTime seconds and the counter resets to zero, dropping any
    /// overshoot.
    /// </summary>
    void FixedUpdate()
    {
        m_CurTime += Time.deltaTime;
        if (m_CurTime > m_UpdateTime)
        {
            m_CurTime = 0.0f;
            LoadWaitingAssets();
        }
    }

    /// <summary>
    /// 释放所有资源
    /// </summary>
    public void ReleaseAllAssets()
    {
        GameLogger.Log("[AssetManager] ReleaseAllAssets()");
        // Unloads every cached bundle whatever its reference count; pending callbacks, the waiting
        // queue and async flags are left as they are.
        foreach (KeyValuePair<string, ObjRefCount> item in m_AssetObj_Dict)
        {
            Singleton<AssetBundleManager>.Instance.UnloadAB(item.Key);
        }
        m_AssetObj_Dict.Clear();
    }

    /// <summary>
    /// 打印资源引用
    /// </summary>
    public void PrintAssetRef()
    {
        GameLogger.Log("[AssetManager]========================================");
        foreach (KeyValuePair<string, ObjRefCount> item in m_AssetObj_Dict)
        {
            GameLogger.Log(item.Key + " ==== ref count:" + item.Value.refCount);
        }
    }

    /// <summary>
    /// 添加资源信息到字典里
    /// </summary>
    /// <param name="name"></param>
    /// <param name="isAsync"></param>
    void AddAssetInfo(string name, bool isAsync)
    {
        // Overwrites any earlier flag for the path.
        m_AssetInfo_Dict[name] = isAsync;
    }

    /// <summary>
    /// 获得资源是否是异步加载的
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    bool GetAssetInfo(string name)
    {
        if (m_AssetInfo_Dict.ContainsKey(name))
        {
            return m_AssetInfo_Dict[name];
        }
        return false;
    }
    /// <summary>
    /// 移除资源信息
    /// </summary>
    /// <param name="name"></param>
    void RemoveAssetInfo(string name)
    {
        if (m_AssetInfo_Dict.ContainsKey(name))
        {
            m_AssetInfo_Dict.Remove(name);
        }
    }
}
