/*
 * Holds the selected HomeEntity and a string key-value store. SetString overwrites an existing
 * key; GetString returns string.Empty for a missing key, so an absent key and a stored empty
 * string look the same.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIEntitySelectCtrl : MonoBehaviour 
{
    public HomeEntity m_CurEntity = null;
    Dictionary<string, string> m_StrDict = new Dictionary<string, string>();
    void Start2()
    {
    }

    public void SetString(string k, string v)
    {
        m_StrDict[k] = v;
    }

    public string GetString(string k)
    {
        if (m_StrDict.ContainsKey(k))
        {
            return m_StrDict[k];
        }
        return string.Empty;
    }

    void Update2()
    {
       
    }
}
