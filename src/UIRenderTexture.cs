/*
 * Renders m_Camera into a 640 by 1136 render texture with a 24-bit depth buffer and shows it on
 * this object's UITexture. The texture is released when the object is destroyed.
 */
using UnityEngine;

public class UIRenderTexture : MonoBehaviour {
	private UITexture m_UITexture = null;
	private RenderTexture m_RenderTexture = null;
	public Camera m_Camera = null;

	// Use this for initialization
	void Start () {
		m_UITexture = GetComponent<UITexture> ();
		// If either piece is missing, no texture is created, so OnDestroy has nothing to release.
		if (m_UITexture == null) {
			GameLogger.LogError("UIRenderTexture need UITexture component!");
			return;
		}
		if(null == m_Camera) {
			GameLogger.LogError("UIRenderTexture need Camera component!");
			return;
		}
		SetRenderTexture ();
	}

	private void SetRenderTexture () {
		m_RenderTexture = new RenderTexture (640, 1136, 24);
		m_RenderTexture.Create ();
		m_UITexture.mainTexture = m_RenderTexture;
		m_Camera.targetTexture = m_RenderTexture;
	}

	private void OnDestroy() {
		if (m_RenderTexture != null) {
			m_RenderTexture.Release();
		}
	}
}
