/*
 * Builds a dungeon as a tree of rooms joined at their join points, loads the matching room and
 * door prefabs, and can save and restore that tree through MyPlayerPrefs. LoadMap resets state and
 * chains asset loads: spawn configs, then room configs, then LoadMapProcess. LoadMapProcess either
 * rebuilds a saved tree or grows a new one in Generate by random placement with bounds checks.
 * Either way, loadDoorAndMap and LoadRoomPrefab queue the assets, and OnLoadCallBack instantiates
 * rooms, doors, minimap data and A* links before calling the stored delegate. A PVP path builds
 * and shows a single root room instead.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using LuaInterface;
using LuaFramework;
using BRABEDEX;
using Pathfinding;
public class MapMaker : MonoBehaviour
{
    /// <summary>
    /// Root of the room tree. Each MapNode links to its children and, through m_parentJoin, back to
    /// its parent.
    /// </summary>
    public MapNode		m_nodeRoot				= null;
    public MapNode		m_DeleteNode            = null;
    public int          m_nodeCount             = 0;
    private AssetLoader loader                  = null;
    /// <summary>
    /// Nodes in the order they were instantiated, which is preorder from the root. Lookups by node
    /// id search this list, so they find nothing before OnLoadCallBack runs.
    /// </summary>
    public List<MapNode> m_listRoomTrans        = new List<MapNode>();
    /// <summary>
    /// Count of free join points across the tree during generation; Generate stops placing rooms
    /// when it reaches 0.
    /// </summary>
    public int          m_AvailablePoint        = 0;
    public int          m_mapCount              = 0;
    /// <summary>
    /// Working pool of rooms not yet placed. Each placement removes its room from the pool.
    /// </summary>
    public List<MapRoom>	m_listMapRoom		= new List<MapRoom>();
    /// <summary>
    /// Every room loaded for this map, left intact so the pool can be refilled from it and so its
    /// prefabs can all be loaded.
    /// </summary>
    public List<MapRoom>	m_listMapRoomTest   = new List<MapRoom>();
    public int          isFlashBack             = 0;
    public int          FlashBackAvailableNodeCount = 0;
    /// <summary>
    /// Target node count; LoadMapProcess sets it to the number of loaded rooms.
    /// </summary>
    public int          m_roomCount             = 2;
    public int          FlashBackCount          = 0;
    public int          LastMapProcessCount     = 0;
    /// <summary>
    /// Next node id to hand out. It starts at m_NodeIdBase (1001) and is incremented for each
    /// created node.
    /// </summary>
    public int          m_NodeIdAdd             = 0;
    /// <summary>
    /// Nodes that may still receive a child; Generate picks from them at random.
    /// </summary>
    private List<MapNode>	m_nodeRandomList		= new List<MapNode>();
    private string		 m_roomPrefabPath		 = "Arts/Level/Room";
    private string		 m_roomSpawnPath		 = "Config/Design/Level/Room";
    private string		 m_roomMapPath			 = "Config/Level/MapRoom";
    private string       m_DoorPrefabPath        = "Arts/Level/Room";
    public string        m_MapStyleName          = null;
    
    public int           m_MapLayer              = 22;
    public int           m_MapStyle              = 22;

    public Dictionary<int, int> m_MapInfo        = new Dictionary<int, int>();
    /// <summary>
    /// Spawn-config paths. Index i lines up with m_GeneraterRoomStyleIdList[i], which becomes the
    /// room's id, and that list lines up with m_RoomTableIdList the same way.
    /// </summary>
    public List<string>  m_GeneraterPointDirctory= new List<string>();
    public List<int>     m_GeneraterRoomStyleIdList = new List<int>();
    public List<int>     m_RoomTableIdList      = new List<int>();

    public List<DataRoom> m_DataRoomList        = new List<DataRoom>();
    /// <summary>
    /// Maps each loaded DataRoom to the MapRoom built from it. InstantiateRoom finds a node's
    /// DataRoom here by matching MapRoom ids.
    /// </summary>
    public Dictionary<DataRoom, MapRoom> m_MRDRDictionary = new Dictionary<DataRoom,MapRoom>();
    public int           m_NodeIdBase           = 1001;
    public Dictionary<RoomType, DoorType> m_RTDTDic = new Dictionary<RoomType, DoorType>();
    /// <summary>
    /// When two room types meet at a door, the type with the higher weight picks the door.
    /// </summary>
    public Dictionary<RoomType, int> m_RoomTypeWeight = new Dictionary<RoomType, int>();

    private List<int> m_getChildNodeNum          = new List<int>();
    private int       m_getChildNodeNum2         = 0;
    private bool	    m_IsPvp			             = false;

    /// <summary>
    /// Retry counter passed to Lua on each regenerate; it cycles from 1 to 10.
    /// </summary>
    private int       m_failedNum                = 1;

    private bool      m_bMakeFailed              = false;
    public float     m_SceneRotationAngle       = 0;
    public Quaternion m_MapQuaternion            = Quaternion.identity;
    /// <summary>
    /// Read from the IsUseRestoreMap preference in LoadMapProcess. It switches between rebuilding
    /// the saved tree and generating a new one, and gates the restore of rotation, doors and player
    /// position.
    /// </summary>
    public bool       m_IsUseRestoreMap          = false;

    // -- 时间统计
    // start 地图初始化开始时间
    // end 地图初始化结束时间
    // nodecount 地图节点数量
    // FlashBackCount 回溯节点
    public string      starttime                  = String.Empty;
    public string      endingtime                 = String.Empty;
    public string      nodecountstr               = String.Empty;
    public string      FlashBackCountstr          = String.Empty;

    public delegate void DelegateLoadMap();
    private DelegateLoadMap m_delegateLoadMap = null;

    public static DelegateLoadMap LoadMapDelegate(LuaFunction func)
    {
        // Wraps a Lua function in the delegate type so Lua can hand it to LoadMap or LoadPvpMap.
        // The function is called with no arguments once the map is built.
        DelegateLoadMap callBack = delegate()
        {
            func.Call();
        };

        return callBack;
    }

    public void LoadMap(DelegateLoadMap callback)
    {
        Debug.LogWarning("&& C# begin load map, time:" + TimerManager.GetSystemTime());
        resetData();
        m_DataRoomList.Clear();
        m_MRDRDictionary.Clear();
        m_RTDTDic.Clear();
        m_RoomTypeWeight.Clear();
        // InitRTWeight and InitRTDR fill the dictionaries with Add, which throws on a repeated
        // key, so both dictionaries must be empty first.
        InitRTWeight();
        m_MapStyleName = String.Empty;
        InitRTDR();
        // Stored before InitMapRoomList starts the asynchronous chain of loads that ends with
        // OnLoadCallBack invoking it. resetMap also reuses it to start over.
        m_delegateLoadMap = callback;
        InitMapRoomList();
    }

    private void resetData()
    {
        // Returns generation state to its starting values: pools, node lists, counters, node ids
        // from 1001 and the asset paths. The loader reference is dropped and looked up again
        // later.
        m_listRoomTrans.Clear();
        m_listMapRoom.Clear();
        m_listMapRoomTest.Clear();
        m_roomCount = 2;
        m_nodeRoot = null;
        m_DeleteNode = null;
        m_nodeRandomList.Clear();
        m_nodeCount = 0;
        loader = null;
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
    }

    public void InitRTDR()
    {
        // Gives each room type its own door type. InstantiateRoom looks up the winning room type's
        // door here, except for FeteRoom, which picks its door from the Lua room table.
        m_RTDTDic.Add(RoomType.BoosRoom, DoorType.BoosDoor);
        m_RTDTDic.Add(RoomType.BoxRoom,  DoorType.BoxDoor);
        m_RTDTDic.Add(RoomType.ChallengeRoom, DoorType.ChallengeDoor);    
        m_RTDTDic.Add(RoomType.FeteRoom, DoorType.FeteDoor); 
        m_RTDTDic.Add(RoomType.HideRoom, DoorType.HideDoor); 
        m_RTDTDic.Add(RoomType.NormalRoom, DoorType.NormalDoor); 
        m_RTDTDic.Add(RoomType.ReadyRoom, DoorType.ReadyDoor); 
    }

    public void InitRTWeight()
    {
        // Higher weights win at a shared door: boss, box, fete and hide rooms 4, challenge 3,
        // normal 2, ready 1. With equal weights, the child room's type is used.
        m_RoomTypeWeight.Add(RoomType.BoosRoom, 4);
        m_RoomTypeWeight.Add(RoomType.BoxRoom, 4);
        m_RoomTypeWeight.Add(RoomType.FeteRoom, 4);
        m_RoomTypeWeight.Add(RoomType.HideRoom, 4);
        m_RoomTypeWeight.Add(RoomType.ChallengeRoom, 3);
        m_RoomTypeWeight.Add(RoomType.NormalRoom, 2);
        m_RoomTypeWeight.Add(RoomType.ReadyRoom, 1);
    }

    public void testSplit(int maplayer, int mapstyle, string roomtype, string roomnumber)
    {
        m_MapLayer = maplayer;
        m_MapStyle = mapstyle;

        // roomtype lists type ids separated by ';', and roomnumber lists matching "min,max"
        // ranges. Random.Range on ints excludes the max, hence the +1. For "1;2" and "2,4;1,1",
        // type 1 gets 2 to 4 rooms and type 2 exactly 1. A repeated type id throws on Add.
        string[] roomtypeArray = roomtype.Split(';');
        string[] roomnumberArray = roomnumber.Split(';');
        for (int i = 0; i < roomnumberArray.Length; i++)
        {
            string[] RoomCountRange = roomnumberArray[i].Split(',');//获取房间的数目范围
            int RoomCount = UnityEngine.Random.Range(Convert.ToInt32(RoomCountRange[0]), Convert.ToInt32(RoomCountRange[1]) + 1);
            m_MapInfo.Add(Convert.ToInt32(roomtypeArray[i]), RoomCount);
        }
    }

    public void LoadMapProcess()
    {
        // Refills the working pool from the full loaded list, so every build starts with all rooms
        // available and unchecked.
        m_listMapRoom.Clear();
        foreach (MapRoom mr in m_listMapRoomTest)
        {
            m_listMapRoom.Add(mr);
        }
        foreach (MapRoom mr in m_listMapRoom)
        {
            mr.isChecked = false;
        }
        m_roomCount = m_listMapRoom.Count;
        // Node ids restart at 1001 for each build.
        m_NodeIdAdd = m_NodeIdBase;
        Debug.LogWarning("Start Time is " + System.DateTime.Now.ToString());
        starttime = System.DateTime.Now.ToString();
        // A saved preference of 1 rebuilds the stored tree. If the saved data cannot be read, Lua
        // is told to enter the lobby and loading stops, so the map callback never runs.
        m_IsUseRestoreMap = MyPlayerPrefs.GetInt("IsUseRestoreMap") == 1 ? true : false;
        if (m_IsUseRestoreMap)
        {
            bool ret = RestoreMap(ref m_nodeRoot);
            if (!ret)
            {
                Util.CallMethod("Battle", "EnterLobby");
                return;
            }

            // A restored tree skips Generate and goes straight to loading doors and rooms.
            loadDoorAndMap();   // 加载模型
        }
        else
        {
            Make();
        }
    }

    private void loadDoorAndMap()
    {
        // Queues one door prefab per loaded room, in a folder named by the map style, e.g.
        // Arts/Level/Room/ForgottenRuins/BoosDoor. The room type's integer is cast straight to
        // DoorType to name the prefab. FeteDoor has two variants, _1 and _2, and BreakDoor is
        // always queued for unused join points.
        loader = gameObject.GetComponent<AssetLoader>();
        foreach (MapRoom mr in m_listMapRoomTest)
        {
            int i = (int)mr.m_RoomType;
            if (i == (int)DoorType.FeteDoor)
            {
                loader.LoadAsset(string.Format("{0}/{1}_1", m_DoorPrefabPath + "/" + m_MapStyleName, ((DoorType)i).ToString()));
                loader.LoadAsset(string.Format("{0}/{1}_2", m_DoorPrefabPath + "/" + m_MapStyleName, ((DoorType)i).ToString()));
            }
            else
            {
                loader.LoadAsset(string.Format("{0}/{1}", m_DoorPrefabPath + "/" + m_MapStyleName, ((DoorType)i).ToString()));
            }
        }
        loader.LoadAsset(string.Format("{0}/{1}", m_DoorPrefabPath + "/" + m_MapStyleName, DoorType.BreakDoor.ToString()));

        // When the doors finish loading, a 0.05 s timer starts LoadRoomPrefab, which queues the
        // room prefabs on the same loader with OnLoadCallBack as the next callback.
        loader.RegisterCallBack(delegate
        {
            TimerManager.self.AddOneTimer(0.05f, new TIMER_ANY_PARAM(delegate(object[] args)
            {
                LoadRoomPrefab();
            }), new object[0]);
        });

        loader.LoadingAsset();
    }

    private void LoadRoomPrefab()
    {
        // Loads the prefab of every loaded room, not only the placed ones. A restored tree
        // therefore finds its models as long as they are among the loaded configs.
        foreach (MapRoom mr in m_listMapRoomTest)
        {
            string _path = string.Format("{0}/{1}", m_roomPrefabPath, mr.m_model);
            loader.LoadAsset(_path);
        }
        loader.RegisterCallBack(OnLoadCallBack);
        loader.LoadingAsset();
    }

    private IEnumerator LoadDoorEx()// 加载门模型
    {
        if (m_MapStyleName == String.Empty)
        {
            Debug.LogError(" error m_MapStyleName is null ");
        }
        foreach (MapRoom mr in m_listMapRoomTest)
        {
            int i = (int)mr.m_RoomType;
            if (i == (int)DoorType.FeteDoor)
            {
                loader.LoadAssetSub(string.Format("{0}/{1}_1", m_DoorPrefabPath + "/" + m_MapStyleName, ((DoorType)i).ToString()), null);
                loader.LoadAssetSub(string.Format("{0}/{1}_2", m_DoorPrefabPath + "/" + m_MapStyleName, ((DoorType)i).ToString()), null);
            }
            else
            {
                loader.LoadAssetSub(string.Format("{0}/{1}", m_DoorPrefabPath + "/" + m_MapStyleName, ((DoorType)i).ToString()), null);
                yield return new WaitForSeconds(0.01f);
            }
        }
        loader.LoadAssetSub(string.Format("{0}/{1}", m_DoorPrefabPath + "/" + m_MapStyleName, DoorType.BreakDoor.ToString()), null);
    }

    public void LoadDoor()// 加载门模型
    {
        if (m_MapStyleName == String.Empty)
        {
            Debug.LogError(" error m_MapStyleName is null ");
        }
        // Queues every DoorType value from 1 to 8, both FeteDoor variants included.
        // LoadPvpMapProcess uses it in place of the per-room door loading.
        for (int i = 1; i <= 8; i++)
        {
            if (i == (int)DoorType.FeteDoor)
            {
                loader.LoadAsset(string.Format("{0}/{1}_1", m_DoorPrefabPath + "/" + m_MapStyleName, ((DoorType)i).ToString()));
                loader.LoadAsset(string.Format("{0}/{1}_2", m_DoorPrefabPath + "/" + m_MapStyleName, ((DoorType)i).ToString()));
            }
            else
            {
                loader.LoadAsset(string.Format("{0}/{1}", m_DoorPrefabPath + "/" + m_MapStyleName, ((DoorType)i).ToString()));
            }
        }
    }

    public void InitMapRoomList()// 加载关卡文件
    {
        m_listMapRoomTest.Clear();

        // Starts the load chain: every spawn config is queued, and OnLoadSpawnAssetCallBack runs
        // when they are in. Without an AssetLoader on this object nothing loads and the map
        // callback never runs.
        loader = gameObject.GetComponent<AssetLoader>();
        if (null == loader)
        {
            return;
        }

        foreach (string path in m_GeneraterPointDirctory)
        {
            loader.LoadAsset(string.Format("{0}/{1}", m_roomSpawnPath, path));
        }
        loader.RegisterCallBack(new AssetLoader.LoadAssetCallback(OnLoadSpawnAssetCallBack));
        loader.LoadingAsset();
    }

    public void OnLoadSpawnAssetCallBack()// 加载掉落点文件
    {
        if (null == loader)
        {
            return;
        }
        bool isLoadDoorAdsset = false;
        for (int i = 0; i < m_GeneraterPointDirctory.Count; i++)
        {
            DataRoom temp = loader.GetAsset(string.Format("{0}/{1}", m_roomSpawnPath, m_GeneraterPointDirctory[i])) as DataRoom;
            // A config that fails to load ends the chain silently; nothing further loads and the
            // map callback is not called.
            if (null == temp)
            {
                return;
            }
            // Each config is copied into a new DataRoom so its id can be set from the parallel
            // style id list without changing the loaded asset.
            DataRoom dataroom = ScriptableObject.CreateInstance<DataRoom>();
            dataroom.m_mapRoomPath = temp.m_mapRoomPath;
            dataroom.m_spawnPoint = temp.m_spawnPoint;
            dataroom.m_DataRoomId = m_GeneraterRoomStyleIdList[i];
            m_DataRoomList.Add(dataroom);

            loader.LoadAsset(string.Format("{0}/{1}", m_roomMapPath, dataroom.m_mapRoomPath));
            if (!isLoadDoorAdsset)
            {
                // The map style is the first segment of the first config path, e.g.
                // ForgottenRuins/NormalRoom/Room01_2 gives ForgottenRuins. It names the door
                // prefab folder.
                string[] s = m_GeneraterPointDirctory[i].Split('/');
                if (s.Length > 0)
                {
                    m_MapStyleName = s[0];
                }
                isLoadDoorAdsset = true;
            }
        }
        loader.RegisterCallBack(new AssetLoader.LoadAssetCallback(OnLoadMapRoomAssetCallBack));
        loader.LoadingAsset();
    }

    public void OnLoadMapRoomAssetCallBack()// 加载room配置文件
    {
        foreach (DataRoom dr in m_DataRoomList)
        {
            MapRoom srcmr = (MapRoom)loader.GetAsset(string.Format("{0}/{1}", m_roomMapPath, dr.m_mapRoomPath));

            // Builds a fresh MapRoom for each DataRoom from its loaded room config, carrying that
            // DataRoom's id. A DataRoom already in the dictionary keeps its first mapping.
            MapRoom mr = ScriptableObject.CreateInstance<MapRoom>();
            mr.m_model = srcmr.m_model;
            mr.m_bounds = srcmr.m_bounds;
            mr.m_joinPoints = srcmr.m_joinPoints;
            mr.isChecked = srcmr.isChecked;
            mr.m_RoomType = srcmr.m_RoomType;
            mr.m_MapStyle = srcmr.m_MapStyle;
            mr.m_MapRoomId = dr.m_DataRoomId;
            m_listMapRoomTest.Add(mr);
            if (!m_MRDRDictionary.ContainsKey(dr))
            {
                m_MRDRDictionary.Add(dr, mr);
            }
        }
        LoadMapProcess();
    }

    public void LoadMapSerise()
    {
        Debug.LogError("Start Time is " + System.DateTime.Now.ToString());
        int fuCount = 0;
        for (int i = 0; i < 200; i++)
        {
            LoadMap(null);
            fuCount += FlashBackCount;
           
        }
        Debug.LogError("MakeMap complete FlashBackCount is " + fuCount.ToString());
        Debug.LogError("MakeMap complete " + System.DateTime.Now.ToString());
    }

    private IEnumerator sleepalittle()
    {
        yield return new WaitForSeconds(1);
    }

    public void TestByStep()
    {
        // Loads the prefabs for the current tree without generating one, then instantiates it
        // through OnLoadCallBack. The delegate is cleared, so no completion callback runs.
        loader = gameObject.GetComponent<AssetLoader>();
        Load(m_nodeRoot);
        loader.RegisterCallBack(OnLoadCallBack);
        m_delegateLoadMap = null;
        loader.LoadingAsset();
    }

    public void TestJson()
    {
        List<Node> nodeList = new List<Node>();
        Node rootnode = new Node();
        rootnode.roomid = 1001;
        rootnode.NodeId = 10001;
        rootnode.m_ParentPoint = 0;
        rootnode.m_CurrentPoint = 0;
        rootnode.m_Parent = 0;

        Node nnode = new Node();
        nnode.roomid = 1002;
        nnode.NodeId = 10002;
        nnode.m_ParentPoint = 1;
        nnode.m_CurrentPoint = 2;
        nnode.m_Parent = rootnode.NodeId;
        rootnode.m_children.Add(nnode.NodeId);

        Node nnode2 = new Node();
        nnode2.roomid = 1002;
        nnode2.NodeId = 10003;
        nnode2.m_ParentPoint = 1;
        nnode2.m_CurrentPoint = 2;
        nnode2.m_Parent = nnode.NodeId;
        nnode.m_children.Add(nnode2.NodeId);

        Node nnode3 = new Node();
        nnode3.roomid = 1002;
        nnode3.NodeId = 10004;
        nnode3.m_ParentPoint = 3;
        nnode3.m_CurrentPoint = 2;
        nnode3.m_Parent = nnode.NodeId;
        nnode.m_children.Add(nnode3.NodeId);

        nodeList.Add(rootnode);
        nodeList.Add(nnode);
        nodeList.Add(nnode2);
        nodeList.Add(nnode3);

        string jsonString = LitJson.JsonMapper.ToJson(nodeList);
        System.IO.FileStream fs = new System.IO.FileStream(@"d:\test.txt", System.IO.FileMode.Create);
        System.IO.StreamWriter writer = new System.IO.StreamWriter(fs);
        writer.Write(jsonString);
        writer.Flush();
        writer.Close();
        fs.Close();
    }

    public void Load(MapNode node)
    {
        // Queues this node's room prefab, then each child's, depth first.
        loader.LoadAsset(string.Format("{0}/{1}", m_roomPrefabPath, node.m_mapRoom.m_model));
        foreach (MapNode mn in node.m_children)
        {
            Load(mn);
        }
    }

    private IEnumerator LoadRoomsEx()// 加载房间模型
    {
        foreach (MapRoom mr in m_listMapRoomTest)
        {
            string _path = string.Format("{0}/{1}", m_roomPrefabPath, mr.m_model);
            loader.LoadAssetSub(_path, null);
            yield return new WaitForSeconds(0.03f);
        }
        OnLoadCallBack();
    }

    public void OnLoadCallBack()
    {
        // Each call makes a new parent object named map plus a counter. The counter restarts at 0
        // on each LoadMap, so the first map of a build is map1, the name other lookups search for.
        m_mapCount++;
        string mapName = "map" + m_mapCount.ToString();
        GameObject parent = new GameObject(mapName);
        // InstantiateRoom nests each child room under its parent room and fills m_listRoomTrans in
        // preorder.
        InstantiateRoom(parent, m_nodeRoot);

        foreach (MapNode node in m_listRoomTrans)
        {
            // Rooms are moved flat under the map object one at a time. Later rooms in the preorder
            // are still nested below this one when it is searched, so its DoorManagers include
            // doors of deeper rooms. Matching door ids against this node's own children keeps only
            // the doors that lead out of it.
            node.m_transform.parent = parent.transform;
            node.m_childrenCount = node.m_children.Count;
            DoorManager[] tempDoorManagerList = node.m_transform.GetComponentsInChildren<DoorManager>();
            foreach (DoorManager dmr in tempDoorManagerList)
            {
                foreach (MapNode mn in node.m_children)
                {
                    if (dmr.m_NodeId == mn.m_NodeId)
                    {
                        MinimapData md = new MinimapData();
                        md.m_NodeId = dmr.m_NodeId;
                        // The door's position and yaw come from its join transform inside the Join
                        // object. The yaw is floored to whole degrees, so 89.99 becomes 89.
                        md.m_DoorsPos = dmr.transform.parent.localPosition;
                        md.m_doorAngle = Mathf.FloorToInt(dmr.transform.parent.localRotation.eulerAngles.y);
                        // A challenge door shows the type of the room it leads to, found by node
                        // id, rather than its own door type.
                        if (dmr.m_DoorType == DoorType.ChallengeDoor)//挑战房的小地图门类型特殊处理
                        {
                            foreach (MapNode node2 in m_listRoomTrans)
                            {
                                if (node2.m_NodeId == dmr.m_NodeId)
                                {
                                    md.m_doorType = (int)node2.m_mapRoom.m_RoomType;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            md.m_doorType = (int)dmr.m_DoorType;
                        }
                        node.m_minimapData.Add(md);
                    }
                }
            }
        }

        // Lua receives every instantiated node together with its minimap data.
        Util.CallMethod("Battle", "setRoomsTransform", m_listRoomTrans, m_listRoomTrans.Count); 

        if (m_IsUseRestoreMap)
        {
            m_SceneRotationAngle = MyPlayerPrefs.GetFloat("save_scene_rotation_angle");
        }
        else
        {
            // Random.Range on ints gives 0 to 359. A restored map reuses the saved angle instead,
            // so it keeps the same orientation. The yaw turns the whole map object, and
            // m_MapQuaternion keeps the result.
            m_SceneRotationAngle = UnityEngine.Random.Range(0, 360);
        }
        parent.transform.localEulerAngles = new Vector3(parent.transform.localEulerAngles.x, m_SceneRotationAngle, parent.transform.localEulerAngles.z);
        m_MapQuaternion = parent.transform.rotation;   

        // Runs after the rotation, so navmesh link points are read in final world positions.
        AstarInit(null, m_nodeRoot);
        if (!m_IsUseRestoreMap)
        {
            // Only the root room's objects are created here; SpawnRoomObject does this for a given
            // node id. A restored map creates none here.
            InstantiateObject(m_nodeRoot);
        }

        // 初始化边界
        GameObject obj = GameObject.FindGameObjectWithTag("BattleController");
        if (null != obj)
        {
            // DontRequireReceiver means there is no error when the controller has no
            // InitRoomBounds handler.
            obj.SendMessage("InitRoomBounds", m_nodeRoot, SendMessageOptions.DontRequireReceiver);
        }

        // Reopens saved doors; this does nothing unless the map was restored.
        RestoreDoors(m_nodeRoot);

        // 生成关卡完成
        if (m_delegateLoadMap != null)
        {
            m_delegateLoadMap();
        }
    }

    public void SpawnRoomObject(int nodeid)// 根据房间id生成房间物品
    {
        MapNode thisnode = null;
        // Opens the door leading into the room, then creates the room's objects. Unknown ids are
        // logged.
        thisnode = GetNodeByNodeId(nodeid);
        if (thisnode != null)
        {
            Debug.LogWarning("InstantiateObject nodeid is " + thisnode.m_NodeId.ToString());
            thisnode.m_DoorManager.OpenDoor();
            Room mr = thisnode.m_instantiate.gameObject.GetComponent<Room>();
            if (mr != null)
            {
                mr.CreateObject();
            }
        }
        else
        {
            Debug.LogError("SpawnRoomObject() error: can not find the node, id:" + nodeid);
        }
    }

    public MapNode GetNodeByNodeId(int nodeId)
    {
        // Linear search of instantiated nodes. Returns null before the map is instantiated or for
        // an unknown id.
        foreach (MapNode node in m_listRoomTrans)
        {
            if (node.m_NodeId == nodeId)
            {
                return node;
            }
        }

        return null;
    }

    public bool CanOpenRoom()
    {
        bool flag = false;

        if (LevelBattle.getInstance().m_playerController == null)
        {
            return false;
        }

        // Returns true when at least one closed door other than box, fete and break doors is
        // within 2 units of the player. Nodes without a door manager or door object, and open
        // doors, are skipped. Without a player controller it returns false at once.
        foreach (MapNode node in m_listRoomTrans)
        {
            DoorManager dm = node.m_DoorManager;
            if (null == dm)
            {
                continue;
            }
            if (null == dm.m_Door)
            {
                continue;
            }
            GameObject door = dm.m_Door;
            if (dm.m_IsOpen)
            {
                continue;
            }
            if (dm.m_DoorType == DoorType.BoxDoor || dm.m_DoorType == DoorType.FeteDoor || dm.m_DoorType == DoorType.BreakDoor)
            {
                continue;
            }
            Vector3 tempPos = door.transform.position;
            Vector3 tempPos2 = LevelBattle.getInstance().m_playerController.gameObject.transform.position;
            if ((tempPos - tempPos2).magnitude > 2f)
            {
                continue;
            }
            flag = true;
        }

        return flag;
    }

    public void InstantiateObject(MapNode node)
    {
        Room mr = node.m_instantiate.gameObject.GetComponent<Room>();
        if (mr != null)
        {
            mr.CreateObject();
        }
    }

    public void InstantiateAllObject(MapNode node)
    {
        Room mr = node.m_instantiate.gameObject.GetComponent<Room>();
        if (mr != null)
        {
            mr.CreateObject();
        }
        // Covers this room and its direct children only; InstantiateObject does not recurse, so
        // grandchildren are not reached.
        foreach (MapNode temp in node.m_children)
        {
            InstantiateObject(temp);
        }
    }

    public void ChangeLevel()
    {
        // Door UI is destroyed across the whole tree before Lua is told the level changes.
        DestroyUI(m_nodeRoot);

        Util.CallMethod("EntitySpawn", "OnChangeLevel");
    }

    public void DestroyUI(MapNode node)
    {
        if (node.m_DoorManager != null)
        {
            node.m_DoorManager.DestroyUI();
        }
        foreach (MapNode temp in node.m_children)
        {
            DestroyUI(temp);
        }
    }

    public int GetNodeIdByDataRoomId(int roomId)// 根据房间id获取node id
    {
        GameObject mapGameObject = GameObject.Find("map1");
        if (null == mapGameObject)
        {
           return -1;
        }
        Transform mapTransfrom = mapGameObject.transform;
        if (null == mapTransfrom)
        {
            return -1;
        }
        // Walks the rooms under map1 in child order. The first child without a Room ends the
        // search with -1, as do a missing map1 and no match.
        for (int i = 0; i < mapTransfrom.childCount; i++)
        {
            Room room = mapTransfrom.GetChild(i).GetComponent<Room>();
            if (null == room)
            {
                return -1;
            }
            if (room.m_dataRoom.m_DataRoomId == roomId)
            {
                return room.m_NodeId;
            }
        }
        return -1;
    }

    public int GetDataRoomIdByNodeId(int nodeid)
    {
        MapNode thisnode = null;
        thisnode = GetNodeByNodeId(nodeid);
        if (thisnode != null)
        {
            // Returns 0 and logs when the node id is unknown.
            return thisnode.m_instantiate.GetComponent<Room>().m_dataRoom.m_DataRoomId;
        }
        else
        {
            Debug.LogError("GetDataRoomIdByNodeId() error: can not find the node , id:" + nodeid);
        }
        return 0;
    }

    public int GetDataRoomTableIdByNodeId(int nodeid)
    {
        MapNode thisnode = null;
        thisnode = GetNodeByNodeId(nodeid);
        if (thisnode != null)
        {
            return thisnode.m_instantiate.GetComponent<Room>().m_RoomTableId;
        }
        else
        {
            Debug.LogError("GetDataRoomIdByNodeId() error: can not find the node , id:" + nodeid);
        }
        return 0;
    }

    public void AstarInit(GameObject parent, MapNode node)
    {
        GameObject roomObj = node.m_instantiate;
        // Every room adds its navmesh. A child also gets a link between the parent's graph and its
        // own, placed at the world position of its Join transform that matches the join point it
        // enters by. Vector3 == compares with Unity's small tolerance. The root is called with a
        // null parent and gets no link.
        roomObj.transform.GetComponentInChildren<AStarNavMeshAdd>().AddNavMesh();

        if (parent != null)
        {
            if (parent.transform.GetComponent<Room>() != null)
            {
                NavMeshGraph startGraph = parent.transform.GetComponentInChildren<AStarNavMeshAdd>().m_graph;
                NavMeshGraph endGraph = roomObj.transform.GetComponentInChildren<AStarNavMeshAdd>().m_graph;
                AStarNavMeshLink anml = roomObj.AddComponent<AStarNavMeshLink>();
                anml.startGraph = startGraph;
                anml.endGraph = endGraph;
                GameObject joinpoint = roomObj.transform.FindChild("Join").gameObject;
                foreach (Transform t in joinpoint.transform)
                {
                    if (t.localPosition == node.m_parentJoin.m_curjoinPoint.m_position)
                    {
                        anml.linkPoint = t.position;
                        break;
                    }
                }
            }
        }

        foreach (MapNode temp in node.m_children)
        {
            // roomObj is passed down as the parent, so each child links to this room's graph.
            AstarInit(roomObj, temp);
        }
    }

    public void InstantiateRoom(GameObject parent, MapNode node)
    {
        // The prefab must already be loaded under the room prefab path plus the model name.
        // Position and rotation are world values, set while the map object is still unrotated.
        GameObject rTemp = (GameObject)loader.GetAsset(string.Format("{0}/{1}", m_roomPrefabPath, node.m_mapRoom.m_model));
        GameObject t = (GameObject)Instantiate(rTemp);
        t.transform.parent = parent.transform;
        t.transform.position = node.m_position;
        t.transform.rotation = node.m_rotation;

        // The node records its transform and joins m_listRoomTrans before its children recurse,
        // which is what makes that list preorder.
        Room ri = t.gameObject.AddComponent<Room>();
        ri.m_NodeId = node.m_NodeId;
        ri.m_RoomTableId = node.m_RoomTableId;
        node.m_transform = t.transform;
        m_listRoomTrans.Add(node);

        // Each DataRoom whose MapRoom id matches this room sets m_dataRoom and its spawn points,
        // so the last match is the one kept.
        foreach (KeyValuePair<DataRoom, MapRoom> pair in m_MRDRDictionary)
        {
            if (pair.Value.m_MapRoomId == node.m_mapRoom.m_MapRoomId)
            {
                t.GetComponent<Room>().m_dataRoom = pair.Key;
                t.GetComponent<Room>().InitSpawnPoint();
            }
        }

        GameObject joinpoint = t.transform.FindChild("Join").gameObject;
        foreach (Transform t1 in joinpoint.transform)
        {
            // Every join point without a neighbour gets a BreakDoor, placed 0.2 along its join
            // transform's local z. The free list is recomputed for each join transform.
            List<RoomJoinPoint> list = GetAvailableJoinPoint(node);
            foreach (RoomJoinPoint tl in list)
            {
                if (t1.localPosition == tl.m_position)
                {
                    GameObject temp = (GameObject)loader.GetAsset(string.Format("{0}/{1}", m_DoorPrefabPath + "/" + m_MapStyleName, DoorType.BreakDoor.ToString()));
                    GameObject ds = (GameObject)Instantiate(temp);
                    ds.transform.parent = t1;
                    ds.transform.localPosition = new Vector3(0f, 0f, 0.2f);
                    ds.transform.localRotation = Quaternion.identity;
                    break;
                }
            }
        }

        if (node.m_parentJoin != null)
        {
            RoomType Parentroomtype = node.m_parentJoin.m_parent.m_mapRoom.m_RoomType;
            RoomType thisnoderoomtype = node.m_mapRoom.m_RoomType;
            RoomType rtype;
            // The door into this room belongs to the heavier of the parent's and this room's
            // types, and ties go to this room. A ReadyRoom parent (1) and BoosRoom child (4) give
            // BoosDoor; NormalRoom (2) and ChallengeRoom (3) give ChallengeDoor.
            if (m_RoomTypeWeight[Parentroomtype] > m_RoomTypeWeight[thisnoderoomtype])
            {
                rtype = Parentroomtype;
            }
            else
            {
                rtype = thisnoderoomtype;
            }
            GameObject door = null;
            if (rtype == RoomType.FeteRoom)
            {
                // For fete doors, the first field of this room's room_condition in the Lua room
                // table picks the prefab: "3" gives FeteDoor_1, "4" gives FeteDoor_2, and anything
                // else gives NormalDoor.
                object[] returnObjs = Util.CallMethod("Table", "GetRoomInfoById", this, ri.m_RoomTableId);
                LuaTable table = returnObjs[0] as LuaTable;
                string[] roomcondition = table.GetStringField("room_condition").Split(',');
                if (roomcondition[0] == "3")
                {
                    door = (GameObject)loader.GetAsset(string.Format("{0}/{1}_1", m_DoorPrefabPath + "/" + m_MapStyleName, DoorType.FeteDoor.ToString()));
                }
                else if (roomcondition[0] == "4")
                {
                    door = (GameObject)loader.GetAsset(string.Format("{0}/{1}_2", m_DoorPrefabPath + "/" + m_MapStyleName, DoorType.FeteDoor.ToString()));
                }
                else
                {
                    door = (GameObject)loader.GetAsset(string.Format("{0}/{1}", m_DoorPrefabPath + "/" + m_MapStyleName, DoorType.NormalDoor.ToString()));
                }
            }
            else
            {
                door = (GameObject)loader.GetAsset(string.Format("{0}/{1}", m_DoorPrefabPath + "/" + m_MapStyleName, m_RTDTDic[rtype].ToString()));
            }
            GameObject d = (GameObject)Instantiate(door);

            // The door hangs on the parent room's Join transform at the parent join point, 0.1 up
            // its local y, so it sits in the parent's hierarchy. DoorManager.Init receives this
            // node id and both room ids.
            GameObject parentJoinpoint = node.m_parentJoin.m_parent.m_instantiate.transform.FindChild("Join").gameObject;
            foreach (Transform tt in parentJoinpoint.transform)
            {
                if (tt.localPosition == node.m_parentJoin.m_parentJoinPoint.m_position)
                {
                    d.transform.parent = tt;
                    d.transform.localPosition = new Vector3(0f, 0.1f, 0f);
                    d.transform.localRotation = Quaternion.identity;
                    break;
                }
            }

            node.m_DoorManager = d.GetComponent<DoorManager>();
            node.m_DoorManager.Init(node.m_NodeId, node.m_parentJoin.m_parent.m_mapRoom.m_MapRoomId, node.m_mapRoom.m_MapRoomId);
        }
        // m_instantiate must be set before the children recurse, because each child reads its
        // parent's m_instantiate to find the Join transforms for its door.
        node.m_instantiate = t;

        foreach (MapNode temp in node.m_children)
        {
            InstantiateRoom(t, temp);
        }
    }

    private void SetRoomJoinPointsId()
    {
        // Gives every join point its index within its room as m_id. MapJoin ids and the saved map
        // refer to join points by this id.
        for (int i = 0; i < m_listMapRoom.Count; ++i)
        {
            MapRoom mapRoom = m_listMapRoom[i];
            if (null == mapRoom)
            {
                continue;
            }
            for (int j = 0; j < mapRoom.m_joinPoints.Count; ++j)
            {
                RoomJoinPoint roomJoinPoint = mapRoom.m_joinPoints[j];
                roomJoinPoint.m_id = j;
            }
        }
    }

    public void InitMapNodeList(List<MapNode> nodelist)
    {
        for (int i = 0; i < nodelist.Count; ++i)
        {
            MapNode mapNode = nodelist[i];
            MapRoom mapRoom = mapNode.m_mapRoom;
            for (int j = 0; j < mapRoom.m_joinPoints.Count; ++j)
            {
                RoomJoinPoint roomJoinPoint = mapRoom.m_joinPoints[j];
                roomJoinPoint.m_id = j;
            }

            // Here the stored ids are 1-based: an id of 4 picks index 3 of the room's join points.
            if (mapNode.m_parentJoin != null)
            {
                MapNode parentMapNode = mapNode.m_parentJoin.m_parent;
                mapNode.m_parentJoin.m_parentJoinPoint = parentMapNode.m_mapRoom.m_joinPoints[mapNode.m_parentJoin.m_parentJoinPointId - 1];
                mapNode.m_parentJoin.m_curjoinPoint = mapNode.m_mapRoom.m_joinPoints[mapNode.m_parentJoin.m_curjoinPointId - 1];
            }
        }
    }

    public MapNode BuildTestData()
    {
        // Builds a fixed five-room test tree from Resources: root 1001 with one child 1002, which
        // has three children. The MapJoin ids are 1-based, as InitMapNodeList expects.
        List<MapNode> nodelist = new List<MapNode>();
        MapNode node1 = new MapNode();
        nodelist.Add(node1);

        MapNode node2 = new MapNode();
        nodelist.Add(node2);

        MapNode node3 = new MapNode();
        nodelist.Add(node3);

        MapNode node4 = new MapNode();
        nodelist.Add(node4);

        MapNode node5 = new MapNode();
        nodelist.Add(node5);

        DataRoom data;
        node1.m_NodeId = 1001;
        node1.m_RoomTableId = 10065;
        data = Resources.Load(string.Format("{0}/{1}", m_roomSpawnPath, "ForgottenRuins/ReadyRoom/Room01_1")) as DataRoom;
        node1.m_mapRoom = Resources.Load(string.Format("{0}/{1}", m_roomMapPath, data.m_mapRoomPath)) as MapRoom;
        m_MRDRDictionary.Add(data, node1.m_mapRoom);
        node1.m_children.Add(node2);
        node1.m_childrenCount = 1;
        node1.m_position = new Vector3(0f, 0f, 0f);
        node1.m_rotation = new Quaternion(0f, 0f, 0f, 1f);

        node2.m_NodeId = 1002;
        node2.m_RoomTableId = 10002;
        data = Resources.Load(string.Format("{0}/{1}", m_roomSpawnPath, "ForgottenRuins/NormalRoom/Room01_2")) as DataRoom;
        node2.m_mapRoom = Resources.Load(string.Format("{0}/{1}", m_roomMapPath, data.m_mapRoomPath)) as MapRoom;
        m_MRDRDictionary.Add(data, node2.m_mapRoom);

        node2.m_parentJoin = new MapJoin();
        node2.m_parentJoin.m_parent=node1;
        node2.m_parentJoin.m_parentJoinPointId=1;
        node2.m_parentJoin.m_curjoinPointId = 4;
        node2.m_children.Add(node3);
        node2.m_children.Add(node4);
        node2.m_children.Add(node5);
        node2.m_childrenCount = 3;
        node2.m_position = new Vector3(-0.36699867f, -0.108f, 14.044f);
        node2.m_rotation = new Quaternion(0.0f, 0.7071068f, 0.0f, 0.7071067f);

        node3.m_NodeId = 1003;
        node3.m_RoomTableId = 10034;
        data = Resources.Load(string.Format("{0}/{1}", m_roomSpawnPath, "ForgottenRuins/BoxRoom/Room01_1")) as DataRoom;
        node3.m_mapRoom = Resources.Load(string.Format("{0}/{1}", m_roomMapPath, data.m_mapRoomPath)) as MapRoom;
        m_MRDRDictionary.Add(data, node3.m_mapRoom);

        node3.m_parentJoin = new MapJoin();
        node3.m_parentJoin.m_parent = node2;
        node3.m_parentJoin.m_parentJoinPointId = 3;
        node3.m_parentJoin.m_curjoinPointId = 1;
        node3.m_childrenCount = 0;
        node3.m_position = new Vector3(0.20700304f, -0.678f, 27.571f);
        node3.m_rotation = new Quaternion(0.0f, -0.70710677f, 0.0f, 0.7071068f);

        node4.m_NodeId = 1004;
        node4.m_RoomTableId = 10011;
        data = Resources.Load(string.Format("{0}/{1}", m_roomSpawnPath, "ForgottenRuins/NormalRoom/Room04_2")) as DataRoom;
        node4.m_mapRoom = Resources.Load(string.Format("{0}/{1}", m_roomMapPath, data.m_mapRoomPath)) as MapRoom;
        m_MRDRDictionary.Add(data, node4.m_mapRoom);

        node4.m_parentJoin = new MapJoin();
        node4.m_parentJoin.m_parent = node2;
        node4.m_parentJoin.m_parentJoinPointId = 1;
        node4.m_parentJoin.m_curjoinPointId = 1;
        node4.m_childrenCount = 0;
        node4.m_position = new Vector3(-22.18f, -0.819f, 10.169002f);
        node4.m_rotation = new Quaternion(0.0f, 0.7071068f, 0.0f, 0.7071067f);

        node5.m_NodeId = 1005;
        node5.m_RoomTableId = 10047;
        data = Resources.Load(string.Format("{0}/{1}", m_roomSpawnPath, "ForgottenRuins/BoosRoom/Room01_1")) as DataRoom;
        node5.m_mapRoom = Resources.Load(string.Format("{0}/{1}", m_roomMapPath, data.m_mapRoomPath)) as MapRoom;
        m_MRDRDictionary.Add(data, node5.m_mapRoom);

        node5.m_parentJoin = new MapJoin();
        node5.m_parentJoin.m_parent = node2;
        node5.m_parentJoin.m_parentJoinPointId = 2;
        node5.m_parentJoin.m_curjoinPointId = 1;
        node5.m_childrenCount = 0;
        node5.m_position = new Vector3(17.057999f, -0.371f, 13.216997f);
        node5.m_rotation = new Quaternion(0.0f, 0.7071068f, 0.0f, 0.7071067f);

        InitMapNodeList(nodelist);

        return node1;
    }

    public MapNode Make()
    {
        m_nodeCount = 0;
        // An empty pool logs and returns null, so nothing loads and the map callback never runs.
        if (m_listMapRoom.Count == 0)
        {
            Debug.LogError("MapMaker::Make() m_listMapRoom is empty, 可能是服务器发送的数据为空, 请查看协议数据!");
            return null;
        }
        SetRoomJoinPointsId();
        m_nodeRoot = GetFirstNode();
        if (m_nodeRoot == null)
        {
            Debug.LogError("Get Ready Room Is NULL");
            return null;
        }
        m_nodeCount++;
        m_nodeRandomList.Clear();
        m_nodeRandomList.Add(m_nodeRoot);
        // The root's room leaves the pool, and one free join point is counted to start Generate.
        m_listMapRoom.Remove(m_nodeRoot.m_mapRoom);
        m_AvailablePoint = 1;

        // -- 清除回溯记录
        LastMapProcessCount = 0;
        FlashBackCount = 0;

        // Generate runs the whole placement synchronously and ends either by loading assets or by
        // regenerating; m_nodeRoot is returned in both cases.
        Generate();
        return m_nodeRoot;
    }

    public MapNode GetFirstNode()
    {
        MapNode firstNode = new MapNode();
        // Outside PVP, the first ready room in pool order becomes the root, or null if there is
        // none. In PVP it is the first room of any type.
        if (m_IsPvp == false)
        {
            foreach (MapRoom mr in m_listMapRoom)
            {
                if (mr.m_RoomType == RoomType.ReadyRoom)
                {
                    firstNode.m_mapRoom = mr;
                    firstNode.m_position = Vector3.zero;
                    firstNode.m_rotation = Quaternion.identity;
                    firstNode.m_bounds = new Bounds(firstNode.m_mapRoom.m_bounds.center, firstNode.m_mapRoom.m_bounds.size);
                    firstNode.m_NodeId = m_NodeIdAdd++;
                    firstNode.m_RoomTableId = GetRoomTableIdByMapRoomId(mr.m_MapRoomId);
                    return firstNode;
                }
            }
        }
        else
        {
            firstNode.m_mapRoom = m_listMapRoom[0];
            firstNode.m_position = Vector3.zero;
            firstNode.m_rotation = Quaternion.identity;
            firstNode.m_bounds = new Bounds(firstNode.m_mapRoom.m_bounds.center, firstNode.m_mapRoom.m_bounds.size);
            firstNode.m_NodeId = m_NodeIdAdd++;
            firstNode.m_RoomTableId = GetRoomTableIdByMapRoomId(m_listMapRoom[0].m_MapRoomId);
            return firstNode;
        }

        return null;
    }

    private MapNode GetNodeByType(RoomType rt)
    {
        MapNode t = new MapNode();
        foreach (MapRoom mr in m_listMapRoom)
        {
            if (mr.m_RoomType == rt)
            {
                t.m_mapRoom = mr;
                t.m_position = Vector3.zero;
                t.m_rotation = Quaternion.identity;
                t.m_bounds = new Bounds(t.m_mapRoom.m_bounds.center, t.m_mapRoom.m_bounds.size);
                t.m_NodeId = m_NodeIdAdd++;
                t.m_RoomTableId = GetRoomTableIdByMapRoomId(mr.m_MapRoomId);
                return t;
            }
        }
        return null;
    }

    public List<RoomJoinPoint> GetAvailableJoinPoint(MapNode node)
    {
        // Starts from all of the room's join points, then removes, by reference, the point it was
        // entered by and each point used by a child. A room with 4 join points, a parent and 2
        // children has 1 left.
        List<RoomJoinPoint> list = new List<RoomJoinPoint>(node.m_mapRoom.m_joinPoints);
        if (node.m_parentJoin != null)
        {
            list.Remove(node.m_parentJoin.m_curjoinPoint);
        }
        foreach (MapNode trans in node.m_children)
        {
            list.Remove(trans.m_parentJoin.m_parentJoinPoint);
        }
        return list;
    }

    private void resetMap()
    {
        // Runs only when a map callback is stored; without one, a failed generation just stops.
        // The counter goes 2, 3 and on to 10, then back to 1. It is passed to Lua's resetMapData,
        // and LoadMap starts the whole load chain again.
        if (m_delegateLoadMap != null)
        {
            Debug.Log("==========================================" + m_failedNum);
            m_failedNum++;
            if (m_failedNum > 10)
            {
                m_failedNum = 1;
            }
            Util.CallMethod("Battle", "resetMapData", m_failedNum);
            m_mapCount = 0;
            LoadMap(m_delegateLoadMap);
        }
    }

    public void Generate()
    {
        // Placement ends when enough nodes exist or no free join point remains. Either way the
        // assets load and the map is built, possibly with fewer rooms than m_roomCount.
        if (m_nodeCount < m_roomCount && m_AvailablePoint == 0)
        {
            loadDoorAndMap();   // 加载模型
            return;
        }
        if (m_nodeCount >= m_roomCount || m_AvailablePoint == 0)
        {
            loadDoorAndMap();   // 加载模型
            return;
        }

        // With no node left to grow from, the layout is stuck and the map is regenerated.
        if (m_nodeRandomList.Count < 1)
        {
            resetMap();
            return;
        }

        // Draws a random node. If its room is marked checked, nodes are taken from the start of
        // the list until an unchecked one turns up or the list ends; a result that is still
        // checked forces a regenerate.
        int r1 = UnityEngine.Random.Range(0, m_nodeRandomList.Count);
        MapNode checkNode = m_nodeRandomList[r1];
        int i = 0;
        while (checkNode.m_mapRoom.isChecked) 
        {
            checkNode = m_nodeRandomList[i];
            ++i;
            if (i >= m_nodeRandomList.Count)
            {
                break;
            }
        }
        if (checkNode.m_mapRoom.isChecked)
        {
            resetMap();
            return;
        }
        MapNode node = GenerateOne(checkNode);
        if (node != null)
        {
            checkNode.m_children.Add(node);
            m_nodeCount++;
            // The new room's join points are added to the free count. While rooms remain, 2 are
            // taken off, one for the point it enters by and one for the parent point now used;
            // once the pool is empty only 1 is. A 4-point room placed while rooms remain adds 2.
            if (m_listMapRoom.Count <= 0)//无房间可放置
            {
                m_AvailablePoint += node.m_mapRoom.m_joinPoints.Count - 1;
            }
            else
            {
                m_AvailablePoint += node.m_mapRoom.m_joinPoints.Count - 2;
            }
            // No free points while rooms are still short means nothing more can attach, so the map
            // is regenerated.
            if (m_AvailablePoint < 1 && m_nodeCount < m_roomCount)//该房间无法继续生成
            {
                resetMap();
                return;
            }
			// A node with free points becomes a candidate parent, and every checked flag on rooms
			// and nodes is cleared so all of them are tried again.
			if (GetAvailableJoinPoint(node).Count > 0)
			{
				m_nodeRandomList.Add (node);
                foreach (MapRoom mr in m_listMapRoom)
                {
                    mr.isChecked = false;
                }

                foreach (MapNode mn in m_nodeRandomList)
                {
                    mn.m_mapRoom.isChecked = false;
                }
			}
			// When checkNode has no free join point left, the entry at index r1, the one first
			// drawn, leaves the candidate list.
			if (m_AvailablePoint > 0 && GetAvailableJoinPoint(checkNode).Count == 0) 
			{
				m_nodeRandomList.RemoveAt (r1);
			}
        }
        else
        {
            // No room fitted on this node, so its room is marked checked and later draws skip it.
            // The pool's flags are cleared for the next try. Generate then recurses, one level per
            // step.
            checkNode.m_mapRoom.isChecked = true;
            foreach (MapRoom mr in m_listMapRoom)
            {
                mr.isChecked = false;
            }
        }
        Generate();
    }

    public void FlashBackProcess()
    {
        // Backtracking counts the nodes with more than one join point, draws one of them, and
        // UpdateInfo removes it with its subtree. If none is picked, m_AvailablePoint is set to 0,
        // which makes Generate stop.
        RandomFlashBackDeleteNode(m_nodeRoot);
        int r = UnityEngine.Random.Range(0, FlashBackAvailableNodeCount);
        FlashBackAvailableNodeCount = 0;
        FlashBack(m_nodeRoot, r);

        FlashBackAvailableNodeCount = 0;
        if (isFlashBack == 1)
        {
            UpdateInfo();
            foreach (MapRoom mr in m_listMapRoom)
            {
                mr.isChecked = false;
            }
            isFlashBack = 0;
            FlashBackCount++;
        }
        else
        {
            m_AvailablePoint = 0;
        }
    }

    public void GetAvailableMapNode(MapNode node)
    {
        // Adds, in post-order, every node in the subtree that still has a free join point to
        // m_nodeRandomList.
        List<RoomJoinPoint> list = new List<RoomJoinPoint>(node.m_mapRoom.m_joinPoints);
        if (node.m_parentJoin != null)
        {
            if (list.Contains(node.m_parentJoin.m_curjoinPoint))
            {
                list.Remove(node.m_parentJoin.m_curjoinPoint);
            }
        }
        foreach (MapNode trans in node.m_children)
        {
            if (list.Contains(trans.m_parentJoin.m_parentJoinPoint))
            {
                list.Remove(trans.m_parentJoin.m_parentJoinPoint);
            }
            GetAvailableMapNode(trans);
        }
        if (list.Count > 0)
        {
            m_nodeRandomList.Add(node);
        }
    }

    public void JudgeAllPoint(MapNode node)
    {
        // Adds the number of free join points of every node in the subtree to m_AvailablePoint.
        List<RoomJoinPoint> list = new List<RoomJoinPoint>(node.m_mapRoom.m_joinPoints);
        if (node.m_parentJoin != null)
        {
            if (list.Contains(node.m_parentJoin.m_curjoinPoint))
            {
                list.Remove(node.m_parentJoin.m_curjoinPoint);
            }
        }
        foreach (MapNode trans in node.m_children)
        {
            if (list.Contains(trans.m_parentJoin.m_parentJoinPoint))
            {
                list.Remove(trans.m_parentJoin.m_parentJoinPoint);
            }
            JudgeAllPoint(trans);
        }

        m_AvailablePoint += list.Count;
    }

    public MapNode GenerateOne(MapNode node)
    {
        // Tries a random free join point first, then every other one in order. The pool's checked
        // flags are cleared before each retry, so each join point is tried against the full pool.
        // Returns null when no join point takes a room.
        List<RoomJoinPoint> roomJoinPointList = GetAvailableJoinPoint(node);
        if (roomJoinPointList.Count == 0)
        {
            return null;
        }
        int i = UnityEngine.Random.Range(0, roomJoinPointList.Count);
        RoomJoinPoint update_joinPoint = roomJoinPointList[i];
        if (update_joinPoint == null)
        {
            return null;
        }
        MapNode t = GenerateOne(node, update_joinPoint);
        int j = 0;
        while (t == null) 
        {
            if (j != i)
            {
                update_joinPoint = roomJoinPointList[j];
                foreach (MapRoom mr in m_listMapRoom)
                {
                    mr.isChecked = false;
                }
                t = GenerateOne(node, update_joinPoint);
            }
            ++j;
            if (j >= roomJoinPointList.Count)
            {
                break;
            }
        }
        return t;
    }

    public void RandomFlashBackDeleteNode(MapNode node)
    {
        // Adds 1 to FlashBackAvailableNodeCount for every node in the subtree that has more than
        // one join point.
        List<RoomJoinPoint> list = new List<RoomJoinPoint>(node.m_mapRoom.m_joinPoints);
        if (list.Count > 1)
        {
            FlashBackAvailableNodeCount++;
        }
        foreach (MapNode t in node.m_children)
        {
            RandomFlashBackDeleteNode(t);
        }
    }

    public void FlashBack(MapNode node,int count)
    {
        if (isFlashBack == 1)
        {
            return;
        }
        // Walks the tree in the same preorder as RandomFlashBackDeleteNode, counting qualifying
        // nodes from 0, and the node whose position equals count becomes m_DeleteNode. With nodes
        // A (3 points), B (1) and C (2) and a count of 1, A is position 0, B is skipped, and C is
        // picked.
        List<RoomJoinPoint> list = new List<RoomJoinPoint>(node.m_mapRoom.m_joinPoints);
        if (list.Count > 1)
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
        foreach (MapNode t in node.m_children)
        {
            FlashBack(t, count);
        }
    }

    public void UpdateListMapRoom(MapNode node)
    {
        foreach (MapNode t in node.m_children)
        {
            m_listMapRoom.Add(t.m_mapRoom);
            UpdateListMapRoom(t);
        }
    }

    public void UpdateInfo()
    {
        // Returns the deleted node's room and every room under it to the pool and detaches the
        // node from its parent. It then rebuilds the node list and count from the tree and
        // recounts free join points with JudgeAllPoint. Every remaining node enters
        // m_nodeRandomList, whether or not it has free points.
        if (m_DeleteNode != null)
        {
            m_listMapRoom.Add(m_DeleteNode.m_mapRoom);
            UpdateListMapRoom(m_DeleteNode);
            m_DeleteNode.m_parentJoin.m_parent.m_children.Remove(m_DeleteNode);
        }

        m_nodeRandomList.Clear();
        m_nodeCount = 1;
        m_nodeRandomList.Add(m_nodeRoot);
        UpdateNodeInfo(m_nodeRoot);
        m_AvailablePoint = 0;
        JudgeAllPoint(m_nodeRoot);
    }

    public void UpdateNodeInfo(MapNode node)
    {
        // Adds every descendant to the candidate list and to m_nodeCount, which UpdateInfo starts
        // at 1 for the root.
        foreach (MapNode mn in node.m_children)
        {
            m_nodeRandomList.Add(mn);
            m_nodeCount++;
            UpdateNodeInfo(mn);
        }
    }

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

    private MapRoom getListMapRoom()
    {
        // Picks among unchecked rooms with the most join points: pool counts of 2, 3, 3 and 1 give
        // a choice between the two 3-point rooms. When all of those are checked it returns the
        // first pool room, which GenerateOne then checks again.
        int x = 1;
        foreach (MapRoom omr in m_listMapRoom)
        {
            if (omr.m_joinPoints.Count > x)
            {
                x = omr.m_joinPoints.Count;
            }
        }
        List<MapRoom> templist = new List<MapRoom>();
        foreach (MapRoom omr in m_listMapRoom)
        {
            if (omr.m_joinPoints.Count == x && omr.isChecked == false)
            {
                templist.Add(omr);
            }
        }
        if (templist.Count > 0)
        {
            return templist[UnityEngine.Random.Range(0, templist.Count)];
        }
        else
        {
            return m_listMapRoom[0];
        }
    }

    public MapNode GenerateOne(MapNode node, RoomJoinPoint joinPoint)
    {
        if (m_listMapRoom.Count == 0)
        {
            return null;
        }

        MapRoom newmr = getListMapRoom();

        int i = 0;
        // If the chosen room is checked, rooms are taken from the start of the pool until an
        // unchecked one appears; the result is null if all are checked.
        while (newmr.isChecked)
        {
            newmr = m_listMapRoom[i];
            ++i;
            if (i >= m_listMapRoom.Count)
            {
                break;
            }
        }
        if (newmr.isChecked)
        {
            return null;
        }
        i = 0;
        // A challenge room accepts only an unchecked NormalRoom as its child, found the same way,
        // and returns null if there is none.
        if (node.m_mapRoom.m_RoomType == RoomType.ChallengeRoom)
        {
            while (newmr.m_RoomType != RoomType.NormalRoom || newmr.isChecked)
            {
                newmr = m_listMapRoom[i];
                ++i;
                if (i >= m_listMapRoom.Count)
                {
                    break;
                }
            }
            if (newmr.m_RoomType != RoomType.NormalRoom || newmr.isChecked)
            {
                return null;
            }
        }
        
        List<RoomJoinPoint> childJoinPoints = newmr.m_joinPoints;
        // Tries a random join point of the new room against the parent's point, then the remaining
        // points in order.
        int j = UnityEngine.Random.Range(0, childJoinPoints.Count);
        MapNode result = getChildMapNode(j, node, joinPoint, newmr);

        i = 0;
        while (result == null)//找不到
        {
            if (i != j)
            {
                result = getChildMapNode(i, node, joinPoint, newmr);
            }
            ++i;
            if (i >= childJoinPoints.Count)
            {
                break;
            }
        }

        // If no join point fits, the room is marked checked and another room is tried by
        // recursion. Every call marks one more room, so the recursion ends with null once all
        // rooms are checked.
        if (result == null)
        {
            newmr.isChecked = true;//当前roombug, 跳过继续找
            return GenerateOne(node, joinPoint);
        }

        return result;
    }

    private MapNode getChildMapNode(int joinId, MapNode node, RoomJoinPoint joinPoint, MapRoom childRoom)
    {
        List<RoomJoinPoint> childJoinPoints = childRoom.m_joinPoints;
        RoomJoinPoint childJoinPoint = childJoinPoints[joinId];

        MapJoin mj = new MapJoin();
        mj.m_parent = node;
        mj.m_parentJoinPoint = joinPoint;
        mj.m_curjoinPoint = childJoinPoint;
        // The ids stored here are the 0-based m_id values set by SetRoomJoinPointsId.
        mj.m_parentJoinPointId = joinPoint.m_id;
        mj.m_curjoinPointId = childJoinPoint.m_id;
        MapNode nchildnode = new MapNode();
        nchildnode.m_parentJoin = mj;
        nchildnode.m_mapRoom = childRoom;
        nchildnode.m_children = new List<MapNode>();
        nchildnode.m_RoomTableId = GetRoomTableIdByMapRoomId(childRoom.m_MapRoomId);
        if (joinPoint == null)
        {
            Debug.Log("error");
        }

        Vector3 r1 = joinPoint.m_rotation.eulerAngles;
        Vector3 r2 = childJoinPoint.m_rotation.eulerAngles;
        // Two orientations are tried: first the child turned by an extra 180 degrees of yaw, then
        // without it. Each Euler component is wrapped into -180 to 180. A parent join yaw of 90
        // and a child join yaw of 270 give 90-270-180 = -360, which wraps to 0, so the child is
        // not turned.
        for (int k = 0; k < 2; k++)
        {
            Vector3 r;
            if (k == 0)
            {
                r = joinPoint.m_rotation.eulerAngles - childJoinPoint.m_rotation.eulerAngles - new Vector3(0, 180, 0);//多180的拼不上就掉头
            }
            else
            {
                r = joinPoint.m_rotation.eulerAngles - childJoinPoint.m_rotation.eulerAngles;
            }

            r.x = r.x > 180.0f ? r.x - 360.0f : r.x;
            r.x = r.x < -180.0f ? r.x + 360.0f : r.x;
            r.y = r.y > 180.0f ? r.y - 360.0f : r.y;
            r.y = r.y < -180.0f ? r.y + 360.0f : r.y;
            r.z = r.z > 180.0f ? r.z - 360.0f : r.z;
            r.z = r.z < -180.0f ? r.z + 360.0f : r.z;
            Quaternion rt = Quaternion.Euler(r);
            // p is the child's origin in the parent's space that makes the child's join point land
            // on the parent's point. The parent's rotation and position then turn p into world
            // values.
            Vector3 p = joinPoint.m_position - rt * childJoinPoint.m_position;

            Quaternion rt1 = Quaternion.Euler(node.m_rotation.eulerAngles + rt.eulerAngles);
            Vector3 p1 = node.m_position + node.m_rotation * p;
            nchildnode.m_position = p1;
            nchildnode.m_rotation = rt1;

            // The room's bounds are turned by the node rotation and their size made positive
            // again. This gives an axis-aligned box that matches exactly for rooms turned by
            // multiples of 90 degrees.
            Bounds boundroom = new Bounds(nchildnode.m_mapRoom.m_bounds.center,nchildnode.m_mapRoom.m_bounds.size);
            boundroom.center = nchildnode.m_rotation * boundroom.center + nchildnode.m_position;
            boundroom.size = nchildnode.m_rotation * boundroom.size;
            boundroom.size = new Vector3(Mathf.Abs(boundroom.size.x), Mathf.Abs(boundroom.size.y), Mathf.Abs(boundroom.size.z));
            nchildnode.m_bounds = boundroom;
            // A placement that overlaps no existing room is kept: the room leaves the pool and the
            // node takes the next id. An overlap in the first orientation moves on to the second,
            // and an overlap in the second returns null.
            if (!Intersects(nchildnode))
            {
                m_listMapRoom.Remove(childRoom);
                nchildnode.m_NodeId = m_NodeIdAdd++;
                return nchildnode;
            }
            if (k == 1)
            {
                return null;
            }
        }

        return null;
    }

    public bool Intersects(MapNode node)
    {
        return Intersects(m_nodeRoot, node);
    }

    public bool Intersects(MapNode nodeRoot, MapNode node)
    {
        // Checks the node's bounds depth first against every node in the tree, stopping at the
        // first overlap. The parent the node attaches to is included in the check.
        bool rt = Intersects_p(nodeRoot, node);
        if (rt)
        {
            return true;
        }
        foreach (MapNode temp in nodeRoot.m_children)
        {
            bool r = Intersects(temp, node);
            if (r)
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

    public int GetRoomTableIdByMapRoomId(int mapRoomId)
    {
        // The style id list and m_RoomTableIdList are parallel. The table id at the first matching
        // index is returned, or -1 if there is none.
        for (int i = 0; i < m_GeneraterRoomStyleIdList.Count; i++)
        {
            if (m_GeneraterRoomStyleIdList[i] == mapRoomId)
            {
                return m_RoomTableIdList[i];
            }
        }
        return -1;
    }

    public bool SetPointOnOpenDoor(int nodeId, Vector3 pos)
    {
        // Marks the join point leading into the node as open, then saves the map right away
        // whether or not a point was marked.
        bool ret = RealSetPointOnOpenDoor(nodeId, pos, m_nodeRoot);

        SaveMap();

        return ret;
    }

    private bool RealSetPointOnOpenDoor(int nodeId, Vector3 pos, MapNode curNode)
    {
        if (curNode.m_NodeId == nodeId)
        {
            if (null != curNode.m_parentJoin)
            {
                GameObject go = curNode.m_parentJoin.m_parent.m_instantiate.transform.FindChild("Join").gameObject;
                RoomJoinPoint joinPoint = curNode.m_parentJoin.m_parentJoinPoint;
                // A point that is already open is left alone and the search goes on into the
                // children. The first node marked ends the search with true.
                if (!joinPoint.m_is_open)
                {
                    foreach (Transform temp in go.transform)
                    {
                        // Join transforms are matched to the join point within 0.1 units.
                        Vector3 v = temp.localPosition - joinPoint.m_position;
                        if (v.magnitude < 0.1f)
                        {
                            joinPoint.m_is_open = true;
                            return true;
                        }
                    }
                }
            }
        }
        for (int i = 0; i < curNode.m_children.Count; i++)
        {
            bool ret = RealSetPointOnOpenDoor(nodeId, pos, curNode.m_children[i]);
            if (ret)
            {
                return ret;
            }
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
        // Nodes are written in preorder with consecutive indices, so index 0 is always the root,
        // which RestoreMap relies on.
        IterNodeSave(m_nodeRoot, ref iCount);

        // save_room_total is the number of nodes written, which RestoreMap reads back.
        MyPlayerPrefs.SetInt("save_room_total", iCount);
        MyPlayerPrefs.SetFloat("save_scene_rotation_angle", m_SceneRotationAngle);

        SaveRoomTableIdList();

        MyPlayerPrefs.Save();
    }

    private void SaveRoomTableIdList()
    {
        for (int i = 0; i < m_RoomTableIdList.Count; i++)
        {
            MyPlayerPrefs.SetInt("save_room_table_id_list" + i, m_RoomTableIdList[i]);
        }
    }

    private void IterNodeSave(MapNode node, ref int iCount)
    {
        if (null == node)
        {
            return;
        }

        // 保存 mapNode 数据
        MyPlayerPrefs.SetObject("save_position" + iCount, node.m_position);
        // Every key carries the node's preorder index, and join point keys add the point's index
        // after an underscore.
        MyPlayerPrefs.SetObject("save_rotation" + iCount, node.m_rotation);
        MyPlayerPrefs.SetInt("save_node_id" + iCount, node.m_NodeId);
        MyPlayerPrefs.SetInt("save_room_table_id" + iCount, node.m_RoomTableId);
        MyPlayerPrefs.SetInt("save_child_count" + iCount, node.m_children.Count);
        for (int i = 0; i < node.m_children.Count; i++)
        {
            // Children are stored by node id rather than index, so RestoreMap relinks them with
            // FindNodeById.
            MyPlayerPrefs.SetInt("save_child_node_id" + iCount + "_" + i, node.m_children[i].m_NodeId);
        }

        //// 保存 MapRoon 数据
        MapRoom mr = node.m_mapRoom;
        MyPlayerPrefs.SetInt("save_mr_is_checked" + iCount, 0); // 0表示数据时false, 那么需要将下面所有的数据都标记为false, 因为数据都是在 isChecked == false 的基础上构造的!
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
            // RestoreDoors later uses this open flag to decide which doors to reopen.
            MyPlayerPrefs.SetInt("save_mr_jp_is_open" + iCount + "_" + i, joinPoint.m_is_open ? 1 : 0);
        }

        //// 保存 Join 数据
        MapJoin join = node.m_parentJoin;
        MyPlayerPrefs.SetInt("save_parent_join" + iCount, join == null ? 0 : 1);    // 1表示不为null, 0表示为null
        if (null != join)
        {
            // The parent link is stored as the parent's node id plus the 0-based m_id of both join
            // points.
            MyPlayerPrefs.SetInt("save_parent_join_parent_node_id" + iCount, join.m_parent.m_NodeId);
            MyPlayerPrefs.SetInt("save_parent_join_parent_join_point" + iCount, join.m_parentJoinPoint.m_id);
            MyPlayerPrefs.SetInt("save_parent_join_current_join_point" + iCount, join.m_curjoinPoint.m_id);
        }

        ++iCount;

        // 迭代保存子节点
        for (int i = 0; i < node.m_children.Count; i++)
        {
            MapNode child = node.m_children[i];
            IterNodeSave(child, ref iCount);
        }
    }

    private bool RestoreMap(ref MapNode root)
    {
        Debug.Log("&&&&&&& RestoreMap()");

        // 获取房间列表数据
        int size = MyPlayerPrefs.GetInt("save_room_total");
        // A total of -1 counts as no save and fails the restore.
        if (-1 == size)
        {
            Debug.LogError("Restore map error, please connect programmer!!");
            return false;
        }

        // 恢复 MapNode 数据        
        List<MapNode> tmpMapNodeList = new List<MapNode>();
        // Reads as many nodes as the saved room total, which is the number of nodes SaveMap wrote.
        for (int i = 0; i < size; i++)
        {
            MapNode node = new MapNode();
            tmpMapNodeList.Add(node);

            // 获取 mapNode 数据
            object obj = MyPlayerPrefs.GetObject("save_position" + i);
            // A position or rotation that cannot be read fails the whole restore.
            if (null == obj)
            {
                return false;
            }
            node.m_position = (Vector3)obj;
            obj = MyPlayerPrefs.GetObject("save_rotation" + i);
            if (null == obj)
            {
                return false;
            }
            node.m_rotation = (Quaternion)obj;
            node.m_NodeId = MyPlayerPrefs.GetInt("save_node_id" + i);
            node.m_RoomTableId = MyPlayerPrefs.GetInt("save_room_table_id" + i);
            
            // 恢复 MapRoom 数据
            MapRoom mr = new MapRoom();
            // The MapRoom is rebuilt from the saved fields only: id, type, style, model and join
            // points.
            node.m_mapRoom = mr;
            mr.isChecked = MyPlayerPrefs.GetInt("save_mr_is_checked" + i) == 0 ? false : true;
            mr.m_MapRoomId = MyPlayerPrefs.GetInt("save_mr_map_room_id" + i);
            mr.m_RoomType = (RoomType)MyPlayerPrefs.GetInt("save_mr_room_type" + i);
            mr.m_MapStyle = (MapStyle)MyPlayerPrefs.GetInt("save_mr_map_style" + i);
            mr.m_model = MyPlayerPrefs.GetString("save_mr_model" + i);
            int joinPointsTotal = MyPlayerPrefs.GetInt("save_mr_join_points_total" + i);
            mr.m_joinPoints = new List<RoomJoinPoint>();
            for (int j = 0; j < joinPointsTotal; j++)
            {
                RoomJoinPoint rjp = new RoomJoinPoint();
                mr.m_joinPoints.Add(rjp);
                rjp.m_position = (Vector3)MyPlayerPrefs.GetObject("save_mr_jp_position" + i + "_" + j);
                rjp.m_rotation = (Quaternion)MyPlayerPrefs.GetObject("save_mr_jp_rotation" + i + "_" + j);
                rjp.m_scale = (Vector3)MyPlayerPrefs.GetObject("save_mr_jp_scale" + i + "_" + j);
                rjp.m_id = MyPlayerPrefs.GetInt("save_mr_jp_id" + i + "_" + j);
                rjp.m_is_open = MyPlayerPrefs.GetInt("save_mr_jp_is_open" + i + "_" + j) == 1 ? true : false;
            }
        }

        // 还原每个 node 的 childNode 列表
        for (int i = 0; i < tmpMapNodeList.Count; i++)
        {
            MapNode node = tmpMapNodeList[i];
            int childTotal = MyPlayerPrefs.GetInt("save_child_count" + i);
            node.m_children = new List<MapNode>();
            for (int j = 0; j < childTotal; j++)
            {
                int childNodeId = MyPlayerPrefs.GetInt("save_child_node_id" + i + "_" + j);
                // Children are resolved by node id among the restored nodes. An unknown id adds
                // null after FindNodeById logs it.
                MapNode childNode = FindNodeById(tmpMapNodeList, childNodeId);
                node.m_children.Add(childNode);
            }
        }

        // 还原每个 node 的 MapJoin
        for (int i = 0; i < tmpMapNodeList.Count; i++)
        {
            MapNode node = tmpMapNodeList[i];
            bool hasMapJoin = MyPlayerPrefs.GetInt("save_parent_join" + i) == 1 ? true : false;
            if (!hasMapJoin)
            {
                node.m_parentJoin = null;
                continue;
            }
            MapJoin j = new MapJoin();
            node.m_parentJoin = j;
            int parentNodeId = MyPlayerPrefs.GetInt("save_parent_join_parent_node_id" + i);
            MapNode parentNode = FindNodeById(tmpMapNodeList, parentNodeId);
            // A parent id that cannot be found is logged and leaves the node with an empty
            // MapJoin.
            if (null == parentNode)
            {
                Debug.LogError("error: null == parentNode, node id:" + parentNodeId);
                continue;
            }
            j.m_parent = parentNode;
            int parentJoinPointId = MyPlayerPrefs.GetInt("save_parent_join_parent_join_point" + i);
            // Join points are looked up by their saved m_id among the restored room's points.
            RoomJoinPoint parentJoinPoint = FindRoomJoinPointById(parentNode.m_mapRoom.m_joinPoints, parentJoinPointId);
            j.m_parentJoinPoint = parentJoinPoint;
            j.m_parentJoinPointId = parentJoinPointId;
            int curJoinPointId = MyPlayerPrefs.GetInt("save_parent_join_current_join_point" + i);
            RoomJoinPoint curJoinPoint = FindRoomJoinPointById(node.m_mapRoom.m_joinPoints, curJoinPointId);
            j.m_curjoinPoint = curJoinPoint;
            j.m_curjoinPointId = curJoinPointId;
        }

        // The node count is written through the LevelBattle instance's MapMaker, and index 0, the
        // root in preorder, becomes the tree root.
        LevelBattle.getInstance().m_mapMaker.m_nodeCount = tmpMapNodeList.Count;
        root = tmpMapNodeList[0];
        return true;
    }

    private void RestoreDoors(MapNode root)
    {
        if (!m_IsUseRestoreMap)
        {
            return;
        }

        if (null == root)
        {
            return;
        }

        Debug.Log("&&&&&&& RestoreDoors()");

        IterNodeOpenDoor(root);
    }

    public void RestorePlayerPosition()
    {
        if (!m_IsUseRestoreMap)
        {
            return;
        }

        if (!MyPlayerPrefs.HasKey("save_player_cur_pos"))
        {
            return;
        }

        // The position is stored relative to a room; getPlayerPosByServer converts it to world
        // space using the saved node id.
        Vector3 pos = (Vector3)MyPlayerPrefs.GetObject("save_player_cur_pos");

        PlayerController player = LevelBattle.getInstance().m_playerController;
        pos = player.getPlayerPosByServer(MyPlayerPrefs.GetInt("save_player_cur_nodeid"), pos);
        player.gameObject.transform.position = pos;
    }

    private void IterNodeOpenDoor(MapNode curNode)
    {
        // 先开自己的门
        if (null != curNode.m_parentJoin)
        {
            // The door leading into this node sits on the parent's Join transform at the parent
            // join point. If that point is marked open, the door found there is opened.
            GameObject go = curNode.m_parentJoin.m_parent.m_instantiate.transform.FindChild("Join").gameObject;
            RoomJoinPoint joinPoint = curNode.m_parentJoin.m_parentJoinPoint;
            if (joinPoint.m_is_open)
            {
                foreach (Transform tran in go.transform)
                {
                    Vector3 v = tran.localPosition - joinPoint.m_position;
                    if (v.magnitude < 0.1f)
                    {
                        int doorCount = tran.childCount;
                        if (0 < doorCount)
                        {
                            // 门的索引, 固定为0, 只有一个门
                            DoorManager dm = tran.GetChild(0).gameObject.GetComponent<DoorManager>();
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

        // 再找孩子的门
        for (int i = 0; i < curNode.m_children.Count; i++)
        {
            // Preorder: this node's door is opened first, then the children's.
            MapNode node = curNode.m_children[i];
            IterNodeOpenDoor(node);
        }
    }

    private MapNode FindNodeById(List<MapNode> nodeList, int nodeId)
    {
        foreach (MapNode node in nodeList)
        {
            // Linear search; logs and returns null when no node has the id.
            if (node.m_NodeId == nodeId)
            {
                return node;
            }
        }
        Debug.LogError("find node fail! node id:" + nodeId);
        return null;
    }

    private RoomJoinPoint FindRoomJoinPointById(List<RoomJoinPoint> pointList, int id)
    {
        foreach (RoomJoinPoint joinPoint in pointList)
        {
            // Linear search by m_id; logs and returns null when no point matches.
            if (joinPoint.m_id == id)
            {
                return joinPoint;
            }
        }
        Debug.LogError("find room join point fail! point id:" + id);
        return null;
    }

    public void LoadPvpMap(DelegateLoadMap callback)
    {
        Debug.Log("LoadPvpMapStart");
        // Unlike LoadMap, this does not call resetData, so lists such as m_listRoomTrans and the
        // map counter are kept. Only the type dictionaries are cleared and refilled.
        m_DataRoomList.Clear();
        m_MRDRDictionary.Clear();
        m_RTDTDic.Clear();
        m_RoomTypeWeight.Clear();
        InitRTWeight();
        m_MapStyleName = String.Empty;
        InitRTDR();

        Debug.LogWarning("m_MapLayer is " + m_MapLayer.ToString());
        Debug.LogWarning("m_MapStyle is " + m_MapStyle.ToString());
        Debug.LogWarning("m_GeneraterPointDirctory count is " + m_GeneraterPointDirctory.Count.ToString());
        Debug.LogWarning("m_GeneraterRoomStyleIdList count is " + m_GeneraterRoomStyleIdList.Count.ToString());
        Debug.LogWarning("m_MRDRDictionary count is" + m_MRDRDictionary.Count.ToString());

        m_delegateLoadMap = callback;
        InitPvpMapRoomList();
        Debug.Log("LoadPvpMapEnd");
    }

    public void InitPvpMapRoomList()
    {
        Debug.Log("InitPvpMapRoomList Start");
        m_listMapRoomTest.Clear();

        loader = gameObject.GetComponent<AssetLoader>();
        if (null == loader)
        {
            return;
        }
        // Only the first spawn config and the first style id are used.
        loader.LoadAsset(string.Format("{0}/{1}", m_roomSpawnPath, m_GeneraterPointDirctory[0]));
        loader.RegisterCallBack(new AssetLoader.LoadAssetCallback(OnLoadPvpSpawnAssetCallBack));
        loader.LoadingAsset();
        Debug.Log("InitPvpMapRoomList End");
    }

    public void OnLoadPvpSpawnAssetCallBack()
    {
        Debug.Log("OnLoadPvpSpawnAssetCallBack Start");
        if (null == loader)
        {
            return;
        }
        bool isLoadDoorAdsset = false;
        DataRoom temp = loader.GetAsset(string.Format("{0}/{1}", m_roomSpawnPath, m_GeneraterPointDirctory[0])) as DataRoom;
        if (null == temp)
        {
            return;
        }
        DataRoom dataroom = ScriptableObject.CreateInstance<DataRoom>();
        dataroom.m_mapRoomPath = temp.m_mapRoomPath;
        dataroom.m_spawnPoint = temp.m_spawnPoint;
        dataroom.m_DataRoomId = m_GeneraterRoomStyleIdList[0];
        m_DataRoomList.Add(dataroom);

        loader.LoadAsset(string.Format("{0}/{1}", m_roomMapPath, dataroom.m_mapRoomPath));
        if (!isLoadDoorAdsset)
        {
            string[] s = m_GeneraterPointDirctory[0].Split('/');//获取出生地的第一个文件名
            if (s.Length > 0)
            {
                m_MapStyleName = s[0];
            }
            isLoadDoorAdsset = true;
        }
        loader.RegisterCallBack(new AssetLoader.LoadAssetCallback(OnLoadPvpMapRoomAssetCallBack));
        loader.LoadingAsset();
    }

    public void OnLoadPvpMapRoomAssetCallBack()
    {
        foreach (DataRoom dr in m_DataRoomList)
        {
            MapRoom srcmr = (MapRoom)loader.GetAsset(string.Format("{0}/{1}", m_roomMapPath, dr.m_mapRoomPath));

            MapRoom mr = ScriptableObject.CreateInstance<MapRoom>();
            mr.m_model = srcmr.m_model;
            mr.m_bounds = srcmr.m_bounds;
            mr.m_joinPoints = srcmr.m_joinPoints;
            mr.isChecked = srcmr.isChecked;
            mr.m_RoomType = srcmr.m_RoomType;
            mr.m_MapStyle = srcmr.m_MapStyle;
            mr.m_MapRoomId = dr.m_DataRoomId;
            m_listMapRoomTest.Add(mr);
            if (!m_MRDRDictionary.ContainsKey(dr))
            {
                m_MRDRDictionary.Add(dr, mr);
            }
        }
        LoadPvpMapProcess();
    }

    public void LoadPvpMapProcess()
    {
        m_listMapRoom.Clear();
        foreach (MapRoom mr in m_listMapRoomTest)
        {
            m_listMapRoom.Add(mr);
        }
        foreach (MapRoom mr in m_listMapRoom)
        {
            mr.isChecked = false;
        }
        m_roomCount = m_listMapRoom.Count;
        // Node ids restart from 1001, and PvpMake places only the root.
        m_NodeIdAdd = m_NodeIdBase;
        starttime = System.DateTime.Now.ToString();
        PvpMake();
        endingtime = System.DateTime.Now.ToString();
        nodecountstr = m_nodeCount.ToString();
        FlashBackCountstr = FlashBackCount.ToString();
        if (m_nodeCount < m_listMapRoomTest.Count)
        {
            Debug.LogError("fuck fuck fuck fuck fuck fuck fuck fuck fuck fuck fuck fuck fuck fuck fuck fuck fuck " + m_nodeCount.ToString());
        }
        // The loader is looked up before LoadDoor, which uses it directly. All door types and the
        // root prefab load before OnLoadPvpCallBack runs.
        loader = gameObject.GetComponent<AssetLoader>();
        LoadDoor();
        loader.LoadAsset(string.Format("{0}/{1}", m_roomPrefabPath, m_nodeRoot.m_mapRoom.m_model));
        loader.RegisterCallBack(new AssetLoader.LoadAssetCallback(OnLoadPvpCallBack));
        loader.LoadingAsset();
    }

    public void OnLoadPvpCallBack()
    {
        m_mapCount++;
        string mapName = "map" + m_mapCount.ToString();
        GameObject parent = new GameObject(mapName);
        GameObject rTemp = (GameObject)loader.GetAsset(string.Format("{0}/{1}", m_roomPrefabPath, m_nodeRoot.m_mapRoom.m_model));
        GameObject t = (GameObject)Instantiate(rTemp);
        t.transform.parent = parent.transform;
        t.transform.position = m_nodeRoot.m_position;
        t.transform.rotation = m_nodeRoot.m_rotation;
        Room ri = t.gameObject.AddComponent<Room>();
        // The root room takes the first DataRoom directly instead of matching ids through the
        // dictionary.
        ri.m_dataRoom = m_DataRoomList[0];
        ri.m_NodeId = m_nodeRoot.m_NodeId;
        ri.m_RoomTableId = m_nodeRoot.m_RoomTableId;
        m_nodeRoot.m_transform = t.transform;
        m_nodeRoot.m_instantiate = t;
        m_listRoomTrans.Add(m_nodeRoot);

        GameObject joinpoint = t.transform.FindChild("Join").gameObject;
        // With no parent and no children, every join point of the root gets a BreakDoor.
        foreach (Transform t1 in joinpoint.transform)
        {
            List<RoomJoinPoint> list = GetAvailableJoinPoint(m_nodeRoot);
            foreach (RoomJoinPoint tl in list)
            {
                if (t1.localPosition == tl.m_position)
                {
                    GameObject temp = (GameObject)loader.GetAsset(string.Format("{0}/{1}", m_DoorPrefabPath + "/" + m_MapStyleName, DoorType.BreakDoor.ToString()));
                    GameObject ds = (GameObject)Instantiate(temp);
                    ds.transform.parent = t1;
                    ds.transform.localPosition = new Vector3(0f, 0f, 0.2f);
                    ds.transform.localRotation = Quaternion.identity;
                    break;
                }
            }
        }

        if (m_nodeRoot.m_parentJoin != null)
        {
            RoomType Parentroomtype = m_nodeRoot.m_parentJoin.m_parent.m_mapRoom.m_RoomType;
            RoomType thisnoderoomtype = m_nodeRoot.m_mapRoom.m_RoomType;
            RoomType rtype;
            if (m_RoomTypeWeight[Parentroomtype] > m_RoomTypeWeight[thisnoderoomtype])
            {
                rtype = Parentroomtype;
            }
            else
            {
                rtype = thisnoderoomtype;
            }
            GameObject door = null;

            if (rtype == RoomType.FeteRoom)
            {
                object[] returnObjs = Util.CallMethod("Table", "GetRoomInfoById", this, ri.m_RoomTableId);
                LuaTable table = returnObjs[0] as LuaTable;
                string[] roomcondition = table.GetStringField("room_condition").Split(',');
                if (roomcondition[0] == "3")
                {
                    door = (GameObject)loader.GetAsset(string.Format("{0}/{1}_1", m_DoorPrefabPath + "/" + m_MapStyleName, DoorType.FeteDoor.ToString()));
                }
                else if (roomcondition[0] == "4")
                {
                    door = (GameObject)loader.GetAsset(string.Format("{0}/{1}_2", m_DoorPrefabPath + "/" + m_MapStyleName, DoorType.FeteDoor.ToString()));
                }
                else
                {
                    door = (GameObject)loader.GetAsset(string.Format("{0}/{1}", m_DoorPrefabPath + "/" + m_MapStyleName, DoorType.NormalDoor.ToString()));
                }
            }
            else
            {
                door = (GameObject)loader.GetAsset(string.Format("{0}/{1}", m_DoorPrefabPath + "/" + m_MapStyleName, m_RTDTDic[rtype].ToString()));
            }
            GameObject d = (GameObject)Instantiate(door);

            GameObject parentJoinpoint = m_nodeRoot.m_parentJoin.m_parent.m_instantiate.transform.FindChild("Join").gameObject;
            foreach (Transform tt in parentJoinpoint.transform)
            {
                if (tt.localPosition == m_nodeRoot.m_parentJoin.m_parentJoinPoint.m_position)
                {
                    d.transform.parent = tt;
                    d.transform.localPosition = new Vector3(0f, 0.1f, 0f);
                    d.transform.localRotation = Quaternion.identity;
                    break;
                }
            }

            m_nodeRoot.m_DoorManager = d.GetComponent<DoorManager>();
            m_nodeRoot.m_DoorManager.Init(m_nodeRoot.m_NodeId, m_nodeRoot.m_parentJoin.m_parent.m_mapRoom.m_MapRoomId, m_nodeRoot.m_mapRoom.m_MapRoomId);
        }

        // Only the root's navmesh is added, then the map callback runs.
        AstarInit(null, m_nodeRoot);
        if (m_delegateLoadMap != null)
        {
            m_delegateLoadMap();
        }
    }

    /// <summary>
    /// The root is the first room in the list, whatever its type; an empty list throws. Only the
    /// root is built: LoadPvpMapProcess loads and instantiates it itself.
    /// </summary>
    public MapNode PvpMake()
    {
        m_nodeCount = 0;
        SetRoomJoinPointsId();

        m_nodeRoot = new MapNode();

        m_nodeRoot.m_mapRoom = m_listMapRoom[0];
        m_nodeRoot.m_position = Vector3.zero;
        m_nodeRoot.m_rotation = Quaternion.identity;
        m_nodeRoot.m_bounds = new Bounds(m_nodeRoot.m_mapRoom.m_bounds.center, m_nodeRoot.m_mapRoom.m_bounds.size);
        m_nodeRoot.m_NodeId = m_NodeIdAdd++;
        m_nodeRoot.m_RoomTableId = GetRoomTableIdByMapRoomId(m_listMapRoom[0].m_MapRoomId);

        m_nodeCount++;
        m_nodeRandomList.Clear();
        m_nodeRandomList.Add(m_nodeRoot);
        m_listMapRoom.Remove(m_nodeRoot.m_mapRoom);
        m_AvailablePoint = 1;

        // -- 清除回溯记录
        LastMapProcessCount = 0;
        FlashBackCount = 0;
        return m_nodeRoot;
    }

    public void OnLoadPvpMapCallBack()
    {
        // Instantiates a fixed challenge-room prefab at the origin at unit scale, then asks Lua to
        // create the PVP player. The prefab must already be loaded.
        GameObject obj = loader.GetAsset(m_DoorPrefabPath + "/ForgottenRuins/ChallengeRoom/Room02") as GameObject;
        GameObject pvproom = (GameObject)Instantiate(obj);
        pvproom.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        pvproom.transform.localScale = new Vector3(1, 1f, 1);
        Util.CallMethod("PlayerCreator", "CreatePvpPlayer");    // 创建角色
    }

    public void CloseRoomDoor(int nodeId)// 关闭所有的门
    {
        MapNode CurNode = null;
        // Finds the node among instantiated rooms; an unknown id is logged and nothing closes.
        foreach (MapNode temp in m_listRoomTrans)
        {
            if (temp.m_NodeId == nodeId)
            {
                CurNode = temp;
                break;
            }
        }
        if (CurNode == null)
        {
            Debug.LogError("CloseRoomDoor() can not find the room, node id:" + nodeId);
            return;
        }
        if (null != CurNode.m_parentJoin)
        {
            GameObject go = CurNode.m_parentJoin.m_parent.m_instantiate.transform.FindChild("Join").gameObject;
            RoomJoinPoint joinPoint = CurNode.m_parentJoin.m_parentJoinPoint;
            // The entry door on the parent side is closed only when its join point is marked open.
            // The key it is cached under is deleted again by LevelBattle.OnDestroy.
            if (joinPoint.m_is_open)
            {
                foreach (Transform temp in go.transform)
                {
                    Vector3 v = temp.localPosition - joinPoint.m_position;
                    if (v.magnitude < 0.1f)
                    {
                        Transform doortransform = temp.GetChild(0);
                        if (null == doortransform)
                        {
                            break;
                        }
                        GameObject doorGo = doortransform.gameObject;
                        DoorManager dm = doorGo.GetComponent<DoorManager>();
                        if (null != dm)
                        {
                            dm.CloseDoor();
                            // 缓存关闭的门
                            MyPlayerPrefs.SetObject("handle_close_door_obj", dm);
                        }
                        break;
                    }
                }
            }
        }

        // Then any DoorManager on the first child of each of this room's own join transforms is
        // closed, skipping empty join transforms.
        GameObject joinpoint = CurNode.m_instantiate.transform.FindChild("Join").gameObject;
        foreach (Transform t1 in joinpoint.transform)
        {
            if (0 == t1.childCount)
            {
                continue;
            }
            Transform doortransform = t1.GetChild(0);
            if (null == doortransform)
            {
                continue;
            }
            GameObject doorGo = doortransform.gameObject;
            DoorManager dm = doorGo.GetComponent<DoorManager>();
            if (null != dm)
            {
                dm.CloseDoor();
            }
        }
    }

    public void ChangeDoorState(bool isOpen, DoorManager dm, int curNodeId)
    {
        if (null == dm)
        {
            Debug.LogError("ChangeDoorState() error: DoorManager is null!");
            return;
        }
        // A door that belongs to another node is ignored.
        if (dm.m_NodeId != curNodeId)
        {
            return;
        }
        dm.ChangeDoorState(isOpen);
    }

    private int GetStackLen()
    {
        System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace();
        System.Diagnostics.StackFrame[] frames = trace.GetFrames();
        if (frames == null)
        {
            return 0;
        }
        else
        {
            return frames.Length;
        }
    }

    public bool IsGenerateSuccess()
    {
        // Generation counts as successful only when every loaded room was placed.
        bool ret = m_nodeCount == m_listMapRoomTest.Count;
        return ret;
    }

    private string GetLuaTime()
    {
        return Util.CallMethod("GameMain", "GetSystemTime")[0].ToString();
    }
}
