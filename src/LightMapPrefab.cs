/*
 * Records and restores lightmap assignments for the mesh renderers and terrain under this object.
 * Save, run from the context menu, stores the scale-offset and the near and far lightmap textures
 * of each lightmapped renderer and of the terrain. Apply runs on Awake or from the menu. It
 * matches each stored texture pair by reference against the scene's current lightmap list, appends
 * any pair it cannot find, sets each index to its match and writes the extended list back. Apply
 * relies on data produced earlier by Save.
 */
using UnityEngine;
using System.Collections.Generic;

public class LightMapPrefab : MonoBehaviour
{
    [ContextMenu("Apply")]
    public void Apply()
    {
        LightmapData[] lightmaps = LightmapSettings.lightmaps;

        List<LightmapData> lightmapList = new List<LightmapData>();
        // A null scene list is treated as empty, so every stored pair is then appended.
        if (lightmaps != null) lightmapList.AddRange(lightmaps);
        if (terrain != null)
        {
            terrain.lightmapScaleOffset = terrainRendererInfo.lightmapOffsetScale;
            int lightIndex = -1;
            // The scan does not break, so when the same pair appears twice the last index wins.
            for (int i = 0; i < lightmapList.Count; i++)
            {
                LightmapData lightmapData = lightmapList[i];
                if (lightmapData.lightmapFar == terrainRendererInfo.lightmapFar && lightmapData.lightmapNear == terrainRendererInfo.lightmapNear)
                {
                    lightIndex = i;
                }
            }

            if (lightIndex == -1)
            {
                LightmapData lightmapData = new LightmapData();
                lightmapData.lightmapFar = terrainRendererInfo.lightmapFar;
                lightmapData.lightmapNear = terrainRendererInfo.lightmapNear;
                // A new pair goes at the end, so its index is the old count: with 3 existing
                // lightmaps it gets 3 and the count becomes 4.
                lightIndex = lightmapList.Count;
                lightmapList.Add(lightmapData);
            }

            terrain.lightmapIndex = lightIndex;
        }
        foreach (RendererInfo data in m_RendererInfo)
        {
            // Entries whose renderer reference is now null are skipped.
            if (data.renderer == null) continue;
            data.renderer.lightmapScaleOffset = data.lightmapOffsetScale;
            int lightIndex = -1;
            for (int i = 0; i < lightmapList.Count; i++)
            {
                LightmapData lightmapData = lightmapList[i];
                if (lightmapData.lightmapFar == data.lightmapFar && lightmapData.lightmapNear == data.lightmapNear)
                {
                    lightIndex = i;
                }
            }
            if (lightIndex == -1)
            {
                LightmapData lightmapData = new LightmapData();
                lightmapData.lightmapFar = data.lightmapFar;
                lightmapData.lightmapNear = data.lightmapNear;
                lightIndex = lightmapList.Count;
                lightmapList.Add(lightmapData);
            }
            data.renderer.lightmapIndex = lightIndex;
        }
        // Assigning the array back makes the appended entries exist in the scene, and the indices
        // set above refer into this array.
        LightmapSettings.lightmaps = lightmapList.ToArray();
    }

    [ContextMenu("Save")]
    public void Save()
    {
        m_RendererInfo = new List<RendererInfo>();
        var renderers = this.GetComponentsInChildren<MeshRenderer>();
        foreach (var renderer in renderers)
        {
            // Index -1 means the renderer is not lightmapped, so nothing is recorded for it.
            if (renderer.lightmapIndex != -1)
            {
                LightmapData lightmapData = LightmapSettings.lightmaps[renderer.lightmapIndex];
                RendererInfo info = new RendererInfo();
                info.renderer = renderer;
                info.lightmapOffsetScale = renderer.lightmapScaleOffset;
                info.lightmapNear = lightmapData.lightmapNear;
                info.lightmapFar = lightmapData.lightmapFar;
                m_RendererInfo.Add(info);
            }

        }

        // Only the first terrain found among the children is recorded.
        terrain = this.GetComponentInChildren<Terrain>();
        if (terrain != null)
        {
            LightmapData lightmapData = LightmapSettings.lightmaps[terrain.lightmapIndex];
            terrainRendererInfo = new RendererInfo();
            terrainRendererInfo.lightmapOffsetScale = terrain.lightmapScaleOffset;
            terrainRendererInfo.lightmapNear = lightmapData.lightmapNear;
            terrainRendererInfo.lightmapFar = lightmapData.lightmapFar;
        }
    }

    void Awake()
    {
        Apply();
    }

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
}
