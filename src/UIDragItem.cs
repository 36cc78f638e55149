/*
 * Drag item in the auto-use item bar. It remembers its parent and local position at drag start. On
 * release it swaps places with an AutoPropItem it lands on, moves to an IconCollider's parent, or
 * otherwise returns home. Every release ends with Lua Battle.saveAutoPack.
 */
using UnityEngine;

public class UIDragItem : UIDragItemParent {

	public int _itemId;
	
	Transform parent;
	Vector3 oriPos;
	
	// Use this for initialization
	protected override void Start () {
        base.Start();
	}	
	
	protected override void OnDragDropStart () {
		// Recorded before the base start runs, so the home slot is known even if the drag moves
		// the item.
		parent = transform.parent;

		oriPos = transform.localPosition;

		base.OnDragDropStart();
	}
	
	protected override void OnDragDropRelease (GameObject surface) {
		
		base.OnDragDropRelease (surface);
		
		if(surface.name.Contains("AutoPropItem"))
		{
           
            // The surface's position is read before either transform is reparented; the two items
            // then exchange parents and local positions.
            Transform tempParent = parent;
            Vector3 tempOriPos = oriPos;
            Vector3 tempSurfcePos = surface.transform.localPosition;

            this.transform.SetParent(surface.transform.parent);
			surface.transform.SetParent(tempParent);
			
            this.transform.localPosition = tempSurfcePos;
            surface.transform.localPosition = tempOriPos;
			
		}
		else if(surface.name.Contains("IconCollider"))
		{
            this.transform.SetParent(surface.transform.parent);
			transform.localPosition = Vector3.zero;
		}
		else if(parent != null)
		{
            this.transform.SetParent(parent);
			this.transform.localPosition = oriPos;
			
		}

		LuaFramework.Util.CallMethod("Battle","saveAutoPack");
			
	}
	
}
