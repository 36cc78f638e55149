/*
 * Runtime room behaviour driven partly by a Lua script. It turns the room's DataSpawn list into
 * world-space spawns for the player and for typed spawn points. Monster creation is handed to a
 * Lua function. A short timer after Start merges most of the room's direct children into a static
 * batch.
 */
using UnityEngine;
using System.Collections.Generic;

public class Room : SingleLuaCtrller
{
    public DataRoom m_dataRoom;
    public int m_NodeId;
    public int m_RoomTableId;
    public int m_DataRoomId;
    public DataSpawn[] m_SpawnPoint;
    
    protected override void Awake()
    {
        m_LuaFileName = "Battle.Scene.RoomLua";
        base.Awake();
    }
    
    protected override void Start()
    {
        base.Start();
        // Static batching runs 0.2 s after Start through a one-shot timer rather than inside
        // Start.
        BRABEDEX.TimerManager.self.AddOneTimer(0.2f, (args) =>
        {
            StaticBatches();
        }, new object[0]);
    }
    
    /// <summary>
    /// The array holds the same DataSpawn objects as m_dataRoom, not copies, so changes through
    /// either one show in both. An empty list gives an empty array.
    /// </summary>
    public void InitSpawnPoint()
    {
        m_DataRoomId = m_dataRoom.m_DataRoomId;
        int nLength = m_dataRoom.m_spawnPoint.Count;
        m_SpawnPoint = new DataSpawn[nLength];
        for (int i = 0; i < nLength; i++)
        {
            m_SpawnPoint[i] = m_dataRoom.m_spawnPoint[i];
        }
    }
    
    public void CreateObject()
    {
        // Passes this room to the Lua Battle.CreateMonster function, which takes over creating the
        // room's monsters.
        LuaFramework.Util.CallMethod("Battle", "CreateMonster", new object[] { this });
    }
    
    /// <summary>
    /// Uses the first spawn in the list whatever its type, copied so the conversion below leaves
    /// the room data untouched. An empty list leaves resultSpawn null and the next line throws.
    /// </summary>
    public DataSpawn GetPlayerSpawn()
    {
        List<DataSpawn> list = m_dataRoom.m_spawnPoint;
        
        DataSpawn resultSpawn = null;
        foreach (DataSpawn spawn in list)
        {
            resultSpawn = DataSpawn.Copy(spawn);
            //--break after the first spawn;
            break;
        }
        
        //--["行动点"]是相对房间的局部坐标，要转化成世界坐标
        resultSpawn.m_position = transform.TransformPoint(resultSpawn.m_position);
        // The room rotation is applied first, so a local 90° yaw in a room turned 180° yields a
        // 270° world yaw.
        resultSpawn.m_rotation = transform.rotation * resultSpawn.m_rotation;
        
        return resultSpawn;
    }
    
    /// <summary>
    /// Only spawns of the given type are returned. Each result comes from DataSpawn.Copy, and its
    /// position and rotation are then converted from room-local to world space.
    /// </summary>
    public List<DataSpawn> GetSpawns(DataSpawn.Type type)
    {
        List<DataSpawn> listSpawns = new List<DataSpawn>();
        
        List<DataSpawn> list = m_dataRoom.m_spawnPoint;
        foreach (DataSpawn spawn in list)
        {
            if (spawn.m_sign != type)
            {
                continue;
            }
            DataSpawn resultSpawn = DataSpawn.Copy(spawn);
            resultSpawn.m_position = transform.TransformPoint(spawn.m_position);
            resultSpawn.m_rotation = transform.rotation * spawn.m_rotation;
            listSpawns.Add(resultSpawn);
        }
        return listSpawns;
    }
    
    /// <summary>
    /// Direct children named Join or dynamic are excluded; every other direct child is passed to
    /// StaticBatchingUtility.Combine with this room as the batch root.
    /// </summary>
    private void StaticBatches()
    {
        Transform objRoot = this.gameObject.transform;
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < objRoot.childCount; i++)
        {
            GameObject childObj = objRoot.GetChild(i).gameObject;
            if (!childObj.name.Equals("Join") && !childObj.name.Equals("dynamic"))
            {
                list.Add(childObj);
            }
        }
        StaticBatchingUtility.Combine(list.ToArray(), this.gameObject);
    }
}
