// Stand-in for NGUI (the Unity UI plug-in): its helper functions and its real-time clock.
using System;
using System.Text;
using UnityEngine;

public static class NGUITools
{
    /// <summary>The first component of that type on the object or on one of its parents.</summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }

    public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

    /// <summary>Gives the object a box collider that covers its widgets, so that it can be tapped.</summary>
    public static BoxCollider AddWidgetCollider(GameObject go)
    {
        if (go == null) return null;
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box == null) box = go.AddComponent<BoxCollider>();
        UpdateWidgetCollider(go);
        return box;
    }

    /// <summary>Fits the object's box collider to the widgets on it and under it.</summary>
    public static void UpdateWidgetCollider(GameObject go)
    {
        BoxCollider box = go != null ? go.GetComponent<BoxCollider>() : null;
        if (box == null) return;
        bool any = false;
        Vector3 min = Vector3.zero, max = Vector3.zero;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>())
            foreach (Vector3 corner in w.localCorners)
            {
                Vector3 p = go.transform.InverseTransformPoint(w.transform.TransformPoint(corner));
                min = any ? new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z)) : p;
                max = any ? new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z)) : p;
                any = true;
            }
        box.center = (min + max) * 0.5f;
        box.size = new Vector3(max.x - min.x, max.y - min.y, 0f);
    }

    /// <summary>The text without NGUI's colour tags ([rrggbb] and [-]).</summary>
    public static string StripSymbols(string text)
    {
        if (string.IsNullOrEmpty(text)) return text ?? "";
        var sb = new StringBuilder(text.Length);
        for (int i = 0; i < text.Length; i++)
        {
            int close = text[i] == '[' ? text.IndexOf(']', i) : -1;
            if (close > i && IsSymbol(text.Substring(i + 1, close - i - 1))) { i = close; continue; }
            sb.Append(text[i]);
        }
        return sb.ToString();
    }

    static bool IsSymbol(string inner)
    {
        if (inner == "-") return true;
        if (inner.Length != 6) return false;
        foreach (char c in inner)
            if (!Uri.IsHexDigit(c)) return false;
        return true;
    }
}

/// <summary>Time that runs whatever Time.timeScale is.</summary>
public static class RealTime
{
    public static float time { get { return Time.realtimeSinceStartup; } }

    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
