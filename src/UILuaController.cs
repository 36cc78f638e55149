/*
 * Binds a GameObject to a Lua object whose callbacks drive its lifecycle. Awake runs Init, which
 * calls the global Lua table LuaObjGenerate's GenerateObj with m_LuaFileName and this component.
 * It then runs m_AwakeFunc, so an awake callback only fires if it was set before or during
 * GenerateObj. Start, FixedUpdate and OnDestroy run their callbacks when set, and OnDestroy
 * disposes them afterwards. The component also stores arbitrary values by string key and exposes
 * inspector transforms by index or key.
 */
using System;
using System.Collections.Generic;
using LuaFramework;
using LuaInterface;
using UnityEngine;

public class UILuaController : MonoBehaviour
{
    // 必须以 Asset 目录下，lua 路径为基础
    public string m_LuaFileName;
    public Transform[] m_ArrTransform;
    public Pair[] m_arrPair;
    private Dictionary<string, object> m_ObjDict = new Dictionary<string, object>();
    private LuaFunction m_AwakeFunc;
    private LuaFunction m_StartFunc;
    private LuaFunction m_OnDestroyFunc;
    private LuaFunction m_TransmitTableFunc;
    private LuaFunction m_FixedUpdateFunc;

    [Serializable]
    public class Pair
    {
        public string m_key;
        public Transform m_transform;
    }

    public void SetAwakeFunc(LuaFunction func)
    {
        m_AwakeFunc = func;
    }
    public void SetStartFunc(LuaFunction func)
    {
        m_StartFunc = func;
    }
    public void SetDestroyFunc(LuaFunction func)
    {
        m_OnDestroyFunc = func;
    }
    public void SetFixedUpdateFunc(LuaFunction func)
    {
        m_FixedUpdateFunc = func;
    }
    public void SetTransmitTableFunc(LuaFunction func)
    {
        m_TransmitTableFunc = func;
    }
    public void TransmitObjs(object[] args)
    {
        // Requires SetTransmitTableFunc to have been called first, since the field is used without
        // a null check.
        this.m_TransmitTableFunc.Call(args);
    }

    private Dictionary<string, UnityEngine.Transform> m_TransformDict;

    private void Init()
    {
        // With no file name no Lua object is built, so no callbacks are set and the component only
        // serves transforms and stored objects.
        if(string.IsNullOrEmpty(m_LuaFileName)) return;

        LuaTable typerHandle = LuaManager.Instance.Lua.GetTable("LuaObjGenerate",true);
        LuaFunction GenerateObj = typerHandle.GetLuaFunction("GenerateObj");
        GenerateObj.Call(m_LuaFileName, this);
    }

    protected void Awake()
    {
        Init();
        Pair2Dic();
        if (null != m_AwakeFunc)
        {
            m_AwakeFunc.Call(gameObject);
        }
    }

    private void Start()
    {
        if (null != m_StartFunc)
        {
            m_StartFunc.Call();
        }
    }
    
    private void FixedUpdate()
    {
        if (null != m_FixedUpdateFunc)
        {
            m_FixedUpdateFunc.Call();
        }
    }

    protected void OnDestroy()
    {
        // Stored objects are dropped first, then the destroy callback runs before any function is
        // disposed, so it can still rely on the others.
        m_ObjDict.Clear();
        
        if (null != m_OnDestroyFunc)
        {
            m_OnDestroyFunc.Call();
        }
        
        if (null != m_AwakeFunc)
        {
            m_AwakeFunc.Dispose();
        }

        if (null != m_StartFunc)
        {
            m_StartFunc.Dispose();
        }

        if (null != m_OnDestroyFunc)
        {
            m_OnDestroyFunc.Dispose();
        }
        
        if (null != m_FixedUpdateFunc)
        {
            m_FixedUpdateFunc.Dispose();
        }
        Util.ClearMemory();
    }

    public Transform GetTransform(int index)
    {
        return m_ArrTransform[index];
    }

    public void SetObject(string k,object v)
    {
        this.m_ObjDict[k] = v;
    }

    public object GetObject(string k)
    {
        // A missing key returns null rather than throwing, unlike GetTransform(string).
        if(this.m_ObjDict.ContainsKey(k))
            return this.m_ObjDict[k];

        return null;
    }

    public Transform GetTransform(string key)
    {
        return m_TransformDict[key];
    }

    void Pair2Dic()
    {
        m_TransformDict = new Dictionary<string, Transform>();
        foreach (var pair in m_arrPair)
        {
            // Dictionary.Add throws on a repeated key, so every m_key must be unique.
            m_TransformDict.Add(pair.m_key, pair.m_transform);
        }
    }
}
