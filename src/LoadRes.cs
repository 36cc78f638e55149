/*
 * Small holders for asset bundle bookkeeping. One pairs a loaded object with its bundle; the other
 * pairs a bundle with a reference count that starts at 1 for its creator.
 */
using System;
using UnityEngine;

/// <summary>
/// AB对象引用信息
/// </summary>
public class ABObjRef
{
    public UnityEngine.Object obj;
    public AssetBundle ab;

    public ABObjRef(UnityEngine.Object _obj, AssetBundle _ab)
    {
        ab = _ab;
        obj = _obj;
    }
}

/// <summary>
/// AB自己的引用
/// </summary>
public class ABRefCount
{
    public AssetBundle ab;
    public int refCount;
    public ABRefCount(AssetBundle _ab)
    {
        ab = _ab;
        refCount = 1;
    }
}
