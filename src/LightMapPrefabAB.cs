/*
 * Records the lightmap textures and scale-offsets of child mesh renderers and one terrain, and
 * reapplies them in Awake so the baked lighting can be restored wherever the object is loaded.
 * Save captures the data from the editor context menu. Apply rebuilds LightmapSettings.lightmaps
 * by matching or appending the recorded textures and points each renderer at its entry. Apply,
 * Save and Awake all return early when GlobalDefine.IsUsePrefab is true.
 */
using UnityEngine;

using System.Collections.Generic;

public class LightMapPrefabAB : MonoBehaviour
{

    /// <summary>
    /// Serializable so the list and the terrain entry are stored with the component. The two
    /// textures mirror a LightmapData entry.
    /// </summary>
    [System.Serializable]
    public struct RendererInfo
    {
        public Renderer renderer;
        public Texture2D lightmapNear;
        public Texture2D lightmapFar;
        public Vector4 lightmapOffsetScale;
    }

    public List<RendererInfo> m_RendererInfo;
    public Terrain terrain;
    public RendererInfo terrainRendererInfo;

    [ContextMenu("Apply")]
    public void Apply()
    {
        if (GlobalDefine.IsUsePrefab)
        {
            return;
        }
        // Starts from the scene's current lightmaps so existing entries keep their indexes.
        LightmapData[] aryLightmapData = LightmapSettings.lightmaps;
        List<LightmapData> lstRealLightmapData = new List<LightmapData>();
        if (aryLightmapData != null)
        {
            lstRealLightmapData.AddRange(aryLightmapData);
        }

        if (terrain != null)
        {
            int nIndex = -1;

            for (int i = 0; i < lstRealLightmapData.Count; i++)
            {
                LightmapData lightData = lstRealLightmapData[i];
                // Both textures are compared by reference; if several entries match, the last one
                // wins because the loop does not break.
                if (lightData.lightmapFar == terrainRendererInfo.lightmapFar &&
                    lightData.lightmapNear == terrainRendererInfo.lightmapNear)
                {
                    nIndex = i;
                }
            }

            // With no match, a new entry is appended, so its index is the count before the add: 3
            // existing maps give index 3.
            if (nIndex == -1)
            {
                LightmapData rendererLightData = new LightmapData();
                rendererLightData.lightmapFar = terrainRendererInfo.lightmapFar;
                rendererLightData.lightmapNear = terrainRendererInfo.lightmapNear;
                nIndex = lstRealLightmapData.Count;
                lstRealLightmapData.Add(rendererLightData);
            }

            terrain.lightmapIndex = nIndex;
            terrain.lightmapScaleOffset = terrainRendererInfo.lightmapOffsetScale;
        }



        foreach (var e in m_RendererInfo)
        {
            int nIndex = -1;

            for (int i = 0; i < lstRealLightmapData.Count; i++)
            {
                LightmapData lightData = lstRealLightmapData[i];
                if (lightData.lightmapFar == e.lightmapFar &&
                    lightData.lightmapNear == e.lightmapNear)
                {
                    nIndex = i;
                }
            }

            if (nIndex == -1)
            {
                LightmapData rendererLightData = new LightmapData();
                rendererLightData.lightmapFar = e.lightmapFar;
                rendererLightData.lightmapNear = e.lightmapNear;
                nIndex = lstRealLightmapData.Count;
                lstRealLightmapData.Add(rendererLightData);
            }

            // e is a copy of the struct, but renderer is a reference, so this sets the real
            // Renderer's index.
            e.renderer.lightmapIndex = nIndex;
            e.renderer.lightmapScaleOffset = e.lightmapOffsetScale;
        }

        // Written back once at the end; until then, indexes assigned above may point past the old
        // array's length.
        LightmapSettings.lightmaps = lstRealLightmapData.ToArray();
    }

    [ContextMenu("Save")]
    public void Save()
    {
        if (GlobalDefine.IsUsePrefab)
        {
            return;
        }
        // Replaces the earlier list so renderers that were removed or no longer lightmapped are
        // not kept.
        m_RendererInfo = new List<RendererInfo>();
        MeshRenderer[] aryAllRenderer = GetComponentsInChildren<MeshRenderer>();

        foreach (var e in aryAllRenderer)
        {
            // Index -1 means the renderer is not lightmapped. Any other index is looked up in the
            // current LightmapSettings.
            if (e.lightmapIndex != -1)
            {
                LightmapData lightData = LightmapSettings.lightmaps[e.lightmapIndex];

                RendererInfo info = new RendererInfo();
                info.renderer = e;
                info.lightmapOffsetScale = e.lightmapScaleOffset;
                info.lightmapNear = lightData.lightmapNear;
                info.lightmapFar = lightData.lightmapFar;

                m_RendererInfo.Add(info);
            }
        }


        // Only the first Terrain found among the children is recorded.
        terrain = GetComponentInChildren<Terrain>();

        // A terrain with an index of -1 is not lightmapped, so it is not recorded either.
        if (terrain != null && terrain.lightmapIndex == -1)
        {
            terrain = null;
        }

        if (terrain != null)
        {
            LightmapData lightData = LightmapSettings.lightmaps[terrain.lightmapIndex];
            terrainRendererInfo = new RendererInfo();
            terrainRendererInfo.lightmapOffsetScale = terrain.lightmapScaleOffset;
            terrainRendererInfo.lightmapNear = lightData.lightmapNear;
            terrainRendererInfo.lightmapFar = lightData.lightmapFar;
        }
    }

    void Awake()
    {
        if (GlobalDefine.IsUsePrefab)
        {
            return;
        }
        Apply();
    }
}
