/*
 * Builds a random map as a tree of MapNode rooms, then loads and spawns it. LoadMap resets state
 * and starts a chain of asset-loader callbacks: spawn DataRoom assets, then MapRoom layouts, then
 * LoadMapProcess, which restores a saved tree or grows one with Make and Generate, and finally
 * instantiates every room prefab in OnLoadCallBack. Generation attaches pooled rooms at free join
 * points when their bounds hit no placed room, and breaks stalls by removing a random subtree. The
 * tree and door states are saved to, and read back from, numbered MyPlayerPrefs keys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LuaInterface;

public class MapMaker2 : MonoBehaviour
{
    /// <summary>
    /// Every node instantiated by InstantiateRoom, in pre-order; GetNodeByNodeId and CloseRoomDoor
    /// search it by node id.
    /// </summary>
    public List<MapNode> m_listRoomTrans = new List<MapNode>();

    /// <summary>
    /// Working pool of room templates not yet placed; placing a room removes it and a rollback or
    /// flash-back returns it, so a template that is in the pool once is placed at most once.
    /// </summary>
    public List<MapRoom> m_listMapRoom = new List<MapRoom>();
    /// <summary>
    /// Cloned templates filled by OnLoadMapRoomAssetCallBack and copied into m_listMapRoom by
    /// LoadMapProcess.
    /// </summary>
    public List<MapRoom> m_listMapRoomTest = new List<MapRoom>();
    /// <summary>
    /// Goal node count; LoadMapProcess sets it to the number of loaded rooms, so generation aims to
    /// place every room.
    /// </summary>
    public int m_roomCount = 2;

    public MapNode m_nodeRoot = null;
    /// <summary>
    /// Node chosen by FlashBack for removal together with its subtree.
    /// </summary>
    public MapNode m_DeleteNode = null;
    /// <summary>
    /// Nodes currently in the tree, the root included.
    /// </summary>
    public int m_nodeCount = 0;
    /// <summary>
    /// Nodes Generate may pick as a parent; a node is dropped once none of its join points are
    /// free, and UpdateInfo rebuilds the list after a flash-back.
    /// </summary>
    List<MapNode> m_nodeRandomList = new List<MapNode>();

    AssetLoader loader = null;

    //预留主逻辑使用地点，与房间数量相比，一定更敏感
    public int m_AvailablePoint = 0;
    /// <summary>
    /// Counts built maps and names each one "map" plus this number, so after resetData the first
    /// build is "map1", the name GetNodeIdByDataRoomId and Generate look up.
    /// </summary>
    public int m_mapCount = 0;
    /// <summary>
    /// Set to 1 once FlashBack has chosen a node in the current pass; this also stops the rest of
    /// its walk.
    /// </summary>
    public int isFlashBack = 0;
    /// <summary>
    /// Holds the count of eligible nodes after RandomFlashBackDeleteNode, then is reused by
    /// FlashBack as its running ordinal.
    /// </summary>
    public int FlashBackAvailableNodeCount = 0;
    /// <summary>
    /// Completed flash-backs during one Make.
    /// </summary>
    public int FlashBackCount = 0;
    /// <summary>
    /// Generate steps taken while fewer than three rooms remain in the pool; compared against 3 *
    /// m_AvailablePoint.
    /// </summary>
    public int LastMapProcessCount = 0;

    /// <summary>
    /// Folder prefixes that are joined to asset names with "{0}/{1}"; resetData restores these same
    /// values.
    /// </summary>
    string m_roomPrefabPath = "Arts/Level/Room";
    string m_roomSpawnPath = "Config/Design/Level/Room";
    string m_roomMapPath = "Config/Level/MapRoom";
    string m_DoorPrefabPath = "Arts/Level/Room";

    /// <summary>
    /// 每层有特定的风格，配表实现。方便代码维护阅读
    /// </summary>
    public int m_MapLayer = 22;

    /// <summary>
    /// 实际应用风格
    /// </summary>
    public int m_MapStyle = 22;

    /// <summary>
    /// 描述实际风格内部情况，每种房间出现此处
    /// </summary>
    public Dictionary<int, int> m_MapInfo = new Dictionary<int, int>();

    /// <summary>
    /// Spawn asset names relative to m_roomSpawnPath; entry i pairs with
    /// m_GeneraterRoomStyleIdList[i].
    /// </summary>
    public List<string> m_GeneraterPointDirctory = new List<string>();

    /// <summary>
    /// Room ids matching the spawn names by index; each becomes a DataRoom and MapRoom id, and
    /// GetRoomTableIdByMapRoomId maps it to m_RoomTableIdList at the same index.
    /// </summary>
    public List<int> m_GeneraterRoomStyleIdList = new List<int>();

    public List<int> m_RoomTableIdList = new List<int>();
    public List<DataRoom> m_DataRoomList = new List<DataRoom>();
    /// <summary>
    /// Each loaded DataRoom mapped to its cloned MapRoom; only the first MapRoom for a DataRoom is
    /// kept.
    /// </summary>
    public Dictionary<DataRoom, MapRoom> m_MRDRDictionary = new Dictionary<DataRoom, MapRoom>();
    /// <summary>
    /// m_NodeIdAdd is the next id to hand out and grows by one for every node created, placed or
    /// not, so ids in one build are never reused.
    /// </summary>
    public int m_NodeIdBase = 1001;
    public int m_NodeIdAdd = 0;

    /// <summary>
    /// Door type for each room type, filled by InitRTDR.
    /// </summary>
    public Dictionary<RoomType, DoorType> m_RTDTDic = new Dictionary<RoomType, DoorType>();

    /// <summary>
    /// Weight for each room type, filled by InitRTWeight.
    /// </summary>
    public Dictionary<RoomType, int> m_RoomTypeWeight = new Dictionary<RoomType, int>();

    public string m_MapStyleName = string.Empty;
    private float m_SceneRotationAngle = 0;         //设置设计房间里面的出生点转到门的位置，会有角度差，计算内部生成物品层的时候，需要把此角度差归0
    /// <summary>
    /// Indices into m_nodeRandomList whose last pick produced no room; cleared on every successful
    /// placement.
    /// </summary>
    private List<int> m_getChildNodeNum = new List<int>();

	public bool m_IsUseRestoreMap = false;
    //PVP模式标记
    private bool m_IsPvp = false;

    /// <summary>
    /// Full rounds in which every listed parent failed; at 20, Generate gives up.
    /// </summary>
    private int m_getChildNodeNum2 = 0;

    /// <summary>
    /// Set when Generate gives up, so LoadMapProcess stops before loading any prefabs.
    /// </summary>
    private bool m_isGenerateGiveUp = false;

    #region test
    public string starttime = string.Empty;
    public string endingtime = string.Empty;

    public string nodecountstr = string.Empty;
    public string FlashBackCountstr = string.Empty;
    #endregion

    public delegate void DelegateFunc(bool bSuc);
    public delegate void DelegateLoadMap(bool bSuc);
    /// <summary>
    /// Called with true when the map is built, or with false when Generate gives up.
    /// </summary>
    private DelegateLoadMap m_delegateLoadMap = null;   //外部回调加载地图

	public static DelegateLoadMap LoadMapDelegate(LuaFunction func)
	{

		DelegateLoadMap d1 = (bool bSuc) =>
		{
			func.Call( bSuc );
		};
		return d1;
	}

    public static  DelegateLoadMap LoadMapDelegate2(DelegateFunc func)
    {
        DelegateLoadMap d1 = (bool bSuc) =>
        {
            func(bSuc);
        };
        return d1;
    }

    /// <summary>
    /// Entry point of the load: the work continues asynchronously through the loader callbacks that
    /// InitMapRoomList starts, and callback is called at the end of that chain.
    /// </summary>
    public void LoadMap(DelegateLoadMap callback)
    {
        resetData();

        m_DataRoomList.Clear();
        m_MRDRDictionary.Clear();
        m_RTDTDic.Clear();
        // Both tables are emptied before being refilled because InitRTWeight and InitRTDR use
        // Dictionary.Add, which throws on a key already present.
        m_RoomTypeWeight.Clear();
        InitRTWeight();
        m_MapStyleName = string.Empty;
        InitRTDR();
		m_delegateLoadMap = callback;
		
        InitMapRoomList();
    }

    /// <summary>
    /// Returns every generation field to its starting value, so a new load does not inherit the
    /// previous tree, pools or counters.
    /// </summary>
    private void resetData()
    {
        m_listRoomTrans.Clear();
        m_listMapRoom.Clear();
        m_listMapRoomTest.Clear();

        m_roomCount = 2;

        m_nodeRoot = null;
        m_DeleteNode = null;
        m_nodeCount = 0;
        m_nodeRandomList.Clear();

        // InitMapRoomList looks the loader up again on this GameObject.
        loader = null;

        //预留主逻辑使用地点，与房间数量相比，一定更敏感
        m_AvailablePoint = 0;
        m_mapCount = 0;
        isFlashBack = 0;
        FlashBackAvailableNodeCount = 0;
        FlashBackCount = 0;
        LastMapProcessCount = 0;

        m_roomPrefabPath = "Arts/Level/Room";
        m_roomSpawnPath = "Config/Design/Level/Room";
        m_roomMapPath = "Config/Level/MapRoom";
        m_DoorPrefabPath = "Arts/Level/Room";

        m_MapInfo.Clear();
        m_DataRoomList.Clear();
        m_MRDRDictionary.Clear();
        m_NodeIdBase = 1001;
        m_NodeIdAdd = 0;

        m_MapStyleName = null;

        m_RTDTDic.Clear();

        m_RoomTypeWeight.Clear();

        m_getChildNodeNum.Clear();

        m_getChildNodeNum2 = 0;

        m_isGenerateGiveUp = false;
    }

    /// <summary>
    /// Must run on an empty table; a second call without clearing throws on the first duplicate
    /// key.
    /// </summary>
    public void InitRTDR()
    {
        m_RTDTDic.Add(RoomType.BoosRoom, DoorType.BoosDoor);
        m_RTDTDic.Add(RoomType.BoxRoom, DoorType.BoxDoor);
        m_RTDTDic.Add(RoomType.ChallengeRoom, DoorType.ChallengeDoor);
        m_RTDTDic.Add(RoomType.FeteRoom, DoorType.FeteDoor);
        m_RTDTDic.Add(RoomType.HideRoom, DoorType.HideDoor);
        m_RTDTDic.Add(RoomType.NormalRoom, DoorType.NormalDoor);
        m_RTDTDic.Add(RoomType.ReadyRoom, DoorType.ReadyDoor);
    }

    public void InitRTWeight()
    {
        m_RoomTypeWeight.Add(RoomType.BoosRoom, 4);
        m_RoomTypeWeight.Add(RoomType.BoxRoom, 4);
        m_RoomTypeWeight.Add(RoomType.FeteRoom, 4);
        m_RoomTypeWeight.Add(RoomType.HideRoom, 4);

        m_RoomTypeWeight.Add(RoomType.ChallengeRoom, 3);
        m_RoomTypeWeight.Add(RoomType.NormalRoom, 2);

        m_RoomTypeWeight.Add(RoomType.ReadyRoom, 1);
    }

    /// <summary>
    /// Fills m_MapInfo from parallel lists: roomtype "1;2" with roomnumber "3,5;1,1" gives type 1 a
    /// random count of 3 to 5 and type 2 exactly 1.
    /// </summary>
    public void testSplit(int maplayer, int mapstyle, string roomtype, string roomnumber)
    {
        m_MapLayer = maplayer;
        m_MapStyle = mapstyle;

        string [] roomtypearray = roomtype.Split(';');

        string[] roomnumberarray = roomnumber.Split(';');

        for (int i = 0; i < roomnumberarray.Length; i++)
        {
            string[] roomnumberrange = roomnumberarray[i].Split(',');
            // Integer Random.Range excludes its upper bound, hence +1: the pair "3,5" yields 3, 4
            // or 5.
            int number = Random.Range(System.Convert.ToInt32(roomnumberrange[0]), System.Convert.ToInt32(roomnumberrange[1]) + 1);
            // A repeated room type throws from Dictionary.Add, and roomtype needs at least as many
            // entries as roomnumber.
            m_MapInfo.Add(System.Convert.ToInt32(roomtypearray[i]), number);
        }
    }	
	
	/// <summary>
	/// Last step of the asset chain: builds the tree, then queues every room prefab and continues
	/// in OnLoadCallBack.
	/// </summary>
	public void LoadMapProcess() {

        m_listMapRoom.Clear();
        foreach (var item in m_listMapRoomTest)
        {
            m_listMapRoom.Add(item);
        }

        // Clears the tried-marks that Generate uses to notice when every remaining room has
        // failed.
        foreach (var item in m_listMapRoom)
        {
            item.isChecked = false;
        }

        // The goal is to place every loaded room.
        m_roomCount = m_listMapRoom.Count;

        m_NodeIdAdd = m_NodeIdBase;

        starttime = System.DateTime.Now.ToString();

        // A stored flag of 1 selects restoring the saved tree instead of generating one.
        m_IsUseRestoreMap = MyPlayerPrefs.GetInt("IsUseRestoreMap") == 1 ? true : false;
        if (m_IsUseRestoreMap)
        {
            bool bSuc = RestoreMap(ref m_nodeRoot);
            // If the saved map can't be read back, loading stops and the Lua Battle module is
            // asked to enter the lobby.
            if (!bSuc)
            {
                LuaFramework.Util.CallMethod("Battle", "EnterLobby");
                return;
            }
        }
        else
            Make();

        // Unity's overloaded equality makes this true once the component has been destroyed, so no
        // further asset work runs on it.
        if (null == this)
            return;

        // Generate has given up and already reported false to the callback.
        if (m_isGenerateGiveUp)
            return;

        loader = gameObject.GetComponent<AssetLoader>();

        // Queues one prefab per node; the loader then loads them together and calls
        // OnLoadCallBack.
        Load(m_nodeRoot);

        loader.RegisterCallBack(OnLoadCallBack);
        loader.LoadingAsset();
    }

    public void LoadDoor()
    {
  
    }

    /// <summary>
    /// First step of the chain: queues one spawn asset per name and continues in
    /// OnLoadSpawnAssetCallBack. Without an AssetLoader on this GameObject nothing is queued, and
    /// the chain ends here.
    /// </summary>
    public void InitMapRoomList()
    {
        m_listMapRoomTest.Clear();

        loader = gameObject.GetComponent<AssetLoader>();
        if (null == loader)
            return;

        foreach (var item in m_GeneraterPointDirctory)
        {
            loader.LoadAsset(string.Format("{0}/{1}", m_roomSpawnPath, item));
        }

        loader.RegisterCallBack(OnLoadSpawnAssetCallBack);
        loader.LoadingAsset();
    }

    /// <summary>
    /// Second step: clones each loaded DataRoom, tags it with the matching id, queues its MapRoom
    /// layout and sets the map style name.
    /// </summary>
    public void OnLoadSpawnAssetCallBack()
    {
        if (null == loader)
            return;

        bool isFind = false;

        // With no spawn names the chain ends here and the layout callback is never registered.
        if (m_GeneraterPointDirctory.Count <= 0)
            return;

        for (int i = 0; i < m_GeneraterPointDirctory.Count; i++)
        {
            string roomSpawnPath = string.Format("{0}/{1}", m_roomSpawnPath, m_GeneraterPointDirctory[i]);

            DataRoom dataRoom = loader.GetAsset(roomSpawnPath) as DataRoom;
            // A missing spawn asset ends the chain before the layout callback is registered.
            if (null == dataRoom)
                return;

            // The id written below goes to this map's clone and not to the loaded asset.
            DataRoom dataRoomNew = ScriptableObject.CreateInstance<DataRoom>();
            dataRoomNew.m_mapRoomPath = dataRoom.m_mapRoomPath;
            dataRoomNew.m_spawnPoint = dataRoom.m_spawnPoint;

            // m_GeneraterRoomStyleIdList needs an entry for every spawn name, since it is read at
            // the same index.
            dataRoomNew.m_DataRoomId = m_GeneraterRoomStyleIdList[i];

            m_DataRoomList.Add(dataRoomNew);

            loader.LoadAsset(string.Format("{0}/{1}", m_roomMapPath, dataRoomNew.m_mapRoomPath));

            //应该在这里确定m_MapStyleName就是地图风格应用实际值，获取Asset时候的预设值为占位符用
            if (!isFind)
            {
                // Only the first spawn name sets the style: "ForgottenRuins/ReadyRoom/Room01_1"
                // gives "ForgottenRuins".
                string [] arrstr = m_GeneraterPointDirctory[i].Split('/');
                if (arrstr.Length > 0)
                {
                    m_MapStyleName = arrstr[0];
                }

                isFind = true;
            }
        }

        loader.RegisterCallBack(OnLoadMapRoomAssetCallBack);
        loader.LoadingAsset();
    }

    /// <summary>
    /// Third step: makes a fresh MapRoom clone of each DataRoom's layout, in the order of
    /// m_DataRoomList, and then starts generation.
    /// </summary>
    public void OnLoadMapRoomAssetCallBack()
    {
        foreach (var item in m_DataRoomList)
        {
            MapRoom maproom = (MapRoom)loader.GetAsset(string.Format("{0}/{1}", m_roomMapPath, item.m_mapRoomPath));

            /*********************关键！！！将加载到的预设值克隆一份再给m_listMapRoomTest存储使用，防止对预设数据的错误修改*********************/
            MapRoom maproomNew = ScriptableObject.CreateInstance<MapRoom>();
            maproomNew.m_model = maproom.m_model;
            maproomNew.m_bounds = maproom.m_bounds;
            maproomNew.m_joinPoints = maproom.m_joinPoints;
            maproomNew.isChecked = maproom.isChecked;
            maproomNew.m_RoomType = maproom.m_RoomType;
            maproomNew.m_MapStyle = maproom.m_MapStyle;
            // The id comes from the DataRoom so that GetRoomTableIdByMapRoomId can find the room's
            // table id.
            maproomNew.m_MapRoomId = item.m_DataRoomId;

            m_listMapRoomTest.Add(maproomNew);

            if (!m_MRDRDictionary.ContainsKey(item))
                m_MRDRDictionary.Add(item, maproomNew);
        }

        LoadMapProcess();
    }

    /// <summary>
    /// Runs LoadMap 200 times back to back with no callback; each call starts the chain again from
    /// resetData.
    /// </summary>
    public void LoadMapSerise()
    {
        int num = 0;
        for (int i = 0; i < 200; i++)
        {
            LoadMap(null);

            num += FlashBackCount;
        }

        return;
    }

    IEnumerator sleepalittle()
    {
        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// Loads and instantiates the current m_nodeRoot without a callback, so OnLoadCallBack keeps
    /// the built map in the scene.
    /// </summary>
    public void TestByStep()
    {
        loader = gameObject.GetComponent<AssetLoader>();

        Load(m_nodeRoot);

        loader.RegisterCallBack(OnLoadCallBack);
        m_delegateLoadMap = null;
        loader.LoadingAsset();

        return;
    }

    /// <summary>
    /// Builds four Node records linked by id: 10001 has child 10002, which has children 10003 and
    /// 10004.
    /// </summary>
    public void TestJson()
    {
        List<Node> result = new List<Node>();

        Node n1 = new Node();
        n1.roomid = 1001;
        n1.NodeId = 10001;
        n1.m_ParentPoint = 0;
        n1.m_CurrentPoint = 0;
        n1.m_Parent = 0;

        Node n2 = new Node();
        n2.roomid = 1002;
        n2.NodeId = 10002;
        n2.m_ParentPoint = 1;
        n2.m_CurrentPoint = 2;
        n2.m_Parent = n1.NodeId;
        n1.m_children.Add(n2.NodeId);

        Node n3 = new Node();
        n3.roomid = 1002;
        n3.NodeId = 10003;
        n3.m_ParentPoint = 1;
        n3.m_CurrentPoint = 2;
        n3.m_Parent = n2.NodeId;
        n2.m_children.Add(n3.NodeId);

        Node n4 = new Node();
        n4.roomid = 1002;
        n4.NodeId = 10004;
        n4.m_ParentPoint = 3;
        n4.m_CurrentPoint = 2;
        n4.m_Parent = n2.NodeId;
        n2.m_children.Add(n4.NodeId);

        result.Add(n1);
        result.Add(n2);
        result.Add(n3);
        result.Add(n4);
    }

    /// <summary>
    /// Pre-order walk that queues each node's prefab; InstantiateRoom later fetches the asset with
    /// the same path key.
    /// </summary>
    public void Load(MapNode node)
    {
        loader.LoadAsset(string.Format("{0}/{1}", m_roomPrefabPath, node.m_mapRoom.m_model));

        foreach (var item in node.m_children)
        {
            Load(item);
        }
    }

    public void OnLoadCallBack()
    {
        // Each call names a new map root: the first call after resetData gives "map1".
        m_mapCount++;
        string map_name = "map" + m_mapCount;
        GameObject map = new GameObject(map_name);
        InstantiateRoom(map, m_nodeRoot);

        // With a callback set, the new hierarchy is destroyed before success is reported; with
        // none, it stays in the scene.
        if (null != m_delegateLoadMap)
        {
            Destroy(map);
            m_delegateLoadMap(true);        //回调加载地图
        }
    }

    /// <summary>
    /// Opens the node's doors and spawns its contents; an unknown id does nothing.
    /// </summary>
    public void SpawnRoomObject(int nodeid)
    {
        MapNode mn = null;
        mn = GetNodeByNodeId(nodeid);

        if (mn != null)
        {
            mn.m_DoorManager.OpenDoor();

            Room roomScript = mn.m_instantiate.gameObject.GetComponent<Room>();

            if (roomScript != null)
                roomScript.CreateObject();
        }
    }

    /// <summary>
    /// Linear search by node id; null until InstantiateRoom has registered the node.
    /// </summary>
    public MapNode GetNodeByNodeId(int nodeId)
    {
        foreach (var item in m_listRoomTrans)
        {
            if (item.m_NodeId == nodeId)
            {
                return item;
            }            
        }
        
        return null;
    }
    //生成房间里的物品
    public void InstantiateObject(MapNode node)
    {
        Room room = node.m_instantiate.gameObject.GetComponent<Room>();

        if (room != null)
            room.CreateObject();
    }
    //生成所有房间里的物品
    public void InstantiateAllObject(MapNode node)
    {
        Room room = node.m_instantiate.gameObject.GetComponent<Room>();

        if (room != null)
            room.CreateObject();

        foreach (var item in node.m_children)
        {
            InstantiateObject(item);
        }
    }

    /// <summary>
    /// Tears down door UI across the whole tree, then notifies the Lua EntitySpawn module.
    /// </summary>
    public void ChangeLevel()
    {
        DestroyUI(m_nodeRoot);       
		LuaFramework.Util.CallMethod("EntitySpawn","OnChangeLevel");
    }
    public void DestroyUI(MapNode node)
    {
        if (node.m_DoorManager != null)
        {
            node.m_DoorManager.DestroyUI();
        }
        foreach (var item in node.m_children)
        {
            DestroyUI(item);
        }
    }

    /// <summary>
    /// Looks through the direct children of "map1"; a child without a Room ends the search with -1,
    /// as does finding no match.
    /// </summary>
    public int GetNodeIdByDataRoomId(int roomId)
    {
        GameObject go = GameObject.Find("map1");
        if (go == null)
            return -1;

        Transform roomParent = go.transform;
        if (roomParent == null)
            return -1;

        for (int i = 0; i < roomParent.childCount; i++)
        {
            Room room = roomParent.GetChild(i).GetComponent<Room>();
            if (room == null)
                return -1;

            if (room.m_dataRoom.m_DataRoomId == roomId)
                return room.m_NodeId;
        }

        return -1;
    }

    /// <summary>
    /// Returns 0 for an unknown node, unlike the -1 used by GetNodeIdByDataRoomId.
    /// </summary>
    public int GetDataRoomIdByNodeId(int nodeid)
    {
        MapNode mn = null;
        mn = GetNodeByNodeId(nodeid);

        if (mn != null)
        {
            return mn.m_instantiate.GetComponent<Room>().m_dataRoom.m_DataRoomId;
        }

        return 0;
    }

    /// <summary>
    /// Recursively builds an A* nav mesh for each room and links it to its parent room's graph; a
    /// parent without a Room component gets no link.
    /// </summary>
    public void AstarInit(GameObject parent, MapNode node)
    {
        print("A star start");

        GameObject room_instantiate = node.m_instantiate;

        room_instantiate.transform.GetComponentInChildren<AStarNavMeshAdd>().AddNavMesh();

        if (parent != null && parent.transform.GetComponent<Room>() != null)
        {
            Pathfinding.NavMeshGraph graph_1 = parent.transform.GetComponentInChildren<AStarNavMeshAdd>().m_graph;
            Pathfinding.NavMeshGraph graph_2 = room_instantiate.transform.GetComponentInChildren<AStarNavMeshAdd>().m_graph;

            AStarNavMeshLink link = room_instantiate.AddComponent<AStarNavMeshLink>();
            link.startGraph = graph_1;
            link.endGraph = graph_2;
            GameObject go = room_instantiate.transform.FindChild("Join").gameObject;
            foreach (Transform item in go.transform)
            {
                // Unity's Vector3 == compares approximately; this finds the Join child at the
                // node's own connecting join point and puts the link at its world position.
                if (item.localPosition == node.m_parentJoin.m_curjoinPoint.m_position)
                {
                    link.linkPoint = item.position;
                    break;
                }
            }
        }

        foreach (var item in node.m_children)
        {
            AstarInit(room_instantiate,item);
        }

        print("A star end");
    }

    /// <summary>
    /// Pre-order: spawns the node's prefab, nests it under parent, sets the generated pose,
    /// attaches a Room carrying its ids and records it in m_listRoomTrans.
    /// </summary>
    public void InstantiateRoom(GameObject parent, MapNode node)
    {
        if (node == null)
        {
            return;
        }

        GameObject room = (GameObject)loader.GetAsset(string.Format("{0}/{1}", m_roomPrefabPath, node.m_mapRoom.m_model));
        GameObject room_instantiate = Object.Instantiate(room) as GameObject;

        room_instantiate.transform.parent = parent.transform;

        // Transform.position and rotation are world values, so nesting under the parent does not
        // move the room off its generated pose.
        room_instantiate.transform.position = node.m_position;
        room_instantiate.transform.rotation = node.m_rotation;

        Room roomScript = room_instantiate.gameObject.AddComponent<Room>();
        roomScript.m_NodeId = node.m_NodeId;
        roomScript.m_RoomTableId = node.m_RoomTableId;
        node.m_transform = room_instantiate.transform;
        m_listRoomTrans.Add(node);

        node.m_instantiate = room_instantiate;

        foreach (var item in node.m_children)
        {
            InstantiateRoom(room_instantiate, item);
        }
    }

    /// <summary>
    /// Numbers each room's join points 0, 1, 2 by list index; SaveMap stores these ids and
    /// RestoreMap matches join points by them.
    /// </summary>
    private void SetRoomJoinPointsId()
    {
        for (int i = 0; i < m_listMapRoom.Count; i++)
        {
            MapRoom room = m_listMapRoom[i];
            if (null == room) continue;

            for (int j = 0; j < room.m_joinPoints.Count; j++)
            {
                RoomJoinPoint join = room.m_joinPoints[j];
                join.m_id = j;
            }
        }
    }

    /// <summary>
    /// Numbers join points by index and resolves each parent join from stored ids, which are
    /// 1-based here: id 1 is m_joinPoints[0].
    /// </summary>
    public void InitMapNodeList(List<MapNode> nodelist)
    {
        for (int i = 0; i < nodelist.Count; i++)
        {
            MapNode node = nodelist[i];
            MapRoom room = node.m_mapRoom;

            for (int j = 0; j < room.m_joinPoints.Count; j++)
            {
                RoomJoinPoint join = room.m_joinPoints[j];
                join.m_id = j;
            }

            if (node.m_parentJoin != null)
            {
                MapNode node_1 = node.m_parentJoin.m_parent;

                node.m_parentJoin.m_parentJoinPoint = node_1.m_mapRoom.m_joinPoints[node.m_parentJoin.m_parentJoinPointId - 1];
                node.m_parentJoin.m_curjoinPoint = node.m_mapRoom.m_joinPoints[node.m_parentJoin.m_curjoinPointId - 1];
            }
        }
    }
   
    /// <summary>
    /// Builds a fixed five-room tree from Resources: a ready room, a normal room on its join 1, and
    /// three rooms on that normal room, all with hand-set poses. Each DataRoom is added to
    /// m_MRDRDictionary, whose Add throws if that DataRoom is already a key.
    /// </summary>
    public MapNode BuildTestData()
    {
        List<MapNode> nodelist = new List<MapNode>();

        MapNode m_node = new MapNode();
        nodelist.Add(m_node);
        MapNode nd = new MapNode();
        nodelist.Add(nd);
        MapNode nd0 = new MapNode();
        nodelist.Add(nd0);
        MapNode nd1 = new MapNode();
        nodelist.Add(nd1);
        MapNode nd2 = new MapNode();
        nodelist.Add(nd2);

        m_node.m_NodeId = 1001;
        m_node.m_RoomTableId = 10065;
        DataRoom dr = Resources.Load(string.Format("{0}/{1}",m_roomSpawnPath,"ForgottenRuins/ReadyRoom/Room01_1")) as DataRoom;
        m_node.m_mapRoom = Resources.Load(string.Format("{0}/{1}", m_roomMapPath, dr.m_mapRoomPath)) as MapRoom;
        m_MRDRDictionary.Add(dr, m_node.m_mapRoom);
        m_node.m_children.Add(nd);
        m_node.m_childrenCount = 1;
        m_node.m_position = new Vector3(0.000f, 0.000f, 0.000f);
        m_node.m_rotation = new Quaternion(-0f, 0f, 0f, 1f);

        nd.m_NodeId = 1002;
        nd.m_RoomTableId = 10002;
        dr = Resources.Load(string.Format("{0}/{1}", m_roomSpawnPath, "ForgottenRuins/NormalRoom/Room01_2")) as DataRoom;
        nd.m_mapRoom = Resources.Load(string.Format("{0}/{1}", m_roomMapPath, dr.m_mapRoomPath)) as MapRoom;
        m_MRDRDictionary.Add(dr, nd.m_mapRoom);
        nd.m_parentJoin = new MapJoin();
        nd.m_parentJoin.m_parent = m_node;
        nd.m_parentJoin.m_parentJoinPointId = 1;
        nd.m_parentJoin.m_curjoinPointId = 4;
        nd.m_children.Add(nd0);
        nd.m_children.Add(nd1);
        nd.m_children.Add(nd2);
        nd.m_childrenCount = 3;
        nd.m_position = new Vector3(-0.367f, -0.108f, 14.044f);
        nd.m_rotation = new Quaternion(0f, 0.7071068f, 0f, 0.7071067f);

        nd0.m_NodeId = 1003;
        nd0.m_RoomTableId = 10034;
        dr = Resources.Load(string.Format("{0}/{1}", m_roomSpawnPath, "ForgottenRuins/BoxRoom/Room01_1")) as DataRoom;
        nd0.m_mapRoom = Resources.Load(string.Format("{0}/{1}", m_roomMapPath, dr.m_mapRoomPath)) as MapRoom;
        m_MRDRDictionary.Add(dr, nd0.m_mapRoom);
        nd0.m_parentJoin = new MapJoin();
        nd0.m_parentJoin.m_parent = nd;
        nd0.m_parentJoin.m_parentJoinPointId = 3;
        nd0.m_parentJoin.m_curjoinPointId = 1;
        nd0.m_childrenCount = 0;
        nd0.m_position = new Vector3(0.207f, -0.678f, 27.571f);
        nd0.m_rotation = new Quaternion(0f, -0.7071068f, 0f, 0.7071068f);

        nd1.m_NodeId = 1004;
        nd1.m_RoomTableId = 10011;
        dr = Resources.Load(string.Format("{0}/{1}", m_roomSpawnPath, "ForgottenRuins/NormalRoom/Room04_2")) as DataRoom;
        nd1.m_mapRoom = Resources.Load(string.Format("{0}/{1}", m_roomMapPath, dr.m_mapRoomPath)) as MapRoom;
        m_MRDRDictionary.Add(dr, nd1.m_mapRoom);
        nd1.m_parentJoin = new MapJoin();
        nd1.m_parentJoin.m_parent = nd;
        nd1.m_parentJoin.m_parentJoinPointId = 1;
        nd1.m_parentJoin.m_curjoinPointId = 1;
        nd1.m_childrenCount = 0;
        nd1.m_position = new Vector3(-22.180f, -0.819f, 10.169f);
        nd1.m_rotation = new Quaternion(0f, 0.7071068f, 0f, 0.7071067f);

        nd2.m_NodeId = 1005;
        nd2.m_RoomTableId = 10047;
        dr = Resources.Load(string.Format("{0}/{1}", m_roomSpawnPath, "ForgottenRuins/BoosRoom/Room01_1")) as DataRoom;
        nd2.m_mapRoom = Resources.Load(string.Format("{0}/{1}", m_roomMapPath, dr.m_mapRoomPath)) as MapRoom;
        m_MRDRDictionary.Add(dr, nd2.m_mapRoom);
        nd2.m_parentJoin = new MapJoin();
        nd2.m_parentJoin.m_parent = nd;
        nd2.m_parentJoin.m_parentJoinPointId = 2;
        nd2.m_parentJoin.m_curjoinPointId = 1;
        nd2.m_childrenCount = 0;
        nd2.m_position = new Vector3(17.058f, -0.371f, 13.217f);
        nd2.m_rotation = new Quaternion(0f, 0.7071068f, 0f, 0.7071067f);

        InitMapNodeList(nodelist);
        return m_node;
    }

    /// <summary>
    /// Starts generation from the pool: numbers join points, places a root room at the origin,
    /// removes it from the pool and grows the tree. Returns null without growing when no root room
    /// is found.
    /// </summary>
    public MapNode Make()
    {
        m_nodeCount = 0;
        m_isGenerateGiveUp = false;

        m_listMapRoomTest.Clear();
        
        SetRoomJoinPointsId();

        m_nodeRoot = GetFirstNode();
        if (m_nodeRoot == null)
            return null;
        
        m_nodeCount++;

        m_nodeRandomList.Clear();
        m_nodeRandomList.Add(m_nodeRoot);

        m_listMapRoom.Remove(m_nodeRoot.m_mapRoom);

        // Generate stops when this reaches 0; it starts at 1 for the root, and each later room
        // adds its join point count minus two.
        m_AvailablePoint = 1;
        LastMapProcessCount = 0;
        FlashBackCount = 0;

        Generate();
        return m_nodeRoot;
    }

    /// <summary>
    /// Outside PVP, takes the first ReadyRoom in the pool, or null if there is none; in PVP, takes
    /// the first pool entry, so the pool must not be empty.
    /// </summary>
    public MapNode GetFirstNode()
    {
        MapNode mn = new MapNode();
        if (false == m_IsPvp)
        {
            foreach (MapRoom mr in m_listMapRoom)
            {
                if (mr.m_RoomType == RoomType.ReadyRoom)
                {
                    mn.m_mapRoom = mr;
                    mn.m_position = Vector3.zero;
                    mn.m_rotation = Quaternion.identity;
                    mn.m_bounds = new Bounds(mn.m_mapRoom.m_bounds.center, mn.m_mapRoom.m_bounds.size);
                    mn.m_NodeId = m_NodeIdAdd++;
                    mn.m_RoomTableId = GetRoomTableIdByMapRoomId(mr.m_MapRoomId);
                    return mn;
                }
            }
            return null;
        }
        else
        {
            mn.m_mapRoom = m_listMapRoom[0];
            mn.m_position = Vector3.zero;
            mn.m_rotation = Quaternion.identity;
            mn.m_bounds = new Bounds(mn.m_mapRoom.m_bounds.center, mn.m_mapRoom.m_bounds.size);
            mn.m_NodeId = m_NodeIdAdd++;
            mn.m_RoomTableId = GetRoomTableIdByMapRoomId(m_listMapRoom[0].m_MapRoomId);
            return mn;
        }        
    }

    /// <summary>
    /// Takes the first pooled room of the given type as a new node at the origin, using up one node
    /// id; null if there is none.
    /// </summary>
    private MapNode GetNodeByType(RoomType rt)
    {
        MapNode mn = new MapNode();
        foreach (MapRoom mr in m_listMapRoom)
        {
            if (mr.m_RoomType == rt)
            {
                mn.m_mapRoom = mr;
                mn.m_position = Vector3.zero;
                mn.m_rotation = Quaternion.identity;
                mn.m_bounds = new Bounds(mn.m_mapRoom.m_bounds.center, mn.m_mapRoom.m_bounds.size);
                mn.m_NodeId = m_NodeIdAdd++;
                mn.m_RoomTableId = GetRoomTableIdByMapRoomId(mr.m_MapRoomId);
                return mn;
            }
        }

        return null;
    }

    /// <summary>
    /// Works on a copy so the template's list is untouched, then removes the point joined to the
    /// parent and every point used by a child; what is left is free.
    /// </summary>
    public List<RoomJoinPoint> GetAvailableJoinPoint(MapNode node)
    {
        List<RoomJoinPoint> joinPoints = new List<RoomJoinPoint>(node.m_mapRoom.m_joinPoints);

        if (node.m_parentJoin != null)
        {
            joinPoints.Remove(node.m_parentJoin.m_curjoinPoint);
        }

        foreach (var item in node.m_children)
        {
            joinPoints.Remove(item.m_parentJoin.m_parentJoinPoint); 
        }

        return joinPoints;
    }

    /// <summary>
    /// Adds at most one room per call and then calls itself until the goal is met, no open join
    /// point is left, no parent candidate remains, or it gives up. A failed pick is recorded per
    /// parent index, and stalls are broken by FlashBackProcess.
    /// </summary>
    public void Generate()
    {
        if (m_nodeCount < m_roomCount && m_AvailablePoint == 0)
        {
            return;
        }

        if (m_nodeCount >= m_roomCount || m_AvailablePoint == 0)
        {
            return;
        }

        if (m_nodeRandomList.Count < 1)
        {
            return;
        }

        // Picks a random parent among the nodes that still had a free join point when they were
        // listed.
        int index = Random.Range(0, m_nodeRandomList.Count);
        MapNode node = m_nodeRandomList[index];
        MapNode node_next = GenerateOne(node);
        if (node_next != null)
        {
            node.m_children.Add(node_next);
            m_nodeCount++;
            // One of the new room's points joins the parent's and uses one of the parent's, so 3
            // join points raise the count by 1 and a 1-point dead end lowers it by 1.
            m_AvailablePoint += node_next.m_mapRoom.m_joinPoints.Count - 2;

            //如果最后一个点太快掉进入口，回退
            if (m_AvailablePoint < 1 && m_nodeCount < m_roomCount)
            {
                // A dead end would close the last open point before the goal: with 1 open point, a
                // 1-point room takes the count to 0, and this undo sets it back to 1 and returns
                // the room to the pool.
                node.m_children.Remove(node_next);
                m_nodeCount--;
                m_listMapRoom.Add(node_next.m_mapRoom);
                m_AvailablePoint += 1;
            }
            else
            {
                // The new node becomes a parent candidate only if it has a free point, and every
                // pooled room gets a fresh try.
                if (GetAvailableJoinPoint(node_next).Count > 0)
                {
                    m_nodeRandomList.Add(node_next);

                    foreach (var item2 in m_listMapRoom)
                    {
                        item2.isChecked = false;
                    }
                }
            }

            // A parent with no free point left is removed from the candidates.
            if (m_AvailablePoint > 0 && GetAvailableJoinPoint(node).Count == 0)
            {
                m_nodeRandomList.RemoveAt(index);
            }
        }

        // Counts pooled rooms tried since the last reset.
        int num = 0;
        foreach(var item in m_listMapRoom)
        {
            if (item.isChecked)
                num++;
        }

        //m_listMapRoom至少应该保留3种，既待加入新房间也保留两种当下可选种类
        if (m_listMapRoom.Count < 3)
        {
            // The pool is almost spent; these steps are counted against the open points.
            LastMapProcessCount++;
        }

        // With 2 open points, the seventh such step (7 > 6) starts a flash-back; with 0 open
        // points, the first one does.
        if (LastMapProcessCount > 3 * m_AvailablePoint)
        {
            FlashBackProcess();

            LastMapProcessCount = 0;
        }
        else if (num != 0 && num == m_listMapRoom.Count && m_listMapRoom.Count != 1 && m_listMapRoom.Count != 2)
        {
            // Every remaining room has been tried and more than two remain, so a subtree is
            // removed to make room.
            FlashBackProcess();
        }

        if (node_next == null)
        {
            if (!m_getChildNodeNum.Contains(index))
            {
                m_getChildNodeNum.Add(index);
            }

            // Once every current candidate index has failed since the last success, one full round
            // has failed; after 20 rounds generation stops, and only with a callback set does it
            // destroy "map1", mark the give-up and report false.
            if (m_getChildNodeNum.Count >= m_nodeRandomList.Count)
            {
                m_getChildNodeNum2++;
                if (20 <= m_getChildNodeNum2)
                {
                    m_getChildNodeNum2 = 0;

                    if (null != m_delegateLoadMap)
                    {
                        m_isGenerateGiveUp = true;
                        GameObject gameObject = GameObject.Find("map1");
                        if (gameObject)
                            Destroy(gameObject);

                        m_delegateLoadMap(false);
                    }

                    return;
                }
            }
        }
        else
        {
            m_getChildNodeNum.Clear();
        }

        // One recursion per step, so the stack grows with every attempt; GetStackLen reads that
        // depth.
        Generate();
	}

    /// <summary>
    /// Picks one non-root node with more than one join point at random, removes it with its
    /// subtree, and recounts. If no node is picked, m_AvailablePoint = 0 stops Generate.
    /// </summary>
    public void FlashBackProcess()
    {
        RandomFlashBackDeleteNode(m_nodeRoot);
        // Random.Range(0, n) draws an ordinal from 0 to n-1: with n = 3 and a draw of 1, FlashBack
        // picks the second eligible node in pre-order.
        int deleteorder = Random.Range(0, FlashBackAvailableNodeCount);
        // Reset because FlashBack reuses this counter as its running ordinal.
        FlashBackAvailableNodeCount = 0;
        FlashBack(m_nodeRoot, deleteorder);
        FlashBackAvailableNodeCount = 0;
        if (isFlashBack == 1)
        {
            // Returns the removed rooms to the pool and rebuilds the candidate list, node count
            // and open points.
            UpdateInfo();

            foreach (var item2 in m_listMapRoom)
            {
                item2.isChecked = false;
            }

            isFlashBack = 0;
            FlashBackCount++;
        }
        else
        {
            m_AvailablePoint = 0;
        }
    }

    /// <summary>
    /// Post-order walk that adds each node with a free join point to m_nodeRandomList.
    /// </summary>
    public void GetAvailableMapNode(MapNode node)
    {
        List<RoomJoinPoint> joinpoint = new List<RoomJoinPoint>(node.m_mapRoom.m_joinPoints);

        if ((node.m_parentJoin != null)&&(joinpoint.Contains(node.m_parentJoin.m_curjoinPoint)))
        {
            joinpoint.Remove(node.m_parentJoin.m_curjoinPoint);
        }

        foreach (var item in node.m_children)
        {
            if (joinpoint.Contains(item.m_parentJoin.m_parentJoinPoint))
            {
                joinpoint.Remove(item.m_parentJoin.m_parentJoinPoint);
            }

            GetAvailableMapNode(item);
        }

        if (joinpoint.Count > 0)
        {
            m_nodeRandomList.Add(node);
        }
    }

    /// <summary>
    /// Adds the free join points of every node in the subtree to m_AvailablePoint; the caller sets
    /// it to 0 first.
    /// </summary>
    public void JudgeAllPoint(MapNode node)
    {
        List<RoomJoinPoint> joinpoint = new List<RoomJoinPoint>(node.m_mapRoom.m_joinPoints);

        if ((node.m_parentJoin != null)&&(joinpoint.Contains(node.m_parentJoin.m_curjoinPoint)))
        {
            joinpoint.Remove(node.m_parentJoin.m_curjoinPoint);
        }

        foreach (var item in node.m_children)
        {
            if (joinpoint.Contains(item.m_parentJoin.m_parentJoinPoint))
            {
                joinpoint.Remove(item.m_parentJoin.m_parentJoinPoint);
            }

            JudgeAllPoint(item);
        }

        m_AvailablePoint += joinpoint.Count;
    }

    /// <summary>
    /// Picks a random free join point on node and tries to attach a room there; null if the node
    /// has none.
    /// </summary>
    public MapNode GenerateOne(MapNode node)
    {
        List<RoomJoinPoint> joinpoint = GetAvailableJoinPoint(node);

        if (joinpoint.Count == 0)
        {
            return null;
        }

        int index = Random.Range(0, joinpoint.Count);
        RoomJoinPoint joinpoint_node = joinpoint[index];

        if (joinpoint_node != null)
        {
            return GenerateOne(node, joinpoint_node);
        }

        return null;
    }

    /// <summary>
    /// Has to use the same filter as FlashBack, more than one join point and not the root, so the
    /// random index matches exactly one node.
    /// </summary>
    public void RandomFlashBackDeleteNode(MapNode node)
    {
        List<RoomJoinPoint> joinpoint = new List<RoomJoinPoint>(node.m_mapRoom.m_joinPoints);
        if (joinpoint.Count > 1 && node.m_parentJoin != null)
        {
            FlashBackAvailableNodeCount++;
        }
        foreach (var item in node.m_children)
        {
            RandomFlashBackDeleteNode(item);
        }
    }

    /// <summary>
    /// Pre-order walk matching RandomFlashBackDeleteNode: the counter holds the ordinal of the
    /// current eligible node, the node whose ordinal equals count is chosen, and every call after
    /// that returns at once.
    /// </summary>
    public void FlashBack(MapNode node, int count)
    {
        if (isFlashBack == 1)
        {
            return;
        }

        List<RoomJoinPoint> joinpoint = new List<RoomJoinPoint>(node.m_mapRoom.m_joinPoints);
        if (joinpoint.Count > 1 && node.m_parentJoin != null)
        {
            if (FlashBackAvailableNodeCount == count)
            {
                m_DeleteNode = node;
                isFlashBack = 1;
            }
            else
            {
                FlashBackAvailableNodeCount++;
            }
        }

        foreach (var item in node.m_children)
        {
            FlashBack(item, count);
        }
    }

    /// <summary>
    /// Returns the rooms of every descendant to the pool.
    /// </summary>
    public void UpdateListMapRoom(MapNode node)
    {
        foreach (var item in node.m_children)
        {
            m_listMapRoom.Add(item.m_mapRoom);
            UpdateListMapRoom(item);
        }
    }

    public void UpdateInfo()
    {
        if (m_DeleteNode != null)
        {
            m_listMapRoom.Add(m_DeleteNode.m_mapRoom);
            UpdateListMapRoom(m_DeleteNode);
            // Detaching from the parent drops the whole subtree from the tree.
            m_DeleteNode.m_parentJoin.m_parent.m_children.Remove(m_DeleteNode);
        }

        // The rebuilt candidate list holds every node, including those with no free join point;
        // Generate drops those as it picks them.
        m_nodeRandomList.Clear();
        m_nodeCount = 1;
        m_nodeRandomList.Add(m_nodeRoot);
        UpdateNodeInfo(m_nodeRoot);

        m_AvailablePoint = 0;
        JudgeAllPoint(m_nodeRoot);
    }

    public void UpdateNodeInfo(MapNode node)
    {
        foreach (var item in node.m_children)
        {
            m_nodeRandomList.Add(item);
            m_nodeCount++;
            UpdateNodeInfo(item);
        }
    }

    /// <summary>
    /// First pooled room of the given type, or null.
    /// </summary>
    private MapRoom GetMapRoomByType(RoomType rt)
    {
        foreach (MapRoom mr in m_listMapRoom)
        {
            if (mr.m_RoomType == rt)
            {
                return mr;
            }
        }

        return null;
    }

    /// <summary>
    /// Attaches a random pooled room at joinPoint: picks one of its join points, computes its world
    /// pose and bounds, and keeps it only if it overlaps no placed room, trying two orientations.
    /// </summary>
    public MapNode GenerateOne(MapNode node, RoomJoinPoint joinPoint)
    {
        if (m_listMapRoom.Count == 0)
        {
            return null;
        }

        int index = Random.Range(0, m_listMapRoom.Count);

        MapRoom mapRoom_generate = m_listMapRoom[index];

        // Past 80 stack frames, a pooled NormalRoom replaces the random pick when one exists.
        if (GetStackLen() > 80)
        {
            MapRoom temp_mapRoom_generate = GetMapRoomByType(RoomType.NormalRoom);
            mapRoom_generate = (temp_mapRoom_generate == null) ? mapRoom_generate : temp_mapRoom_generate;
        }

        List<RoomJoinPoint> joinlist = mapRoom_generate.m_joinPoints;
        int join_index = Random.Range(0, joinlist.Count);
        RoomJoinPoint curjoin = joinlist[join_index];

        MapJoin mapjoin = new MapJoin();
        mapjoin.m_parent = node;
        mapjoin.m_parentJoinPoint = joinPoint;
        mapjoin.m_curjoinPoint = curjoin;

        MapNode mapnode = new MapNode();
        mapnode.m_parentJoin = mapjoin;
        mapnode.m_mapRoom = mapRoom_generate;
        mapnode.m_children = new List<MapNode>();
        mapnode.m_RoomTableId = GetRoomTableIdByMapRoomId(mapRoom_generate.m_MapRoomId);
        // Marks the room as tried, even when placement fails below.
        mapRoom_generate.isChecked = true;

        for (int j = 0; j < 2; j++)
        {
            Vector3 eulerAngle;
            if (j == 0)
            {
                // The first try turns the new join to face the parent's, with an extra 180° about
                // Y: parent yaw 90 and new yaw 270 give 90 - 270 - 180 = -360, folded below to 0.
                // The second try leaves out the 180°.
                eulerAngle = joinPoint.m_rotation.eulerAngles - curjoin.m_rotation.eulerAngles - new Vector3(0, 180, 0);
            }
            else
            {
                eulerAngle = joinPoint.m_rotation.eulerAngles - curjoin.m_rotation.eulerAngles;
            }

            // Each axis is folded into [-180, 180]: 270 becomes -90 and -360 becomes 0. The inputs
            // are differences of euler angles in [0, 360), so one fold in each direction is
            // enough.
            eulerAngle.x = eulerAngle.x > 180 ? eulerAngle.x - 360 : eulerAngle.x;
            eulerAngle.x = eulerAngle.x < -180 ? eulerAngle.x + 360 : eulerAngle.x; 
            eulerAngle.y = eulerAngle.y > 180 ? eulerAngle.y - 360 : eulerAngle.y;
            eulerAngle.y = eulerAngle.y < -180 ? eulerAngle.y + 360 : eulerAngle.y;
            eulerAngle.z = eulerAngle.z > 180 ? eulerAngle.z - 360 : eulerAngle.z;
            eulerAngle.z = eulerAngle.z < -180 ? eulerAngle.z + 360 : eulerAngle.z;

            Quaternion rotate_1 = Quaternion.Euler(eulerAngle);
            // Offset in the parent's local space that brings the rotated new join point onto the
            // parent's join point.
            Vector3 translate_1 = joinPoint.m_position - rotate_1 * curjoin.m_position;

            // Combines the parent's world pose with this local one; the rotations are combined by
            // adding euler angles.
            Quaternion rotate_2 = Quaternion.Euler(node.m_rotation.eulerAngles + rotate_1.eulerAngles);
            Vector3 translate_2 = node.m_position + node.m_rotation * translate_1;

            mapnode.m_position = translate_2;
            mapnode.m_rotation = rotate_2;


            Bounds bounds = new Bounds(mapnode.m_mapRoom.m_bounds.center, mapnode.m_mapRoom.m_bounds.size);

            // Moves the template bounds into world space; rotating the size and taking absolute
            // values gives an axis-aligned box, e.g. size (10, 4, 20) turned 90° about Y becomes
            // (20, 4, -10), then (20, 4, 10).
            bounds.center = mapnode.m_rotation * bounds.center + mapnode.m_position;
            bounds.size = mapnode.m_rotation * bounds.size;

            bounds.size = new Vector3(Mathf.Abs(bounds.size.x), Mathf.Abs(bounds.size.y), Mathf.Abs(bounds.size.z));

            mapnode.m_bounds = bounds;
            
            // The box must overlap no room already in the tree, the parent included.
            if (!Intersects(mapnode))
            {
                // Placed, so the template leaves the pool and the node gets the next id.
                m_listMapRoom.Remove(mapRoom_generate);
                mapnode.m_NodeId = m_NodeIdAdd++;
                return mapnode;
            }
            else
            {
                if (j == 1)
                {
                    return null;
                }
            }
        }

        return null;
    }

    public bool Intersects(MapNode node)
    {
        return Intersects(m_nodeRoot, node);
    }

    /// <summary>
    /// Depth-first over the whole tree; stops at the first overlap.
    /// </summary>
    public bool Intersects(MapNode nodeRoot, MapNode node)
    {
        bool bIntersect = Intersects_p(nodeRoot, node);
        if (bIntersect)
        {
            return true;
        }
        foreach (var item in nodeRoot.m_children)
        {
            bool bIntersect_c = Intersects(item, node);
            if (bIntersect_c)
            {
                return true;
            }
        }

        return false;
    }

    public bool Intersects_p(MapNode node1, MapNode node2)
    {
        return node1.m_bounds.Intersects(node2.m_bounds);
    }

    /// <summary>
    /// Maps a room id to its table id through the parallel lists; -1 if the id is missing.
    /// </summary>
    private int GetRoomTableIdByMapRoomId(int mapRoomId)
    {
        for (int i = 0; i < m_GeneraterRoomStyleIdList.Count; i++)
        {
            if(m_GeneraterRoomStyleIdList[i] == mapRoomId)
            {
                return m_RoomTableIdList[i];
            }
        }

        return -1;
    }

    /// <summary>
    /// 设置节点id为nodeId的门为开门状态
    /// 调用此函数会存储地图， (冲掉普通退出游戏,不调用此函数，正常游戏时候的地图)
    /// </summary>
    /// <param name="nodeId"></param>
    /// <returns></returns>
    public bool SetPointOnOpenDoor(int nodeId, Vector3 pos)
    {
        bool bSuccess = RealSetPointOnOpenDoor(nodeId, pos, m_nodeRoot);
        // Saves after every call, whether or not a door was marked.
        SaveMap();

        return bSuccess;
    }

    private bool RealSetPointOnOpenDoor(int nodeId, Vector3 pos, MapNode curNode)
    {
        // Marks the parent-side join point of the node open when a Join child of the parent's
        // instance lies within 0.1 of it; stops at the first node that succeeds.
        if (curNode.m_NodeId == nodeId && curNode.m_parentJoin != null)
        {
            GameObject gameObject = curNode.m_parentJoin.m_parent.m_instantiate.transform.FindChild("Join").gameObject;

            RoomJoinPoint joinPoint = curNode.m_parentJoin.m_parentJoinPoint;
            if (!joinPoint.m_is_open)
            {
                foreach (Transform child in gameObject.transform)
                {
                    var temp1 = child.localPosition - joinPoint.m_position;
                    if (temp1.magnitude < 0.1f)
                    {
                        joinPoint.m_is_open = true;
                        return true;
                    }
                }
            }
        }

        for (int i = 0; i < curNode.m_children.Count; i++)
        {
            bool bSuccess = RealSetPointOnOpenDoor(nodeId, pos, curNode.m_children[i]);
            if (bSuccess) return bSuccess;
        }

        return false;
    }

    
    public void SetIsUseRestoreMap(bool b)
    {
        m_IsUseRestoreMap = b;
    }

    public void SaveMap()
    {
        int iCount = 0;
        // Pre-order numbering from 0 gives the root index 0, which RestoreMap relies on.
        IterNodeSave(m_nodeRoot, ref iCount);

        //保存此次地图的情况（共有多少个房间）
        MyPlayerPrefs.SetInt("save_room_total", iCount);

        MyPlayerPrefs.SetFloat("save_scene_rotation_angle", m_SceneRotationAngle);
        SaveRoomTableIdList();
    }

    private void SaveRoomTableIdList()
    {
        for (int i = 0; i < m_RoomTableIdList.Count; i++)
        {
            // Saved under keys with the list index appended.
            MyPlayerPrefs.SetInt("save_room_table_id_list" + i, m_RoomTableIdList[i]);
        }
    }

    /// <summary>
    /// Writes one node under keys ending in its pre-order index, with children stored by node id
    /// and join points by the ids from SetRoomJoinPointsId.
    /// </summary>
    private void IterNodeSave(MapNode node, ref int iCount)
    {
        if (node == null)
        {
            return;
        }

        //保存节点信息
        MyPlayerPrefs.SetObject("save_position" + iCount, node.m_position);
        MyPlayerPrefs.SetObject("save_rotation" + iCount, node.m_rotation);
        MyPlayerPrefs.SetInt("save_node_id" + iCount, node.m_NodeId);
        MyPlayerPrefs.SetInt("save_room_table_id" + iCount, node.m_RoomTableId);
        
        //保存孩子节点ID
        MyPlayerPrefs.SetInt("save_child_count" + iCount, node.m_children.Count);
        for (int i = 0; i < node.m_children.Count; i++)
        {
            MyPlayerPrefs.SetInt("save_child_node_id" + iCount + "_" + i, node.m_children[i].m_NodeId);
        }

        /*保存 MapRoom 的状态*/
        MapRoom mr = node.m_mapRoom;

        // Saved as 0 every time, so restored rooms start untried.
        MyPlayerPrefs.SetInt("save_mr_is_checked" + iCount, 0);
        MyPlayerPrefs.SetInt("save_mr_map_room_id" + iCount, mr.m_MapRoomId);
        MyPlayerPrefs.SetInt("save_mr_room_type" + iCount, (int)mr.m_RoomType);
        MyPlayerPrefs.SetInt("save_mr_map_style" + iCount, (int)mr.m_MapStyle);
        MyPlayerPrefs.SetString("save_mr_model" + iCount, mr.m_model);

        MyPlayerPrefs.SetInt("save_mr_join_points_total" + iCount, mr.m_joinPoints.Count);
        for (int i = 0; i < mr.m_joinPoints.Count; i++)
        {
            RoomJoinPoint joinPoint = mr.m_joinPoints[i];
            MyPlayerPrefs.SetObject("save_mr_jp_position" + iCount + "_" + i, joinPoint.m_position);
            MyPlayerPrefs.SetObject("save_mr_jp_rotation" + iCount + "_" + i, joinPoint.m_rotation);
            MyPlayerPrefs.SetObject("save_mr_jp_scale" + iCount + "_" + i, joinPoint.m_scale);
            MyPlayerPrefs.SetInt("save_mr_jp_id" + iCount + "_" + i, joinPoint.m_id);
            MyPlayerPrefs.SetInt("save_mr_jp_is_open" + iCount + "_" + i, (joinPoint.m_is_open == true) ? 1 : 0);
        }

        /*保存 MapNode 的父节点关系*/
        MapJoin mj = node.m_parentJoin;
        MyPlayerPrefs.SetInt("save_parent_join" + iCount, mj == null ? 0 : 1);
        if (mj != null)
        {
            MyPlayerPrefs.SetInt("save_parent_join_parent_node_id" + iCount, mj.m_parent.m_NodeId);
            MyPlayerPrefs.SetInt("save_parent_join_parent_join_point" + iCount, mj.m_parentJoinPoint.m_id);
            MyPlayerPrefs.SetInt("save_parent_join_current_join_point" + iCount, mj.m_curjoinPoint.m_id);
        }

        // The index grows before the children are visited, which makes the numbering pre-order.
        iCount++;

        for (int i = 0; i < node.m_children.Count; i++)
        {
            MapNode child = node.m_children[i];
            IterNodeSave(child, ref iCount);
        }
    }

    /// <summary>
    /// 还原地图
    /// </summary>
    /// <param name="root">还原出来的根节点</param>
    /// <returns>
    /// true ： 还原地图成功
    /// false: 还原地图失败，需要再次还原
    /// </returns>
    private bool RestoreMap(ref MapNode root)
    {
        //有多少个房间
        int roomTotal = MyPlayerPrefs.GetInt("save_room_total");
        // A stored total of -1 counts as no saved map.
        if (roomTotal == -1)
        {
            return false;
        }

        List<MapNode> tempList = new List<MapNode>();
        // First pass creates every node with its pose, ids and a rebuilt MapRoom; a missing
        // position or rotation fails the whole restore.
        for (int i = 0; i < roomTotal; i++)
        {
            MapNode mn = new MapNode();
            tempList.Add(mn);

            object pos = MyPlayerPrefs.GetObject("save_position" + i);
            if (pos == null)
            {
                return false;
            }

            mn.m_position = (Vector3)pos;

            object rot = MyPlayerPrefs.GetObject("save_rotation" + i);
            if (rot == null)
            {
                return false;
            }

            mn.m_rotation = (Quaternion)rot;

            mn.m_NodeId = MyPlayerPrefs.GetInt("save_node_id" + i);

            mn.m_RoomTableId = MyPlayerPrefs.GetInt("save_room_table_id" + i);

            MapRoom mr = new MapRoom();
            mn.m_mapRoom = mr;

            mr.isChecked = MyPlayerPrefs.GetInt("save_mr_is_checked" + i) == 0 ? false : true;
            mr.m_MapRoomId = MyPlayerPrefs.GetInt("save_mr_map_room_id" + i);
            mr.m_RoomType = (RoomType)MyPlayerPrefs.GetInt("save_mr_room_type" + i);
            mr.m_MapStyle = (MapStyle)MyPlayerPrefs.GetInt("save_mr_map_style" + i);
            mr.m_model = MyPlayerPrefs.GetString("save_mr_model" + i);

            int mr_join_points_total = MyPlayerPrefs.GetInt("save_mr_join_points_total" + i);
            mr.m_joinPoints = new List<RoomJoinPoint>();
            for (int j = 0; j < mr_join_points_total; j++)
            {
                RoomJoinPoint joinPoint = new RoomJoinPoint();
                mr.m_joinPoints.Add(joinPoint);
                joinPoint.m_position = (Vector3)MyPlayerPrefs.GetObject("save_mr_jp_position" + i + "_" + j);
                joinPoint.m_rotation = (Quaternion)MyPlayerPrefs.GetObject("save_mr_jp_rotation" + i + "_" + j);
                joinPoint.m_scale = (Vector3)MyPlayerPrefs.GetObject("save_mr_jp_scale" + i + "_" + j);
                joinPoint.m_id = MyPlayerPrefs.GetInt("save_mr_jp_id" + i + "_" + j);
                joinPoint.m_is_open = MyPlayerPrefs.GetInt("save_mr_jp_is_open" + i + "_" + j) == 1 ? true : false;
            }
        }

        /*设置该房间里保存的孩子节点*/
        for (int i = 0; i < tempList.Count; i++)
        {
            MapNode mn = tempList[i];
            // Second pass links children by node id, which needs every node to exist first.
            int childTotal = MyPlayerPrefs.GetInt("save_child_count" + i);
            mn.m_children = new List<MapNode>();

            for (int j = 0; j < childTotal; j++)
            {
                int childNodeId = MyPlayerPrefs.GetInt("save_child_node_id" + i + "_" + j);
                MapNode child = FindNodeById(tempList, childNodeId);
                mn.m_children.Add(child);
            }
        }

        /*设置 mn.m_parentJoin 属性*/
        for (int i = 0; i < tempList.Count; i++)
        {
            MapNode mn = tempList[i];
            // Third pass rebuilds each parent join, finding the parent by node id and both join
            // points by saved id.
            bool parent_join = MyPlayerPrefs.GetInt("save_parent_join" + i) == 1 ? true : false;
            if (parent_join == false)
            {
                mn.m_parentJoin = null;
            }
            else
            {
                MapJoin mj = new MapJoin();
                mn.m_parentJoin = mj;

                int parent_node_id = MyPlayerPrefs.GetInt("save_parent_join_parent_node_id" + i);
                MapNode parent_node = FindNodeById(tempList, parent_node_id);
                if (parent_node == null)
                    continue;

                mj.m_parent = parent_node;

                int parent_join_point_id = MyPlayerPrefs.GetInt("save_parent_join_parent_join_point" + i);
                RoomJoinPoint parent_join_point = FindRoomJoinPointById(parent_node.m_mapRoom.m_joinPoints, parent_join_point_id);
                mj.m_parentJoinPoint = parent_join_point;

                int current_join_point_id = MyPlayerPrefs.GetInt("save_parent_join_current_join_point" + i);
                RoomJoinPoint current_join_point = FindRoomJoinPointById(mn.m_mapRoom.m_joinPoints, current_join_point_id);
                mj.m_curjoinPoint = current_join_point;
            }
        }

        // The count is written through the LevelBattle singleton's m_mapMaker, so
        // IsGenerateSuccess on that instance compares it with its m_roomCount.
        LevelBattle.getInstance().m_mapMaker.m_nodeCount = tempList.Count;

        // Index 0 is the root because IterNodeSave writes the root first.
        root = tempList[0];
        return true;
    }

    /// <summary>
    /// 还原门的开关状态
    /// </summary>
    /// <param name="root"></param>
    private void RestoreDoors(MapNode root)
    {
        if (m_IsUseRestoreMap == false)
            return;

        if (root == null)
            return;

        // Opens the doors whose parent join points were saved open.
        IterNodeOpenDoor(root);
    }

    public void RestorePlayerPosition()
    {
        if (m_IsUseRestoreMap == false)
            return;

        if (MyPlayerPrefs.HasKey("save_player_cur_pos") == false)
            return;
    }

    private void IterNodeOpenDoor(MapNode curNode)
    {
        if (curNode.m_parentJoin != null)
        {
            GameObject gameObject = curNode.m_parentJoin.m_parent.m_instantiate.transform.FindChild("Join").gameObject;
            RoomJoinPoint joinPoint = curNode.m_parentJoin.m_parentJoinPoint;
            if (joinPoint.m_is_open)
            {
                foreach (Transform child in gameObject.transform)
                {
                    Vector3 temp = child.localPosition - joinPoint.m_position;
                    // A Join child within 0.1 of the join point's saved position counts as the
                    // same point; its first child carries the DoorManager.
                    if (temp.magnitude < 0.1f)
                    {
                        int childcount = child.childCount;
                        if (childcount > 0)
                        {
                            DoorManager dm = child.GetChild(0).gameObject.GetComponent<DoorManager>();
                            if (dm)
                            {
                                dm.OpenDoor();
                            }
                        }
                        break;
                    }
                }
            }
        }

        for (int i = 0; i < curNode.m_children.Count; i++)
        {
            MapNode childNode = curNode.m_children[i];
            IterNodeOpenDoor(childNode);
        }
    }

    /// <summary>
    /// Linear search by node id; null if absent.
    /// </summary>
    private MapNode FindNodeById(List<MapNode> nodeList, int nodeId)
    {
        foreach (var node in nodeList)
        {
            if (node.m_NodeId == nodeId)
                return node;
        }

        return null;
    }

    /// <summary>
    /// Linear search by join point id; null if absent.
    /// </summary>
    private RoomJoinPoint FindRoomJoinPointById(List<RoomJoinPoint> pointList, int id)
    {
        foreach (var point in pointList)
        {
            if (point.m_id == id)
                return point;
        }

        return null;
    }

    /// <summary>
    /// Closes the open door leading into the node from its parent, stores that door under
    /// "handle_close_door_obj", then closes every door in the node's own Join children.
    /// </summary>
    public void CloseRoomDoor(int nodeId)
    {
        MapNode targetNode = null;
        foreach (var roomNode in m_listRoomTrans)
        {
            if (roomNode.m_NodeId == nodeId)
            {
                targetNode = roomNode;
                break;
            }
        }

        if (targetNode == null)
            return;

        if (targetNode.m_parentJoin != null)
        {
            GameObject gameObject = targetNode.m_parentJoin.m_parent.m_instantiate.transform.FindChild("Join").gameObject;
            RoomJoinPoint joinPoint = targetNode.m_parentJoin.m_parentJoinPoint;
            if (joinPoint.m_is_open)
            {
                foreach (Transform child in gameObject.transform)
                {
                    Vector3 temp = child.localPosition - joinPoint.m_position;
                    if (temp.magnitude < 0.1f)
                    {
                        Transform transform = child.GetChild(0);
                        if (null == transform)
                            break;

                        GameObject gameObjTemp = transform.gameObject;
                        DoorManager dm = gameObjTemp.GetComponent<DoorManager>();
                        if (null != dm)
                        {
                            dm.CloseDoor();
                            MyPlayerPrefs.SetObject("handle_close_door_obj", dm);
                        }

                        break;
                    }
                }
            }
        }

        // Join children with no child object have no door and are skipped.
        GameObject gameObject2 = targetNode.m_instantiate.transform.FindChild("Join").gameObject;
        foreach (Transform child in gameObject2.transform)
        {
            if (child.childCount == 0)
                continue;

            Transform transform = child.GetChild(0);
            if (null == transform)
                continue;

            GameObject gameObjTemp = transform.gameObject;
            DoorManager dm = gameObjTemp.GetComponent<DoorManager>();
            if (null != dm)
            {
                dm.CloseDoor();
            }
        }
    }

    /// <summary>
    /// Changes the door only when it belongs to curNodeId.
    /// </summary>
    public void ChangeDoorState(bool isOpen, DoorManager dm, int curNodeId)
    {
        if (null == dm)
            return;

        if (dm.m_NodeId != curNodeId)
            return;

        dm.ChangeDoorState(isOpen);
    }

    /// <summary>
    /// Number of frames on the current call stack; the self-recursion of Generate makes it grow
    /// with each step.
    /// </summary>
    private int GetStackLen()
    {
        System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
        System.Diagnostics.StackFrame[] sf = st.GetFrames();

        if (sf == null)
            return 0;
        else
            return sf.Length;
    }

    public bool IsGenerateSuccess()
    {
        // True only when every loaded room was placed, since LoadMapProcess sets m_roomCount to
        // the pool size.
        bool bSuccess = m_nodeCount == m_roomCount;

        return bSuccess;
    }
}
