// Small working replacement of NGUI's helpers (library not present): BetterList, ByteReader, EventDelegate, RealTime, NGUIMath.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class BetterList<T>
{
    public T[] buffer = new T[8];
    public int size = 0;

    public void Add(T item)
    {
        if (size == buffer.Length)
        {
            System.Array.Resize(ref buffer, buffer.Length * 2);
        }
        buffer[size++] = item;
    }
}

// Reads "key = value" lines (UTF-8, BOM skipped); empty lines and lines starting with "//" are skipped, "\n" in a value becomes a newline.
public class ByteReader
{
    string mText;

    public ByteReader(byte[] bytes)
    {
        mText = bytes == null ? "" : new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF');
    }

    public Dictionary<string, string> ReadDictionary()
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        foreach (string raw in mText.Split('\n'))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("//"))
            {
                continue;
            }
            int eq = line.IndexOf('=');
            if (eq < 0)
            {
                continue;
            }
            string key = line.Substring(0, eq).Trim();
            dict[key] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
        }
        return dict;
    }
}

// A delegate calls its C# callback, or else (set in a prefab: "target" a component of the prefab, "methodName" the name
// of its method without parameters) that method of the target while the target exists; Instantiate copies target and
// methodName but not the callback, as Unity serializes them. Two EventDelegates are equal as in NGUI: same target
// MonoBehaviour and method name. A callback whose target is not a MonoBehaviour (a lambda, a Lua function) is a raw
// delegate with neither, so all raw EventDelegates are equal.
[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;
    Callback mCallback;

    EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        mCallback = call;
        target = call == null ? null : call.Target as MonoBehaviour;
        methodName = target == null ? null : call.Method.Name;
    }

    internal void Execute()
    {
        if (mCallback != null)
        {
            mCallback();
        }
        else if (target != null)
        {
            ((Callback)System.Delegate.CreateDelegate(typeof(Callback), target, methodName))();
        }
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (EventDelegate del in list.ToArray())
        {
            if (del != null)
            {
                del.Execute();
            }
        }
    }

    public override bool Equals(object obj)
    {
        EventDelegate other = obj as EventDelegate;
        return other != null && ReferenceEquals(other.target, target) && other.methodName == methodName;
    }

    public override int GetHashCode()
    {
        return methodName == null ? 0 : methodName.GetHashCode();
    }
}

public static class RealTime
{
    public static float deltaTime
    {
        get { return Time.unscaledDeltaTime; }
    }

    internal static float time
    {
        get { return Time.realtimeSinceStartup; }
    }
}

public static class NGUIMath
{
    // Frame-rate independent approach: the remaining distance shrinks by exp(-strength * deltaTime).
    public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
    {
        if (deltaTime > 1f)
        {
            deltaTime = 1f;
        }
        float t = 1f - (float)System.Math.Exp(-strength * deltaTime);
        return from + (to - from) * t;
    }
}
