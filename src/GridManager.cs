/*
 * Builds a floor of m_Width by m_Height clones of an asynchronously loaded cell prefab and answers
 * placement queries on it. Cells live in m_GridList in row-major order, index = y * m_Width + x,
 * with x growing along +X and y along -Z from the root transform. Awake starts the load; the
 * callback spawns cells over several frames, positions them, sets alpha 0, sets IsInited and
 * notifies HomeEntityManager, and most queries index m_GridList so they expect that sequence to
 * have finished. Occupancy lives in each cell's HomeGrid as a used flag plus owner uniid, written
 * by SetUsed and SetUnused and read by IsAllFree and the free-spot searches.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// Integer cell coordinate pair; GetGridIdByPos puts the row along -Z into y.
/// </summary>
public struct IntVector2
{
    public int x;
    public int y;

    public IntVector2(int _x, int _y) { x = _x; y = _y; }
    public static IntVector2 zero = new IntVector2(0, 0);
};

public class GridManager : MonoBehaviour
{
    //格子行和列
    public int m_Width = 40;
    public int m_Height = 40;
    /// <summary>
    /// Computed once in Awake from the inspector-set width and height; later edits to either are
    /// not reflected in it.
    /// </summary>
    private int m_GridCount = 0;
    private string m_GridPath = "JiaYuan/Arts/Grid";
    private List<GameObject> m_GridList = new List<GameObject>();
    /// <summary>
    /// Side length of one cell in local units, used by the position setters; the four-argument
    /// GetPositionGrid and GetGridIdByPos treat cells as one unit wide instead.
    /// </summary>
    private float m_GridWidth = 1.0f;

    public static GridManager Instance = null;
    public bool IsInited = false;

    void Awake()
    {
        Instance = this;        
        IsInited = false;
        m_GridCount = m_Width * m_Height;

        AssetManager.Instance.LoadAssetAsync(m_GridPath, OnLoadOriginGrid);
    }

    public Vector3 GetPositionGrid(int x, int y)
    {
        if (x >= m_Width || y >= m_Height)
        {
            Debug.LogError("GetPositionGrid() error: x >= m_Width || y >= m_Height, x:" + x + "   y:" + y);
            return Vector3.zero;
        }

        // Reads the spawned cell's transform, so it needs _RealInit to have filled m_GridList.
        int id = y * m_Width + x;
        return m_GridList[id].transform.position;
    }

    /// <summary>
    /// 返回网格的的左下角坐标
    /// </summary>
    public Vector3 GetPositionGrid(int x, int y, int entityW, int entityH)
    {
        if (x >= m_Width || y >= m_Height)
        {
            Debug.LogError("GetPositionGrid() error: x >= m_Width || y >= m_Height, x:" + x + "   y:" + y);
            return Vector3.zero;
        }

        // Computed from the root transform rather than cell objects: the result is the centre of
        // an entityW by entityH footprint whose first cell is (x, y). With the root at the origin,
        // x=4, y=2 and a 2 by 3 entity, it gives (5, 0, -3.5).
        Vector3 allPos = this.transform.position;
        float w = (float)entityW / 2.0f;
        float h = (float)entityH / 2.0f;
        Vector3 pos = new Vector3(allPos.x + x + w, allPos.y, allPos.z - y - h);
        return pos;
    }

    public void SetUsedCenter(int x, int y, int width, int height)
    {
        if (x >= m_Width || y >= m_Height)
        {
            Debug.LogError("SetUsed() error: x >= m_Width || y >= m_Height, x:" + x + "   y:" + y);
            return;
        }

        // Integer halving centres odd sizes exactly and shifts even sizes one cell toward lower
        // indices: x=5 with width 3 covers columns 4..6, with width 4 covers 3..6. The caller must
        // keep the whole footprint inside the grid, since only x and y are bounds-checked.
        List<int> idList = new List<int>();
        //左下角开始是0,0
        int left = x - width / 2;
        int top = y - height / 2;
        for (int i = top; i < top + height; i++)
        {
            for (int j = left; j < left + width; j++)
            {
                idList.Add(i * m_Width + j);
            }
        }
        foreach (int id in idList)
        {
            // Hides the cell objects instead of marking HomeGrid occupancy, so IsAllFree still
            // treats these cells as free.
            m_GridList[id].SetActive(false);
        }
    }
    //首次把地图加载到不可达区域
    public int[] SetUsed(int x, int y, int width, int height, int uniid)
    {
        if (x >= m_Width || y >= m_Height)
        {
            Debug.LogError("SetUsedLeftTop() error: x >= m_Width || y >= m_Height, x:" + x + "   y:" + y);
            return null;
        }

        // (x, y) is the first corner here, not the centre: x=3, y=2, width=2, height=1 on a
        // 40-wide grid marks ids 83 and 84 and returns them.
        List<int> idList = new List<int>();
        //左下角开始是0,0
        int left = x;
        int top = y;
        for (int i = top; i < top + height; i++)
        {
            for (int j = left; j < left + width; j++)
            {
                idList.Add(i * m_Width + j);
            }
        }

        foreach (int id in idList)
        {
            HomeGrid g = m_GridList[id].GetComponent<HomeGrid>();
            // Records uniid as owner so SetGridsAlphaNotUsed and IsRaycastObjUsedNotSelf can tell
            // this entity's cells from other entities' cells.
            g.SetIsUsed(true, uniid);
        }

        return idList.ToArray();
    }
    //保存建类型位置时使用 左下角的坐标
    public int[] SetUnused(int x, int y, int width, int height, int uniid)
    {
        if (x >= m_Width || y >= m_Height)
        {
            Debug.LogError("SetUsedLeftTop() error: x >= m_Width || y >= m_Height, x:" + x + "   y:" + y);
            return null;
        }

        // Same footprint walk as SetUsed, so the same arguments return the same ids and clear the
        // flags SetUsed set.
        List<int> idList = new List<int>();
        //左下角开始是0,0
        int left = x;
        int top = y;
        for (int i = top; i < top + height; i++)
        {
            for (int j = left; j < left + width; j++)
            {
                idList.Add(i * m_Width + j);
            }
        }

        foreach (int id in idList)
        {
            HomeGrid g = m_GridList[id].GetComponent<HomeGrid>();
            g.SetIsUsed(false, uniid);
        }

        return idList.ToArray();
    }

    IEnumerator _RealInit(string name, Object obj)
    {
        int i =0;
        while (i < m_GridCount)
        {
            GameObject cloneObj = Instantiate(obj, transform) as GameObject;
            cloneObj.name = "Grid" + i;
            m_GridList.Add(cloneObj);
            // Yields one frame after each hundredth clone, starting with the first, so 1600 cells
            // spread over 16 frames instead of stalling one.
            if (i % 100 == 0)
            {
                yield return 0;
            }
            i++;
        }
        // The short waits put cell creation, layout and the HomeEntityManager notice in different
        // frames; IsInited turns true only after positions and alpha are set.
        yield return new WaitForSeconds(0.1f);
        SetGridsPosition();
        SetGridsAlpha(0.0f);
        IsInited = true;
        yield return new WaitForSeconds(0.1f);
        HomeEntityManager.Instance.OnGridMngInited();
    }

    void OnLoadOriginGrid(string name, Object obj)
    {
        if (null == obj)
        {
            GameLogger.LogError("OnLoadOriginGrid() null == obj");
            return;
        }

        // Spawning runs in a coroutine so the load callback returns at once; a null asset leaves
        // IsInited false and no cells spawned.
        StartCoroutine(_RealInit(name, obj));
    }

    void OnLoadOriginGrid2(string name, Object obj)
    {
        if (null == obj)
        {
            return;
        }

        // Single-frame variant of the spawn path; if HomeEntityManager has no instance yet, the
        // notice is deferred 0.5 s through TimerManager.self, which must exist then.
        for (int i = 0; i < m_GridCount; i++)
        {
            GameObject cloneObj = Instantiate(obj, transform) as GameObject;
            // Stops at the first failed clone, leaving IsInited false and the grid partly filled.
            if (null == cloneObj)
            {
                return;
            }
            cloneObj.name = "Grid" + i;
            m_GridList.Add(cloneObj);
        }

        SetGridsPosition();
        SetGridsAlpha(0.0f);
        IsInited = true;

        if (HomeEntityManager.Instance == null)
        {
            BRABEDEX.TimerManager.self.AddOneTimer(0.5f, (object[] args) =>
            {
                HomeEntityManager.Instance.OnGridMngInited();
            });
        }
        else
        {
            HomeEntityManager.Instance.OnGridMngInited();
        }
    }

    public void OnGridInited()
    {
        HomeEntityManager.Instance.AddEntity("JiaYuan/Entity/jycj_dxgt_01");
    }

    void SetGridsPosition()
    {
        // Cell centres sit half a cell in from the root corner: with m_GridWidth 1, row 3 column 2
        // lands at local (2.5, 0, -3.5).
        float half = m_GridWidth / 2.0f;
        for (int i = 0; i < m_Height; i++)
        {
            for (int j = 0; j < m_Width; j++)
            {
                GameObject obj = m_GridList[i * m_Width + j];
                obj.transform.localPosition = new Vector3(half + j * m_GridWidth, 0.0f, -(half + i * m_GridWidth));
            }
        }
    }

    IEnumerator SetGridsPositionYield()
    {
        float half = m_GridWidth / 2.0f;
        for (int i = 0; i < m_Height; i++)
        {
            for (int j = 0; j < m_Width; j++)
            {
                GameObject obj = m_GridList[i * m_Width + j];
                obj.transform.localPosition = new Vector3(half + j * m_GridWidth, 0.0f, -(half + i * m_GridWidth));
            }
        }
        // All the work happens before this single yield, so the whole layout still runs in one
        // frame.
        yield return 0;
    }

    public void SetGridsAlpha(float f)
    {
        for (int i = 0; i < m_GridList.Count; i++)
        {
            HomeGrid g = m_GridList[i].GetComponent<HomeGrid>();
            if (g != null)
            {
                g.SetAlpha(f);
            }
        }
    }
    IEnumerator SetGridsAlphaYield(float f)
    {
        for (int i = 0; i < m_GridList.Count; i++)
        {
            HomeGrid g = m_GridList[i].GetComponent<HomeGrid>();
            if (g != null)
            {
                g.SetAlpha(f);
            }
        }
        yield return 0;
    }

    public void SetGridsAlphaNotUsed(float f, int uniid)
    {
        for (int i = 0; i < m_GridList.Count; i++)
        {
            HomeGrid g = m_GridList[i].GetComponent<HomeGrid>();
            if (g != null)
            {
                // Lights free cells and cells owned by uniid, leaving cells owned by other
                // entities unchanged.
                if (!g.GetIsUsed() || g.GetUniid() == uniid)
                {
                    g.SetAlpha(f);
                }
            }
        }
    }

    void OnDestroy()
    {
        AssetManager.Instance.UnloadAsset(m_GridPath);
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(this.transform.position, 0.5f);
    }

    void LateUpdate2()
    {
    }

    //获取一个大于建筑大小的空位
    public bool GetFreeGrids(int iWidth, int iHeight, out int x, out int z)
    {
        // Scans row by row from (0, 0) and returns the first corner whose footprint fits; on
        // false, x and z stay 0.
        x = 0;
        z = 0;

        for (int i = 0; i < m_Height; i++)
        {
            for (int j = 0; j < m_Width; j++)
            {
                if (IsAllFree(j, i, iWidth, iHeight))
                {
                    x = j;
                    z = i;
                    return true;
                }
            }
        }

        return false;
    }
    //获取一个大于建筑大小的空位
    public bool GetFreeGridsByRandom(int iWidth, int iHeight, out int x, out int z)
    {
        // Collects every fitting corner so the pick below is uniform over them; Random.Range with
        // int bounds excludes the upper value, so rand is always a valid index.
        List<Vector2> freeList = new List<Vector2>();
        for (int i = 0; i < m_Height; i++)
        {
            for (int j = 0; j < m_Width; j++)
            {
                if (IsAllFree(j, i, iWidth, iHeight))
                {
                    freeList.Add(new Vector2(j, i));
                }
            }
        }

        if (freeList.Count > 0)
        {
            int rand = Random.Range(0, freeList.Count);
            x = (int)freeList[rand].x;
            z = (int)freeList[rand].y;
            return true;
        }

        x = 0;
        z = 0;
        return false;
    }


    bool IsInRange(int x, int z)
    {
        return x >= 0 && z >= 0 && x < m_Width && z < m_Height;
    }

    //传入左下角坐标
    public bool IsAllFree(int x, int z, int iWidth, int iHeight)
    {
        // The footprint extends toward higher x and z from (x, z); any cell past the edge rejects
        // it, so x=39 with width 2 on a 40-wide grid returns false. Zero or negative sizes are
        // rejected too.
        if (!IsInRange(x, z))
        {
            return false;
        }

        if (iWidth < 1 || iHeight < 1)
        {
            return false;
        }

        for (int i = z; i < z + iHeight; ++i)
        {
            for (int j = x; j < x + iWidth; ++j)
            {
                if (!IsInRange(j, i))
                {
                    return false;
                }

                int id = i * m_Width + j;
                // Runs GetComponent per cell on each call and needs m_GridList to hold all cells.
                HomeGrid g = m_GridList[id].GetComponent<HomeGrid>();
                if (g.GetIsUsed())
                {
                    return false;
                }
            }
        }

        return true;
    }

    public GameObject GetGridObjById(int id)
    {
        if (id < m_GridCount)
        {
            return m_GridList[id];
        }
        return null;
    }

    public IntVector2 GetGridIdByPos(Vector3 pos/*世界坐标*/, int width, int height)
    {
        // Inverts the four-argument GetPositionGrid by removing half the footprint: the centre (5,
        // 0, -3.5) from x=4, y=2 with a 2 by 3 entity gives sub (4, 0, -2), so the result is (4,
        // 2). The int cast truncates toward zero and Abs drops the sign of the -Z offset.
        Vector3 center = this.transform.position;
        float theWidth = (float)width / 2.0f;
        float theHeight = (float)height / 2.0f;
        Vector3 sub = (pos - center);
        sub.Set(sub.x - theWidth, sub.y, sub.z + theHeight);
        IntVector2 outPos = IntVector2.zero;
        outPos.x = System.Math.Abs((int)(sub.x));
        outPos.y = System.Math.Abs((int)(sub.z));
        return outPos;
    }

    public bool IsRaycastObjUsedNotSelf(Vector3 pos, int uniid,LayerMask layer)
    {
        GameObject obj;
        // Only FloorTile hits count; a hit cell that is unused or owned by this uniid reports
        // false.
        if (RaycastObj(out obj,pos,layer))
        {
            HomeGrid g = obj.GetComponent<HomeGrid>();
            if (null != g)
            {
                if (g.GetIsUsed() && uniid != g.GetUniid())
                {
                    return true;
                }
            }
            else
            {
                Debug.LogError("IsRaycastObjUsedNotSelf() error: HomeGrid is null!");
            }
        }

        return false;
    }

    public bool RaycastObj(out GameObject outObj, Vector3 origin,LayerMask layer)
    {
        outObj = null;
        RaycastHit lHit;
        // Casts straight up, so origin must lie below the cell colliders and within 20 units of
        // them.
        Vector3 direction = new Vector3(0f, 1f, 0f);
        if (Physics.Raycast(origin, direction, out lHit, 20f, layer))
        {
            // Physics.Raycast reports the nearest hit, so a non-FloorTile collider admitted by the
            // mask gives false even if a tile lies farther along the ray.
            if (lHit.collider.gameObject.layer == LayerMask.NameToLayer("FloorTile"))
            {
                outObj = lHit.collider.gameObject;
                return true;
            }
            else
            {
                outObj = null;
            }
        }
        return false;
    }
}
