/*
 * Drag item for the smelting slots. A negative uid marks an item that is already placed: dropping
 * it on an object whose name contains Button sends the absolute uid to Lua UIEquip.OnDeSmelt and
 * disables this component. A non-negative item dropped on an spItem slot replaces the slot's
 * children with a copy of itself and reports the slot digit, uid and itemid to SetSmeltItem.
 */
using UnityEngine;

public class UIDragEquipSmeltItem : UIDragDropItem {

    public int uid = 0;
    public int itemid = 0;
    /// <summary>
    /// true locks dragging to the vertical axis; false frees it.
    /// </summary>
    public void SetRestriction(bool b)
    {
        if (b)
        {
            restriction = Restriction.Vertical;
        }
        else
        {
            restriction = Restriction.None;
        }
    }
    protected override void OnDragDropRelease(GameObject surface)
    {
        if (uid < 0)//已经熔炼的物品取消的话
        {
            if (surface.name.Contains("Button"))
            {
                int id = Mathf.Abs(uid);
                LuaFramework.Util.CallMethod("UI.UIEquip", "OnDeSmelt", id);
                enabled = false;
            }
        }
        else if (surface.name.Contains("spItem"))
        {
            NGUITools.DestroyChildren(surface.transform);
            GameObject item = Instantiate(gameObject, surface.transform) as GameObject;
            item.transform.localPosition = Vector3.zero;
            // The slot index is the last character of the slot name; e.g. spItem2 gives 2.
            string _pos = surface.name.Substring(surface.name.Length - 1);
            LuaFramework.Util.CallMethod("UI.UIEquip", "SetSmeltItem",int.Parse(_pos), uid,itemid);
        }

        base.OnDragDropRelease(surface);
       
    }
}
