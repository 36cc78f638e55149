/*
 * Serializable room layout data: a ScriptableObject holds a room's model, bounds, type, style and
 * id, plus join points that each store a transform, an id and an open flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RoomJoinPoint
{
    public Vector3 m_position;
    public Quaternion m_rotation;
    public Vector3 m_scale;
    public int m_id;
    public bool m_is_open;
}

public class MapRoom : ScriptableObject
{
    public string m_model;
    public List<RoomJoinPoint> m_joinPoints = new List<RoomJoinPoint>();
    public Bounds m_bounds;
    public bool isChecked = false;
    public RoomType m_RoomType;

    public MapStyle m_MapStyle;
    public int m_MapRoomId = 0;
}
