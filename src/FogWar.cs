/*
 * Builds a fog-of-war overlay. It measures the map's extent from MapMaker node bounds, projects a
 * square texture over it with an orthographic Projector, and clears fog around the player as they
 * move. Init must run first and works in order: square range, material copy, opaque black texture,
 * projector, then a hand-built view-projection matrix sent to the cast material as
 * _MatCastViewProj. After that, OnPreRender stamps the player's position into the texture's alpha
 * while the player is not idle, and TweenTextureAlpha fades the whole mask out. Texel alpha starts
 * at full and is only ever lowered, so revealed areas stay revealed.
 */
using System;
using UnityEngine;
using BRABEDEX;

public class FogWar : MonoBehaviour
{
    /// <summary>
    /// Assigned the player's transform in InitMaskRange; its x and z decide where fog is cleared.
    /// </summary>
    public Transform m_viewer;                  // for mask position
    public Vector3 m_viewerCenter             = Vector3.zero;

    private Vector3 m_topLeft                 = Vector3.zero;
    private Vector3 m_topRight                = Vector3.zero;
    private Vector3 m_bottomLeft              = Vector3.zero;
    private Vector3 m_bottomRight             = Vector3.zero;

    private Texture2D m_WarFogTex;
    private RenderTexture m_warFogRTT;
	public Material m_WarFogCastMaterial;

    private Projector m_projectorFogCast;

    /// <summary>
    /// Only these layers receive the fog; the projector is told to ignore every other layer.
    /// </summary>
    public LayerMask m_fogCoverLayer          = (LayerMask)0;     // cover layer list

    private Texture2D m_perlinNoise;

    /// <summary>
    /// Width and height in texels of the square fog texture; the whole projected square maps onto
    /// it.
    /// </summary>
    public int m_fogOfWarTexSize              = 128;               // war fog texture size
    public Vector3 m_projecterPosition        = Vector3.zero;      // projecter position
    public Vector3 m_projecterEulerAngle      = new Vector3(90.0f, 0.0f, 0.0f);   // projecter euler angle
    [Range(1f, 8f)]
    public float m_brushSize                  = 2.0f;    // brush size of war fog texture
    [Range(0f, 1.0f)]
    public float m_edgeSmoothValue            = 0.1f;    // edge smooth value

    /// <summary>
    /// Hand-built to match the projector's frame; they are combined in Init and OnApplicationFocus
    /// and sent to the shader.
    /// </summary>
    private Matrix4x4 m_viewMatrix            = Matrix4x4.identity;
    private Matrix4x4 m_projMatrix            = Matrix4x4.identity;

    /// <summary>
    /// Name of the loop timer removed in OnDestroy.
    /// </summary>
    private string m_TimerName                = "fog_war_timer";
    private bool m_IsOnFocus                  = true;

    /// <summary>
    /// Half the side of the projected square; InitMaskRange replaces it with the value from
    /// CalcProjectorRidus.
    /// </summary>
    private float m_ProjectorRidus            = (float)50.0f;

    [HideInInspector]
    public bool m_bShowFog                    = true;

    /// <summary>
    /// Scratch array for the four corners that CreateFogOfWarProjecterMatrix fits its projection
    /// around.
    /// </summary>
    private Vector3[] vertices                = new Vector3[4] { Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero };

    public  void Init()
    {
        // Fog is on only when the "bShowFog" key is absent or holds -1; any other stored value
        // makes Init return before anything is created.
        m_bShowFog                  = PlayerPrefs.GetInt("bShowFog", -1) == -1;
        if (!m_bShowFog) return;

		// The order matters: the range must exist before the projector takes its position and
		// size, the material copy before the projector uses it, and the projector before the
		// matrices are built from its transform.
		this.InitMaskRange();
        this.CreateMaterial();
        this.CreateWarFogTexture(m_fogOfWarTexSize, m_fogOfWarTexSize, 1);
        this.CreateCastProjecter();
        this.CreateFogOfWarProjecterMatrix();
        // GetGPUProjectionMatrix adapts the matrix to the graphics API's clip conventions; true
        // selects the render-into-texture variant.
        Matrix4x4 viewProj          = GL.GetGPUProjectionMatrix(m_projMatrix, true) * m_viewMatrix;
        m_WarFogCastMaterial.SetMatrix("_MatCastViewProj", viewProj);

        m_WarFogCastMaterial.SetTexture("_FogOfWarTex", m_WarFogTex);

        // A one-shot stamp after 0.5 s clears the spawn point, since UpdateWarFogTex skips
        // stamping while the player is idle.
        TimerManager.self.AddOneTimer(0.5f,
            (args) =>
            {
                this._RealModifyWarFogTex();
            }, new object[0]);

        // Also shows the fog texture on a UI element when one is found.
        this.SetUITexture();
    }

    void SetUITexture()
    {
        GameObject uiRoot       = GameObject.Find("UI Root");
        if (null != uiRoot)
        {
            // A missing UI Root, child or UITexture leaves the UI untouched.
            var child           = uiRoot.transform.FindChild("Camera/Texture2");
            if (null == child)
            {
                return;
            }
            var comp            = child.gameObject.GetComponent<UITexture>() as UITexture;
            if (null != comp)
            {
                comp.mainTexture = m_WarFogTex;
            }
        }
    }
	
	public void TweenTextureAlpha()
	{
		if (!m_bShowFog) return;

		this.m_WarFogCastMaterial.hideFlags = HideFlags.DontSave;

		// fAlpha is captured by the loop lambda, so each tick continues from the previous tick's
		// value.
		float fAlpha				= this.m_WarFogCastMaterial.GetFloat("_MaskAlpha");

		string label = "TweenTimer";
		// 9999 marks that no stop timer has been scheduled yet; it is replaced by the real timer
		// id on first use.
		uint timeId = 9999;

		Color color		 = this.m_WarFogCastMaterial.GetColor ("_FogOfWarColor");

		// 设置全局表面颜色
		LevelBattle.getInstance().SetGlobalFog(color);

		// Every 0.03 s the alpha drops by 0.03, so starting from 1.0 it takes 34 ticks, about one
		// second, to reach zero or below.
		TimerManager.self.AddLoopTimer (label, 0.03f, (args) => {
			if (fAlpha > 0.0f)
			{
				fAlpha -= 0.03f;
				this.m_WarFogCastMaterial.SetFloat("_MaskAlpha", fAlpha);
			}
			else
			{
				// Create the one timetimer to avoid remove Activate TimerManager's Enum!
				if (timeId == (uint)9999) { timeId = TimerManager.self.AddOneTimer(0.1f, (argsX) => {
							// The timeId check lets only one removal timer be scheduled, even
							// though the loop keeps ticking until it is removed.
							TimerManager.self.RemoveLoopTimer (label);
						}, new object[0]);}
			}
		}, new object[0]);
	}

    void TimerUpdateMatrix(System.Object[] args)
    {
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;

        Gizmos.DrawSphere(m_topLeft, 1.0f);
        Gizmos.DrawSphere(m_topRight, 1.0f);
        Gizmos.DrawSphere(m_bottomLeft, 1.0f);
        Gizmos.DrawSphere(m_bottomRight, 1.0f);
    }

    private void InitMaskRange()
    {
        // Needs the level's player and a MapMaker; if either is missing it logs and returns,
        // leaving the corners at zero.
        PlayerController pc = LevelBattle.getInstance().m_playerController;
        if (null == pc)
        {
            Debug.LogError("FogOfWar3D::InitMaskRange() player is null !");
            return;
        }
        m_viewer            = pc.gameObject.transform;

        MapMaker mapmaker = (MapMaker)FindObjectOfType(typeof(MapMaker));
        if (null == mapmaker)
        {
            Debug.LogError("FogWar::InitMaskRange() can not find MapMaker!");
            return;
        }

        // Start far outside any expected map so the first node's bounds replace them.
        float xmin          = 10000.0f;
        float zmin          = 10000.0f;
		float xmax          = -10000.0f;
		float zmax          = -10000.0f;

        var rootNode        = mapmaker.m_nodeRoot;
        this.IterNode4FillRange(rootNode, ref xmin, ref xmax, ref zmin, ref zmax);

        m_topLeft.x         = xmin;
        m_topLeft.z         = zmax;

        m_topRight.x        = xmax;
        m_topRight.z        = zmax;

        m_bottomLeft.x      = xmin;
        m_bottomLeft.z      = zmin;

        m_bottomRight.x     = xmax;
        m_bottomRight.z     = zmin;

        // Center of the combined node bounds, around which the square is rebuilt.
        float centerX       = (m_bottomRight.x + m_topLeft.x) / 2.0f;
        float centerZ       = (m_topLeft.z + m_bottomRight.z) / 2.0f;

        // Half the longer side, so the square covers the whole map. Example: x from -20 to 60 and
        // z from 0 to 40 give center (20, 20) and radius 40, so the square spans -20..60 on both
        // axes.
        m_ProjectorRidus    = this.CalcProjectorRidus();

        // The corners are rewritten as a square on the y = 0 plane.
        m_topLeft      = new Vector3(centerX - m_ProjectorRidus, 0.0f, centerZ + m_ProjectorRidus);
        m_topRight     = new Vector3(centerX + m_ProjectorRidus, 0.0f, centerZ + m_ProjectorRidus);
        m_bottomLeft   = new Vector3(centerX - m_ProjectorRidus, 0.0f, centerZ - m_ProjectorRidus);
        m_bottomRight  = new Vector3(centerX + m_ProjectorRidus, 0.0f, centerZ - m_ProjectorRidus);
    }

    private void IterNode4FillRange(MapNode node, ref float _xmin, ref float _xmax, ref float _zmin, ref float _zmax)
    {
        if (node == null) return;

        // Each node's instance needs a "Bounds" child with a BoxCollider; if one is missing, that
        // node and all its children are skipped after a log.
        var value           = node.m_instantiate.transform.FindChild("Bounds");
        if (null == value)
        {
            Debug.LogError("FogWar::IterNode4FillRange() can not find Bounds!");
            return;
        }

        BoxCollider bc      = value.gameObject.GetComponent<BoxCollider>();
        if (null == bc)
        {
            Debug.LogError("FogWar::IterNode4FillRange() can not find Bounds's BoxCollider!");
            return;
        }

        Vector3 pos         = value.position;
        // The range spans bc.size on each side of the Bounds position: a box of size 10 at x = 5
        // contributes x from -5 to 15.
        float xhalf         = bc.size.x;
        float zhalf         = bc.size.z;
        float xmin          = -xhalf + pos.x;
        float xmax          = xhalf + pos.x;
        float zmin          = -zhalf + pos.z;
        float zmax          = zhalf + pos.z;

        if (xmin < _xmin) _xmin = xmin;
        if (zmin < _zmin) _zmin = zmin;

        if (xmax > _xmax) _xmax = xmax;
        if (zmax > _zmax) _zmax = zmax;

        // Recurses through the whole node tree, widening the shared min and max.
        foreach (var it in node.m_children)
        {
            this.IterNode4FillRange(it, ref _xmin, ref _xmax, ref _zmin, ref _zmax);
        }
    }

    /// <summary>
    /// Returns 0 below a, 1 at or above b, and the Hermite curve 3y² - 2y³ between them. Example: a
    /// = 1.4, b = 5, x = 3.2 gives y = 0.5 and a result of 0.5.
    /// </summary>
    public float SmoothStep(float a, float b, float x)
    {        
        if (x < a) return 0.0f;
        if (x >= b) return 1.0f;
        float y           = (x - a) / (b - a);

        return y * (y * (3.0f - 2.0f * y));
    }

    public Color32 Tex2D(Texture2D tex, int x, int y)
    {
        return (Color32)tex.GetPixel(x, y);
    }

    /// <summary>
    /// Touches only texels inside the brush circle. Alpha is lowered with Min, so repeated stamps
    /// never bring fog back and visiting a texel twice is harmless.
    /// </summary>
    void SetInAreaVal(int curX, int curY, int centerX, int centerY, int iRadius)
    {
        int hor = (curX - centerX) * (curX - centerX);
        int ver = (curY - centerY) * (curY - centerY);
        int Radius = iRadius * iRadius;
        if (hor + ver > Radius) return;
        // Distances below 1.5 - m_edgeSmoothValue give alpha 0 (fully clear), rising to 1 at the
        // brush radius.
        float val = SmoothStep(1.5f - m_edgeSmoothValue, iRadius, Mathf.Sqrt(hor + ver));
        Color clr = m_WarFogTex.GetPixel(curX, curY);
        clr.a = Mathf.Min(clr.a, val);
        m_WarFogTex.SetPixel(curX, curY, clr);
    }

    private void _RealModifyWarFogTex()
    {
        // Texel coordinates are absolute distances from the top-left corner: x grows east and y
        // grows toward smaller world z.
        float curX      = m_viewer.position.x - m_topLeft.x;
        curX            = Mathf.Abs(curX);
        float curY      = m_viewer.position.z - m_topLeft.z;
        curY            = Mathf.Abs(curY);
        // The full square side (2 × radius) spans texSize texels. Example: radius 40 and size 128
        // with the player 20 units east of the left edge give iCurX = 20 / 80 × 128 = 32. A brush
        // of 2 gives iRadius = (int)(2 / 80 × 128) = 3.
        float projR = m_ProjectorRidus * 2.0f;
        float texSize   = m_fogOfWarTexSize;
        
        int iCurX = (int)(curX / projR * texSize);
        int iCurY = (int)(curY / projR * texSize);
        float brushSize = m_brushSize;
        int iRadius = (int)(brushSize / projR * texSize);

        // draw origin
        this.SetInAreaVal(iCurX, iCurY, iCurX, iCurY, iRadius);
        // Each ring t stamps its four diagonal corners and then its edges. The inner loop's seeds
        // run 0, -1, 1, ..., t-1, -t, so every texel of the (2·iRadius + 1) square is reached,
        // some of them twice.
        for (int t = 1; t <= iRadius; t++)
        {
            SetInAreaVal(iCurX - t, iCurY - t, iCurX, iCurY, iRadius);
            SetInAreaVal(iCurX + t, iCurY - t, iCurX, iCurY, iRadius);
            SetInAreaVal(iCurX - t, iCurY + t, iCurX, iCurY, iRadius);
            SetInAreaVal(iCurX + t, iCurY + t, iCurX, iCurY, iRadius);

            int tCount = 2 * t - 1;
            for (int i = 0; i <= tCount; i++)
            {
                int seed = (i + 1) / 2;
                if (i % 2 > 0) seed = -seed;
                SetInAreaVal(iCurX - t, iCurY - seed, iCurX, iCurY, iRadius);
                SetInAreaVal(iCurX + t, iCurY - seed, iCurX, iCurY, iRadius);
                SetInAreaVal(iCurX - seed, iCurY - t, iCurX, iCurY, iRadius);
                SetInAreaVal(iCurX - seed, iCurY + t, iCurX, iCurY, iRadius);
            }
        }

        // Uploads the changed pixels to the GPU once, after all stamps.
        m_WarFogTex.Apply();
    }

    private void UpdateWarFogTex()
    {
        if (null == m_WarFogTex) return;

        // Skipped while the player is idle; the first clear comes from Init's one-shot timer.
        if (LevelBattle.getInstance().m_playerController.IsIdle())
        {
            return;
        }

        this._RealModifyWarFogTex();
    }

	/// <summary>
	/// Unity calls OnPreRender only when this component sits on a camera; the texture is rebound
	/// every frame after stamping.
	/// </summary>
	private void OnPreRender()
	{
		this.UpdateWarFogTex ();

        m_WarFogCastMaterial.SetTexture("_FogOfWarTex", m_WarFogTex);
	}

    private void FixedUpdate2()
    {
        this.UpdateWarFogTex ();
        return;
    }

    /// <summary>
    /// Losing focus only records the flag. Regaining it rebuilds the matrices from the projector's
    /// current transform and resends them, returning early if no projector or material exists.
    /// </summary>
    private void OnApplicationFocus(bool b)
    {
        if (!b)
        {
            m_IsOnFocus             = b;
        }
        else
        {
            this.CreateFogOfWarProjecterMatrix();
            Matrix4x4 mat = GL.GetGPUProjectionMatrix(m_projMatrix, true) * m_viewMatrix;
            if (null == m_projectorFogCast || null == m_projectorFogCast.material) return;

            m_projectorFogCast.material.SetMatrix("_MatCastViewProj", mat);

            m_IsOnFocus             = b;
        }
    }

    private void OnDestroy()
    {
        // Frees the objects created at runtime; destroying the projector's GameObject also removes
        // its Projector component.
        if (null != m_WarFogTex)
        {
            Destroy(m_WarFogTex);
            m_WarFogTex = null;
        }

        if (null != m_warFogRTT)
        {
            Destroy(m_warFogRTT);
            m_warFogRTT = null;
        }

        if (null != m_perlinNoise)
        {
            Destroy(m_perlinNoise);
            m_perlinNoise = null;
        }

        if (null != m_projectorFogCast)
        {
            Destroy(m_projectorFogCast.gameObject);
            m_projectorFogCast = null;
        }

        if (null != m_projectorFogCast)
        {
            Destroy(m_projectorFogCast);
            m_projectorFogCast = null;
        }

        if (null != TimerManager.self)
        {
            TimerManager.self.RemoveLoopTimer(this.m_TimerName);
        }
    }

    /// <summary>
    /// Uses the same view-projection as the shader; clip x and y in -1..1 are mapped to 0..1, so a
    /// point on the square's left edge (x = -1) gives u = 0.
    /// </summary>
    Vector4 TransformWorldCoordToUVCoord(Vector3 v3PosInWorld)
    {
        Vector4 v3Result        = Vector4.zero;

        Matrix4x4 mat = GL.GetGPUProjectionMatrix(m_projMatrix, true) * m_viewMatrix;

        Vector3 v3resVector =  mat.MultiplyPoint(v3PosInWorld);

        v3Result = new Vector4(0.5f * v3resVector.x + 0.5f, 0.5f * v3resVector.y + 0.5f, 0.0f, 0.0f);

        return v3Result;
    }

	/// <summary>
	/// Works on a copy of the inspector material, so the SetMatrix, SetTexture and SetFloat calls
	/// do not change the shared asset.
	/// </summary>
	private void CreateMaterial()
	{
		if (null != m_WarFogCastMaterial)
		{
			Material newMat			= m_WarFogCastMaterial;
			m_WarFogCastMaterial	= new Material(newMat as Material);
		}
	}

    /// <summary>
    /// Creates an ARGB32 render texture without mipmaps, then makes it active just long enough to
    /// clear it to opaque black before restoring the previous target.
    /// </summary>
    private void CreateWarFogRTT(int w, int h, int antiAliasing)
    {
        if (null == m_warFogRTT)
        {
            m_warFogRTT                  = new RenderTexture(w, h, 0, RenderTextureFormat.ARGB32);
            m_warFogRTT.wrapMode         = TextureWrapMode.Clamp;
            m_warFogRTT.name             = "War Fog RTT";
            m_warFogRTT.antiAliasing     = antiAliasing;
            m_warFogRTT.generateMips     = false;

            RenderTexture curRT          = RenderTexture.active;
            RenderTexture.active         = m_warFogRTT;
        GL.Clear(true, true, new Color(0f, 0f, 0f, 1.0f), 1.0f);
            RenderTexture.active         = curRT;
        }
    }

    /// <summary>
    /// Returns early if the texture exists. Otherwise every texel starts opaque black (alpha 255),
    /// meaning full fog, and the brush only lowers alpha from there.
    /// </summary>
    private void CreateWarFogTexture(int w, int h, int antiAliasing)
    {
        if (null != m_WarFogTex) return;

        m_WarFogTex                     = new Texture2D(w, h, TextureFormat.RGBA32, false);
        m_WarFogTex.wrapMode            = TextureWrapMode.Clamp;
        m_WarFogTex.name                = "War Fog Texture";

        Color32[] color                 = new Color32[w * h];
        for (int i = 0; i < color.Length; ++i)
        {
            color[i]                    = new Color32((byte)0, (byte)0, (byte)0, (byte)255);
        }

        m_WarFogTex.SetPixels32(color);
        m_WarFogTex.Apply();
    }

	/// <summary>
	/// Half of the longer side of the corner rectangle: width 80 and height 40 give 40.
	/// </summary>
	private float CalcProjectorRidus()
	{
		float width         = m_topRight.x - m_topLeft.x;
		width				= Mathf.Abs(width);

		float height        = m_topLeft.z - m_bottomLeft.z;
		height				= Mathf.Abs(height);

		float ridus         = width > height ? width / 2.0f : height / 2.0f;

		return ridus;
	}

	/// <summary>
	/// Midpoint of the corners on the y = 0 plane; the projector is placed here.
	/// </summary>
	private Vector3 CalcProjectorPos()
	{
		float centerX       = (m_bottomRight.x + m_topLeft.x) / 2.0f;
		float centerZ       = (m_topLeft.z + m_bottomRight.z) / 2.0f;

		return new Vector3(centerX, 0.0f, centerZ);
	}

    private void CreateCastProjecter()
    {
        if (null == m_projectorFogCast)
        {
			// The projector starts at the map center with identity rotation and is then turned by
			// m_projecterEulerAngle; the default 90 degrees about X points its forward axis
			// straight down.
			GameObject go			   = new GameObject("WarFogCastProjector");
			go.transform.position	   = this.CalcProjectorPos();

            go.transform.localRotation      = new Quaternion(0.0f, 0f, 0f, 1f);

            go.transform.localScale         = Vector3.one;
            go.transform.Rotate(m_projecterEulerAngle, Space.Self);
            
            m_projectorFogCast              = go.AddComponent<Projector>();

            // orthographicSize is half the view height, so setting it to the radius covers the
            // square; the near and far planes take geometry up to 100 units on either side.
            m_projectorFogCast.orthographic             = true;       
            m_projectorFogCast.orthographicSize         = m_ProjectorRidus;
            m_projectorFogCast.nearClipPlane            = -100.0f;
            m_projectorFogCast.farClipPlane             = 100.0f;
            m_projectorFogCast.material                 = m_WarFogCastMaterial;
            // Inverting the mask makes the projector skip every layer except the fog cover layers.
            m_projectorFogCast.ignoreLayers             = ~(int)m_fogCoverLayer;
            m_projectorFogCast.enabled                  = true;
        }
    }

    /// <summary>
    /// Creates the war fog virtual projecter matrix.
    /// </summary>
    private void CreateFogOfWarProjecterMatrix()
    {
        if (null == m_projectorFogCast) return;

        // The basis comes from the projector's rotation: look is its local -Z, up its local Y, and
        // right their cross product.
        Vector3 lookVec       = m_projectorFogCast.transform.rotation * new Vector3(0, 0, -1);
        Vector3 upVec         = m_projectorFogCast.transform.rotation * new Vector3(0, 1, 0);
        Vector3 rightVec      = Vector3.Cross(lookVec, upVec);

        this.CreateViewMatrix(ref m_viewMatrix, lookVec, upVec, rightVec, m_projectorFogCast.transform.position);
        
        vertices[0] = m_topLeft;
        vertices[1] = m_bottomLeft;
        vertices[2] = m_bottomRight;
        vertices[3] = m_topRight;
        
        // The start values are far out so the first corner replaces them; the loop finds the
        // view-space box around the four corners.
        Vector3 vmax    = -Vector3.one * 500000.0f;
        Vector3 vmin    =  Vector3.one * 500000.0f;
        for (int i = 0; i < 4; ++i)
        {
            Vector3 vertex  = m_viewMatrix.MultiplyPoint3x4(vertices[i]);

            if (vertex.x > vmax.x) vmax.x = vertex.x;
            if (vertex.y > vmax.y) vmax.y = vertex.y;
            if (vertex.z > vmax.z) vmax.z = vertex.z;

            if (vertex.x < vmin.x) vmin.x = vertex.x;
            if (vertex.y < vmin.y) vmin.y = vertex.y;
            if (vertex.z < vmin.z) vmin.z = vertex.z;
        }
        this.CreateOrthogonalProjectMatrix(ref m_projMatrix, vmax, vmin);
    }

    /// <summary>
    /// Maps the view-space box to x and y in -1..1 and z in 0..1. Example: x from -40 to 40 gives
    /// widthRCP = 2 / 80 = 0.025 and offsetX = 0, so x = 40 maps to 1.
    /// </summary>
    private void CreateOrthogonalProjectMatrix(ref Matrix4x4 projectMatrix, Vector3 v3MaxInViewSpace, Vector3 v3MinInViewSpace)
    {
        float widthRCP                  = 2.0f / (v3MaxInViewSpace.x - v3MinInViewSpace.x);
        float heightRCP                 = 2.0f / (v3MaxInViewSpace.y - v3MinInViewSpace.y);

        float offsetX                   = -0.5f * (v3MaxInViewSpace.x + v3MinInViewSpace.x) * widthRCP;
        float offsetY                   = -0.5f * (v3MaxInViewSpace.y + v3MinInViewSpace.y) * heightRCP;
        float depthRCP                  = 1.0f / (v3MaxInViewSpace.z - v3MinInViewSpace.z);
        float offsetZ                   = -v3MinInViewSpace.z * depthRCP;

        projectMatrix.m00               = widthRCP;
        projectMatrix.m01               = 0.0f;
        projectMatrix.m02               = 0.0f;
        projectMatrix.m03               = offsetX;
        projectMatrix.m10               = 0.0f;
        projectMatrix.m11               = heightRCP;
        projectMatrix.m12               = 0.0f;
        projectMatrix.m13               = offsetY;
        projectMatrix.m20               = 0.0f;
        projectMatrix.m21               = 0.0f;
        projectMatrix.m22               = depthRCP;
        projectMatrix.m23               = offsetZ;
        projectMatrix.m30               = 0.0f;
        projectMatrix.m31               = 0.0f;
        projectMatrix.m32               = 0.0f;
        projectMatrix.m33               = 1.0f;
    }
    
    /// <summary>
    /// The rows hold the normalized right, up and look axes, and the last column is minus their dot
    /// products with pos, so the matrix takes world points into the projector's frame.
    /// </summary>
    private void CreateViewMatrix(ref Matrix4x4 viewMatrix, Vector3 look, Vector3 up, Vector3 right, Vector3 pos)
    {
        look.Normalize();
        up.Normalize();
        right.Normalize();

        float offsetX           = -Vector3.Dot(right, pos);
        float offsetY           = -Vector3.Dot(up, pos);
        float offsetZ           = -Vector3.Dot(look, pos);

        viewMatrix.m00          = right.x;
        viewMatrix.m10          = up.x;
        viewMatrix.m20          = look.x;
        viewMatrix.m30          = 0;

        viewMatrix.m01          = right.y;
        viewMatrix.m11          = up.y;
        viewMatrix.m21          = look.y;
        viewMatrix.m31          = 0;

        viewMatrix.m02          = right.z;
        viewMatrix.m12          = up.z;
        viewMatrix.m22          = look.z;
        viewMatrix.m32          = 0;

        viewMatrix.m03          = offsetX;
        viewMatrix.m13          = offsetY;
        viewMatrix.m23          = offsetZ;
        viewMatrix.m33          = 1;
    }

    /// <summary>
    /// Fills a w×h grayscale texture with fractal noise remapped by × 0.5 + 0.5, using bilinear
    /// filtering and repeat wrapping; seed shifts the sampled region.
    /// </summary>
    private void CreatePerlinNoise(ref Texture2D noise, int w, int h, float frequency, Vector2 seed)
    {
        float offsetx           = seed.x;
        float offsety           = seed.y;

        Color[] newColor        = new Color[w * h];
        for (int i = 0; i < w; ++i)
        {
            for (int j = 0; j < h; ++j)
            {
                float x         = offsetx + (float)j / (float)w * (float)frequency;
                float y         = offsety + (float)i / (float)h * (float)frequency;
                float noiseColor = this.PerlinNoise2D(4, 1.0f, x, y) * 0.5f + 0.5f;

                newColor[i + j * w] = new Color(noiseColor, noiseColor, noiseColor);
            }
        }
        
        noise                   = new Texture2D(w, h, TextureFormat.ARGB32, false, true);
        noise.filterMode        = FilterMode.Bilinear;
        noise.wrapMode          = TextureWrapMode.Repeat;
        noise.SetPixels(newColor);
        noise.Apply();
    }

    /// <summary>
    /// Octave i is sampled at frequency 2^i and weighted by 0.5^i, so four octaves weigh 1, 0.5,
    /// 0.25 and 0.125.
    /// </summary>
    private float PerlinNoise2D(int octaves, float amp, float x, float y)
    {
        float total             = 0.0f;
        float persistence       = 0.5f;
        float freq              = 2.0f;

        for (int i = 0; i < octaves; ++i)
        {
            float fre           = Mathf.Pow(freq, (float)i);
            float amp1          = Mathf.Pow(persistence, (float)i);

            total               += this.InterpolateNoise2D(x * fre, y * fre) * amp1;
        }
        
        return total;
    }

    /// <summary>
    /// Blends the smoothed values at the four surrounding lattice points with the fade curve, first
    /// along x and then along y.
    /// </summary>
    private float InterpolateNoise2D(float x, float y)
    {
        int integer_x       = (int)x;
        float frac_x        = x - integer_x;

        int integer_y       = (int)y;
        float frac_y        = y - integer_y;

        float v1            = this.SmoothRandomNoise2D(integer_x, integer_y);
        float v2            = this.SmoothRandomNoise2D(integer_x + 1, integer_y);
        float v3            = this.SmoothRandomNoise2D(integer_x, integer_y + 1);
        float v4            = this.SmoothRandomNoise2D(integer_x + 1, integer_y + 1);
        float i1            = this.Interpolate(v1, v2, frac_x);
        float i2            = this.Interpolate(v3, v4, frac_x);

        return this.Interpolate(i1, i2, frac_y);
    }

    /// <summary>
    /// A 3×3 blur of the lattice noise: the corners weigh 1/16, the sides 1/8 and the center 1/4,
    /// which sum to 1.
    /// </summary>
    private float SmoothRandomNoise2D(int x, int y)
    {
        float corner        = (RandomNoise2D(x - 1, y - 1) + RandomNoise2D(x + 1, y - 1) +
                                RandomNoise2D(x - 1, y + 1) + RandomNoise2D(x + 1, y + 1)) / 16.0f;
        float sides         = (RandomNoise2D(x, y - 1) + RandomNoise2D(x, y + 1) +
                                RandomNoise2D(x - 1, y) + RandomNoise2D(x + 1, y)) / 8.0f;
        float center        = RandomNoise2D(x, y) / 4.0f;

        return corner + sides + center;
    }

    /// <summary>
    /// Integer hash of the lattice point; int arithmetic wraps on overflow by default. The mask
    /// keeps 31 bits and dividing by 2^30 gives 0 up to just under 2, so the result lies in (-1,
    /// 1]. The same input always gives the same value.
    /// </summary>
    private float RandomNoise2D(int x, int y)
    {
        int n               = (x) + (y) * 57;
        n                   = (n << 13) ^ n;
        return (1.0f - ((n * (n * n * 15731 + 789221) + 1376312589) & 0x7fffffff) / 1073741824.0f);
    }

    private float Interpolate(float a, float b, float t)
    {
        // Quintic fade 6t⁵ - 15t⁴ + 10t³, with zero slope at 0 and 1; t = 0.5 gives 0.5.
        float ft            = t * t * t * (t * (t * 6 - 15) + 10);
        return (a * (1.0f - ft) + b * ft);
    }
}
