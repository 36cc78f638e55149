using System;
using UnityEngine;


/// <summary>
/// Asset holding the lightmap mode and fog values that LightMapSetting applies.
/// </summary>
public class LightMapConfig : ScriptableObject {
    /// <summary>
    /// LightMapMode
    /// (http://docs.unity3d.com/Documentation/ScriptReference/LightmapSettings-lightmapsMode.html)
    /// </summary>
    public LightmapsMode lightmapsMode;

    /// <summary>
    /// fog
    /// </summary>
    public FogInfo fogInfo;


    //NOTE:
    //If you change the Light Color or Intensity of a currently lightmapped light, 
    //the lightmap will become inconsistent with the current scene lighting and 
    //shadows will look incorrect. However, this will only affect the lightmapped 
    //lighting. Dynamic objects will be lit by the new light settings.


    #region FogInfo
    //http://docs.unity3d.com/Documentation/ScriptReference/RenderSettings.html
    //Fog is also applied by objects that use the Transparent, Sprites and Particles shaders.
    [Serializable]
    public struct FogInfo
    {
        /// <summary>
        /// When fog is false, the other fields are not applied and RenderSettings keeps its earlier
        /// fog values.
        /// </summary>
        public bool fog;
        public FogMode fogMode;
        public Color fogColor;
        /// <summary>
        /// Start and end distances drive Linear fog; density drives the Exponential modes.
        /// </summary>
        public float fogStartDistance;
        public float fogEndDistance;
        public float fogDensity;
    }
    #endregion


}
