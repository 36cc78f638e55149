/*
 * Scene component for one room node: node id, room table id, join list and angle, plus two
 * inspector-hidden fields for tooling.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomNode : MonoBehaviour
{
    public int nodeId = 1001;
    public int roomTableId = 20001;
    public List<RoomNodeJoin> roomNodeJoin = new List<RoomNodeJoin>();
    public int roomAngle = 0;
    //----tool field
    [HideInInspector]
    public bool bPosition = false;
    [HideInInspector]
    public int parentNodeId = 0;
}
