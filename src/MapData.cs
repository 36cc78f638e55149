/*
 * Plain data holder for a map's scene borders, measured from the spawn origin, and the X and Z
 * limits of NPC movement.
 */
using UnityEngine;
using BaseData;

public class MapData
{
    public float fSceneBorderX = 0;                       //长度（以出生点为原点计算）（地图的边界，出界后会自动拉回）
    public float fSceneBorderY = 0;                       //宽度（地图的边界，出界后会自动拉回）

    public float fNpcMinX = 0;                            //NPC移动的最小值X
    public float fNpcMaxX = 0;                            //NPC移动的最大值X
    public float fNpcMinZ = 0;                              //NPC移动的最小值Z
    public float fNpcMaxZ = 0;                            //NPC移动的最大值Z
}
