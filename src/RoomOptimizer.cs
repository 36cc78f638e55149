/*
 * Culls room contents against the main camera's view. Start finds the camera and sets the ready
 * flag. InitRoomBounds then flattens the map node tree and reads each room's Bounds collider and
 * objs child. FixedUpdate checks about every 0.1 s; while the player is changing position, each
 * room's objs node is activated or deactivated depending on whether its bounds meet the view
 * frustum.
 */
using System.Collections.Generic;
using UnityEngine;
using BRABEDEX;

public class RoomOptimizer : MonoBehaviour
{
    private Camera m_MainCamera;
    /// <summary>
    /// Set only when Start finds the camera; until then InitRoomBounds and FixedUpdate return
    /// early.
    /// </summary>
    private bool m_IsInitSuccess = false;

    public static RoomOptimizer Instance;

    private float m_fCurTime = 0f;
    private float m_fUpdateRate = 0.1f;
    private string m_TimerName = "RoomOptimizer";

    private List<MapNodeEx> m_RoomObjs = new List<MapNodeEx>();
    private Plane[] m_Planes;
    private static string m_ObjsName = "objs";

    public class RoomObj
    {
        public Bounds m_bound;
        public GameObject m_obj;
        public RoomObj(Bounds _bound, GameObject _obj)
        {
            this.m_bound = _bound;
            this.m_obj = _obj;
        }
    }
    /// <summary>
    /// Pairs a map node with the object that culling toggles, either its objs child or the whole
    /// room instance.
    /// </summary>
    public class MapNodeEx
    {
        public GameObject m_ObjsNode;
        public MapNode m_MapNode;
    }
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        GameObject nMainCameraObj = GameObject.Find("Main Camera");
        if (null == nMainCameraObj)
        {
            Debug.LogError("RoomOptimizer can not find the Main Camera object!");
            return;
        }

        m_MainCamera = nMainCameraObj.GetComponent<Camera>();
        if (null == m_MainCamera)
        {
            Debug.LogError("RoomOptimizer can not find the Main Camera!");
            return;
        }

        m_Planes = GeometryUtility.CalculateFrustumPlanes(m_MainCamera);
        m_IsInitSuccess = true;
    }

    /// <summary>
    /// Only works after Start has found the camera. It rebuilds the list from scratch, so a repeat
    /// call replaces the previous rooms.
    /// </summary>
    public void InitRoomBounds(MapNode rootNode)
    {
        if (!m_IsInitSuccess) return;

        m_RoomObjs.Clear();
        IterNode(rootNode);

        if (m_RoomObjs.Count == 0) return;
        for (int i = 0; i < m_RoomObjs.Count; i++)
        {
            MapNodeEx nObjEx = m_RoomObjs[i];
            // Every room instance needs a child named Bounds with a BoxCollider. A room missing
            // either is dropped from the list.
            Transform nBoundsNode = nObjEx.m_MapNode.m_instantiate.transform.FindChild("Bounds");
            if (null == nBoundsNode)
            {
                GameLogger.LogError("InitRoomBounds() error : can not find Bounds");
                // Removing shifts later rooms down one slot, so i-- makes the loop's i++ land on
                // the same index again. For example, removing at 2 in a list of five moves the old
                // index 3 to 2, and 2 is checked next.
                m_RoomObjs.RemoveAt(i);
                i--;
                continue;
            }

            BoxCollider nBoundsBoxCollider = nBoundsNode.gameObject.GetComponent<BoxCollider>();
            if (null == nBoundsBoxCollider)
            {
                GameLogger.LogError("InitRoomBounds() error : can not find Bounds BoxCollider");
                m_RoomObjs.RemoveAt(i);
                i--;
                continue;
            }
            //---------------------------------------------------------------
            nObjEx.m_MapNode.m_bounds = nBoundsBoxCollider.bounds;
            //-------------------------------------------------------------
            Transform nObjsNode = nObjEx.m_MapNode.m_instantiate.transform.FindChild(m_ObjsName);
            // Without an objs child the whole room instance is toggled, bounds collider included.
            if (null == nObjsNode)
            {
                GameLogger.LogError("InitRoomBounds() error : can not find " + m_ObjsName);
                nObjEx.m_ObjsNode = nObjEx.m_MapNode.m_instantiate;
            }
            else
            {
                nObjEx.m_ObjsNode = nObjsNode.gameObject;
            }
            //-------------------------------------------------------------
            m_RoomObjs[i] = nObjEx;
        }
        m_IsInitSuccess = true;
    }

    void DrawGizmos()
    {
        Gizmos.color = Color.red;
        foreach (MapNodeEx nObjEx in m_RoomObjs)
        {
            Gizmos.DrawWireCube(nObjEx.m_MapNode.m_bounds.center, nObjEx.m_MapNode.m_bounds.size);
        }
    }

    /// <summary>
    /// Depth-first preorder, so the root comes first and each node is followed by its whole
    /// subtree.
    /// </summary>
    void IterNode(MapNode node)
    {
        MapNodeEx nEx = new MapNodeEx();
        nEx.m_MapNode = node;
        m_RoomObjs.Add(nEx);

        foreach (MapNode nItem in node.m_children)
        {
            IterNode(nItem);
        }
    }

    /// <summary>
    /// The frustum planes are recomputed on each call from the camera's current pose. SetActive is
    /// called only when the state must change.
    /// </summary>
    void DetectBounds(object[] objs)
    {
        Plane[] nPlanes = GeometryUtility.CalculateFrustumPlanes(m_MainCamera);
        foreach (MapNodeEx nItem in m_RoomObjs)
        {
            if (GeometryUtility.TestPlanesAABB(nPlanes, nItem.m_MapNode.m_bounds))
            {
                if (!nItem.m_ObjsNode.activeSelf)
                {
                    nItem.m_ObjsNode.SetActive(true);
                }
            }
            else
            {
                if (nItem.m_ObjsNode.activeSelf)
                {
                    nItem.m_ObjsNode.SetActive(false);
                }
            }
        }
    }

    void FixedUpdate()
    {
        if (!m_IsInitSuccess) return;
        // Accumulates frame time and runs at most once per 0.1 s. The counter resets to zero, so
        // any time over 0.1 s is dropped.
        m_fCurTime += Time.deltaTime;
        if (m_fCurTime < m_fUpdateRate) return;
        //---------------------
        m_fCurTime = 0f;

        PlayerController nPlayer = LevelBattle.getInstance().m_playerController;
        // Culling is tested only while the player controller reports a position change, so rooms
        // keep their last state while the player stands still.
        if (null != nPlayer && nPlayer.IsChagingPos())
        {
            DetectBounds(null);
        }
    }

    void OnDestroy()
    {
        // Guarded because TimerManager.self may already be gone when this object is destroyed.
        if (TimerManager.self != null)
            TimerManager.self.RemoveLoopTimer(m_TimerName);
    }
}
