/*
 * Moves and zooms the orthographic camera on this object, and passes presses, drags and clicks to
 * the HomeEntity under the pointer. Each LateUpdate, unless the pointer is over UI, exactly one
 * touch runs the mouse-button press/drag logic and two or more touches run pinch zoom.
 * Screen-space deltas are turned into world moves by a helper object that copies only the camera's
 * yaw. They are then scaled by GetMoveRate, so pan distance follows the current zoom. Awake
 * publishes the static Instance; Start must run before any move, because it fetches the camera and
 * creates the helper object.
 */
using UnityEngine;

/// <summary>
/// 鼠标移动视野逻辑
/// </summary>
public class HomeInputCtrl : MonoBehaviour
{
    /// <summary>
    /// 因为直接调用GameCameraObj的Transform.forward的都是0，所以借助一个临时的对象方便记录欧拉角旋转
    /// </summary>
    GameObject m_TempGameObj = null;
    /// <summary>
    /// Same object as this component; its Y euler angle is read each time a screen delta is
    /// converted to world space.
    /// </summary>
    GameObject m_CameraObj = null;
    /// <summary>
    /// Slot 1 is shared by the single-press drag and the first pinch finger, slot 2 is used only by
    /// the second pinch finger; "old" holds the previous frame's value and is overwritten after
    /// each step.
    /// </summary>
    private Vector2 m_oldPosition1,
                    m_oldPosition2,
                    m_curPosition1,
                    m_curPosition2;
    /// <summary>
    /// Zoom step multiplier: a scroll notch uses half of it, a pinch divides it by 600.
    /// </summary>
    public float m_EnlargeSpeed = 20.0f;
    public float m_MoveSpeed = 20.0f;
    private Vector3 m_Direction = Vector3.zero;
    bool m_IsKeepDown = false; //鼠标是否按下
    private bool m_IsDraged = false; //该按下之后是否进行了拖拽
    /// <summary>
    /// Press time from realtimeSinceStartup; holding longer than 0.2 s turns the press into a drag.
    /// </summary>
    private float m_MouseDownTime = 0.0f;
    public Camera m_Camera;
    /// <summary>
    /// Bitmask built in Start from the "HomeEntity" layer, so raycasts only hit colliders on that
    /// layer.
    /// </summary>
    LayerMask m_HomeEntityLayer;
    public static HomeInputCtrl Instance; //这个类不会以组件方式加在不同的地方

#region Zoom

    /// <summary>
    /// Reference size for GetMoveRate; starts at 100 and is replaced by the camera's orthographic
    /// size whenever OnTweenFinished runs.
    /// </summary>
    float m_DefaultOrthographicSize = 100.0f;
    /// <summary>
    /// The bound is checked before the step is added, so one step can end past it, e.g. size 59
    /// plus a step of 10 gives 69.
    /// </summary>
    public int m_MaxOrthographicSize = 60;
    public int m_MinOrthographicSize = 20;
    
#endregion

    void Awake()
    {
        // Other scripts reach the controller through this static; the last instance to wake is the
        // one stored.
        Instance = this;
    }
	// Use this for initialization
	void Start () 
    {
        m_CameraObj = this.gameObject;
        // Overwrites any inspector value with the Camera on this object; zoom, GetMoveRate and
        // GetMouseEntity all read it.
        m_Camera = gameObject.GetComponent<Camera>();
        // Used only as a rotation carrier for converting deltas; it is created at the scene root
        // with no parent.
        m_TempGameObj = new GameObject();
        m_TempGameObj.name = "_TempGameObj";
        // Shifts the layer index into the bitmask form that Physics.Raycast expects.
        m_HomeEntityLayer = 1 << LayerMask.NameToLayer("HomeEntity");
        // Looked up by name; an error is logged when no object called SceneRoot exists.
        m_SceneRoot = GameObject.Find("SceneRoot");

        if (null == m_SceneRoot)
        {
            Debug.LogError("HomeInputCtrl can not find the m_SceneRoot");
        }
	}
	// Update is called once per frame
	void LateUpdate () 
    {
        // While UI is under the pointer, no pan, zoom or entity input is handled this frame.
        if (IsClickUI())
        {
            return;
        }
        // DealMoveEventMobile acts only on exactly one touch and OnMobileEnlarge only on two or
        // more, so at most one of them does work per frame.
        DealMoveEventMobile();
        OnMobileEnlarge();
    }

    /// <summary>
    /// called when a new camera zoom animation is finished.
    /// </summary>
    public void OnTweenFinished()
    {
        // Makes the size a zoom tween ended at the new reference, so GetMoveRate returns 0.02
        // again at that size.
        m_DefaultOrthographicSize = m_Camera.orthographicSize;
    }

    /// <summary>
    /// Raycasts through Camera.main rather than m_Camera, and returns true only when the hit
    /// entity's OnClick returns true.
    /// </summary>
    private bool DealMouseClick()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit rayHit;
            if (Physics.Raycast(ray, out rayHit, 10000, m_HomeEntityLayer) )
            {
                if (rayHit.collider.gameObject.layer == LayerMask.NameToLayer("HomeEntity"))
                {
                    HomeEntity entity = rayHit.collider.gameObject.GetComponent<HomeEntity>();
                    if (null == entity)
                    {
                        Debug.LogError("the home entity has not component HomeEntity!");
                        return false;
                    }
                    if (entity.OnClick())
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    private HomeEntity GetMouseEntity()
    {
        // While HomeEntityManager's m_IsFriendHome flag is set, presses find no entity and so only
        // pan the camera.
        if (HomeEntityManager.Instance.m_IsFriendHome)
        {
            return null;
        }

            // Casts a ray up to 10000 units from the pointer through m_Camera, on the HomeEntity
            // layer only; the result is the hit's HomeEntity component and may be null.
            Ray ray = m_Camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit rayHit;
            if (Physics.Raycast(ray, out rayHit, 10000, m_HomeEntityLayer))
            {
                if (rayHit.collider.gameObject.layer == LayerMask.NameToLayer("HomeEntity"))
                {
                    HomeEntity entity = rayHit.collider.gameObject.GetComponent<HomeEntity>();
                    return entity;
                }
            }
        return null;
    }

    /// <summary>
    /// Scrolling back gives a positive step (larger size), forward a negative one; with
    /// m_EnlargeSpeed 20 each notch changes the size by 10.
    /// </summary>
    private void OnEditorEnlarge()
    {
        if (Input.GetAxis("Mouse ScrollWheel") < 0) // back
        {
            EnlargeCamera(0.5f * m_EnlargeSpeed);
        }
        if (Input.GetAxis("Mouse ScrollWheel") > 0) // forward
        {
            EnlargeCamera(-0.5f * m_EnlargeSpeed);
        }
    }

    /// <summary>
    /// +is shrink
    /// -is enlarge
    /// </summary>
    /// <param name="f"></param>
    private void EnlargeCamera(float f)
    {
        // A positive f grows orthographicSize so more of the scene fits on screen; a negative f
        // shrinks it.
        if (f > 0) //zoom in
        {
            if (m_Camera.orthographicSize < m_MaxOrthographicSize)
            {
                m_Camera.orthographicSize += f;
            }
        }
        else //zoom out
        {
            if (m_Camera.orthographicSize > m_MinOrthographicSize)
            {
                m_Camera.orthographicSize += f;
            }
        }
        
        // update all building floor status
        HomeEntityManager.Instance.OnCameraScroll();
    }

    /// <summary>
    /// With two or more touches this does nothing and the pinch logic takes over.
    /// </summary>
    private void DealMoveEventMobile()
    {
        //Only a single touch moves the view; two touches are handled as pinching.
        if( Input.touchCount == 1 ) DealMoveEventEditor();
    }

    /// <summary>
    /// On press it records position and time and calls OnDealDown on the entity under the pointer.
    /// While held and dragging, that entity's OnDrag gets the delta first, and the camera pans only
    /// if it returns false. On release a non-drag calls OnClick, a drag calls OnDealUp, and a tap
    /// on nothing deselects every entity.
    /// </summary>
    private void DealMoveEventEditor()
    {
        if (Input.GetMouseButtonDown(0))
        {
            m_oldPosition1 = Input.mousePosition;
            m_IsKeepDown = true;
            m_IsDraged = false;
            m_MouseDownTime = Time.realtimeSinceStartup;
            // The entity hit at press time stays the target until release, even if the pointer
            // leaves it.
            m_CurEntityObj = GetMouseEntity();
            if (null != m_CurEntityObj)
            {
                m_CurEntityObj.OnDealDown();
            }
        }

        if (m_IsKeepDown)
        {
            m_curPosition1 = Input.mousePosition;
            Vector2 disVector2 = m_curPosition1 - m_oldPosition1;
            // The delta is measured from the previous frame, not from the press point, so a still
            // hold of 0.25 s becomes a drag with zero movement; once set, the drag flag stays
            // until release.
            if (m_IsDraged
                || 
                (Time.realtimeSinceStartup - m_MouseDownTime) > 0.2f
                ||
                disVector2.magnitude > 0.8f)
            {
                m_IsDraged = true;
                bool isDealed = false;
                if (m_CurEntityObj != null)
                {
                    isDealed = m_CurEntityObj.OnDrag(m_curPosition1);
                }
                if (!isDealed)
                {
                    OnEditorMove(disVector2);
                }
            }
            // The next frame measures its delta from here.
            m_oldPosition1 = m_curPosition1;
        }

        if (Input.GetMouseButtonUp(0))
        {
            m_IsKeepDown = false;
            if (m_CurEntityObj != null)
            {
                if (!m_IsDraged)
                {
                    m_CurEntityObj.OnClick();
                }
                else
                {
                    // After an entity drag in the normal global status, grid alpha is set to 0
                    // before OnDealUp.
                    if (HomeEntityManager.Instance.m_GlobalStatus == HOME_GLOBAL_STATUS.HGS_NORMAL)
                    {
                        GridManager.Instance.SetGridsAlpha(0); //remove the last grid mesh
                    }

                    m_CurEntityObj.OnDealUp();
                }
                m_CurEntityObj = null;
            }
            else //hited nothing
            {
                // Only a tap on empty ground deselects; a drag on empty ground just pans.
                if (!m_IsDraged)
                {
                    HomeEntityManager.Instance.SetAllEntityUnselect();
                }
            }
            // Cleared so the next press starts out as a click.
            m_IsDraged = false;
        }

    }
    /// <summary>
    /// Home4Points.Instance.IsAllow can veto this pan. Screen x maps to world x and screen y to
    /// world z, and the vector is rotated by the camera's yaw only.
    /// </summary>
    private void OnEditorMove(Vector3 dis)
    {
        if( !Home4Points.Instance.IsAllow(dis) )
        {
            return;
        }
        m_Direction.x = dis.x;
        m_Direction.z = dis.y;
        //转换世界空间中的位移量（没有进行转换的位移是以本地坐标轴为参照物的，这里转换成以世界坐标轴为参照物）
        //使用临时的gameobj的角度来影响
        Transform TempTransform = m_TempGameObj.transform;
        //先将临时对象的欧拉角度转成跟主摄相机的角度一样
        TempTransform.eulerAngles = new Vector3(0, m_CameraObj.transform.eulerAngles.y, 0);
        //坐标变换
        m_Direction = TempTransform.TransformDirection(m_Direction);
        // Example: delta (10,0), yaw 0, size equal to the reference, speed 20 gives 10 × 0.02 × 20
        // = 4; Move subtracts it, so the camera goes 4 units toward −x and the scene follows the
        // pointer.
        Move(m_Direction * GetMoveRate() * m_MoveSpeed);
    }

    /// <summary>
    /// Does the same yaw-only conversion as OnEditorMove but only returns the world vector, without
    /// moving.
    /// </summary>
    private Vector3 TranslateScreen2World(Vector2 dis)
    {
        Vector3 resVec3 = Vector3.zero;
        resVec3.x = dis.x;
        resVec3.z = dis.y;

        //转换世界空间中的位移量（没有进行转换的位移是以本地坐标轴为参照物的，这里转换成以世界坐标轴为参照物）
        //使用临时的gameobj的角度来影响
        Transform TempTransform = m_TempGameObj.transform;
        //先将临时对象的欧拉角度转成跟主摄相机的角度一样
        TempTransform.eulerAngles = new Vector3(0, m_CameraObj.transform.eulerAngles.y, 0);
        //坐标变换
        resVec3 = TempTransform.TransformDirection(resVec3);
        return resVec3;
    }

    /// <summary>
    /// move the view with a single touch
    /// </summary>
    private void OnMobileMove()
    {
        // Stationary frames give a zero delta. Here the step is scaled by m_MoveSpeed × deltaTime
        // / 2, not by GetMoveRate.
        int nTouchNumber = Input.touchCount;
        if (nTouchNumber == 1)
        {
            Touch firstFingerTouch = Input.GetTouch(0);

            if (firstFingerTouch.phase == TouchPhase.Began)
            {
                m_oldPosition1 = firstFingerTouch.position;
            }
            else if (firstFingerTouch.phase == TouchPhase.Stationary ||
                    firstFingerTouch.phase == TouchPhase.Moved)
            {
                m_curPosition1 = firstFingerTouch.position;
                Vector2 disVector2 = m_curPosition1 - m_oldPosition1;
                m_Direction.x = disVector2.x;
                m_Direction.z = disVector2.y;
                //Step one obtained and screencoordinate translation into world coordinates
                //I use a temporary object to locate the angles of the gameobj
                Transform TempTransform = m_TempGameObj.transform;

                //first, the Euler angle of the temporary object is set
                //to the one of the camera.
                TempTransform.eulerAngles = new Vector3(0, m_CameraObj.transform.eulerAngles.y, 0);

                //Coordinate transformation
                m_Direction = TempTransform.TransformDirection(m_Direction);

                //Step 3：Moving  (3D space only enlarge the displacement component of x and y),Control the speed
                Move(m_Direction * m_MoveSpeed * Time.deltaTime / 2);

                //Step 4：Record the position of the first finger
                m_oldPosition1 = m_curPosition1;
            }
        }

    }
    
    /// <summary>
    /// Compares squared finger distances from the previous and current frames and returns true when
    /// the fingers spread apart. fDel is the square root of the difference of the squares, not the
    /// difference of the distances: distances 100 → 110 give 10000 and 12100, so fDel = √2100 ≈
    /// 45.8. A NaN result becomes 0.
    /// </summary>
    private bool IsEnlarge(ref float fDel)
    {
        float fDis0 = (m_oldPosition1.x - m_oldPosition2.x) * (m_oldPosition1.x - m_oldPosition2.x) +  
			          (m_oldPosition1.y - m_oldPosition2.y) * (m_oldPosition1.y - m_oldPosition2.y);
		float fDis1 = (m_curPosition1.x - m_curPosition2.x) * (m_curPosition1.x - m_curPosition2.x) +  
					  (m_curPosition1.y - m_curPosition2.y) * (m_curPosition1.y - m_curPosition2.y);
        float fDel2 = Mathf.Sqrt(Mathf.Abs(fDis0 - fDis1));
        if (double.IsNaN(fDel2))
        {
            fDel = 0;
        }
        else
        {
            fDel = fDel2;
        }
        return (fDis0 < fDis1);
    }

    /// <summary>
    /// zoom the view by pinching with two touches
    /// </summary>
    private void OnMobileEnlarge()
    {
        // Any multi-touch cancels a pending press or drag, so lifting afterward does not count as
        // a click.
        int nTouchNumber = Input.touchCount;
        if (nTouchNumber > 1)
        {
            m_IsKeepDown = false;
            m_IsDraged = false;

            Touch firstFingerTouch = Input.GetTouch(0);
            Touch secondFingerTouch= Input.GetTouch(1);

            //Save the coordinates of two fingers when the first track
            if (firstFingerTouch.phase == TouchPhase.Began)
            {
                // Start positions are recorded on Began so the first Moved frame measures from
                // touch-down.
                m_oldPosition1 = firstFingerTouch.position;
            }
            if (secondFingerTouch.phase == TouchPhase.Began)
            {
                m_oldPosition2 = secondFingerTouch.position;
            }
            
            //Track in both fingers, experience of generally known positions are changed.
            if (firstFingerTouch.phase == TouchPhase.Moved ||
                secondFingerTouch.phase == TouchPhase.Moved)
            {
                m_curPosition1 = Input.touches[0].position;
                m_curPosition2 = Input.touches[1].position;
                float fDel = 0.0f;
                // Spreading gives a negative step (smaller size), pinching a positive one; fDel
                // 45.8 with speed 20 changes the size by about 45.8 × 20 / 600 ≈ 1.53.
                if (IsEnlarge(ref fDel))
                {
                    //zoom in
                    EnlargeCamera(-fDel * m_EnlargeSpeed / 600);
                }
                else
                {
                    //zoom out
                    EnlargeCamera(fDel * m_EnlargeSpeed / 600);
                }
                //Step 4：Record the positions of both fingers
                m_oldPosition1 = m_curPosition1;
                m_oldPosition2 = m_curPosition2;
            }
        }
    }

    /// <summary>
    /// 镜头移动
    /// </summary>
    /// <param name="velocity"></param>
    void Move(Vector3 velocity)
    {
        //重获取之前的坐标
        Vector3 v3 = transform.position;
        //计算坐标
        transform.position = new Vector3(v3.x - velocity.x, v3.y - velocity.y, v3.z - velocity.z);
    }
    
    /// <summary>
    /// 点击了界面ui条时就不再执行后续的函数
    /// </summary>
    /// <returns></returns>
    bool IsClickUI()
    {
        // True while UICamera reports the pointer or touch is over UI.
        return UICamera.isOverUI;
    }
    /// <summary>
    /// 移动位置到屏幕的正中央（但因为显示的并不是以中点而是以4个点计算出来的，所以需要calc）
    /// 用在收起UI之后
    /// </summary>
    /// <param name="pos"></param>
    public void MoveScreen2Position(Vector3 pos)
    {
        // Projects pos to the screen, takes its pixel offset to the screen center, turns it into a
        // yaw-rotated world vector like a pan, and moves by that vector times GetMoveRate.
        Vector3 v3Center= m_Camera.WorldToScreenPoint(pos);
        // Integer division, so an odd width or height rounds down.
        int nCenterWidth = Screen.width / 2;
        int nCenterHeight = Screen.height / 2;
        Vector3 v3To = new Vector3(nCenterWidth, nCenterHeight, v3Center.z);
        Vector3 v3Dis = v3To - v3Center;
        m_Direction.x = v3Dis.x;
        m_Direction.z = v3Dis.y;

        //转换世界空间中的位移量（没有进行转换的位移是以本地坐标轴为参照物的，这里转换成以世界坐标轴为参照物）
        //使用临时的gameobj的角度来影响
        Transform TempTransform = m_TempGameObj.transform;
        //先将临时对象的欧拉角度转成跟主摄相机的角度一样
        TempTransform.eulerAngles = new Vector3(0, m_CameraObj.transform.eulerAngles.y, 0);
        //坐标变换
        m_Direction = TempTransform.TransformDirection(m_Direction);

        Move(m_Direction * GetMoveRate());
    }

    public float GetMoveRate()
    {
        // 0.02 scaled by current size over the reference: size 50 with reference 100 gives 0.01,
        // so a zoomed-in view pans half as far per pixel.
        return 0.02f * (m_Camera.orthographicSize / m_DefaultOrthographicSize);
    }

    #region editor CTRL effect

    /// <summary>
    /// Set on press by GetMouseEntity and cleared on release only when it was non-null.
    /// </summary>
    HomeEntity m_CurEntityObj = null;
    private GameObject m_SceneRoot = null;
    #endregion
}
