/*
 * Gizmo marker that draws a sphere at its position, green for Player, blue for Monster.
 */
using System;
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    public enum Type
    {
        Player, Monster, Count
    }
    public SpawnPoint.Type m_type;

    void OnDrawGizmos()
    {
        Color nCor = Color.green;

        // Count has no case, so it draws in the default green.
        switch (m_type)
        {
            case Type.Player:
                nCor = Color.green;
                break;

            case Type.Monster:
                nCor = Color.blue;
                break;
        }
        Gizmos.color = nCor;
        Gizmos.DrawSphere(transform.position, 0.2f);
    }
}
