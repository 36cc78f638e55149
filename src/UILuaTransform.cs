/*
 * Holds inspector-assigned transforms for lookup by index or by key. Awake replaces the initial
 * empty dictionary with one built from m_arrPair, so keyed lookups only find entries after Awake
 * has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILuaTransform : MonoBehaviour
{
   
    public Transform[] m_arrTransform;
    public Pair[] m_arrPair;

    [Serializable]
    public class Pair
    {
        public string m_key;
        public Transform m_transform;
    }

    public Dictionary<string, Transform> m_dicTransform = new Dictionary<string, Transform>();

    public Transform GetTransform(int index)
    {
        return m_arrTransform[index];
    }

    public Transform GetTransform(string key)
    {
        return m_dicTransform[key];
    }

    void Pair2Dic()
    {
        m_dicTransform = new Dictionary<string, Transform>();
        foreach (var pair in m_arrPair)
        {
            // A repeated key makes Add throw, so Awake stops partway with only the earlier pairs
            // added.
            m_dicTransform.Add(pair.m_key, pair.m_transform);
        }
    }

    void Awake()
    {
        Pair2Dic();
    }
}
