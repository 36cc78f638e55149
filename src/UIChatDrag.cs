/*
 * Keeps a draggable chat widget inside fixed screen bounds after each drag. When a drag starts it
 * switches off any running SpringWidget so the widget follows the pointer. On release it reads the
 * current local position and springs the widget to a clamped target with SpringWidget.Begin. The
 * set of bounds depends on whether LevelBattle.getInstance() returns an instance, and outside
 * battle an extra ShopLeft/ShopTop region applies. Corners are tested first and return early;
 * otherwise one axis is clamped and the other coordinate is kept.
 */
using UnityEngine;

public class UIChatDrag : UIDragItemParent
{
	
	public float smooth = 15f;
	
	/// <summary>
	/// Derived from Screen.width when the component is constructed, with a 44-unit margin and
	/// integer division; e.g. width 1080 gives Left -496 and right 496. These values are not
	/// recomputed if the screen size changes later.
	/// </summary>
	float Left = - Screen.width / 2 + 44;
	
	float top = 370f;
	
	float bottom = -420f;
	
	float right = Screen.width / 2 - 44;

    /// <summary>
    /// Together with ShopTop, marks an upper-left region used only outside battle: a widget left of
    /// ShopLeft and above ShopTop snaps to that corner.
    /// </summary>
    float ShopLeft = -190f;

    float ShopTop = 270f;
	
	float BattleLeft = - Screen.width / 2 + 44;
	
	float BattleTop = 450f;
	
	float BattleRight = Screen.width / 2 - 44;
	
	float BattleBottom = -370f;
	
	
	protected override void OnDragStart () {

		base.OnDragStart ();
		// A spring left over from the previous release would keep pulling the widget toward its
		// old target while it is dragged, so it is turned off here.
		if(gameObject.GetComponent<SpringWidget>() != null && gameObject.GetComponent<SpringWidget>().enabled)
		{
			gameObject.GetComponent<SpringWidget>().enabled = false;
		}
		
	}
	
	
	protected override void OnDragDropRelease (GameObject surface) {
		
		base.OnDragDropRelease (surface);
		
		// Base release handling runs first, then the widget is pulled back inside the bounds.
		SetPosition();
	}
	
	
	void SetPosition()
	{
        // No battle instance means the non-battle bounds, including the shop region, apply.
        if (LevelBattle.getInstance() == null)
		{
			// Corner checks come before the edge checks, so a widget past two edges lands exactly
			// on the corner. Each one returns so the edge branches below don't start a second
			// spring.
			if(gameObject.transform.localPosition.x < ShopLeft)
			{
                if (gameObject.transform.localPosition.y > ShopTop)
				{
					
                    SpringWidget.Begin(gameObject, new Vector3(ShopLeft, ShopTop, gameObject.transform.localPosition.z), smooth);
					
					return;
				}
			}
			
			if(gameObject.transform.localPosition.x > right)
			{
				if(gameObject.transform.localPosition.y  > top)
				{
					
					SpringWidget.Begin(gameObject, new Vector3(right, top, gameObject.transform.localPosition.z), smooth);
					
					return;
				}
			}
			
			if(gameObject.transform.localPosition.x < Left)
			{
				if(gameObject.transform.localPosition.y < bottom)
				{
					SpringWidget.Begin(gameObject, new Vector3(Left, bottom, gameObject.transform.localPosition.z), smooth);
					
					return;
				}
			}
			
			if(gameObject.transform.localPosition.x > right)
			{
				if(gameObject.transform.localPosition.y < bottom)
				{
					
					SpringWidget.Begin(gameObject, new Vector3(right, bottom, transform.localPosition.z), smooth);
					
					return;
				}
			}
			
            // Past the left edge only: e.g. (-600, 0) with Left -496 passes every corner test and
            // springs to (-496, 0). A y above ShopTop was already caught by the shop corner.
            if (gameObject.transform.localPosition.x < Left)
            {
                if (gameObject.transform.localPosition.y < ShopTop)
                {
                    SpringWidget.Begin(gameObject, new Vector3(Left, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z), smooth);
                }
                else
                {
                    SpringWidget.Begin(gameObject, new Vector3(ShopLeft, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z), smooth);
                }
				
			}
            else if (gameObject.transform.localPosition.y > top)
            {
                if (gameObject.transform.localPosition.x > ShopLeft)
                {
                    SpringWidget.Begin(gameObject, new Vector3(gameObject.transform.localPosition.x, top, gameObject.transform.localPosition.z), smooth);
                }
                else
                {
                    SpringWidget.Begin(gameObject, new Vector3(gameObject.transform.localPosition.x, ShopTop, gameObject.transform.localPosition.z), smooth);
                }
				
			}
            else if (gameObject.transform.localPosition.y < bottom)
            {
                SpringWidget.Begin(gameObject, new Vector3(gameObject.transform.localPosition.x, bottom, gameObject.transform.localPosition.z), smooth);
			}
            else if (gameObject.transform.localPosition.x > right)
            {
                SpringWidget.Begin(gameObject, new Vector3(right, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z), smooth);
			}
		}
		else
		{
			// Battle bounds use four symmetric corners and no shop region, with the same
			// corner-first order.
			if(gameObject.transform.localPosition.x < BattleLeft)
			{
                if (gameObject.transform.localPosition.y > BattleTop)
				{
					
					SpringWidget.Begin(gameObject, new Vector3(BattleLeft, BattleTop, gameObject.transform.localPosition.z), smooth);
					
					return;
				}
			}
			
			if(gameObject.transform.localPosition.x > BattleRight)
			{
                if (gameObject.transform.localPosition.y > BattleTop)
				{
					
					SpringWidget.Begin(gameObject, new Vector3(BattleRight, BattleTop, gameObject.transform.localPosition.z), smooth);
					
					return;
				}
			}
			
			if(gameObject.transform.localPosition.x < BattleLeft)
			{
                if (gameObject.transform.localPosition.y < BattleBottom)
				{
					SpringWidget.Begin(gameObject, new Vector3(BattleLeft, BattleBottom, gameObject.transform.localPosition.z), smooth);
					
					return;
				}
			}
			
			if(gameObject.transform.localPosition.x > BattleRight)
			{
                if (gameObject.transform.localPosition.y < BattleBottom)
				{
					
					SpringWidget.Begin(gameObject, new Vector3(BattleRight, BattleBottom, transform.localPosition.z), smooth);
					
					return;
				}
			}
			
			// Here horizontal overshoot is tested before vertical, unlike the non-battle branch.
			// Only one axis can still be out of range, because the corners have already returned.
			if(gameObject.transform.localPosition.x < BattleLeft)
			{
				
				SpringWidget.Begin(gameObject, new Vector3(BattleLeft, transform.localPosition.y, transform.localPosition.z), smooth);
				
			}
            else if (gameObject.transform.localPosition.x > BattleRight)
            {
                SpringWidget.Begin(gameObject, new Vector3(BattleRight, transform.localPosition.y, transform.localPosition.z), smooth);
			}
            else if (gameObject.transform.localPosition.y > BattleTop)
            {
                SpringWidget.Begin(gameObject, new Vector3(transform.localPosition.x, BattleTop, transform.localPosition.z), smooth);
				
			}
            else if (gameObject.transform.localPosition.y < BattleBottom)
            {
                SpringWidget.Begin(gameObject, new Vector3(transform.localPosition.x, BattleBottom, transform.localPosition.z), smooth);
			}
		}
	}
	
	void OpenBoxCollider()
	{
		gameObject.GetComponent<BoxCollider>().enabled = true;
	}
}
