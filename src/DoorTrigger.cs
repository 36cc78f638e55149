/*
 * Sits on a door's trigger volume. A monster entering it is told to fall back, and a player
 * leaving it is assigned to the room on the side they exited toward. The server is told only when
 * that room actually changes.
 */
using UnityEngine;

public class DoorTrigger : MonoBehaviour
{	
	void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "Monster" || collider.gameObject.layer == LayerMask.NameToLayer("Monster"))
        {
            MonsterController ctrller = collider.GetComponent<MonsterController>();
            if (ctrller != null)
            {
                ctrller.m_baseAi.doFallback();
            }
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (collider.tag == "Player" || collider.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            // The player's position in the door's local space gives the exit side, and a positive
            // z means the forward side; for example, local (0, 0, 2) selects the parent room.
            Vector3 directionVector = Vector3.Normalize(transform.InverseTransformPoint(collider.transform.position));
            Vector3 planeVector = Vector3.Cross(transform.forward, directionVector);

            if (directionVector.z > 0)
            {
                Actor player = LevelBattle.getInstance().m_playerController;
                int parentRoomId = GetComponentInParent<DoorManager>().m_ParentRoomId;
                // Skipping an unchanged room means that stepping back out on the same side sends
                // nothing to the server.
                if (player.m_roomId != parentRoomId)
                {
                    player.m_roomId = parentRoomId;
                    MapMaker map = LevelBattle.getInstance().m_mapMaker;
                    int nodeId = map.GetNodeIdByDataRoomId(player.m_roomId);
                    player.sendEnterRoom2Server(nodeId);
                }
            }
            else
            {
                Actor player = LevelBattle.getInstance().m_playerController;
                int roomId = GetComponentInParent<DoorManager>().m_RoomId;
                if (player.m_roomId != roomId)
                {
                    player.m_roomId = roomId;
                    MapMaker map = LevelBattle.getInstance().m_mapMaker;
                    int nodeId = map.GetNodeIdByDataRoomId(player.m_roomId);
                    player.sendEnterRoom2Server(nodeId);
                }
            }
        }
    }
}
