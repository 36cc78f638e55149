/*
 * Drives one building on the home grid: placement, dragging, selection state, its floating UI and
 * the hooks into Lua. OnCreated picks the grid cells, reserves them in GridManager under m_Uniid,
 * drops the building onto the floor by raycast, and clones the reserved tiles as child cubes in
 * m_AroundList. A drag runs OnDealDown, then repeated OnDrag calls, then OnDealUp. OnDrag only
 * moves the transform and colours the cubes, and OnDealUp either commits new cells or restores
 * m_OldPos. m_ClickStatus chooses what a click does and how FixedUpdate positions m_UiObj. Lua
 * callbacks are stored through the Set*Func methods and called on click, selection, fixed update
 * and destroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LuaInterface;
using LuaFramework;

/// <summary>
/// Home实体控制
/// </summary>
public class HomeEntity : MonoBehaviour
{
    /// <summary>
    /// Grid index of the footprint plus its size in cells, passed together to every GridManager
    /// call. OnCreated may replace the index with free cells it finds, and OnDealUp replaces it
    /// after a move.
    /// </summary>
    public int m_GridX = 15;
    public int m_GridZ = 15;
    public int m_Width = 9;
    public int m_Height = 9;
    /// <summary>
    /// Child clones of the reserved floor tiles, one per cell returned by SetUsed. They give the
    /// red, green and alpha feedback, and AdjustPosition reads the middle one, so drag snapping
    /// needs at least one clone.
    /// </summary>
    public List<GameObject> m_AroundList = new List<GameObject>();
    public HOME_BUILD_TYPE m_BuildType;         //建筑类型
    public int m_Level = 1;                     //等级
    public HOME_CLICK_STATUS m_ClickStatus;     //状态
    public HOME_RUN_STATUS m_RunStatus;

    /// <summary>
    /// Single slot shared by the select UI, level-up timer, coin UI and friend tip. The Set*UI
    /// methods destroy the previous object before storing a new one.
    /// </summary>
    public GameObject m_UiObj;                  //选中建筑所用的UI
    public string m_SelectUIName;
    /// <summary>
    /// Default height of the top UI. Start replaces it when the model has a top_ui_point child.
    /// </summary>
    public float m_UIOffsetTop = 0.18f;
    public float m_UIOffsetBottom = -0.15f;

    public int m_Uniid;                         //唯一ID
    /// <summary>
    /// Position captured by OnDealDown; OnDealUp returns here when the drop lands on occupied
    /// cells.
    /// </summary>
    private Vector3 m_OldPos;                   //拷贝不能使用new，构造有问题，所以自己定义一个m_OldPos用来保存old坐标

    public int m_BuildTableId;

    public int m_RemainTime;            //建筑的升级剩余时间
    public HOME_CREATE_TYPE m_CreateType;   //建筑物创建方式（手动创建新建筑物 暂时只有水晶塔和瞭望塔）

    private LuaFunction m_OnDestroyFunc;
    private LuaFunction m_FixedUpdateFunc;
    private LuaFunction m_OnClick;
    private LuaFunction m_SetSelected;
    private LuaFunction m_SetUnselected;


	public bool m_IsCanMove;

    /// <summary>
    /// Shared by all instances. -1 marks it as not yet computed, and the first Awake turns it into
    /// a one-bit mask for FloorTile, e.g. layer 8 gives 256.
    /// </summary>
    static LayerMask m_FloorLayer = -1;
    /// <summary>
    /// Buildings sit this far above the floor hit point.
    /// </summary>
    static float m_OffsetHeight = 0.15f;          //建筑物的高度偏移值

    static Vector3 m_EntityMngPos;
    
    static string m_UIMineTipName = "Home/HomeMineTip"; //挖矿TIP的UI名
    static string m_CreateOKUI = "Home/EntitySelected3";
    // Use this for initialization
    //以下是mono的函数
    void Awake()
    {
        if ((int)m_FloorLayer == -1)
        {
            m_FloorLayer = 1 << LayerMask.NameToLayer("FloorTile");
        }
    }

    public void Start()
    {
        CalcUIOffsetTop();
    }


    /// <summary>
    /// 设置地面高度
    /// </summary>
    public void SetGroundHeight()
    {
        RaycastHit hit;
        Vector3 downDir = new Vector3(0, -1, 0);
        Vector3 objPos = transform.position;
        
        // The ray starts 20 units above the building and is cast down up to 500 units. On a miss
        // the position is left unchanged.
        Vector3 cubeUp = new Vector3(objPos.x, objPos.y + 20.0f, objPos.z);

        if (Physics.Raycast(cubeUp, downDir, out hit, 500, m_FloorLayer))
        {
            // The layer is checked again before snapping to the hit point.
            if(hit.collider.gameObject.layer == LayerMask.NameToLayer("FloorTile"))
            {
                transform.position = new Vector3(hit.point.x, hit.point.y + m_OffsetHeight, hit.point.z);
            }
           
        }

    }

    void LateUpdate2()
    {
        
    }

    void SetSelectUIPos()
    {
        // The world position is converted to UI space, flattened to z 0 and lowered by
        // m_UIOffsetBottom, which puts the create UI under the building.
        Vector3 vPos = HomeEntityManager.CalcUIPos(gameObject.transform.position);
        vPos.z = 0;
        vPos.y += m_UIOffsetBottom;
        m_UiObj.transform.position = vPos;
    }

	void SetSelectUIPosEx(GameObject obj)
	{
		// Fixed local offset from the UI's parent, used for ordinary selections instead of
		// following the building.
		obj.transform.localPosition = new Vector3(0,-320,0);
	}
	
    //设置挖矿tip
    void SetMineUIPos()
    {
        Vector3 vPos = HomeEntityManager.CalcUIPos(gameObject.transform.position);
        // Only the mine tip takes depth from the building: world z 250 gives 2.5. It also sits
        // 0.02 above the usual top offset.
        vPos.z = transform.position.z/100.0f;
        vPos.y += m_UIOffsetTop + 0.02f;
        m_UiObj.transform.position = vPos;
    }

    //设置升级倒计时
    void SetLevelUpTimerPos()
    {
        // The timer, coin UI and friend tip all use the same placement: UI-space position, z 0,
        // raised by m_UIOffsetTop.
        Vector3 vPos = HomeEntityManager.CalcUIPos(gameObject.transform.position);
        vPos.z = 0;
        vPos.y += m_UIOffsetTop;
        m_UiObj.transform.position = vPos;
    }

    //设置获得金币UI的位置
    void SetGetCoinUIPos()
    {
        Vector3 vPos = HomeEntityManager.CalcUIPos(gameObject.transform.position);
        vPos.z = 0;
        vPos.y += m_UIOffsetTop;
        m_UiObj.transform.position = vPos;
    }

    void SetFriendUpgradeTipUIPos()
    {
        Vector3 vPos = HomeEntityManager.CalcUIPos(gameObject.transform.position);
        vPos.z = 0;
        vPos.y += m_UIOffsetTop;
        m_UiObj.transform.position = vPos;
    }

    /// <summary>
    /// 当点击的时候
    /// </summary>
    public bool OnClick()
    {
        // The Lua click hook runs first, even while a new building is being placed.
        if(m_OnClick != null)
        {
            m_OnClick.Call();
        }
        // While a new building is awaiting confirmation, clicks have no further effect and still
        // report handled.
        if (HomeEntityManager.Instance.m_GlobalStatus == HOME_GLOBAL_STATUS.HGS_CREATING)
        {
            return true;
        }
        if (m_ClickStatus == HOME_CLICK_STATUS.HBS_UNSELECTED)
        {
            // Every entity is deselected first, so at most one stays selected through this path.
            HomeEntityManager.Instance.SetAllEntityUnselect();
            SetSelected();
        }
        else if (m_ClickStatus == HOME_CLICK_STATUS.HBS_RESULT)
        {
            // The other branches map state to action: a pending result sends the unique id to Lua,
            // and a tip sends the building type. Any other state, such as selected, dragging or
            // level-up, falls to SetUnselected.
            Util.CallMethod("EntityManagerLua", "OnClickMine", m_Uniid);
        }
        else if (m_ClickStatus == HOME_CLICK_STATUS.HBS_HAS_TIP)
        {
            Util.CallMethod("EntityManagerLua", "OnClickTips", m_BuildType);
        }
        else
        {
            SetUnselected();
        }
        
        return true;
    }
    public bool OnDrag(Vector3 mousePos)
    {


		// Returns false when this building does not take the drag, either because it is not
		// movable or because it is in the unselected, result or tip state.
		if(!m_IsCanMove)
		{
			return false;
		}

        // In creating mode, every building other than the one being placed swallows the drag
        // without moving.
        if (HomeEntityManager.Instance.m_GlobalStatus == HOME_GLOBAL_STATUS.HGS_CREATING && m_ClickStatus != HOME_CLICK_STATUS.HBS_ON_CREATE)
        {
            return true;
        }
        if (m_ClickStatus == HOME_CLICK_STATUS.HBS_UNSELECTED ||
            m_ClickStatus == HOME_CLICK_STATUS.HBS_RESULT ||
            m_ClickStatus == HOME_CLICK_STATUS.HBS_HAS_TIP)
        {
            return false;
        }
        if (m_ClickStatus == HOME_CLICK_STATUS.HBS_SELECTED)
        {
            // The first drag of a selected building switches it to the drag state, which
            // SetUnselected and FixedUpdate also recognise.
            m_ClickStatus = HOME_CLICK_STATUS.HBS_DRAG;
        }
        Ray ray = HomeInputCtrl.Instance.m_Camera.ScreenPointToRay(mousePos);
        RaycastHit hit;
        // The pointer is turned into a ray from the home camera, tested against floor tiles only,
        // up to 10000 units.
        if (Physics.Raycast(ray, out hit, 10000, m_FloorLayer))
        {
            //移动中 不可越界
            if(hit.collider.gameObject.layer == LayerMask.NameToLayer("FloorTile"))
            {
                // If any footprint corner would leave the floor, the move is ignored but still
                // reported as handled. The grid-alpha refresh below is skipped.
                if (IsOutOfRange(hit.point))
                {
                    return true;
                }
                // Moving first carries the child cubes along, so AdjustPosition can measure how
                // far the middle cube is from the tile under it. The building is then set again
                // with that x/z offset, plus 0.03 of lift while dragging. Example: a cube at x 3.4
                // over a tile at x 3.0 gives vv.x -0.4.
                transform.position = new Vector3(hit.point.x, hit.point.y + m_OffsetHeight, hit.point.z);
                Vector3 vv = AdjustPosition();
                transform.position = new Vector3(hit.point.x + vv.x, hit.point.y + m_OffsetHeight + 0.03f, hit.point.z + vv.z);
                
                // Cubes turn red when any footprint cell belongs to another entity. The grid
                // reservation itself is not touched until OnDealUp.
                if(IsMoveUsedGrid(transform.position))
                {
                    SetInvalidColor();
                }
                else
                {
                    SetValidColor();
                }
            }
        }
        
        //格子的显示恢复
        SetGridsAlpha(1);

        GridManager.Instance.SetGridsAlphaNotUsed(1, m_Uniid);
        return true;
    }

	void changeShader(GameObject obj)
	{
		SkinnedMeshRenderer[] smr = obj.GetComponentsInChildren<SkinnedMeshRenderer>();

		foreach(SkinnedMeshRenderer s in smr)
		{
			// Each access to .material gives the renderer its own material instance, so the light
			// direction is set per building.
			s.material.SetVector("_lightDir",new Vector4(-8,5,-15,1));
		}
	}

    /// <summary>
    /// 创建新建筑时的特殊处理
    /// </summary>
    public void OnCreated()
    {
        // The crystal tower keeps its stored grid index without any free-cell check.
        if (m_BuildType == HOME_BUILD_TYPE.HBT_CRYSTAL_TOWER)
        {
            m_SelectUIName = "Home/EntitySelected1";
            m_ClickStatus = HOME_CLICK_STATUS.HBS_UNSELECTED;
            //处理位置
            Vector3 position = GridManager.Instance.GetPositionGrid(m_GridX, m_GridZ, m_Width, m_Height);
            this.transform.position = position;

            //处理格子
            int[] arr = GridManager.Instance.SetUsed(m_GridX, m_GridZ, m_Width, m_Height, m_Uniid);
            SetGroundHeight();

            CreateAroundCube(arr);
        }
        else
        {
            // Non-tower buildings use the second select UI.
            m_SelectUIName = "Home/EntitySelected2";
            m_EntityMngPos = HomeEntityManager.Instance.gameObject.transform.position;
            m_ClickStatus = HOME_CLICK_STATUS.HBS_UNSELECTED;

            //还原建筑时，重新分配坐标以防播表数据错误
            if(m_CreateType == HOME_CREATE_TYPE.HCT_RESTORE_ALL)
            {
				// When restored, monsters and gift bags are scaled by 4, turned -145 degrees,
				// given the play AI and a child shadow if that asset is loaded.
				if(m_BuildType == HOME_BUILD_TYPE.HBT_MONSTER || m_BuildType == HOME_BUILD_TYPE.HBT_GIFT_BAG)
				{
					this.transform.localScale = new Vector3(4, 4, 4);
					this.transform.localRotation = Quaternion.Euler(new Vector3(0, -145, 0));

					changeShader(this.transform.gameObject);

					gameObject.AddComponent<HomeMonsterPlayAI>();

					if(null != HomeEntityManager.Instance.m_AssetMonsterShadow)
					{
						GameObject obj = GameObject.Instantiate (HomeEntityManager.Instance.m_AssetMonsterShadow, this.transform) as GameObject;
						obj.transform.localScale = Vector3.one;
					}

					//如果由于其他bug导致怪物点坐标写的不对，则重新随机分配
					if(0 == m_GridX && 0 == m_GridZ)
					{
						// Grid 0,0 is treated as bad stored data: a random free spot is chosen and
						// reported to Lua. If none is found, the method returns before placement
						// and InitLua.
						bool isFree = GridManager.Instance.GetFreeGridsByRandom(m_Width, m_Height, out m_GridX, out m_GridZ);
						if(!isFree)
						{
							Debug.LogError("Start () can not find the free random grids!");
							return;
						}
						
						Util.CallMethod("EntityManagerLua", "OnModifyMonsterPos", m_Uniid, m_GridX, m_GridZ);
					}
				}
				else
				{
					// Other restored buildings keep their stored cells only if all are free.
					// Otherwise new cells are found and reported to Lua at the end of the frame.
					bool isFree = GridManager.Instance.IsAllFree(m_GridX, m_GridZ, m_Width, m_Height);
					if (!isFree)
					{
						Debug.LogError("OnCreated() error: restore entity position error, " +
							"m_GridX:" + m_GridX + "  m_GridZ:" + m_GridZ + " m_BuildTableId:" + m_BuildTableId + "  m_Uniid:" + m_Uniid);
						isFree = GridManager.Instance.GetFreeGrids(m_Width, m_Height, out m_GridX, out m_GridZ);
						if (!isFree)
						{
							Debug.LogError("Start () can not find the free grids!");
							return;
						}
						
						StartCoroutine(DelayUpdatePos());
					}
				}
            }
            else
            {
                // New, non-restored buildings always take the first free area that GridManager
                // finds, ignoring any preset index.
                bool isFree = GridManager.Instance.GetFreeGrids(m_Width, m_Height, out m_GridX, out m_GridZ);
                if (!isFree)
                {
                    Debug.LogError("Start () can not find the free grids!");
                    return;
                }
            }
           
            //处理位置
            Vector3 position = GridManager.Instance.GetPositionGrid(m_GridX, m_GridZ, m_Width, m_Height);
            // Steps run in order: position from the grid, reserve the cells under m_Uniid, settle
            // onto the floor, then clone the reserved tiles using the ids SetUsed returned.
            this.transform.position = position;

            //处理格子
            int[] arr = GridManager.Instance.SetUsed(m_GridX, m_GridZ, m_Width, m_Height, m_Uniid);
            SetGroundHeight();

            CreateAroundCube(arr);
        }
        
        // A hand-created building centres the camera on itself and enters creating mode with the
        // confirm UI.
        if (m_CreateType == HOME_CREATE_TYPE.HCT_HAND_CREATE)
        {
            HomeInputCtrl.Instance.MoveScreen2Position(transform.position);
            ShowCreateOKUI();
        }
        // The building is handed to the Lua GenerateObj function together with the controller
        // name. The early returns above skip this step.
        InitLua();
    }

    System.Collections.IEnumerator DelayUpdatePos()
    {
        // The Lua position report is delayed until the end of the current frame.
        yield return new WaitForEndOfFrame();
        Util.CallMethod("EntityManagerLua", "OnModifyEnityPos", m_Uniid, m_GridX, m_GridZ);
    }

    public void OnDealDown()
    {
        //处理格子
        m_OldPos = this.transform.position;
    }

    /// <summary>
    /// 当点击结束的时候（抬起鼠标），调试是否成功移动
    /// </summary>
    public void OnDealUp()
    {
        // In creating mode the cubes stay visible because the placement is not yet confirmed.
        if (HomeEntityManager.Instance.m_GlobalStatus != HOME_GLOBAL_STATUS.HGS_CREATING)
        {
            //格子的显示恢复
            SetGridsAlpha(0);
        }

        //如果移动到新格子是非法的（有东西占用了），则回到原位置
        if (IsMoveUsedGrid(this.transform.position))
        {
            // Only the transform moved during the drag, so restoring it is the whole undo. The
            // cubes go back to green.
            this.transform.position = m_OldPos;
            SetValidColor();
        }
        else
        {
            // Drops closer than 0.2 units count as no move: a 0.15 shift keeps the old cells and
            // sends nothing to Lua.
            if ((this.transform.position - m_OldPos).magnitude < 0.2f)
            {
                return;
            }
            //以下必须三步，重要！！！
            GridManager.Instance.SetUnused(m_GridX, m_GridZ, m_Width, m_Height, m_Uniid);

            // The old cells were released just above using the old index, so that must happen
            // before the index is overwritten here. Reserving the new cells comes last, so each
            // cell ends up reserved only once.
            IntVector2 vec = GridManager.Instance.GetGridIdByPos(this.transform.position, m_Width, m_Height);
            m_GridX = vec.x;
            m_GridZ = vec.y;
            GridManager.Instance.SetUsed(m_GridX, m_GridZ, m_Width, m_Height, m_Uniid);

            SetGroundHeight();
            
            // Lua is told of the new cells only outside creating mode.
            if (HomeEntityManager.Instance.m_GlobalStatus != HOME_GLOBAL_STATUS.HGS_CREATING)
            {
                Util.CallMethod("EntityManagerLua", "OnModifyEnityPos", m_Uniid, m_GridX, m_GridZ);
            }
        }
        
    }

    //是否检测出一个非自己的使用格子
    public bool IsMoveUsedGrid(Vector3 pos)
    {
        // One probe goes to each cell centre. For a width of 9, the half-width is 4, so i from 0
        // to 8 gives x offsets from -4 to +4, and j walks z from +4 to -4. Probes start 10 units
        // below pos, and the first cell used by another id returns true.
        float fHalfW = m_Width / 2.0f - 0.5f;
        float fHalfH = m_Height / 2.0f - 0.5f;


        Vector3 vpos = Vector3.zero;
        for (int i = 0; i < m_Width; i++)
        {
            for (int j = 0; j < m_Height; j++)
            {
                vpos.Set(pos.x - fHalfW + i, pos.y - 10.0f, pos.z + fHalfH - j);
                if (GridManager.Instance.IsRaycastObjUsedNotSelf(vpos, m_Uniid, m_FloorLayer))
                {
                    return true;
                }
            }
        }

        return false;
    }

   
    //显示新建选择界面的OK
    public void ShowCreateOKUI()
    {
        // Sets the global creating mode that OnClick, OnDrag and OnDealUp check. The ON_CREATE
        // status makes FixedUpdate keep the loaded UI under the building.
        HomeEntityManager.Instance.m_GlobalStatus = HOME_GLOBAL_STATUS.HGS_CREATING;
        m_ClickStatus = HOME_CLICK_STATUS.HBS_ON_CREATE;
        UIController.getInstance().Open(m_CreateOKUI, new UIController.OpenDelegate(OnLoadSelectUICallback));

        //显示当前界面建筑物周围的格子
        SetGridsAlpha(1);

        //显示可建筑的格子
        GridManager.Instance.SetGridsAlphaNotUsed(1, m_Uniid);
    }

    //隐藏新建选择界面的OK
    public void HideCreateOKUI()
    {
        // Leaves creating mode, hides all grid highlights and destroys the confirm UI directly
        // instead of closing it through UIController.
        HomeEntityManager.Instance.m_GlobalStatus = HOME_GLOBAL_STATUS.HGS_NORMAL;
        m_ClickStatus = HOME_CLICK_STATUS.HBS_UNSELECTED;

        //消除可建筑的格子
        GridManager.Instance.SetGridsAlpha(0);
        //格子的显示恢复
        SetGridsAlpha(0);
        GameObject.Destroy(m_UiObj);
    }
    /// <summary>
    /// 创建围绕着的方块
    /// </summary>
    public void CreateAroundCube(int[] gridArr)
    {
        // A null array leaves m_AroundList unchanged; ids with no grid object are skipped.
        if (gridArr == null)
        {
            return;
        }
        foreach (int gid in gridArr)
        {
            GameObject obj = GridManager.Instance.GetGridObjById(gid);
            if (null == obj)
            {
                continue;
            }
            GameObject clone = GameObject.Instantiate(obj) as GameObject;
            Vector3 v3 = obj.transform.position;
            clone.transform.parent = this.transform;
            clone.transform.position = new Vector3(v3.x, v3.y + 0.1f, v3.z);
            // Clones are raised 0.1 above their tiles and moved to the Default layer, outside the
            // FloorTile mask that floor raycasts filter on.
            clone.layer = LayerMask.NameToLayer("Default");

            // Reading .material gives each clone its own instance, so the colour changes do not
            // reach the source tiles.
            Material mCube = clone.GetComponent<MeshRenderer>().material;
            mCube.SetColor("_Color", Color.green);

            m_AroundList.Add(clone);
        }

    }


    public void SetSelected()
    {
        m_ClickStatus = HOME_CLICK_STATUS.HBS_SELECTED;
        // The UI loads through a callback, so m_UiObj is filled later by OnLoadSelectUICallback.
        UIController.getInstance().Open(m_SelectUIName, new UIController.OpenDelegate(OnLoadSelectUICallback));
        if (m_SetSelected != null)
        {
            m_SetSelected.Call();
        }
    }

    public void SetUnselected()
    {
        // Only selected or dragging buildings close their UI and clear the slot. The Lua hook runs
        // in every state.
        if (m_ClickStatus == HOME_CLICK_STATUS.HBS_SELECTED ||
            m_ClickStatus == HOME_CLICK_STATUS.HBS_DRAG)
        {
            m_ClickStatus = HOME_CLICK_STATUS.HBS_UNSELECTED;
            UIController.getInstance().Close(m_SelectUIName);
            m_UiObj = null;
        }
        if (m_SetUnselected != null)
        {
            m_SetUnselected.Call();
        }
    }

    //加载选中时的UI回调
    void OnLoadSelectUICallback(GameObject obj)
    {
        // Unity compares destroyed components as null, so a UI that finishes loading after this
        // building is gone is not attached.
        if (this != null)
        {
            m_UiObj = obj;
            UIEntitySelectCtrl ctrl = obj.GetComponent<UIEntitySelectCtrl>();
            if (ctrl != null)
            {
                ctrl.m_CurEntity = this;
            }
            // The create UI follows the building in world terms; an ordinary select UI takes the
            // fixed local offset.
            if (m_ClickStatus == HOME_CLICK_STATUS.HBS_ON_CREATE)
            {
                SetSelectUIPos();
            }
            else
            {
                SetSelectUIPosEx(obj);
            }
        }
    }
        

    //以下是mono的函数
    void OnDestroy()
    {
        // Closing the select UI, destroying any remaining UI object and calling the Lua hook all
        // happen for both DoDestroy and scene unloads.
        if (UIController.getInstance() != null)
        {
            UIController.getInstance().Close(m_SelectUIName);
        }
        if (null != m_UiObj)
        {
            Object.Destroy(m_UiObj);
        }
        if (null != m_OnDestroyFunc)
        {
            m_OnDestroyFunc.Call();
        }
        if (null != m_FixedUpdateFunc)
        {
            m_FixedUpdateFunc = null;
        }
        
    }

    void FixedUpdate()
    {
        // The Lua hook runs every fixed step before the UI is repositioned.
        if (null != m_FixedUpdateFunc)
        {
            m_FixedUpdateFunc.Call();
        }
        
        if (this != null && null != m_UiObj)
        {
            // Selected and dragging UIs keep the fixed local position set when they loaded. Coin
            // and friend tips are not repositioned here because their setters leave the status
            // unchanged.
            if (m_ClickStatus == HOME_CLICK_STATUS.HBS_SELECTED ||
                m_ClickStatus == HOME_CLICK_STATUS.HBS_DRAG)
            {
            }
            else if (m_ClickStatus == HOME_CLICK_STATUS.HBS_ON_CREATE)
            {
                SetSelectUIPos();
            }
            else if (m_ClickStatus == HOME_CLICK_STATUS.HBS_RESULT ||
                m_ClickStatus == HOME_CLICK_STATUS.HBS_HAS_TIP)
            {
                SetMineUIPos();
            }
            else if (m_ClickStatus == HOME_CLICK_STATUS.HBS_LEVEL_UP ||
                     m_ClickStatus == HOME_CLICK_STATUS.HBS_WISHING||
                     m_ClickStatus == HOME_CLICK_STATUS.HBS_HELP_UPGRADE ||
                     m_ClickStatus == HOME_CLICK_STATUS.HBS_JOIN_BANQUET||
                     m_ClickStatus == HOME_CLICK_STATUS.HBS_MONSTER_KILL||
					 m_ClickStatus == HOME_CLICK_STATUS.HBS_GIFT_GET)
                    {
                SetLevelUpTimerPos();
            }
        }
    }

    public void SetInvalidColor()
    {
        // Only existing clones are recoloured; an empty list changes nothing.
        for (int i = 0; i < m_AroundList.Count; i++)
        {
            Material mCube = m_AroundList[i].GetComponent<MeshRenderer>().material;
            mCube.SetColor("_Color", Color.red);
        }
    }

    public void SetValidColor()
    {
        for (int i = 0; i < m_AroundList.Count; i++)
        {
            Material mCube = m_AroundList[i].GetComponent<MeshRenderer>().material;
            mCube.SetColor("_Color", Color.green);
        }
    }

    void InitLua()
    {
        // The second argument to GetTable is passed as true.
        LuaTable luaTable = LuaManager.Instance.Lua.GetTable("LuaObjGenerate", true);
        LuaFunction func = luaTable.GetLuaFunction("GenerateObj");
        func.Call("Home.HomeEntityCtrl", this);
    }

    /// <summary>
    /// 计算出建筑物的四个角，如果四个角有一个超过最大格子范围了，则认为超出边界
    /// </summary>
    bool IsOutOfRange(Vector3 pos)
    {
        // Corners are cell centres: a 9x9 footprint at x 10, z 10 probes x 6 and 14 against z 6
        // and 14. The footprint is out of range if any corner finds no floor object.
        float fHalfW = m_Width / 2.0f - 0.5f;
        float fHalfH = m_Height / 2.0f - 0.5f;
        Vector3 v3lu = new Vector3(pos.x - fHalfW, pos.y - 10, pos.z + fHalfH);
        Vector3 v3ld = new Vector3(pos.x - fHalfW, pos.y - 10, pos.z - fHalfH);
        Vector3 v3ru = new Vector3(pos.x + fHalfW, pos.y - 10, pos.z + fHalfH);
        Vector3 v3rd = new Vector3(pos.x + fHalfW, pos.y - 10, pos.z - fHalfH);
        GameObject obj;
        if (!GridManager.Instance.RaycastObj(out obj, v3lu, m_FloorLayer) ||
            !GridManager.Instance.RaycastObj(out obj, v3ld, m_FloorLayer) ||
            !GridManager.Instance.RaycastObj(out obj, v3ru, m_FloorLayer) ||
            !GridManager.Instance.RaycastObj(out obj, v3rd, m_FloorLayer))
        {
            return true;
        }
        return false;
    }

    Vector3 AdjustPosition()
    {
        // The middle cube, e.g. index 40 of 81, or 0 of 1.
        int index = m_AroundList.Count / 2;
        // An empty m_AroundList throws here.
        GameObject ceObj = m_AroundList[index];
        Vector3 cepos = ceObj.transform.position;
        Vector3 v3lu = new Vector3(cepos.x, cepos.y - 10, cepos.z);

        GameObject obj;
        GridManager.Instance.RaycastObj(out obj, v3lu, m_FloorLayer);
        Vector3 v3Offset = Vector3.zero;
        // With no floor under the middle cube, the offset stays zero and the building stays at the
        // raw hit point.
        if (null == obj)
        {
            Debug.LogError("null == ceobj");
        }
        else
        {
            // Only the x and z of this difference are used by OnDrag.
            v3Offset = obj.transform.position - v3lu;
        }

        return v3Offset;
    }

    public void SetDestroyFunc(LuaFunction func)
    {
        m_OnDestroyFunc = func;
    }

    public void SetFixedUpdateFunc(LuaFunction func)
    {
        m_FixedUpdateFunc = func;
    }

    public void SetOnClickFunc(LuaFunction func)
    {
        m_OnClick = func;
    }

    public void SetSelectedFunc(LuaFunction func)
    {
        m_SetSelected = func;
    }

    public void SetUnselectedFunc(LuaFunction func)
    {
        m_SetUnselected = func;
    }

    public void SetLevelUpTimerUI(GameObject obj)
    {
        if (m_UiObj != null)
        {
            GameObject.Destroy(m_UiObj);
        }
        // The level-up status makes FixedUpdate keep this timer over the building.
        m_ClickStatus = HOME_CLICK_STATUS.HBS_LEVEL_UP;
        this.m_UiObj = obj;
    }

    public void SetGetCoinUI(GameObject obj)
    {
        if (m_UiObj != null)
        {
            GameObject.Destroy(m_UiObj);
        }
        // Coin and friend-tip UIs are placed once, when they are set.
        this.m_UiObj = obj;
        SetGetCoinUIPos();
    }

    public void SetFriendUpgradeTipUI(GameObject obj)
    {
        if (m_UiObj != null)
        {
            GameObject.Destroy(m_UiObj);
        }
        this.m_UiObj = obj;
        SetFriendUpgradeTipUIPos();
    }

    public void SetGridsAlpha(float f)
    {
        for (int i = 0; i < m_AroundList.Count; i++)
        {
            HomeGrid grid = m_AroundList[i].GetComponent<HomeGrid>();
            if (grid != null)
            {
                grid.SetAlpha(f);
            }
        }
    }

    public void UpdateUniid(int newId)
    {
        m_Uniid = newId;
        // The current footprint is marked with the new id, so the not-self checks in
        // IsMoveUsedGrid treat these cells as this building's own.
        GridManager.Instance.SetUsed(m_GridX, m_GridZ, m_Width, m_Height, m_Uniid);
    }

    public void CalcUIOffsetTop()
    {
        // The top offset is the UI-space height difference between the model origin and its
        // top_ui_point child. If the child is missing, 0.18 is kept; the error is logged except
        // for monsters and gift bags.
        Transform trans = transform.FindChild("top_ui_point");
        if (null == trans)
        {
            if (m_BuildType != HOME_BUILD_TYPE.HBT_MONSTER && m_BuildType != HOME_BUILD_TYPE.HBT_GIFT_BAG)
            {
                Debug.LogError("SetUIOffsetTop() entity model: " + this.name + " has not point: top_ui_point");
            }
            return;
        }
        Vector3 vBase = HomeEntityManager.CalcUIPos(transform.position);
        Vector3 vTop = HomeEntityManager.CalcUIPos(trans.position);
        m_UIOffsetTop = vTop.y - vBase.y;
    }

    public void DoDestroy()
    {
        // The cells are released and the manager's entry removed before destruction, which then
        // runs OnDestroy for the UI and Lua cleanup.
        GridManager.Instance.SetUnused(m_GridX, m_GridZ, m_Width, m_Height, m_Uniid);
        HomeEntityManager.Instance.RemoveEntityByUniid(m_Uniid);
        GameObject.Destroy(this.gameObject);
    }
}
