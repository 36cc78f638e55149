/*
 * Scales the object so a 640×1136 layout stretches to the screen, corrected by UIRoot's pixel-size
 * adjustment.
 */
using UnityEngine;

public class EffectAdjustScreen : MonoBehaviour {

	void Start()
	{
		float pxRatio = UIRoot.GetPixelSizeAdjustment(gameObject);
		float scaleW = (float)Screen.width * pxRatio / 640f;
		float scaleH = (float)Screen.height * pxRatio / 1136f;
		transform.localScale = new Vector3(scaleW, scaleH, 1);
	}
}
