/*
 * Copies a lightmap mode and fog settings from a config asset into the global render settings, at
 * Start or from the context menu.
 */
using UnityEngine;


public class LightMapSetting : MonoBehaviour {

    public LightMapConfig m_config;

    [ContextMenu("Apply")]
    void Apply()
    {
        LightmapSettings.lightmapsMode = this.m_config.lightmapsMode;

        LightMapConfig.FogInfo fogInfo = this.m_config.fogInfo;
            RenderSettings.fog = fogInfo.fog;
            // Mode, color, distances and density are written only when fog is on, so with fog off
            // the previous values remain.
            if (RenderSettings.fog)
            {
                RenderSettings.fogMode = fogInfo.fogMode;
                RenderSettings.fogColor = fogInfo.fogColor;
                RenderSettings.fogStartDistance = fogInfo.fogStartDistance;
                RenderSettings.fogEndDistance = fogInfo.fogEndDistance;
                RenderSettings.fogDensity = fogInfo.fogDensity;
            }
    }

    void Start()
    {
        Apply();
    }


}
