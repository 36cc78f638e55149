using UnityEngine;
using Pathfinding;

// Added to a child room by MapMaker: joins the parent room's graph (startGraph) to this room's
// (endGraph) at linkPoint, the world position of the door between them.
public class AStarNavMeshLink : MonoBehaviour
{
    public NavMeshGraph startGraph;
    public NavMeshGraph endGraph;
    public Vector3 linkPoint;
}
