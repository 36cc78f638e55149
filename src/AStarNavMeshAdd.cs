using UnityEngine;
using Pathfinding;

// On each room prefab: AddNavMesh gives the room its own navmesh graph, m_graph, which
// AStarNavMeshLink joins to the parent room's graph.
public class AStarNavMeshAdd : MonoBehaviour
{
    public NavMeshGraph m_graph;

    // Rebuilds the graphs of the active A* object, if there is one.
    public static void GenNavMesh()
    {
        if (AstarPath.active)
        {
            AstarPath.active.Scan();
        }
    }

    // A room keeps the graph it got the first time.
    public void AddNavMesh()
    {
        if (m_graph == null)
        {
            m_graph = new NavMeshGraph();
        }
    }
}
