/*
 * Drag item for inventory and equipment slots. Drag start repeats the UIDragDropItem setup
 * (registration, disabling the scroll view, button or collider, recording parent, root, grid and
 * table, stopping tweens) without reparenting the item itself. It then moves the sibling
 * dragQuality proxy under the scene's DragPanel and shows it. OnDrag moves only that proxy to the
 * mouse. Release puts the proxy back and classifies the drop surface to call Lua RoleAndPackLayer
 * Equip or UnLoad. With no DragPanel in the scene, the proxy steps are skipped.
 */
using UnityEngine;

public class UIDragPackItem : UIDragItemParent {


    Transform target;
    Transform panel;
    UIDragScrollView scroll;

    /// <summary>
    /// The area this item sits in, compared with the drop type (1 equip, 2 pack); dropping into the
    /// same area does nothing.
    /// </summary>
    public int current = 1;

    public int uniid = 0;
    /// <summary>
    /// A pos of 0 stops every drop action in release; only an equip drop then shows message 332.
    /// </summary>
    public int pos = 0;

    UIRoot root;
	// Use this for initialization
	protected override void Start () {
        base.Start();
        pressAndHoldDelay = 0.2f;
        scroll = GetComponent<UIDragScrollView>();
        target = transform.parent.Find("dragQuality");
        // If no DragPanel exists, panel and root stay null and every proxy step is skipped.
        if (GameObject.Find("DragPanel") == null)
        {
            return;
        }
        panel = GameObject.Find("DragPanel").transform;
        root = GameObject.Find("UI Root").GetComponent<UIRoot>();
	}

    protected override void OnDragDropStart()
    {

        if (!draggedItems.Contains(this)) draggedItems.Add(this);

        if (mDragScrollView != null) mDragScrollView.enabled = false;
        if (mButton != null) mButton.isEnabled = false;
        else if (mCollider != null) mCollider.enabled = false;
        else if (mCollider2D != null) mCollider2D.enabled = false;

        // Remember the parent and root we're currently parented to
        mParent = mTrans.parent;
        mRoot = NGUITools.FindInParents<UIRoot>(mParent);
        mGrid = NGUITools.FindInParents<UIGrid>(mParent);
        mTable = NGUITools.FindInParents<UITable>(mParent);

        // Local z is reset to 0 while the item is dragged.
        Vector3 vZ = mTrans.localPosition;
        vZ.z = 0f;
        mTrans.localPosition = vZ;

        // Clear the tweens as we might be re-setting them
        TweenPosition tp = GetComponent<TweenPosition>();
        if (tp != null) tp.enabled = false;
        SpringPosition sp = GetComponent<SpringPosition>();
        if (sp != null) sp.enabled = false;

        // Mark the transform as being dragged
        NGUITools.MarkParentAsChanged(gameObject);

        // Tell the table to reposition itself
        if (mTable != null) mTable.repositionNow = true;

        // Tell the grid to reposition itself
        if (mGrid != null) mGrid.repositionNow = true;

        // Everything above runs even without a DragPanel; only the proxy handling depends on it.
        if (panel == null)
        {
            return;
        }
        if (scroll != null)
        {
            scroll.enabled = false;
        }

        // The proxy is zeroed first. Setting Transform.parent keeps world position, so the proxy
        // starts where it sat beside the item.
        target.transform.localPosition = new Vector3(0, 0, 0);
        target.transform.parent = panel;
        target.gameObject.SetActive(true);
    }

    /// <summary>
    /// Replaces the base drag movement, so the item itself stays put and only the proxy follows the
    /// mouse.
    /// </summary>
    protected override void OnDrag(Vector2 delta)
    {
        if(panel == null)
        {
            return;
        }
        if (target == null)
        {
            return;
        }
        if (root == null)
        {
            return;
        }
        // The camera is looked up under UI Root on every drag event.
        Camera cam = root.transform.Find("Camera").GetComponent<Camera>();
        if (cam)
        {
            Vector3 world = cam.ScreenToWorldPoint(Input.mousePosition);
            world.z = 0;
            target.transform.position = world;
        }
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        // The scroll view is re-enabled before the base release, whatever the surface.
        if (scroll != null)
        {
            scroll.enabled = true;
        }

        base.OnDragDropRelease(surface);
        if(panel == null)
        {
            return;
        }
        target.gameObject.SetActive(false);
        // The proxy returns hidden under the item's parent at local origin.
        target.transform.parent = transform.parent;
        target.transform.localPosition = Vector3.zero;

        // E.g. pos 0 dropped on DragSucessArea gives type 1 and message 332. pos 3 with current 2
        // dropped on DragSucessArea calls Equip.
        int type = IsEquipOrPack(surface);
        if(type == 2 && pos == 0)
        {
            return;
        }
        if(type == 1 && pos == 0)
        {
            LuaFramework.Util.CallMethod("Battle", "showErrorMsg", 332);
            return;
        }
        if(type == 0 && pos == 0)
        {
            return;
        }
        // With pos non-zero, a drop into the item's own area is ignored. Type 0 reaches neither
        // call.
        if(type == current)
        {
            return;
        }
        if(type == 1)
        {
            LuaFramework.Util.CallMethod("RoleAndPackLayer", "Equip", uniid);
        }
        else if(type == 2)
        {
            LuaFramework.Util.CallMethod("RoleAndPackLayer", "UnLoad", pos, uniid);
        }
    }

    /// <summary>
    /// Returns 1 for DragSucessArea or a grandchild of Role, EquipIcons or FashionIcons. Returns 2
    /// when the fifth ancestor is Pack or the surface is PackContent, but PackContent counts only
    /// if it has five ancestors. Anything else returns 0, including a null surface.
    /// </summary>
    int IsEquipOrPack(GameObject surface)
    {
        if(surface == null)
        {
            return 0;
        }
        if(surface.name=="DragSucessArea")
        {
            return 1;
        }
        // Each ancestor level is null-checked before its name is read.
        if(surface.transform.parent != null && surface.transform.parent.parent != null)
        {
            if(surface.transform.parent.parent.gameObject.name == "Role" 
                || surface.transform.parent.parent.gameObject.name == "EquipIcons" 
                || surface.transform.parent.parent.gameObject.name == "FashionIcons")
            {
                return 1;
            }
        }
        if (surface.transform.parent != null && surface.transform.parent.parent != null
            && surface.transform.parent.parent.parent != null && surface.transform.parent.parent.parent.parent != null && surface.transform.parent.parent.parent.parent.parent != null)
        {
            if (surface.transform.parent.parent.parent.parent.parent.gameObject.name == "Pack" || surface.gameObject.name == "PackContent")
            {
                return 2;
            }
        }
        return 0;
    }
}
