// Small working replacement of NGUI's widgets (library not present): UIRect, UIWidget, sprites, textures, atlas, font, draw call, UIRoot.
// Widgets keep their values; nothing is drawn (no panels, so drawCall stays null and OnFill is never asked for geometry).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UIRect and its widget subclasses only store their values and set mChanged when one changes.
/// Start and Update forward to the virtual OnStart and OnUpdate hooks, which subclasses such as
/// UILabel override.
/// </summary>
public abstract class UIRect : MonoBehaviour
{
    protected bool mChanged = true;
    Transform mTrans;
    GameObject mAnchorTarget;
    Vector4 mAnchorRelative;
    Vector4 mAnchorAbsolute;

    public Transform cachedTransform
    {
        get
        {
            if (mTrans == null)
            {
                mTrans = transform;
            }
            return mTrans;
        }
    }

    public UIRoot root
    {
        get { return NGUITools.FindInParents<UIRoot>(cachedTransform); }
    }

    // Stored only: left, bottom, right, top as relative positions on the target plus pixel offsets.
    public void SetAnchor(GameObject go, float left, int leftOffset, float bottom, int bottomOffset, float right, int rightOffset, float top, int topOffset)
    {
        mAnchorTarget = go;
        mAnchorRelative = new Vector4(left, bottom, right, top);
        mAnchorAbsolute = new Vector4(leftOffset, bottomOffset, rightOffset, topOffset);
        mChanged = true;
    }

    public virtual void ParentHasChanged()
    {
        mChanged = true;
    }

    protected virtual void Awake()
    {
        mTrans = transform;
    }

    protected virtual void OnEnable()
    {
        mChanged = true;
    }

    protected virtual void OnStart()
    {
    }

    protected virtual void OnUpdate()
    {
    }

    protected void Start()
    {
        OnStart();
    }

    /// <summary>
    /// This stub applies no anchors here. NGUI's UIRect updates anchored rectangles in Update
    /// before calling OnUpdate.
    /// </summary>
    public void Update()
    {
        OnUpdate();
    }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth = 0;
    protected Vector4 mDrawRegion = new Vector4(0f, 0f, 1f, 1f);
    public UIDrawCall drawCall;
    Shader mShader;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; mChanged = true; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; mChanged = true; }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set { mPivot = value; mChanged = true; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; mChanged = true; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = Mathf.Max(value, minWidth); mChanged = true; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = Mathf.Max(value, minHeight); mChanged = true; }
    }

    public virtual int minWidth
    {
        get { return 2; }
    }

    public virtual int minHeight
    {
        get { return 2; }
    }

    public virtual Shader shader
    {
        get { return mShader; }
        set { mShader = value; }
    }

    // (0,1) for TopLeft ... (1,0) for BottomRight: the pivot's place in the widget rectangle.
    internal Vector2 pivotOffset
    {
        get
        {
            int p = (int)mPivot;
            return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
        }
    }

    public virtual void MarkAsChanged()
    {
        mChanged = true;
    }

    public virtual void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
    {
    }
}

public class UIBasicSprite : UIWidget
{
    public enum Flip { Nothing, Horizontally, Vertically, Both }

    [SerializeField] protected Flip mFlip = Flip.Nothing;

    public Flip flip
    {
        get { return mFlip; }
        set { mFlip = value; mChanged = true; }
    }
}

public class UISprite : UIBasicSprite
{
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName;
    bool mGray;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; mChanged = true; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; mChanged = true; }
    }

    // The game's addition: draws the sprite grayed out (stored only).
    public void setGray(bool gray)
    {
        mGray = gray;
        mChanged = true;
    }
}

public class UITexture : UIBasicSprite
{
    [SerializeField] Texture mTexture;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; mChanged = true; }
    }
}

[System.Serializable]
public class UISpriteData
{
    public string name = "Sprite";
}

public class UIAtlas : MonoBehaviour
{
    [SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();

    public List<UISpriteData> spriteList
    {
        get { return mSprites; }
        set { mSprites = value; }
    }
}

public class UIFont : MonoBehaviour
{
    [SerializeField] int mDefaultSize = 16;

    public int defaultSize
    {
        get { return mDefaultSize; }
    }
}

public class UIDrawCall : MonoBehaviour
{
    public int renderQueue { get; set; } = 3000;
}

// The root scales the UI to a fixed height: one screen pixel is manualHeight / Screen.height UI units.
public class UIRoot : MonoBehaviour
{
    [SerializeField] int manualHeight = 1136;

    public float pixelSizeAdjustment
    {
        // This stub always uses manualHeight. NGUI's root picks the active height from its scaling
        // style and its minimum and maximum heights.
        get { return Screen.height > 0 ? (float)manualHeight / Screen.height : 1f; }
    }

    public static float GetPixelSizeAdjustment(GameObject go)
    {
        UIRoot root = go == null ? null : NGUITools.FindInParents<UIRoot>(go.transform);
        return root != null ? root.pixelSizeAdjustment : 1f;
    }
}
