// Small working replacement of NGUI's event side (library not present): UICamera, UIEventListener, buttons, sliders,
// input, scroll/drag markers, camera dragging and UIDragDropItem. NGUI events are SendMessage calls on the touched
// object: OnPress(bool), OnClick(), OnDragStart(), OnDrag(Vector2), OnDragEnd(). UICamera.Notify delivers one; a click
// is Notify(go, "OnPress", true), Notify(go, "OnPress", false), Notify(go, "OnClick", null).
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum ClickNotification { None, Always, BasedOnDelta }

    public class MouseOrTouch
    {
        public ClickNotification clickNotification = ClickNotification.Always;
        // How far the finger has moved since it was pressed; set by whoever drives the touch.
        public Vector2 totalDelta;
    }

    public static MouseOrTouch currentTouch = new MouseOrTouch();
    public static RaycastHit lastHit;
    // The object under the touch: the drop surface at the end of a drag; set by whoever drives the touch.
    public static GameObject hoveredObject;
    static readonly List<UICamera> mList = new List<UICamera>();

    public static bool isOverUI
    {
        get { return hoveredObject != null; }
    }

    // The Camera beside the first enabled UICamera.
    public static Camera mainCamera
    {
        get
        {
            foreach (UICamera cam in mList)
            {
                if (cam != null)
                {
                    return cam.GetComponent<Camera>();
                }
            }
            return null;
        }
    }

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy)
        {
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnEnable()
    {
        if (!mList.Contains(this))
        {
            mList.Add(this);
        }
    }

    void OnDisable()
    {
        mList.Remove(this);
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }

    void OnPress(bool isPressed)
    {
        if (onPress != null)
        {
            onPress(gameObject, isPressed);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (onDrag != null)
        {
            onDrag(gameObject, delta);
        }
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }
}

public class UIButtonColor : MonoBehaviour
{
    public float duration = 0.2f;
}

// A button is enabled while the component is enabled and its collider (if any) is enabled; OnClick runs onClick then.
public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    [SerializeField] string mNormalSprite;

    public bool isEnabled
    {
        get
        {
            if (!enabled)
            {
                return false;
            }
            Collider col = GetComponent<Collider>();
            return col == null || col.enabled;
        }
        set
        {
            Collider col = GetComponent<Collider>();
            if (col != null)
            {
                col.enabled = value;
            }
            else
            {
                enabled = value;
            }
        }
    }

    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.spriteName = value;
            }
        }
    }

    void OnClick()
    {
        if (isEnabled)
        {
            EventDelegate.Execute(onClick);
        }
    }
}

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}

public class UISlider : UIProgressBar
{
}

public class UIInput : MonoBehaviour
{
    public UILabel label;
}

public class UIScrollView : MonoBehaviour
{
}

public class UIDragScrollView : MonoBehaviour
{
}

// On a drag target: while enabled, a drag of its object drags draggableCamera (set in a prefab: a UIDraggableCamera of
// the prefab).
public class UIDragCamera : MonoBehaviour
{
    public UIDraggableCamera draggableCamera;

    void OnDrag(Vector2 delta)
    {
        if (enabled && draggableCamera != null)
        {
            draggableCamera.Drag(delta);
        }
    }
}

// A camera that a drag moves against the finger, so that what it shows follows the finger.
public class UIDraggableCamera : MonoBehaviour
{
    public void Drag(Vector2 delta)
    {
        transform.localPosition -= new Vector3(delta.x, delta.y, 0f);
    }
}

// Drag sequence: OnDragStart -> OnDragDropStart (the item leaves its collider/button/scroll view off),
// OnDrag(delta) -> OnDragDropMove (moves the item), OnDragEnd -> OnDragDropRelease(UICamera.hoveredObject)
// (back under its original parent, collider/button/scroll view on again). Disabling the item mid-drag releases it too.
// A Vertical restriction lets the drag start only when the finger has so far moved more up or down than sideways
// (UICamera.currentTouch.totalDelta); otherwise the item stays put. pressAndHoldDelay is stored only.
public class UIDragDropItem : MonoBehaviour
{
    public enum Restriction { None, Horizontal, Vertical }

    public static List<UIDragDropItem> draggedItems = new List<UIDragDropItem>();
    public Restriction restriction = Restriction.None;
    public float pressAndHoldDelay = 1f;
    protected Transform mTrans;
    protected Transform mParent;
    protected Collider mCollider;
    protected Collider2D mCollider2D;
    protected UIButton mButton;
    protected UIRoot mRoot;
    protected UIGrid mGrid;
    protected UITable mTable;
    protected UIDragScrollView mDragScrollView;
    bool mDragging;

    protected virtual void Start()
    {
        mTrans = transform;
        mCollider = GetComponent<Collider>();
        mCollider2D = GetComponent<Collider2D>();
        mButton = GetComponent<UIButton>();
        mDragScrollView = GetComponent<UIDragScrollView>();
    }

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
        if (mDragging)
        {
            StopDragging(UICamera.hoveredObject);
        }
    }

    protected virtual void OnPress(bool isPressed)
    {
    }

    protected virtual void OnDragStart()
    {
        Vector2 moved = UICamera.currentTouch.totalDelta;
        if (restriction == Restriction.Vertical && Mathf.Abs(moved.y) < Mathf.Abs(moved.x))
        {
            return;
        }
        if (enabled && !mDragging)
        {
            mDragging = true;
            if (mTrans == null)
            {
                mTrans = transform;
            }
            OnDragDropStart();
        }
    }

    protected virtual void OnDrag(Vector2 delta)
    {
        if (enabled && mDragging)
        {
            OnDragDropMove(delta * (mRoot != null ? mRoot.pixelSizeAdjustment : 1f));
        }
    }

    protected virtual void OnDragEnd()
    {
        if (enabled && mDragging)
        {
            StopDragging(UICamera.hoveredObject);
        }
    }

    void StopDragging(GameObject surface)
    {
        mDragging = false;
        OnDragDropRelease(surface);
    }

    protected virtual void OnDragDropStart()
    {
        if (!draggedItems.Contains(this))
        {
            draggedItems.Add(this);
        }
        if (mDragScrollView != null)
        {
            mDragScrollView.enabled = false;
        }
        if (mButton != null)
        {
            mButton.isEnabled = false;
        }
        else if (mCollider != null)
        {
            mCollider.enabled = false;
        }
        else if (mCollider2D != null)
        {
            mCollider2D.enabled = false;
        }
        mParent = mTrans.parent;
        mRoot = NGUITools.FindInParents<UIRoot>(mParent);
        mGrid = NGUITools.FindInParents<UIGrid>(mParent);
        mTable = NGUITools.FindInParents<UITable>(mParent);
        NGUITools.MarkParentAsChanged(gameObject);
        if (mTable != null)
        {
            mTable.repositionNow = true;
        }
        if (mGrid != null)
        {
            mGrid.repositionNow = true;
        }
    }

    protected virtual void OnDragDropMove(Vector2 delta)
    {
        mTrans.localPosition += new Vector3(delta.x, delta.y, 0f);
    }

    protected virtual void OnDragDropRelease(GameObject surface)
    {
        mDragging = false;
        if (mButton != null)
        {
            mButton.isEnabled = true;
        }
        else if (mCollider != null)
        {
            mCollider.enabled = true;
        }
        else if (mCollider2D != null)
        {
            mCollider2D.enabled = true;
        }
        if (mDragScrollView != null)
        {
            mDragScrollView.enabled = true;
        }
        if (mParent != null && mTrans.parent != mParent)
        {
            mTrans.parent = mParent;
        }
        NGUITools.MarkParentAsChanged(gameObject);
        if (mTable != null)
        {
            mTable.repositionNow = true;
        }
        if (mGrid != null)
        {
            mGrid.repositionNow = true;
        }
        draggedItems.Remove(this);
    }
}
