/*
 * Base behaviour for a home building. It keeps the building's grid footprint (cell x, z, width,
 * height), its click state and the selection panel that follows it on screen. A click clears every
 * other selection through HomeEntityManager, then opens a panel through UIController; the panel's
 * load callback and LateUpdate keep it placed under the building. A drag runs OnDealDown and then
 * OnDealUp. OnDealUp either puts the building back when a corner probe reports cells held by
 * another building, or frees the old cells in GridManager, claims new ones and snaps the building
 * to the floor.
 */
using UnityEngine;

public class HomeEntityBase:MonoBehaviour
{
	//建筑类型
	public HOME_BUILD_TYPE m_BuildType;
	//建筑点击状态
	public HOME_CLICK_STATUS m_BuildStatus;
	//当前选中时UI的引用
	public GameObject m_UiObj = null;		
	//GameObject ID
	public int m_Uniid = 0;
	//建筑ID
	public int m_BuildTableId = 0;

	//网格x
	 protected int m_GridX = 15;
	//网格z
	 protected int m_GridZ = 15;
	//宽度
	 protected int m_Width = 9;
	//高度
	 protected int m_Height = 9;
	
	//设置网格x
	public void SetGridX(int x)
	{
		m_GridX = x;
	}
	//设置网格z
	public void SetGridZ(int z)
	{
		m_GridZ = z;
	}
	//设置宽度
	public void SetWidth(int i)
	{
		m_Width = i;
	}	
	//设置高度	
	public void SetHeight(int i)
	{
		m_Height = i;
	}	
	
	//获取网格x
	public int GetGridX()
	{
		return m_GridX;
	}	
	//获取网格z
	public int GetGridZ()
	{
		return m_GridZ;
	}
	//获取宽度
	public int GetWidth()
	{
		return m_Width;
	}	
	//获取高度		
	public int GetHeight()
	{
		return m_Height;
	}	
	
	//脚下小方格的高度, y轴偏移量
	protected const float m_OffsetHeight = 0.15f;
	//射线检测用到的图层
	protected LayerMask m_FloorLayer;
	//全局的Uniid
	protected static int m_GlobalId = 1;
	//当选中时对应LUA脚本中的PanelManager的名字
	protected string m_SelectUIName = null;
	//范围周围的格子列表
	protected System.Collections.Generic.List<GameObject> m_AroundList = new System.Collections.Generic.List<GameObject>();	
	//移动时记录原始值
	protected Vector3 m_OldPos;
		
	/// <summary>
	/// Each instance takes the next value of the static counter, so ids are 1, 2, 3… in the order
	/// Start runs.
	/// </summary>
	public virtual void Start()
	{
		//取一个id		
		m_Uniid = m_GlobalId ++;
		//初始化状态为未选中
		m_BuildStatus = HOME_CLICK_STATUS.HBS_UNSELECTED;
		//取对应的layer id
		m_FloorLayer = (1 << LayerMask.NameToLayer("FloorTile"));
	}

	//设置脚底下的高度
	protected virtual void SetGroundHeight()
	{
		//放置在地面上
		RaycastHit hitInfo;
		//射线计算方向向下
		Vector3 ray_dir = new Vector3(0.0f,-1.0f,0.0f);
		//射线当前起点		
		Vector3 cur_pos = transform.position;
		//射线计算时向上提角色一段高度避免射线起始点已在地面内部
		Vector3 ray_pos = new Vector3(cur_pos.x, cur_pos.y + 20, cur_pos.z);
		//发射射线到地面
		if(Physics.Raycast(ray_pos, ray_dir, out hitInfo, 50.0f, m_FloorLayer))
		{
			// The ray starts 20 units above and travels 50, so only floor tiles between 20 above
			// and 30 below the building are found. With no hit, the position is left unchanged.
			if(hitInfo.collider.gameObject.layer == LayerMask.NameToLayer("FloorTile"))
			{
				//将物体mesh当前位置x，z坐标与射线望下打中mesh的下一交点的y坐标组成想要赋值的position重新赋值
				transform.position = new Vector3(hitInfo.point.x, hitInfo.point.y + m_OffsetHeight, hitInfo.point.z);
			}
		}
	}
	
	void LateUpdate() 
	{
		// Unity's overloaded equality makes a destroyed component compare equal to null, so this
		// skips work after destruction.
		if(this != null)
		{
			if(null != m_UiObj)
			{
				// The panel tracks the building only while it is selected or dragged and the panel
				// has finished loading.
				if(m_BuildStatus == HOME_CLICK_STATUS.HBS_SELECTED || 
					m_BuildStatus == HOME_CLICK_STATUS.HBS_DRAG )
				{
					// The world point is projected to the screen by the home camera and then back
					// into the UI camera's world. Z is flattened to the UI plane and y is lowered
					// by the same foot offset.
					Vector3 pos3d = HomeInputCtrl.Instance.m_Camera.WorldToScreenPoint(this.gameObject.transform.position);
					pos3d = UIController.getInstance().m_3dCamera.ScreenToWorldPoint(pos3d);
					pos3d.z = 0.0f;
					pos3d.y -= m_OffsetHeight;
	
					m_UiObj.transform.position = pos3d;
				}					
			}
		}	
	}	

	public virtual bool OnClick()
	{
		//未选中
		if(m_BuildStatus == HOME_CLICK_STATUS.HBS_UNSELECTED)
		{
			//取消所有的Entity选择
			HomeEntityManager.Instance.SetAllEntityUnselect();
			//则设置为选中状态
			this.SetSelected();						
		}
		//选中
		else
		{
			//取消选中状态
			this.SetUnselected();
		}
		// The base class always reports the click as handled.
		return true;
	}
	
	public virtual bool OnDrag(Vector3 dis)
	{
		// The base class does no dragging; subclasses override this.
		return false;	
	}
	
	public virtual void OnCreated()
	{		
	}
    /// <summary>
    /// 触点按下时，记录原始位置
    /// </summary>		
	public  void OnDealDown()
	{
		// Must run before OnDealUp, which compares against and may restore this position.
		m_OldPos = transform.position;
	}
	//触点放开时
	public void OnDealUp()
	{
		//检测新位置是否已经被占用
		if(IsMoveUsedGrid(transform.position))
		{
			transform.position = m_OldPos;
			// The footprint cubes are reset to green after the revert.
			SetValidColor();
		}
		else{
			// A move shorter than 0.2 units counts as no move, so the grid claim stays as it was.
			if((transform.position - m_OldPos).magnitude < 0.2f)
			{
				return;
			}
			//将之前的网格置为未使用
			GridManager.Instance.SetUnused(m_GridX, m_GridZ, m_Width, m_Height, m_Uniid);
	
			//重新获取一个网格位置
			IntVector2 gridId = GridManager.Instance.GetGridIdByPos(transform.position, m_Width, m_Height);
			m_GridX = gridId.x;
			m_GridZ = gridId.y;
			GridManager.Instance.SetUsed(m_GridX, m_GridZ, m_Width, m_Height, m_Uniid);		
			//设置底面的高度
			SetGroundHeight();
		}
	}
	
	protected bool IsMoveUsedGrid(Vector3 pos)
	{
		// Probe points sit half a cell inside each edge. For width 9, halfWidth = 4.5 - 0.5 = 4.0,
		// so probes are 4 units either side of the centre in x.
		float halfWidth = m_Width/2.0f - 0.5f;
		float halfHeight = m_Height/2.0f - 0.5f;
		//计算移动后四个顶点要检测的位置
		Vector3 pos4ray1 = new Vector3(pos.x - halfWidth, pos.y - 10, pos.z + halfHeight);
		Vector3 pos4ray2 = new Vector3(pos.x - halfWidth, pos.y - 10, pos.z - halfHeight);
		Vector3 pos4ray3 = new Vector3(pos.x + halfWidth, pos.y - 10, pos.z + halfHeight);
		Vector3 pos4ray4 = new Vector3(pos.x + halfWidth, pos.y - 10, pos.z - halfHeight);
		
		//判断者四个定点是否与其他建筑物有接块
		if(GridManager.Instance.IsRaycastObjUsedNotSelf(pos4ray1, m_Uniid, m_FloorLayer)  ||
			GridManager.Instance.IsRaycastObjUsedNotSelf(pos4ray2, m_Uniid, m_FloorLayer)  ||		
			GridManager.Instance.IsRaycastObjUsedNotSelf(pos4ray3, m_Uniid, m_FloorLayer)  ||
			GridManager.Instance.IsRaycastObjUsedNotSelf(pos4ray4, m_Uniid, m_FloorLayer) )
			return true;
		// Returns true if any one of the four corners hits a cell held by a different uniid.
		return false;
		
		
	}	
	
	
	//根据网格id数组创建范围指示图标
    protected  void CreateAroundCube(int[] gridArr)
	{
		// A null array creates nothing, and ids with no grid object are skipped.
		if(gridArr==null)
			return;
		//首先创建显示范围的cube,每次加载创建一个，要用的时候Instance
		foreach(int gridId in gridArr)
		{
			GameObject gridItem = GridManager.Instance.GetGridObjById(gridId);
			if(null == gridItem)
			{
				continue;
			}
				
			//clone 图标
			GameObject aroundItem = GameObject.Instantiate(gridItem) as GameObject;
			Vector3 gridPos = gridItem.transform.position;
			aroundItem.transform.parent = transform;
			aroundItem.transform.position = new Vector3(gridPos.x,gridPos.y + 0.1f,gridPos.z);
            // Moving the clone out of FloorTile keeps it out of the floor mask used by
            // SetGroundHeight.
            aroundItem.layer = LayerMask.NameToLayer("Default");

			//修改颜色		
			Material mat = aroundItem.GetComponent<MeshRenderer>().material;
			// Renderer.material gives each clone its own material copy, so recolouring one cube
			// leaves the source tile untouched.
			mat.SetColor("_Color",Color.green);
			
			//添加到列表中
			m_AroundList.Add(aroundItem);
		}	
	}
	
	/// <summary>
    /// 设置当前选中
    /// </summary>		
	public  void SetSelected()
	{
		// The state is set before the panel loads, so LateUpdate starts tracking as soon as the
		// callback stores m_UiObj.
		m_BuildStatus = HOME_CLICK_STATUS.HBS_SELECTED;
		//打开选中界面
		UIController.getInstance().Open(m_SelectUIName, OnLoadUICallback);
	}
    /// <summary>
    /// 设置当前未选中
    /// </summary>	
	public  void SetUnselected()
	{
		m_BuildStatus = HOME_CLICK_STATUS.HBS_UNSELECTED;
		//取消选择状态
		UIController.getInstance().Close(m_SelectUIName);
    	// Clearing the reference stops LateUpdate from moving the panel.
    	m_UiObj = null;
	}
    /// <summary>
    /// UI加载完毕后回调
    /// </summary>	
	void OnLoadUICallback(GameObject obj)
	{
		// The panel loads asynchronously and the building may already be destroyed when it
		// arrives.
		if(this != null)
		{
			m_UiObj = obj;
			Vector3 pos3d = HomeInputCtrl.Instance.m_Camera.WorldToScreenPoint(this.gameObject.transform.position);
			pos3d = UIController.getInstance().m_3dCamera.ScreenToWorldPoint(pos3d);
			pos3d.z = 0.0f;
			pos3d.y -= m_OffsetHeight;
			// The panel is placed at once instead of waiting for the next LateUpdate.
			obj.transform.position = pos3d;
		}
	}	

	void OnDestroy()
	{
		// UIController may already be gone when the scene unloads; the close is skipped then.
		if( null == UIController.getInstance())
			return; 
		UIController.getInstance().Close(m_SelectUIName);
	}	
	
	//设置共用的无效颜色
	protected void SetInvalidColor()
	{
		// Red marks an invalid spot; SetValidColor sets the same cubes back to green.
		for(int i = 0; i < m_AroundList.Count; i ++)
		{
			Material mat = m_AroundList[i].GetComponent<MeshRenderer>().material;
			mat.SetColor("_Color", Color.red);
		}
	}
	//设置合法颜色
	protected void SetValidColor()
	{
		for(int i = 0; i < m_AroundList.Count; i ++)
		{
			Material mat = m_AroundList[i].GetComponent<MeshRenderer>().material;
			mat.SetColor("_Color", Color.green);
		}
	}
}
