/*
 * Reads one map's scene borders and NPC movement box from its DataTable row, and holds a slim
 * map-maker state with a reset step, a start-of-load step, and adapters that turn a Lua function
 * or a C# delegate into a load callback. Each MapManager property looks the row up again on every
 * read, so its value follows mapID at the moment of the call. For TMapMaker, resetData comes
 * before a new load; LoadMapProcess then copies the prepared rooms into the working list and
 * starts node ids at the base.
 */
using LuaFramework;
using UnityEngine;
using System.Collections.Generic;
using Debugger;

using BaseData;
using ICSharpCode.SharpZipLib.GZip;

namespace LuaFramework
{
    public class MapManager : LuaBehaviour
    {
        #region 属性

        public float xRange
        {
            get
            {
                return DataTable.GetMapInfo(mapID).m_fSceneBorderX;
            }
        }

        /// <summary>
        /// The table's Y border is returned as the Z range, so the table's second axis maps to
        /// world Z here.
        /// </summary>
        public float zRange
        {
            get
            {
                return DataTable.GetMapInfo(mapID).m_fSceneBorderY;
            }
        }

        public float NPCMinX
        {
            get
            {
                return DataTable.GetMapInfo(mapID).m_fNpcMinX;
            }
        }
        public float NPCMaxX
        {
            get
            {
                return DataTable.GetMapInfo(mapID).m_fNpcMaxX;
            }
        }

        /// <summary>
        /// Like zRange, the Z limits come from the table's Y fields.
        /// </summary>
        public float NPCMinZ
        {
            get
            {
                return DataTable.GetMapInfo(mapID).m_fNpcMinY;
            }
        }
        public float NPCMaxZ
        {
            get
            {
                return DataTable.GetMapInfo(mapID).m_fNpcMaxY;
            }
        }
        #endregion
    }

    /// <summary>
    /// Map-building state: rooms prepared for a load sit in m_listMapRoomTest, the working pool in
    /// m_listMapRoom, and node ids come from m_NodeIdBase and m_NodeIdAdd.
    /// </summary>
    class TMapMaker
    {
        #region 字段
        private List<TMapNode> m_childNodeList = new List<TMapNode>();          //所有子节点
        public TMapNode m_RootNode = null;

        public List<TMapRoom> m_listMapRoom = new List<TMapRoom>();
        public List<TMapRoom> m_listMapRoomTest = new List<TMapRoom>();

        public int m_mapCount = 0;

        public Dictionary<int, int> m_MapInfo = new Dictionary<int, int>();

        public List<int> m_RoomTableIdList = new List<int>();
        public List<TDataRoom> m_DataRoomList = new List<TDataRoom>();
        public Dictionary<TDataRoom, TMapRoom> m_MRDRDictionary = new Dictionary<TDataRoom, TMapRoom>();
        public int m_NodeIdBase = 1001;
        public int m_NodeIdAdd = 0;

        public Dictionary<RoomType, DoorType> m_RTDTDic = new Dictionary<RoomType, DoorType>();

        public string m_MapStyleName = string.Empty;
        private float m_SceneRotationAngle = 0;         //设置设计房间里面的出生点转到门的位置，会有角度差，计算内部生成物品层的时候，需要把此角度差归0

        public bool m_IsUseRestoreMap = false;

        private DelegateLoadMap m_delegateLoadMap = null;       //外部回调加载地图
        #endregion

        #region public方法
        /// <summary>
        /// Empties every list and dictionary and puts the id counters back to 1001 and 0;
        /// m_MapStyleName becomes null, not empty.
        /// </summary>
        public void resetData()
        {
            m_listMapRoom.Clear();
            m_listMapRoomTest.Clear();

            m_childNodeList.Clear();
            m_RootNode = null;

            m_mapCount = 0;
            m_MapInfo.Clear();
            m_DataRoomList.Clear();
            m_MRDRDictionary.Clear();

            m_NodeIdBase = 1001;
            m_NodeIdAdd = 0;

            m_MapStyleName = null;

            m_RTDTDic.Clear();
        }

        /// <summary>
        /// Copies the prepared rooms into the working pool and sets the next node id to the base,
        /// so the first node created gets 1001 after resetData.
        /// </summary>
        public void LoadMapProcess()
        {

            m_listMapRoom.Clear();
            foreach (var item in m_listMapRoomTest)
            {
                m_listMapRoom.Add(item);
            }

            m_NodeIdAdd = m_NodeIdBase;
        }

        public void InitMapRoomList()
        {
            m_listMapRoomTest.Clear();
        }

        public MapNode Make()
        {
            return null;
        }
        #endregion

        #region delegate
        public delegate void DelegateFunc(bool bSuc);
        public delegate void DelegateLoadMap(bool bSuc);

        /// <summary>
        /// Wraps a Lua function so Lua code can supply the load callback; the lambda captures func
        /// and forwards the success flag to it.
        /// </summary>
        public static DelegateLoadMap LoadMapDelegate(LuaInterface.LuaFunction func)
        {

            DelegateLoadMap d1 = (bool bSuc) =>
            {
                func.Call(bSuc);
            };
            return d1;
        }

        /// <summary>
        /// Same adapter for a C# DelegateFunc.
        /// </summary>
        public static DelegateLoadMap LoadMapDelegate2(DelegateFunc func)
        {

            DelegateLoadMap d1 = (bool bSuc) =>
            {
                func(bSuc);
            };
            return d1;
        }
        #endregion
    }
}
