// Plain stand-in for the A* Pathfinding Project 3.x API as the game uses it (the real package is not present).
// No navmesh search: a Seeker answers every request with the straight line from start to end, on a later frame.
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

public class AstarPath : MonoBehaviour
{
    public static AstarPath active;

    void Awake()
    {
        active = this;
    }

    void OnDestroy()
    {
        if (active == this)
        {
            active = null;
        }
    }

    // Graphs are not searched here, so there is nothing to build.
    public void Scan()
    {
    }
}

public class Seeker : MonoBehaviour
{
    private Path pending;
    private OnPathDelegate pendingCallback;
    private int pendingFrame;

    // Like A*, a seeker works on one path at a time: a new request replaces one still waiting, whose callback is never called.
    public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
    {
        pending = new ABPath { vectorPath = new List<Vector3> { start, end } };
        pendingCallback = callback;
        pendingFrame = Time.frameCount;
        return pending;
    }

    // The answer comes from the first Update of a frame after the request.
    void Update()
    {
        if (pending == null || Time.frameCount <= pendingFrame)
        {
            return;
        }
        Path p = pending;
        OnPathDelegate cb = pendingCallback;
        pending = null;
        pendingCallback = null;
        if (cb != null)
        {
            cb(p);
        }
    }
}

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public class Path
    {
        public List<Vector3> vectorPath;

        public bool error { get; set; }
    }

    public class ABPath : Path
    {
    }

    public class NavMeshGraph
    {
    }

    public static class AstarMath
    {
        public static float Clamp01(float a)
        {
            return a < 0f ? 0f : (a > 1f ? 1f : a);
        }

        // Where the point's projection falls on the line: 0 at lineStart, 1 at lineEnd (unclamped); 0 for a zero-length line.
        public static float NearestPointFactor(Vector3 lineStart, Vector3 lineEnd, Vector3 point)
        {
            Vector3 d = lineEnd - lineStart;
            float len2 = Vector3.Dot(d, d);
            return len2 == 0f ? 0f : Vector3.Dot(point - lineStart, d) / len2;
        }
    }
}
