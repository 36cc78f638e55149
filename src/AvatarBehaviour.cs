using System.Collections.Generic;
using UnityEngine;

// Dresses a character from parts, one part per slot (AvatarPartsType). m_dicParts maps each
// part worn to the object made from it (null until generated). Made objects go on the layer
// LayerName when it names one. m_bMan is the character's sex, kept for Lua.
public class AvatarBehaviour : MonoBehaviour
{
    public Dictionary<AvatarParts, GameObject> m_dicParts = new Dictionary<AvatarParts, GameObject>();
    public string LayerName;
    public bool m_bMan;

    public GameObject GetPart(AvatarPartsType type)
    {
        AvatarParts parts = find(type);
        return parts == null ? null : m_dicParts[parts];
    }

    private AvatarParts find(AvatarPartsType type)
    {
        foreach (AvatarParts parts in m_dicParts.Keys)
        {
            if (parts.m_type == type)
            {
                return parts;
            }
        }
        return null;
    }

    // Wears the part in place of whatever its slot held, and makes its object.
    public void Dress(AvatarParts parts)
    {
        UnDress((int)parts.m_type);
        m_dicParts[parts] = null;
        Generate(parts);
    }

    // Loads the asset at path through this object's AssetLoader, wears it in slot type, then
    // calls back with the asset and args.
    public void Dress(int type, string path, string point, string name, AssetLoader.LoadAssetSubCallbackArgs callback, params object[] args)
    {
        AvatarParts parts = new AvatarParts { m_type = (AvatarPartsType)type, m_path = path, m_point = point, m_name = name };
        AssetLoader loader = GetComponent<AssetLoader>();
        if (loader == null)
        {
            loader = gameObject.AddComponent<AssetLoader>();
        }
        loader.LoadAssetSubArgs(path, (assetName, obj, a) =>
        {
            parts.m_asset = obj;
            Dress(parts);
            if (callback != null)
            {
                callback(assetName, obj, a);
            }
        }, args);
    }

    public void UnDress(AvatarParts parts)
    {
        GameObject go;
        if (parts != null && m_dicParts.TryGetValue(parts, out go))
        {
            m_dicParts.Remove(parts);
            Clear(go);
        }
    }

    public void UnDress(int type)
    {
        UnDress(find((AvatarPartsType)type));
    }

    // Remakes every part worn, for example after LayerName changed.
    public void Apply()
    {
        foreach (AvatarParts parts in new List<AvatarParts>(m_dicParts.Keys))
        {
            Clear(m_dicParts[parts]);
            Generate(parts);
        }
    }

    // Makes the part's object from its loaded asset and hangs it on its point at the local
    // origin. A part whose asset is not loaded yet stays without an object.
    public void Generate(AvatarParts parts)
    {
        if (parts.m_asset == null)
        {
            return;
        }
        GameObject go = Instantiate(parts.m_asset) as GameObject;
        if (go == null)
        {
            return;
        }
        Transform parent = string.IsNullOrEmpty(parts.m_point) || parts.m_point == "nil" ? null : transform.Find(parts.m_point);
        go.transform.SetParent(parent ? parent : transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        if (!string.IsNullOrEmpty(parts.m_name))
        {
            go.name = parts.m_name;
        }
        int layer = string.IsNullOrEmpty(LayerName) ? -1 : LayerMask.NameToLayer(LayerName);
        if (layer >= 0)
        {
            foreach (Transform t in go.GetComponentsInChildren<Transform>())
            {
                t.gameObject.layer = layer;
            }
        }
        m_dicParts[parts] = go;
    }

    // Destroys a part's made object.
    public void Clear(GameObject go)
    {
        if (go)
        {
            Destroy(go);
        }
    }
}
