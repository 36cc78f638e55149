/*
 * Deactivates its game object at start unless the platform manager reports an iPhone X.
 */
using UnityEngine;

public class AdjustIphoneX : MonoBehaviour
{

	void Start()
	{
		if(!PlatformMrg.getInstance().isIphoneX())
		{
			gameObject.SetActive(false);
		}
	}

}
