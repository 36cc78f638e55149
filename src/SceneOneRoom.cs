/*
 * Holds a room's data so the editor can draw a small red sphere at each monster spawn point, and
 * exposes a call that rescans the active A* graph.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneOneRoom : MonoBehaviour
{
	private DataRoom m_DataRoom;
	
	void Start ()
	{}

	public void AstarScan()
	{
		AstarPath.active.Scan();
	}

	public void SetDataRoom(DataRoom dr)
	{
		m_DataRoom = dr;
	}

	void OnDrawGizmos()
	{
		if(null == m_DataRoom)
		{
			return;
		}

		Gizmos.color = Color.red;
		List<DataSpawn> arr = m_DataRoom.GetSpawns(DataSpawn.Type.Monster);
		for(int i=0; i<arr.Count; i++)
		{
			Gizmos.DrawSphere(arr[i].m_position, 0.1f);
		}
	}

	void Update2 ()
	{}
}
