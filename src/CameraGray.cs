/*
 * Applies a grayscale post effect to the camera image, using a shader loaded asynchronously
 * through the battle level's asset loader. Start requests the shader, and the load callback builds
 * the material from it. OnRenderImage then blits through that material with the gray amount set.
 * Until the material exists, it copies the image unchanged.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraGray : MonoBehaviour
{
	private Material curMaterial;
	private RenderTexture accumTexture;


	public float grayScaleAmount = 1.0f;

	private AssetLoader m_AssetLoader;

	// Use this for initialization
	void Start () 
	{
		if(!SystemInfo.supportsImageEffects)
		{
			// Without image-effect support the component disables itself, so OnRenderImage stops
			// running.
			enabled = false;
			return;
		}
		if(null == curMaterial)
		{
			m_AssetLoader = LevelBattle.getInstance().m_assetLoader;
			if(null == m_AssetLoader)
			{
				GameLogger.LogError("[CameraGray] Start() error: can not find AssetLoader");
				return;
			}
			m_AssetLoader.LoadAssetSub("Shaders/CameraGray", LoadShaderCallback);
		}
	}

	void LoadShaderCallback(string assetName, Object obj)
	{
		if(null == obj)
		{
			GameLogger.LogError("[CameraGray] LoadShaderCallback() error: can not find shader:" + assetName);
			return;
		}
		Shader curShader = (Shader)obj;
		curMaterial = new Material(curShader);
	}

	void OnRenderImage(RenderTexture sourceTexture, RenderTexture destTexture)
	{
		if(curMaterial != null)
		{
			curMaterial.SetFloat("_LuminosityAmount", grayScaleAmount);
			Graphics.Blit (sourceTexture, destTexture, curMaterial);
		}
		else
			Graphics.Blit(sourceTexture, destTexture);
	}
		
	void Update2()
	{
		grayScaleAmount = Mathf.Clamp (grayScaleAmount, 0.0f, 1.0f);
	}
	void OnDisable()
	{
	}
}
