/*
 * Drags a soul item in the soul-binding UI. When a drag starts, five child widgets (Background,
 * Icon, Quality, SoulShow, SoulShow/Label) are raised by _layerDepth, the item is reparented under
 * dragParent and placed under the pointer, and a dragQuality preview and Mask are shown. On
 * release the preview and mask are hidden. A surface named with "Sprite", or another soul item
 * whose parent is "Soul", sends "addItem" to Lua's UI.UISoulBinding and lowers the depths. Any
 * other surface goes through resetPositin, which either hands the item back to Lua and destroys
 * it, or restores parent and position.
 */
using UnityEngine;
using Game;
using Object = UnityEngine.Object;
using LuaFramework;
	
public class UIDragSoulItem : UIDragItemParent {

	public Vector3 oriPos;
	private Transform oriParent;
	private Transform target;
	public Transform dragParent;
	public int uid;
	public bool bAddSoul;
	private Transform dragQuality;
	private Transform mask;

	/// <summary>
	/// Added to each child widget's depth for the drag; e.g. a Background at depth 10 draws at 60
	/// while dragged and returns to 10 when the same amount is subtracted.
	/// </summary>
	private int _layerDepth = 50;

	// Use this for initialization
	protected override void Start () {
		base.Start ();

		pressAndHoldDelay = 0.2f;
		oriPos = transform.localPosition;
		oriParent = transform.parent;
		target = transform;
		// Both the preview and the mask are siblings found under the original parent; either may
		// be absent, which is why InitDragQuality and the release handler check them.
		dragQuality = transform.parent.FindChild ("dragQuality");
		mask = transform.parent.FindChild("Mask");
	}

	protected override void OnDragDropStart ()
	{
		base.OnDragDropStart ();
		// Each depth is read and written back raised, so every raise needs exactly one matching
		// subtraction later to return to the starting depth.
		transform.Find("Background").GetComponent<UISprite>().depth = transform.Find("Background").GetComponent<UISprite>().depth + _layerDepth;
		transform.Find("Icon").GetComponent<UISprite>().depth = transform.Find("Icon").GetComponent<UISprite>().depth + _layerDepth;
		transform.Find("Quality").GetComponent<UISprite>().depth = transform.Find("Quality").GetComponent<UISprite>().depth + _layerDepth;
		transform.Find("SoulShow").GetComponent<UISprite>().depth = transform.Find("SoulShow").GetComponent<UISprite>().depth + _layerDepth;
		transform.Find("SoulShow/Label").GetComponent<UILabel>().depth = transform.Find("SoulShow/Label").GetComponent<UILabel>().depth + _layerDepth;
		
		transform.parent = dragParent;
		// ParentHasChanged is called on each child widget after the reparent so NGUI re-resolves
		// which panel draws it.
		transform.Find("Background").GetComponent<UIWidget>().ParentHasChanged();
		transform.Find("Icon").GetComponent<UIWidget>().ParentHasChanged();
		transform.Find("Quality").GetComponent<UIWidget>().ParentHasChanged();
		transform.Find("SoulShow").GetComponent<UIWidget>().ParentHasChanged();
		transform.Find("SoulShow/Label").GetComponent<UIWidget>().ParentHasChanged();
		// Moves the item to the pointer by converting the mouse's screen position through the UI
		// camera and zeroing z so it lies in the UI plane.
		Camera cam = GameObject.Find("UI Root/Camera").GetComponent<Camera>();
		if(cam)
		{ 
			Vector3 pos = cam.ScreenToWorldPoint(Input.mousePosition); 
			pos.z = 0.0f; 
			target.position = pos; 
		}
		InitDragQuality();

	}
	
	private void InitDragQuality()
	{
		// The preview copies the item's Quality and Icon sprite names so it shows the same item,
		// then is shown together with the mask.
		if(dragQuality)
		{
			dragQuality.GetComponent<UISprite>().spriteName = transform.Find("Quality").GetComponent<UISprite>().spriteName;
			dragQuality.FindChild("Icon").GetComponent<UISprite>().spriteName = transform.Find("Icon").GetComponent<UISprite>().spriteName;
			dragQuality.gameObject.SetActive(true);
		}

		if(mask)
		{
			mask.gameObject.SetActive(true);
		}
	}

	protected override void OnDragDropRelease (GameObject surface)
	{
		base.OnDragDropRelease (surface);
		if(dragQuality)
		{
			dragQuality.gameObject.SetActive(false);
		}
		
		if(mask)
		{
			mask.gameObject.SetActive (false);
		}
		if(surface.name.Contains("Sprite"))
		{
			// The surface's last character is sent as the slot, e.g. "Sprite2" gives "2".
			Util.CallMethod("UI.UISoulBinding", "addItem", surface.name.Substring(surface.name.Length - 1, 1), uid, gameObject, surface);
			transform.Find("Background").GetComponent<UISprite>().depth = transform.Find("Background").GetComponent<UISprite>().depth - _layerDepth;
			transform.Find("Icon").GetComponent<UISprite>().depth = transform.Find("Icon").GetComponent<UISprite>().depth - _layerDepth;
			transform.Find("Quality").GetComponent<UISprite>().depth = transform.Find("Quality").GetComponent<UISprite>().depth - _layerDepth;
			transform.Find("SoulShow").GetComponent<UISprite>().depth = transform.Find("SoulShow").GetComponent<UISprite>().depth - _layerDepth;
			transform.Find("SoulShow/Label").GetComponent<UILabel>().depth = transform.Find("SoulShow/Label").GetComponent<UILabel>().depth - _layerDepth;
			
			// Removing UIDragScrollView stops later drags on this item from being forwarded to a
			// scroll view.
			if(GetComponent<UIDragScrollView>() != null)
			{
				DestroyImmediate(GetComponent<UIDragScrollView>());
			}

			
		}
		else if(surface.GetComponent<UIDragSoulItem>() != null && surface.transform.parent.name.Equals("Soul"))
		{
			// Dropping on a soul item under a "Soul" parent sends that item's uid in place of a
			// slot index.
			int surfaceUid = surface.GetComponent<UIDragSoulItem>().uid;
			Util.CallMethod("UI.UISoulBinding", "addItem", surfaceUid, uid, gameObject, surface);
			transform.Find("Background").GetComponent<UISprite>().depth = transform.Find("Background").GetComponent<UISprite>().depth - _layerDepth;
			transform.Find("Icon").GetComponent<UISprite>().depth = transform.Find("Icon").GetComponent<UISprite>().depth - _layerDepth;
			transform.Find("Quality").GetComponent<UISprite>().depth = transform.Find("Quality").GetComponent<UISprite>().depth - _layerDepth;
			transform.Find("SoulShow").GetComponent<UISprite>().depth = transform.Find("SoulShow").GetComponent<UISprite>().depth - _layerDepth;
			transform.Find("SoulShow/Label").GetComponent<UILabel>().depth = transform.Find("SoulShow/Label").GetComponent<UILabel>().depth - _layerDepth;
			
			if(GetComponent<UIDragScrollView>() != null)
			{
				DestroyImmediate(GetComponent<UIDragScrollView>());
			}
		}
		else
		{
			// A "Button" surface returns the item without lowering its depth; every other surface
			// lowers it by _layerDepth.
			if(surface.name.Equals("Button"))
			{
				resetPositin(false);
			}
			else
			{
				resetPositin(true);
			}
		}
	}
	
	public void resetPositin(bool bChangeDepth)
	{
		// With bAddSoul set, Lua's resetPack receives the uid and the object is destroyed instead
		// of being moved back.
		if(bAddSoul)
		{
			Util.CallMethod("UI.UISoulBinding", "resetPack", uid);
			Destroy(gameObject);
		}
		else
		{
			bAddSoul = false;
			if(bChangeDepth)
			{
				transform.Find("Background").GetComponent<UISprite>().depth = transform.Find("Background").GetComponent<UISprite>().depth - _layerDepth;
				transform.Find("Icon").GetComponent<UISprite>().depth = transform.Find("Icon").GetComponent<UISprite>().depth - _layerDepth;
				transform.Find("Quality").GetComponent<UISprite>().depth = transform.Find("Quality").GetComponent<UISprite>().depth - _layerDepth;
				transform.Find("SoulShow").GetComponent<UISprite>().depth = transform.Find("SoulShow").GetComponent<UISprite>().depth - _layerDepth;
				transform.Find("SoulShow/Label").GetComponent<UILabel>().depth = transform.Find("SoulShow/Label").GetComponent<UILabel>().depth - _layerDepth;
				// Parent is restored before the local position so that oriPos is applied in the
				// original parent's space, then the widgets re-resolve their panel.
				transform.parent = oriParent;
				transform.localPosition = oriPos;
				transform.Find("Background").GetComponent<UIWidget>().ParentHasChanged();
				transform.Find("Icon").GetComponent<UIWidget>().ParentHasChanged();
				transform.Find("Quality").GetComponent<UIWidget>().ParentHasChanged();
				transform.Find("SoulShow").GetComponent<UIWidget>().ParentHasChanged();
				transform.Find("SoulShow/Label").GetComponent<UIWidget>().ParentHasChanged();
			}
			else
			{
				transform.parent = oriParent;
				transform.localPosition = oriPos;
				transform.Find("Background").GetComponent<UIWidget>().ParentHasChanged();
				transform.Find("Icon").GetComponent<UIWidget>().ParentHasChanged();
				transform.Find("Quality").GetComponent<UIWidget>().ParentHasChanged();
				transform.Find("SoulShow").GetComponent<UIWidget>().ParentHasChanged();
				transform.Find("SoulShow/Label").GetComponent<UIWidget>().ParentHasChanged();
			}
		
		}
		
	}



}
