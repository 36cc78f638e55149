/*
 * Forwards this component's Awake, Start and OnDestroy to same-named functions in the Lua module
 * m_luaModule. Inspector-assigned transforms are exposed by index or by key. Awake builds the key
 * dictionary before calling Lua's Awake, so keyed lookups already work inside that Lua function.
 */
using System;
using System.Collections.Generic;
using LuaFramework;
using UnityEngine;

public class UILuaBehaviour :  MonoBehaviour
{
    // 必须以 Asset 目录下，lua 路径为基础
    public string m_luaModule;
    public Transform[] m_arrTransform;
    public Pair[] m_arrPair;

    [Serializable]
    public class Pair
    {
        public string m_key;
        public Transform m_transform;
    }

    private Dictionary<string, Transform> m_dicTransform;
    
    protected void Awake()
    {
        Pair2Dic();
        Util.CallMethod(m_luaModule, "Awake", gameObject);
    }

    protected void Start()
    {
        Util.CallMethod(m_luaModule, "Start");
    }

    protected void OnDestroy()
    {
        Util.CallMethod(m_luaModule, "OnDestroy");
        // Lua's OnDestroy runs first, then memory is cleared.
        Util.ClearMemory();
    }

    public Transform GetTransform(int index)
    {
        return m_arrTransform[index];
    }

    public Transform GetTransform(string key)
    {
        // An unknown key throws KeyNotFoundException rather than returning null.
        return m_dicTransform[key];
    }


    void Pair2Dic()
    {
        m_dicTransform = new Dictionary<string, Transform>();
        foreach (var pair in m_arrPair)
        {
            // Dictionary.Add throws on a repeated key, so every m_key in m_arrPair must be unique.
            m_dicTransform.Add(pair.m_key, pair.m_transform);
        }
    }
}
