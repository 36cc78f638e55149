/*
 * Trigger on a room's child that reports the room's node id to Lua when the player is inside. It
 * does this once per entry, and it does nothing in a PVX battle.
 */
using UnityEngine;

public class RoomTrigger : MonoBehaviour
{
    /// <summary>
    /// -1 means the player is not currently inside. Any other value is the node id already
    /// reported.
    /// </summary>
    private int m_CurNodeId = -1;

    void Awake()
    {
        m_CurNodeId = -1;
    }

    void OnTriggerStay(Collider collider)
    {
        if (LevelBattle.getInstance().PVX_BATTLE)
        {
            return;
        }
        // OnTriggerStay fires every physics step, so this guard limits the Lua call to the first
        // one after each entry.
        if (m_CurNodeId == -1)
        {
            if (collider.tag == "Player" || collider.gameObject.layer == LayerMask.NameToLayer("Player"))
            {
                // The Room component must be on this trigger's parent; without it, an error is
                // logged and nothing is set.
                Room roomCpt = transform.parent.gameObject.GetComponent<Room>();
                if (roomCpt == null)
                {
                    GameLogger.LogError("RoomTrigger::OnTriggerStay() error: not find Room Component!");
                    return;
                }
                m_CurNodeId = roomCpt.m_NodeId;
                // With a restored map and no room id yet (0), the player's room id is filled in
                // from this node's data room id.
                if (LevelBattle.getInstance().m_mapMaker.m_IsUseRestoreMap && LevelBattle.getInstance().m_playerController.m_roomId == 0)
                {
                    int dataRoomId = LevelBattle.getInstance().m_mapMaker.GetDataRoomIdByNodeId(m_CurNodeId);
                    LevelBattle.getInstance().m_playerController.m_roomId = dataRoomId;
                }
                LuaFramework.Util.CallMethod("Battle", "SetMapNodeId", new object[] { m_CurNodeId });
            }
        }
    }
    /// <summary>
    /// Resetting to -1 lets the next stay report the node again when the player comes back.
    /// </summary>
    void OnTriggerExit(Collider collider)
    {
        if (LevelBattle.getInstance().PVX_BATTLE)
        {
            return;
        }
        if (collider.tag == "Player" || collider.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            m_CurNodeId = -1;
        }
    }
}
