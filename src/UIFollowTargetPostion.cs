/*
 * Makes a UI object follow a Target each frame. It either projects the target's world position
 * through the main camera onto the UI camera, or offsets its own starting local position by the
 * target's local position scaled per axis by Ratio. When Target is unset, Start looks it up by
 * TargetGameObjectName.
 */
using UnityEngine;

public class UIFollowTargetPostion : MonoBehaviour 
{
	public Transform Target;
	public Vector3 Ratio = Vector3.one;

	public string TargetGameObjectName = string.Empty;

	public bool isWorldCameraToUI;
	public float disAntiShake;
	private Vector3 startPos;

	void Start () 
	{
		startPos = transform.localPosition;
		if (Target == null && TargetGameObjectName != string.Empty)
		{
			GameObject go = GameObject.Find(TargetGameObjectName);
			if (go != null)
			{
				Target = go.transform;
			}	
		}
	}
  
	
	// Update is called once per frame
	void Update () {
		if(Target!=null)
		{
			if (isWorldCameraToUI)
			{
				Vector3 pos = Camera.main.WorldToScreenPoint(Target.position);
				pos.z = 0;
				Vector3 uiPos = UICamera.mainCamera.ScreenToWorldPoint(pos);
								
				// A disAntiShake of zero or less follows every frame; a positive value ignores
				// moves up to that distance, e.g. 0.01 skips jitter smaller than 0.01 world units.
				if (disAntiShake <= 0)
				{
					transform.position = uiPos;
				}
				else if (Vector3.Distance(transform.position, uiPos) > disAntiShake)
				{				
					transform.position = uiPos;
				}
			}
			else
			{
				// For example, startPos (0,0,0), Ratio (0.5,1,1) and a target at local (10,4,0)
				// place this object at (5,4,0).
				transform.localPosition = startPos + new Vector3(Target.localPosition.x*Ratio.x, Target.localPosition.y*Ratio.y, Target.localPosition.z*Ratio.z);
			}
		}
	}
}
