/*
 * Drag item for the wash slot. A uid of -1 marks the placed item, and dropping it on a Button
 * object calls Lua UIEquip.DeWash. Any other uid dropped on an spItem slot replaces that slot's
 * children with a centred copy of this item and passes uid to SetWashItemId. Base release handling
 * runs after either case.
 */
using UnityEngine;

public class UIDragEquipWashItem : UIDragDropItem {

    public int uid = 0;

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
        if (uid == -1)//取消
        {
            if (surface.name.Contains("Button"))
            {
                LuaFramework.Util.CallMethod("UI.UIEquip", "DeWash");
            }
        }
        else if (surface.name.Contains("spItem"))
        {
            NGUITools.DestroyChildren(surface.transform);
            GameObject item = Instantiate(gameObject, surface.transform) as GameObject;
            item.transform.localPosition = Vector3.zero;
            LuaFramework.Util.CallMethod("UI.UIEquip", "SetWashItemId", uid);
        }
        
        base.OnDragDropRelease(surface);
    }
	
}
