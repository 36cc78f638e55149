using System;
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Room asset holding a map texture path and the spawn points; callers get copies of spawns, so
/// editing them leaves the asset unchanged.
/// </summary>
public class DataRoom : ScriptableObject
{
    /// <summary>
    /// file path of map texture
    /// </summary>
    public string m_mapRoomPath;

    /// <summary>
    /// Spawns in the room.
    /// </summary>
    public List<DataSpawn> m_spawnPoint = new List<DataSpawn>();
    
    /// <summary>
    /// Spawns room Id only use to dispatch quest to the data
    /// </summary>
    public int m_DataRoomId;



    public DataSpawn GetPlayerSpawn()
    {
        // Returns a copy of the first spawn whatever its type, or null when the list is empty.
        DataSpawn resSpawn = null;
        foreach (DataSpawn ds in m_spawnPoint)
        {
            resSpawn = DataSpawn.Copy(ds);
            break;
        }
        return resSpawn;
    }
    //Takes the first spawn point of player type
    public DataSpawn GetPlayerSpawnEx()
    {
        // Returns a copy of the first Player spawn, or null when there is none.
        DataSpawn resSpawn = null;
        foreach (DataSpawn ds in m_spawnPoint)
        {
            if (ds.m_sign == DataSpawn.Type.Player)
            {
                resSpawn = DataSpawn.Copy(ds);
                break;
            }
        }
        return resSpawn;
    }

    public List<DataSpawn> GetSpawns(DataSpawn.Type type)
    {
        // Returns copies of the spawns of the given type, in list order.
        List<DataSpawn> spawnsList = new List<DataSpawn>();
        foreach (DataSpawn ds in m_spawnPoint)
        {
            if (ds.m_sign != type)
            {
                continue;
            }
            DataSpawn dstep = DataSpawn.Copy(ds);
            dstep.m_position = ds.m_position;
            spawnsList.Add(dstep);
        }
        return spawnsList;
    }
    public List<DataSpawn> GetSpawnsByType(DataSpawn.Type type)
    {
        // Copies only spawns whose sign equals type, in list order; the result is empty, never
        // null, when none match.
        List<DataSpawn> spList = new List<DataSpawn>();
        foreach (DataSpawn ds in m_spawnPoint)
        {
            if (ds.m_sign == type)
            {
                DataSpawn dstep = DataSpawn.Copy(ds);
                dstep.m_position = ds.m_position;
                spList.Add(dstep);
            }
        }
        return spList;
    }


    /// <summary>
    /// Get a DataSpawn type of enemy 
    /// </summary>
    /// <returns></returns>
    public DataSpawn GetPvpSpawn()
    {
        // Throws ArgumentOutOfRangeException when the room has no Enemy spawn.
        return GetSpawnsByType(DataSpawn.Type.Enemy)[0];
    }
}

/// <summary>
/// Spawn position, direction and identified types.
/// </summary>
[Serializable]
public class DataSpawn
{
    /// <summary>
    /// Spawning symbol
    /// </summary>
    public Type m_sign;

    /// <summary>
    /// spawn position of player, mobs, or monsters
    /// </summary>
    public Vector3 m_position;

    /// <summary>
    /// spawn orientation
    /// </summary>
    public Quaternion m_rotation;

    /// <summary>
    /// Only use to wave to dispatch
    /// the Id of DataSpawn
    /// </summary>
    public int m_PointId;
    
    /// <summary>
    /// Only use to check fit mission to battle script in pvp
    /// the id of hide monster(fighter)
    /// </summary>
    public int m_MonsterId;  


    /// <summary>
    /// Copy the specified spawn.
    /// </summary>
    /// <param name="spawn">Spawn.</param>
    public static DataSpawn Copy(DataSpawn spawn)
    {
        // A field-by-field copy, so any field added to DataSpawn must also be copied here.
        DataSpawn ds = new DataSpawn();
        ds.m_sign = spawn.m_sign;
        ds.m_position = spawn.m_position;
        ds.m_rotation = spawn.m_rotation;
        ds.m_PointId = spawn.m_PointId;
        ds.m_MonsterId = spawn.m_MonsterId;
        return ds;
    }

    /// <summary>
    /// Spawning type.
    /// </summary>
    public enum Type
    {
        Player,
        Monster,
        Enemy,
        Count
    }
}
