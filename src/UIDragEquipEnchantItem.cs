/*
 * Drag item for enchant materials. At drag start it returns to the parent it shares with a
 * dragQuality proxy, copies its Quality and Icon sprites onto that proxy, and shows the proxy and
 * a Mask. While dragging, it follows the mouse projected through the UI camera. On release it
 * hides the helpers and resets positions. When dropped on a slot under spBgGrid, it reports the
 * slot index, uid and itemid to Lua UIEquipEnchant.SetEnchantItem.
 */
using UnityEngine;

public class UIDragEquipEnchantItem : UIDragDropItem {

    public int uid = 0;
    public int itemid = 0;

    private Transform target;
    private Transform dragQuality;
    private Transform mask;
    private Camera camera;

    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);
        OnPress(false);
        if(dragQuality)
        {
            dragQuality.gameObject.SetActive(false);
        }
        if(mask)
        {
            mask.gameObject.SetActive(false);
        }
        
        // Positions are reset before the surface is examined, so a drop that hits nothing leaves
        // the item back in place.
        dragQuality.transform.localPosition = new Vector3(0,0,0);
        transform.parent = dragQuality.transform.parent;
        target.transform.localPosition = new Vector3(0, 0, 0);
        
        if (surface == null)
		{
			return;
		}
		if(surface.transform.parent.parent.name == "spBgGrid")
		{
			// The slot index is the second-to-last character of the slot parent's name; e.g. a
			// name ending "4x" gives "4". That character must be a digit for int.Parse.
			string enchantPos = surface.transform.parent.name.Substring(surface.transform.parent.name.Length-2,1);
			LuaFramework.Util.CallMethod("UI.UIEquipEnchant","SetEnchantItem", int.Parse(enchantPos),uid,itemid);
		}
        
    }
	
	protected override void OnEnable()
	{
		base.OnEnable();
		// The collider and drag-scroll view are turned back on each time the item is shown,
		// because the drag may leave them disabled.
		GetComponent<BoxCollider>().enabled = true;
		GetComponent<UIDragScrollView>().enabled = true;
	}

	// Use this for initialization
	protected override void Start () {
		base.Start();
		// Seconds of holding before a press turns into a drag.
		pressAndHoldDelay = 0.2f;
		target = transform;
		// Both helpers are siblings of this item, found by name under its parent.
		dragQuality = transform.parent.Find("dragQuality");
        mask = transform.parent.Find("Mask");
        camera = GameObject.Find("UI Root/Camera").GetComponent<Camera>();
    }

    protected override void OnDragDropMove(Vector2 delta)
    {
        if (camera)
        {
            // Moves to the mouse position in world space with z flattened to 0, instead of
            // applying the drag delta.
            Vector3 world = camera.ScreenToWorldPoint(Input.mousePosition);
            world.z = 0;
            target.position = world;
        }
    }

    protected override void OnDragDropStart()
    {
        base.OnDragDropStart();
        camera = GameObject.Find("UI Root/Camera").GetComponent<Camera>();
        if (camera)
        {
            Vector3 world = camera.ScreenToWorldPoint(Input.mousePosition);
            world.z = 0;
            target.position = world;
        }
        
        // Puts the item back under the parent it shares with dragQuality, at that parent's origin.
        transform.parent = dragQuality.transform.parent;

        transform.localPosition = Vector3.zero;

        InitDragQuality();
    }

    void InitDragQuality()
    {
        if (dragQuality)
        {
            dragQuality.GetComponent<UISprite>().spriteName = transform.Find("Quality").GetComponent<UISprite>().spriteName;
            dragQuality.Find("Icon").GetComponent<UISprite>().spriteName = transform.Find("Icon").GetComponent<UISprite>().spriteName;
            dragQuality.gameObject.SetActive(true);
        }

        if(mask)
        {
            mask.gameObject.SetActive(true);
        }    
    }
}
