/*
 * Carries out one asset load at a time for AssetManager, running the work as a coroutine on
 * AssetManager.Instance. IsFree is cleared when a start method runs and set again only after the
 * callback, so the pool sees the request as busy during the callback. GlobalDefine.IsUseResources
 * makes both start methods load from Resources; otherwise the bundle manager is used synchronously
 * or asynchronously. Each callback call passes null as the error string, and a missing asset
 * arrives as a null object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AssetBundle加载类
/// </summary>
public class AssetRequest
{
    public delegate void RequestCallback(string assetPath, Object asset, AssetRequest request, string error);

    /// <summary>
    /// Read by AssetManager.GetFreeRequest; true means this request can take a new load.
    /// </summary>
    public bool IsFree = true;

    public AssetRequest()
    {
        IsFree = true;
    }

    /// <summary>
    /// 同步加载
    /// </summary>
    /// <param name="assetPath"></param>
    /// <param name="callback"></param>
    public void StartRequest(string assetPath, RequestCallback callback)
    {
        MyProfiler.BeginSample("AssetRequest::StartRequest()" + assetPath);

        IsFree = false;
        if (GlobalDefine.IsUseResources == true)
        {
            AssetManager.Instance.StartCoroutine(RequestRes(assetPath, callback));
        }
        else
        {
            // Unity runs a coroutine up to its first yield inside StartCoroutine, so RequestSync
            // invokes its callback before StartRequest returns.
            AssetManager.Instance.StartCoroutine(RequestSync(assetPath, callback));
        }

        MyProfiler.EndSample();
    }

    /// <summary>
    /// 异步AssetBundle加载
    /// </summary>
    /// <param name="assetPath"></param>
    /// <param name="callback"></param>
    public void StartRequestAsync(string assetPath, RequestCallback callback)
    {
        MyProfiler.BeginSample("AssetRequest::StartRequestAsync()" + assetPath);

        IsFree = false;
        if (GlobalDefine.IsUseResources == true)
        {
            AssetManager.Instance.StartCoroutine(RequestRes(assetPath, callback));
        }
        else
        {
            AssetManager.Instance.StartCoroutine(RequestAsync(assetPath, callback));
        }

        MyProfiler.EndSample();
    }

    /// <summary>
    /// 主工程从res目录下异步加载资源
    /// </summary>
    /// <param name="assetPath"></param>
    /// <param name="callbackFunc"></param>
    private IEnumerator RequestRes(string assetPath, RequestCallback callbackFunc)
    {
        // Waits one frame before loading, so this path never invokes the callback inside the start
        // method.
        yield return 0;
        ResourceRequest rr = Resources.LoadAsync(assetPath);
        yield return rr;
        if (rr.isDone == false)
        {
            yield return 0;
        }
        else
        {
            if (rr.asset == null)
            {
                Debug.LogError("加载资源失败, 请确认资源是否存在: " + assetPath);
            }
            // A null asset is still passed on; AssetManager.OnLoadAsset treats it as a failed
            // load.
            callbackFunc(assetPath, rr.asset, this, null);
            this.IsFree = true;
        }
    }

    /// <summary>
    /// 从AssetBundle同步加载
    /// </summary>
    /// <param name="assetPath"></param>
    /// <param name="callbackFunc"></param>
    private IEnumerator RequestSync(string assetPath, RequestCallback callbackFunc)
    {
        Object obj = Singleton<AssetBundleManager>.Instance.GetAsset(assetPath);
        if (null == obj)
        {
            Debug.LogError("加载资源失败, 请确认资源是否存在: " + assetPath);
        }
        callbackFunc(assetPath, obj, this, null);
        this.IsFree = true;
        yield return 0;
    }

    /// <summary>
    /// 从AssetBundle异步加载
    /// </summary>
    /// <param name="assetPath"></param>
    /// <param name="callbackFunc"></param>
    private IEnumerator RequestAsync(string assetPath, RequestCallback callbackFunc)
    {
        // Carrier that GetAssetAsync fills; its m_Obj is read only after the yielded value has
        // completed.
        YieldArg ya = new YieldArg();
        yield return Singleton<AssetBundleManager>.Instance.GetAssetAsync(assetPath, ya);
        Object obj = ya.m_Obj;
        if (null == obj)
        {
            Debug.LogError("加载资源失败, 请确认资源是否存在: " + assetPath);
        }
        callbackFunc(assetPath, obj, this, null);
        this.IsFree = true;
        yield return 0;
    }
}
