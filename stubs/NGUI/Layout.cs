// Small working replacement of NGUI's layout helpers (library not present): UIGrid, UITable, NGUITools.
// Grids and tables place their active children at Start and on the next Update after repositionNow is set.
using System.Collections.Generic;
using UnityEngine;

// The base UIGrid and UITable share (see above).
public abstract class UILayout : MonoBehaviour
{
    public bool repositionNow;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            Reposition();
        }
    }

    public abstract void Reposition();
}

// Cells of cellWidth x cellHeight from the top-left, maxPerLine per line (0: one line); Vertical fills columns first.
public class UIGrid : UILayout
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    public override void Reposition()
    {
        repositionNow = false;
        int x = 0;
        int y = 0;
        foreach (Transform child in NGUITools.ActiveChildren(transform))
        {
            float z = child.localPosition.z;
            child.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}

// Rows of `columns` children (0: one row); a column is as wide as its widest child widget, a row as high as its highest,
// each cell padded by padding on every side. onReposition is called after each layout.
public class UITable : UILayout
{
    public delegate void OnReposition();

    public int columns = 0;
    public Vector2 padding = Vector2.zero;
    public OnReposition onReposition;

    public override void Reposition()
    {
        repositionNow = false;
        List<Transform> list = NGUITools.ActiveChildren(transform);
        int cols = columns > 0 ? columns : Mathf.Max(1, list.Count);
        float[] colWidth = new float[cols];
        float[] rowHeight = new float[(list.Count + cols - 1) / cols];
        for (int i = 0; i < list.Count; ++i)
        {
            UIWidget w = list[i].GetComponent<UIWidget>();
            colWidth[i % cols] = Mathf.Max(colWidth[i % cols], w != null ? w.width : 0f);
            rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], w != null ? w.height : 0f);
        }
        float y = 0f;
        for (int r = 0; r < rowHeight.Length; ++r)
        {
            float x = 0f;
            for (int c = 0; c < cols && r * cols + c < list.Count; ++c)
            {
                Transform t = list[r * cols + c];
                t.localPosition = new Vector3(x + padding.x, y - padding.y, t.localPosition.z);
                x += colWidth[c] + padding.x * 2f;
            }
            y -= rowHeight[r] + padding.y * 2f;
        }
        if (onReposition != null)
        {
            onReposition();
        }
    }
}

public static class NGUITools
{
    // A new child of go holding a T of 100 x 100; depth int.MaxValue means one above the highest widget under go.
    public static T AddWidget<T>(GameObject go, int depth = int.MaxValue) where T : UIWidget
    {
        if (depth == int.MaxValue)
        {
            depth = 0;
            foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>())
            {
                depth = Mathf.Max(depth, w.depth + 1);
            }
        }
        GameObject child = new GameObject(typeof(T).Name);
        child.layer = go.layer;
        Transform t = child.transform;
        t.parent = go.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        T widget = child.AddComponent<T>();
        widget.width = 100;
        widget.height = 100;
        widget.depth = depth;
        return widget;
    }

    // The children leave t at once and are destroyed at the end of the frame.
    public static void DestroyChildren(Transform t)
    {
        while (t.childCount > 0)
        {
            Transform child = t.GetChild(0);
            child.parent = null;
            Object.Destroy(child.gameObject);
        }
    }

    public static T FindInParents<T>(Transform trans) where T : Component
    {
        for (Transform t = trans; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
        }
        return null;
    }

    public static void MarkParentAsChanged(GameObject go)
    {
        foreach (UIRect rect in go.GetComponentsInChildren<UIRect>())
        {
            rect.ParentHasChanged();
        }
    }

    internal static List<Transform> ActiveChildren(Transform t)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < t.childCount; ++i)
        {
            if (t.GetChild(i).gameObject.activeSelf)
            {
                list.Add(t.GetChild(i));
            }
        }
        return list;
    }
}
