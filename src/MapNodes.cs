using UnityEngine;
using System.Collections.Generic;
using LuaFramework;

public class Node
{
	public int roomid;
	public int NodeId;
	public int m_ParentPoint;
	public int m_CurrentPoint;
	public int m_Parent;

	public List<int> m_children = new List<int>();
}

/// <summary>
/// Links a map node to its parent through a pair of join points, one on the parent room and one on
/// this room.
/// </summary>
public class MapJoin
{
	public MapNode m_parent;
	public RoomJoinPoint m_parentJoinPoint;
	public RoomJoinPoint m_curjoinPoint;
	public int m_parentJoinPointId;
	public int m_curjoinPointId;
}

public class MinimapData{
	public int m_NodeId;
	public Vector3 m_DoorsPos;
	public int m_doorAngle;
	public int m_doorType;
}
/// <summary>
/// One room in the generated map tree: it reaches its parent through m_parentJoin and its children
/// through m_children.
/// </summary>
public class MapNode
{
	/// <summary>
	/// 连接点
	/// </summary>
	public List<MinimapData> m_minimapData = new List<MinimapData>();

	/// <summary>
	/// 父房间
	/// </summary>
	public MapJoin m_parentJoin;
	/// <summary>
	/// 子房间
	/// </summary>
	public List<MapNode> m_children = new List<MapNode>();
	/// <summary>
	/// 最大值
	/// </summary>
	public int m_childrenCount;
	/// <summary>
	/// 地图表数据
	/// </summary>
	public MapRoom m_mapRoom;
	/// <summary>
	/// 生成位置
	/// </summary>
	public Vector3 m_position;
	/// <summary>
	/// 生成旋转
	/// </summary>
	public Quaternion m_rotation;
	/// <summary>
	/// 大小
	/// </summary>
	public Bounds m_bounds;
	/// <summary>
	/// 实例
	/// </summary>
	public GameObject m_instantiate;

	public int m_RoomTableId;
	/// <summary>
	/// 房间节点
	/// </summary>
	public int m_NodeId;
	/// <summary>
	/// 门管理
	/// </summary>
	public DoorManager m_DoorManager;
	/// <summary>
	/// 临时的位置
	/// 在生成时计算位置所用，不要做其他用途
	/// </summary>
	public Transform m_transform;

	

	/// <summary>
	/// Needs m_mapRoom to be set, or this throws.
	/// </summary>
	public int GetRoomId()
	{
		return m_mapRoom.m_MapRoomId;
	}

	public int GetParentId()
	{
		// Returns 0 when there is no join or no parent, so a root node reads as parent 0, the same
		// as a parent whose m_NodeId is 0.
		if(m_parentJoin != null && m_parentJoin.m_parent != null)
		{
			return m_parentJoin.m_parent.m_NodeId;
		}
		else
		{
			return 0;
		}
	}
}
