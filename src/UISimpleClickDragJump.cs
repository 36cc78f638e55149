/*
 * Turns a press and drag on a UI area into player movement, and a quick flick into a jump. While
 * the area is pressed, LateUpdate drives PVXInput every frame in PVX battles, or PlayerInput at
 * most once per inputMoveInterval otherwise. OnDragStart records the time and the hit point in the
 * joystick base's local space. OnDragEnd compares both with the release to decide whether to turn
 * and jump.
 */
using UnityEngine;
using Game;
using Object = UnityEngine.Object;

public class UISimpleClickDragJump : MonoBehaviour
{
	public UISimpleJoystick Joy;

	private bool bPress = false;
	private float timer;
	private float timerMove = 0;

	private Vector3 hitLocalPostion;
	
	public void OnPress(bool b)
	{
		bPress = b;
		if(b)
		{
			// Zeroing timerMove on press makes the first interval check pass at once, so movement
			// starts without waiting.
			timerMove = 0;
		}
	}
	
	void LateUpdate()
	{
		if(bPress)
		{
			if (LevelBattle.getInstance().PVX_BATTLE)
			{
				PVXInput._instance.DoLateUpdate(false);
			}
			else if (Time.fixedTime - timerMove > PlayerInput._instance.inputMoveInterval)
			{
				// For example, with inputMoveInterval 0.1, PlayerInput runs at most ten times per
				// second while held.
				timerMove = Time.fixedTime;
				
				if (PlayerInput._instance.GetEnableState())
				{
					
					PlayerInput._instance.DoLateUpdate(	false);
				}
				
			}
		}
	}
	public void OnDragStart()
	{
		timer = Time.fixedTime;
		hitLocalPostion = Joy.JoystickBase.worldToLocalMatrix.MultiplyPoint(UICamera.lastHit.point);
	}

	public void OnDragEnd()
	{
		if (!PlayerInput._instance.GetEnableState())
		{
			return;
		}
	
		float interval =  Time.fixedTime - timer;
		
		// A drag shorter than SkipTime counts as a flick; e.g. with SkipTime 0.3, a 0.2-second
		// drag jumps while a 0.5-second drag does nothing here.
		if (Joy.canJump && interval < Joy.SkipTime)
		{
			Vector3 targetLocalPos = Joy.JoystickBase.worldToLocalMatrix.MultiplyPoint(UICamera.lastHit.point) - hitLocalPostion;

			Vector3 normalTargetLocalPos = Vector3.Normalize(targetLocalPos);
			// The drag direction is normalized and scaled by targetDis, mapping local x to world x
			// and local y to world z; e.g. a rightward drag (1,0) with targetDis 5 gives (5,0,0).
			Vector3 target3DPos = new Vector3(normalTargetLocalPos.x*Joy.targetDis, 0, normalTargetLocalPos.y*Joy.targetDis);
			
			Joy.DoMoveTurnTo(target3DPos);		
			// When OnJump returns false, PlayerInput's drag end is called only outside PVX
			// battles.
			if (!Joy.OnJump())
			{
				if (!LevelBattle.getInstance().PVX_BATTLE)
					PlayerInput._instance.onDragEnd();
				return;
			}
		}
	}
}
