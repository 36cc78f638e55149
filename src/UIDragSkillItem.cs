/*
 * Lets a skill item be dragged between a skill list and numbered skill slots. Start records the
 * item's original parent and local position, and resetPositin puts both back. OnDragDropStart
 * moves the item under a "DragContainer" transform while it is dragged. On release, the surface's
 * name decides the outcome: the item is swapped, equipped or unequipped through Lua's
 * "UI.SkillLayer", or simply returned. Slot numbers come from the last character of object names.
 */
using UnityEngine;
using Game;
using LuaFramework;
using Object = UnityEngine.Object;

public class UIDragSkillItem : UIDragItemParent
{
    private Vector3 oriPos;
    private Transform oriParent; 
    private Transform dragParent;
    private int skill_id;
	public bool bCanMove = true;
    protected override void Start()
    {
        base.Start();
        oriPos = transform.localPosition;
        oriParent = transform.parent;
        // The container is found three levels above the original parent; for "SkillIcon" items,
        // OnDragDropStart replaces it with one found a single level up.
        dragParent = oriParent.parent.parent.parent.FindChild("DragContainer");
    }

    protected override void OnDragDropStart()
    {
        base.OnDragDropStart();   
        // Items named with "SkillIcon" refresh their own widget after reparenting, while other
        // items refresh a "Background" child instead.
        if(gameObject.name.Contains("SkillIcon"))
        {
            dragParent = oriParent.parent.FindChild("DragContainer");
            transform.parent = dragParent;
            GetComponent<UIWidget>().ParentHasChanged();
        }
        else
        {
            transform.parent = dragParent;
            transform.Find("Background").GetComponent<UIWidget>().ParentHasChanged();
        }
           
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);
		// When moving is disabled, the release puts the item back, with no Lua call.
		if (!bCanMove)
		{
			resetPositin();
			return;
		}
        if(surface.name.Contains("SkillIcon"))
        {
            if (gameObject.name.Contains("SkillIcon"))
            {
                // Slot indices are the last character of each name, e.g. "SkillIcon3" gives "3",
                // so only single-digit slots are distinguished; the item is not reset here and is
                // passed to Lua instead.
                Util.CallMethod("UI.SkillLayer", "swapSkill", gameObject.name.Substring(gameObject.name.Length-1, 1), surface.name.Substring(surface.name.Length-1, 1), this);
            }
            else
            {
                // The skill id sent is the one stored by setSkillId, and the dragged list item
                // goes straight back to its spot after the call.
                Util.CallMethod("UI.SkillLayer", "equipSkill", surface.name.Substring(surface.name.Length-1, 1), skill_id);
                resetPositin();
            }          
        }
        else if(surface.name.Contains("ButtonPanelBox"))
        {
            resetPositin();
        }
        else
        {
            if (gameObject.name.Contains("SkillIcon"))
            {
                // A slot icon dropped anywhere other than a slot or the button panel asks Lua to
                // unequip it, again without resetting here.
                Util.CallMethod("UI.SkillLayer", "unEquipSkill", gameObject.name.Substring(gameObject.name.Length-1, 1), this);
            }
            else
            {
                resetPositin();
            }
        }
      
    }

    public void setSkillId(int skillId)
    {
        skill_id = skillId;
    }

    public int getSkillId()
    {
        return skill_id;
    }

    public void resetPositin()
    {
        // Parent is restored before the local position so that oriPos is applied in the original
        // parent's space.
        transform.parent = oriParent;
        transform.localPosition = oriPos;
    }

}
