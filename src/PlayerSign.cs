/*
 * Places and rotates a minimap marker from a tracked player's or teammate's world position. It can
 * also shift the marker's parent so the marker sits at the parent's origin.
 */
using UnityEngine;

using LuaInterface;

public class PlayerSign : MonoBehaviour
{
	//要确定跟随对象
	private Transform player;
	private Transform map;

    public bool m_bBigMinimap;//Ｔrue：有大地图（如果有多个就容易乱）　用于判断点不在大地图上下文模式内；false则相反
    public bool bComBattle;//是否竞技场。   true:竞技场
    private bool bCenter;
    public bool m_bPlayer = true;

	private float ratio = 8;     //比例按代码改
	
	// Use this for initialization
	void Start ()
	{
	}
	
	void FixedUpdate()
    {
		// The target is searched by name each fixed step until found; "map1" supplies the frame
		// positions are measured in.
		if (player == null)
        {
			if(m_bPlayer)
            {	
				GameObject obj = GameObject.Find("player");
				if(obj)
                {
					player = obj.transform;
					map = GameObject.Find("map1").transform;
				}
			}
            else
            {
				GameObject obj = GameObject.Find("teammate");
				if(obj)
                {
					player = obj.transform;
					map = GameObject.Find("map1").transform;
				}
			} 
		}
        else
        {
            if (bComBattle)
            {
			    // Marker Z turns opposite to the target's yaw with a 90 or 45 degree offset; yaw 0
			    // outside the arena gives -45.
			    transform.rotation = Quaternion.Euler(0,0,-(player.rotation.eulerAngles.y+90.0f));
            }
            else
            {
                transform.rotation = Quaternion.Euler(0, 0, -(player.rotation.eulerAngles.y + 45.0f));
            }
			Vector3 v = map.InverseTransformPoint(player.position);
			// Map-local x and z, scaled by 8, become marker x and y: local (2, 0, 3) gives (16,
			// 24, 0).
			transform.localPosition = new Vector3(v.x * ratio, v.z * ratio, 0);
            if (!m_bBigMinimap)
                setMinimapPos();
            else if (!bCenter)
            {
                bCenter = true;
                setMinimapPos();
            }
		}
    }

    private void setMinimapPos()
    {
        //不是竞技场，是大副本，地图进来要自动居中到玩家
        if (m_bPlayer)
            transform.parent.localPosition = -transform.localPosition;
    }
}
