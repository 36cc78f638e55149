/*
 * Editor-facing spawn marker. Load copies a DataSpawn's local position, rotation and point id onto
 * this transform. Apply, run every frame and from the context menu, writes the transform back into
 * the same DataSpawn object, so moving the marker edits that data directly.
 */
using System;
using UnityEngine;

/*
    怪物、玩家、出生点配置
*/
public class Spawn : MonoBehaviour
{
    public DataSpawn m_dataSpawn;
    public int m_PointId;

    public void Load(DataSpawn dataSpawn)
    {
        m_dataSpawn = dataSpawn;
        this.transform.localPosition = dataSpawn.m_position;
        this.transform.localRotation = dataSpawn.m_rotation;
        m_PointId = dataSpawn.m_PointId;
    }

    /// <summary>
    /// Runs every frame, so the transform keeps overwriting m_dataSpawn.
    /// </summary>
    void Update()
    {
        Apply();
    }

    void OnDrawGizmos()
    {
        Color nCor = Color.green;

        // Any sign without a case here keeps the default green.
        switch (m_dataSpawn.m_sign)
        {
            case DataSpawn.Type.Player:
                nCor = Color.green;
                break;

            case DataSpawn.Type.Monster:
                nCor = Color.blue;
                break;

            case DataSpawn.Type.Enemy:
                nCor = Color.red;
                break;
        }
        Gizmos.color = nCor;
        Gizmos.DrawSphere(transform.position, 0.2f);
    }

    [ContextMenu("Apply")]
    public void Apply()
    {
        m_dataSpawn.m_position = transform.localPosition;
        m_dataSpawn.m_rotation = transform.localRotation;
        m_dataSpawn.m_PointId = m_PointId;
    }
}
