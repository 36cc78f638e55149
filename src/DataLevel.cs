using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// game data of level
/// </summary>
public class DataLevel : ScriptableObject
{
    /// <summary>
    /// name of level
    /// </summary>
    public string m_name;
    
    /// <summary>
    /// the id of start room
    /// </summary>
    public int m_startRoom;
    
    /// <summary>
    /// player spawns in level
    /// </summary>
    public DataSpawn m_spawnPlayer;

    /// <summary>
    /// list of data rooms in level
    /// </summary>
    public List<DataLevelRoom> m_listDataLevelRoom = new List<DataLevelRoom>();
}

/// <summary>
/// One placed prefab in a room, with the position and rotation given for its instance.
/// </summary>
[Serializable]
public class DataLevelEntity
{
    /// <summary>
    /// prefab of the entity
    /// </summary>
    public GameObject m_prefab;
    
    /// <summary>
    /// 实例位置
    /// </summary>
    public Vector3 m_position;
    
    /// <summary>
    /// 实例旋转
    /// </summary>
    public Quaternion m_rotation;
}

/// <summary>
/// One room placed in a level. m_listRoomAround stores integer ids, and m_rotation is applied to
/// replace the room mesh's own rotation offset.
/// </summary>
[Serializable]
public class DataLevelRoom
{
    /// <summary>
    /// Index of room
    /// </summary>
    public int m_index;
    
    /// <summary>
    /// 房间名字
    /// </summary>
    public string m_name;
    
    /// <summary>
    /// room data asset
    /// </summary>
    public DataRoom m_asset;
    
    /// <summary>
    /// 实例位置
    /// </summary>
    public Vector3 m_position;
    
    /// <summary>
    /// 实例旋转
    ///   The room's rotate, use for replace all the room mesh rotate offset.
    /// </summary>
    public Quaternion m_rotation;
    
    /// <summary>
    /// list of entities in the room
    /// </summary>
    public List<DataLevelEntity> m_listEntity = new List<DataLevelEntity>();
    
    /// <summary>
    /// rooms around this room
    /// </summary>
    public List<int> m_listRoomAround = new List<int>();
}
