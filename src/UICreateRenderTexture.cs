/*
 * Creates a 640x1136 render texture with a 16-bit depth buffer, makes the assigned camera render
 * into it, and shows it on this object's UITexture. The texture is released on destroy.
 */
using UnityEngine;

public class UICreateRenderTexture : MonoBehaviour
{

    public Camera camera;

    private RenderTexture myTexture;

    // Use this for initialization
    void Start()
    {
        UITexture tex = transform.GetComponent<UITexture>();

        // Nothing is created unless both the camera and the UITexture exist; OnDestroy then has
        // nothing to release.
        if (camera != null && tex != null)
        {
            myTexture = new RenderTexture(640, 1136, 16);
            myTexture.Create();
            tex.mainTexture = myTexture;
            camera.targetTexture = myTexture;
        }
    }

    void OnDestroy()
    {
        if (myTexture != null)
        {
            myTexture.Release();
        }
    }
}
