/*
 * Base for drag items that tracks whether the item is pressed. If the application loses focus
 * mid-press, it ends the drag by releasing onto a new empty GameObject and then running OnDisable.
 */
using UnityEngine;

public class UIDragItemParent : UIDragDropItem {

    bool bLoseFocus = false;
    bool bOnPress = false;
	// Use this for initialization
	protected override void Start () {
        base.Start();
	}
	

	protected override void OnDragDropStart () {
        base.OnDragDropStart();
	}

    void OnApplicationFocus(bool b)
    {
        bLoseFocus = !b;
        if(!b && bOnPress)
        {
            // A fresh empty object is passed so overrides that read surface.name get a non-null
            // surface.
            GameObject obj = new GameObject();
            OnDragDropRelease(obj);
            OnDisable();
        }
    }
	
	protected override void OnDragDropRelease (GameObject surface) {
        base.OnDragDropRelease(surface);
	}

    protected override void OnPress(bool isPressed)
    {
        base.OnPress(isPressed);
        bOnPress = isPressed;
    }
}
