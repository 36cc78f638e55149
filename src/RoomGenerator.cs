/*
 * A nested placement record holding a prefab plus its position, rotation and scale, and a private
 * list typed for those records; the class has no methods.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomGenerator : MonoBehaviour
{
    private List<InstantiatePrefab> m_listInstantiatePrefab;

    public class InstantiatePrefab
    {
        public GameObject m_prefab;
        public Vector3 m_position;
        public Quaternion m_rotation;
        public Vector3 m_scale;
    }
}
