/*
 * Keeps a UI arrow at a point minDistance from source toward target, mapped from world space into
 * the UI camera's space, and turns it to point at the target; Init must run before Update.
 */
using UnityEngine;

public class EffectArrowRotateToTarget : MonoBehaviour {

	GameObject source;
	GameObject target;
	float minDistance;

	public void Init(GameObject source, GameObject target, float minDistance)
	{
		this.source = source;
		this.target = target;
		this.minDistance = minDistance;
	}

	// Update is called once per frame
	void Update () {
		// 暂时取英雄的高度
		Vector3 _lookAtPosition = new Vector3(target.transform.position.x, source.transform.position.y, target.transform.position.z);
		// Steps at most minDistance toward the target: source (0,0,0), target (10,0,0) and
		// minDistance 2 give (2,0,0), while a closer target is reached outright.
		Vector3 _pos = Vector3.MoveTowards(source.transform.position, _lookAtPosition, minDistance);
		Vector3 screenPoint = Camera.main.WorldToScreenPoint(_pos);
		screenPoint.z = 0;
		// Zero screen depth puts the arrow on the UI camera's near plane, matching the look point
		// computed below.
		transform.position =  UICamera.mainCamera.ScreenToWorldPoint(screenPoint);

		Vector3 lookToScreenPoint = Camera.main.WorldToScreenPoint(_lookAtPosition);
		lookToScreenPoint.z = 0;
		transform.LookAt(UICamera.mainCamera.ScreenToWorldPoint(lookToScreenPoint));
		// After aiming, adds a fixed 50° roll about the local z axis.
		transform.Rotate (0, 0, 50);
	}
}
