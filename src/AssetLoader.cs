/*
 * Batches asset requests for its owner in front of AssetManager and keeps the loaded objects until
 * they are unloaded. LoadAsset queues names in m_WaitLoading_List. LoadingAsset then moves them to
 * m_WaitLoaded_List and issues each to AssetManager, synchronously or asynchronously as recorded
 * in m_AssetInfo_Dict. OnLoadedAsset stores each result, fires the one-shot batch callback once
 * nothing is in flight, then fires the per-asset callbacks registered by the LoadAssetSub methods.
 * Results for names that are no longer awaited go straight back to AssetManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class AssetLoader : MonoBehaviour
{
    /// <summary>
    /// One registered per-asset callback; SetMyCallBack fills either subCallback or argsCallback
    /// with its args, never both.
    /// </summary>
    internal class MyCallBack
    {
        public LoadAssetSubCallback subCallback;
        public LoadAssetSubCallbackArgs argsCallback;
        public object[] args;

        public MyCallBack()
        {
            subCallback = null;
            argsCallback = null;
            args = null;
        }
    }

    public delegate void LoadAssetCallback();
    public delegate void LoadAssetSubCallback(string assetName, Object obj);
    public delegate void LoadAssetSubCallbackArgs(string assetName, Object obj, params object[] args);

    internal class MyCallBackList
    {
        public List<MyCallBack> cbList;
        public MyCallBackList()
        {
            cbList = new List<MyCallBack>();
        }
    }

    /// <summary>
    /// Batch-complete callback, combined from every RegisterCallBack call and cleared each time it
    /// fires.
    /// </summary>
    LoadAssetCallback m_LACallback;
    Dictionary<string, Object> m_Asset_Dict = new Dictionary<string, Object>();
    Dictionary<string, MyCallBackList> m_CallBack_Dict = new Dictionary<string, MyCallBackList>();

    /// <summary>
    /// Names queued by LoadAsset but not yet issued to AssetManager.
    /// </summary>
    List<string> m_WaitLoading_List = new List<string>();
    /// <summary>
    /// Names issued and awaiting OnLoadedAsset; LoadAsset and the LoadAssetSub methods do not queue
    /// these names again.
    /// </summary>
    List<string> m_WaitLoaded_List = new List<string>();
    /// <summary>
    /// Per asset, true if it is loaded through AssetManager.LoadAssetAsync; names absent here are
    /// loaded synchronously.
    /// </summary>
    Dictionary<string, bool> m_AssetInfo_Dict = new Dictionary<string, bool>();

    /// <summary>
    /// Thread that LoadingAsset expects to run on; OnEnable overwrites the value set by this
    /// initializer.
    /// </summary>
    int m_CurThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;

    void OnEnable()
    {
        m_CurThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
    }

    /// <summary>
    /// These wrappers turn Lua functions into the loader's delegates so Lua code can register
    /// callbacks.
    /// </summary>
    public static LoadAssetCallback LoadAssetDelegate(LuaInterface.LuaFunction func)
    {
        LoadAssetCallback fun = () =>
        {
            func.Call();
        };
        
        return fun;
    }

    public static LoadAssetSubCallback LoadAssetSubDelegate(LuaInterface.LuaFunction func)
    {
        LoadAssetSubCallback fun = (assetName,obj) =>
        {
            func.Call(new object[] { assetName, obj });
        };

        return fun;
    }

    /// <summary>
    /// The args array reaches Lua as a single third value, not spread into separate arguments.
    /// </summary>
    public static LoadAssetSubCallbackArgs LoadAssetSubArgsDelegate(LuaInterface.LuaFunction func)
    {
        LoadAssetSubCallbackArgs fun = (assetName, obj,args) =>
        {
            func.Call(new object[] { assetName, obj, args });
        };

        return fun;
    }


    public Object GetAsset(string assetName)
    {
        // Unity's overloaded == makes a destroyed component compare equal to null, so calls on a
        // destroyed loader return null instead of reading its dictionaries.
        if (null == this)
        {
            return null;
        }

        if (!m_Asset_Dict.ContainsKey(assetName))
        {
            GameLogger.Log("[AssetLoader] GetAsset() error: can not find asset:" + assetName);
            return null;
        }
        return m_Asset_Dict[assetName];
    }

    public bool HasAsset(string assetName)
    {
        return m_Asset_Dict.ContainsKey(assetName);
    }

    /// <summary>
    /// Only queues the name; nothing loads until LoadingAsset runs. Names already loaded or in
    /// flight are skipped, but the pending queue itself is not checked.
    /// </summary>
    public void LoadAsset(string assetName)
    {
        if (m_Asset_Dict.ContainsKey(assetName))
        {
            return;
        }

        if (IsInWaitLoadedList(assetName))
        {
            return;
        }
        m_WaitLoading_List.Add(assetName);
    }

    public void LoadAssetAsync(string assetName)
    {
        // The async flag stays until UnloadAsset or Clear, so later reloads of the same name are
        // also asynchronous.
        AddAssetInfo(assetName, true);
        LoadAsset(assetName);
    }

    /// <summary>
    /// Drops the local reference, releases the asset through AssetManager and forgets its async
    /// flag.
    /// </summary>
    public void UnloadAsset(string assetName)
    {
        m_Asset_Dict.Remove(assetName);
        AssetManager.Instance.UnloadAsset(assetName);

        RemoveAssetInfo(assetName);
    }

    /** Call this function can unload asset without assetbundle name only for test. **/
    public void UnloadAssetInLoader(string assetName)
    {
        m_Asset_Dict.Remove(assetName);
    }

    /**预加载**/
    public void LoadingAsset()
    {
        // A thread mismatch is only logged, and the method carries on.
        if (System.Threading.Thread.CurrentThread.ManagedThreadId != m_CurThreadId)
        {
            Debug.LogError("[AssetLoader]: LoadingAsset() error: can not use LoadingAsset on the Mult Thread! old id:" + m_CurThreadId + "  cur id:" + System.Threading.Thread.CurrentThread.ManagedThreadId);
        }

        if (m_WaitLoading_List.Count > 0)
        {
            // Pending names join the in-flight list before any request is made, so OnLoadedAsset
            // recognises results even if AssetManager answers during the loop below.
            m_WaitLoaded_List.AddRange(m_WaitLoading_List);
        }
        // With nothing pending or in flight the batch callback fires at once, so waiting on an
        // already loaded set still completes.
        if (m_WaitLoaded_List.Count == 0)
        {
            __DoCallback();
            return;
        }
        // The queue is copied and cleared before issuing, so names queued during the loop are kept
        // for the next call.
        string[] paths = m_WaitLoading_List.ToArray();
        m_WaitLoading_List.Clear();

        int len = paths.Length;
        for(int i = 0; i < len; ++i)
        {
            string path = paths[i];
            if (GetAssetInfo(path))
            {
                AssetManager.Instance.LoadAssetAsync(path, OnLoadedAsset);
            }
            else
            {
                AssetManager.Instance.LoadAsset(path, OnLoadedAsset);
            }
        }
    }

    private void __DoCallback()
    {
        // The callback is taken and cleared before it runs, so each registration fires once and
        // callbacks registered while it runs wait for the next batch.
        LoadAssetCallback callback = m_LACallback;
        m_LACallback = null;
        if (null != callback)
        {
            callback();
        }
    }

    private void __DoSubCallback(string assetName, Object asset)
    {
        if (m_CallBack_Dict.ContainsKey(assetName))
        {
            MyCallBackList cbList = m_CallBack_Dict[assetName];
            // The list is copied and removed before invoking, so a callback that requests the same
            // asset again registers a new entry instead of altering the list being walked.
            MyCallBack[] myCbArr = cbList.cbList.ToArray();
            m_CallBack_Dict.Remove(assetName);
            foreach (MyCallBack curCb in myCbArr)
            {
                if (curCb.subCallback != null)
                {
                    curCb.subCallback(assetName, asset);
                }
                else if (curCb.argsCallback != null)
                {
                    curCb.argsCallback(assetName, asset, curCb.args);
                }
            }
        }
    }

    public void OnLoadedAsset(string assetName, Object asset)
    {
        // Results for names not in flight, such as those arriving after Clear, are released back
        // to AssetManager; RemoveAll drops every copy of the name, so a second result for it is
        // released the same way.
        if (!IsInWaitLoadedList(assetName))
        {
            AssetManager.Instance.UnloadAsset(assetName);
            return;
        }
        m_WaitLoaded_List.RemoveAll(it => it.CompareTo(assetName) == 0);
        m_Asset_Dict[assetName] = asset;

        // The batch callback runs before the per-asset callbacks for this result.
        if (m_WaitLoaded_List.Count == 0)
        {
            __DoCallback();
        }

        __DoSubCallback(assetName, asset);
    }

    /**注册回调事件**/
    public void RegisterCallBack(LoadAssetCallback callback)
    {
        m_LACallback += callback;
    }

    public void UnRegisterCallBack(LoadAssetCallback callback)
    {
        m_LACallback -= callback;
    }

    public Object GetAssetSub(string assetName)
    {
        return GetAsset(assetName);
    }

    public void LoadAssetSub(string assetName, LoadAssetSubCallback callback)
    {
        // An already loaded asset calls back immediately, and a null callback is then ignored.
        // Otherwise the callback is stored; an asset already in flight just waits, and any other
        // name is queued and issued by LoadingAsset together with anything else pending.
        if (m_Asset_Dict.ContainsKey(assetName))
        {
            if (null == callback)
            {
                return;
            }
            callback(assetName, m_Asset_Dict[assetName]);
            return;
        }


        SetMyCallBack(assetName, callback, null);

        if (IsInWaitLoadedList(assetName))
        {
            return;
        }

        LoadAsset(assetName);
        LoadingAsset();
    }

    public void LoadAssetSubAsync(string assetName, LoadAssetSubCallback callback)
    {
        AddAssetInfo(assetName, true);
        LoadAssetSub(assetName, callback);
    }

    private void SetMyCallBack(string assetName, LoadAssetSubCallback aCall, LoadAssetSubCallbackArgs bCall, params object[] args)
    {
        MyCallBack myCallBack = new MyCallBack();
        // aCall takes precedence over bCall, and with both null nothing is stored.
        if (null != aCall)
        {
            myCallBack.subCallback = aCall;
        }
        else if (null != bCall)
        {
            myCallBack.argsCallback = bCall;
            myCallBack.args = args;
        }
        else
        {
            return;
        }

        MyCallBackList curCbList = null;
        if (!m_CallBack_Dict.ContainsKey(assetName))
        {
            curCbList = new MyCallBackList();
            m_CallBack_Dict.Add(assetName, curCbList);
        }
        else
        {
            curCbList = m_CallBack_Dict[assetName];
        }
        curCbList.cbList.Add(myCallBack);
    }

    public void LoadAssetSubArgsAsync(string assetName, LoadAssetSubCallbackArgs callback, params object[] args)
    {
        AddAssetInfo(assetName, true);
        LoadAssetSubArgs(assetName, callback, args);
    }

    public void LoadAssetSubArgs(string assetName, LoadAssetSubCallbackArgs callback, params object[] args)
    {
        if (m_Asset_Dict.ContainsKey(assetName))
        {
            callback(assetName, m_Asset_Dict[assetName], args);
            return;
        }

        SetMyCallBack(assetName, null, callback,args);

        if (IsInWaitLoadedList(assetName))
        {
            return;
        }

        LoadAsset(assetName);
        LoadingAsset();
    }

    private bool IsInWaitLoadedList(string assetName)
    {
        // Linear scan using culture-sensitive CompareTo, the same comparison OnLoadedAsset uses in
        // RemoveAll.
        foreach (string it in m_WaitLoaded_List)
        {
            if (it.CompareTo(assetName) == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Like UnloadAsset, but it keeps the async flag in m_AssetInfo_Dict.
    /// </summary>
    public void UnloadAssetSub(string assetName)
    {
        m_Asset_Dict.Remove(assetName);
        AssetManager.Instance.UnloadAsset(assetName);
    }

    public void Clear()
    {
        // Releases every held asset and empties the in-flight list and the callbacks, so results
        // still arriving are released by OnLoadedAsset; the pending queue and the batch callback
        // are left as they are.
        foreach (KeyValuePair<string, Object> pair in m_Asset_Dict)
        {
            AssetManager.Instance.UnloadAsset(pair.Key);
        }
        m_Asset_Dict.Clear();
        m_AssetInfo_Dict.Clear();
        m_WaitLoaded_List.Clear();
        m_CallBack_Dict.Clear();
    }

    void OnDestroy()
    {
        // Releases everything held when the component is destroyed.
        Clear();
    }

    private void FixedUpdate2()
    {
        int a = 0;
    }

    private void AddAssetInfo(string name,bool isAsync)
    {
        m_AssetInfo_Dict[name] = isAsync;
    }

    private bool GetAssetInfo(string name)
    {
        if (m_AssetInfo_Dict.ContainsKey(name))
        {
            return m_AssetInfo_Dict[name];
        }
        return false;
    }
    private void RemoveAssetInfo(string name)
    {
        if (m_AssetInfo_Dict.ContainsKey(name))
        {
            m_AssetInfo_Dict.Remove(name);
        }
    }

}
