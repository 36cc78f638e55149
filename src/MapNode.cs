/*
 * One room in a generated map tree: its room template, world pose and bounds, the join to its
 * parent, its children, and the objects spawned for it.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;

public class MapNode
{
    public List<MapNode> m_children = new List<MapNode>();
    public int m_childrenCount = 0;
    public MapJoin m_parentJoin = null;
    public MapRoom m_mapRoom = null;
    public string m_mapRoomName = "Room";
    /// <summary>
    /// Unique within one build; assigned from MapMaker2's counters.
    /// </summary>
    public int m_NodeId = 10001;  //节点Id 寻路算法使用
    public int m_RoomTableId = 10001;
    public Vector3 m_position = Vector3.zero;
    public Quaternion m_rotation = Quaternion.identity;

    public Bounds m_bounds = new Bounds();

    public GameObject m_instantiate = null;
    public DoorManager m_DoorManager = null;

    public Transform m_transform = null;


}
