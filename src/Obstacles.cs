/*
 * Registers each obstacle in the battle's shared obstacle list for its lifetime, adding it in
 * Awake and removing it in OnDestroy. InRange tests points against a sphere of radius Radious.
 */
using UnityEngine;
using System.Collections.Generic;

public class Obstacles : MonoBehaviour
{
    public static float Offset = 0.1f;

    public ObstacleTarget mTarget;
    public float Radious = 1.0f;

    void Awake()
    {
        LevelBattle.getInstance().obstacleList.Add(this);
    }



    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void CheckState()
    {
       
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, Radious);
    }

    void OnDestroy()
    {
         LevelBattle.getInstance().obstacleList.Remove(this);
    }

    /// <summary>
    /// The test is strict: with Radious 1, a point exactly 1 away counts as outside.
    /// </summary>
    public bool InRange(Vector3 worldPos)
    {
        return Vector3.Distance(transform.position, worldPos) < Radious;
    }
}
