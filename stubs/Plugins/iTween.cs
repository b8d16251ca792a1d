// Stand-in for iTween (the Unity tweening plug-in): MoveTo and RotateTo really move the object over time, along
// a path when given one (straight between its points), and send `oncomplete` by name when done; a new move (or
// turn) of an object replaces the one it is running. iTweenPath holds the named paths that a scene lays out.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, spring, easeInOutBack }

    Hashtable args;
    Vector3[] points;
    bool rotate, isLocal;
    float time, delay, elapsed;
    EaseType ease = EaseType.linear;

    /// <summary>The arguments as a table: a name, then its value, and so on.</summary>
    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return table;
        }
        for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Moves the object to "position" (or "x", "y", "z"), or along "path", in "time" or at "speed".</summary>
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }

    /// <summary>Turns the object to the Euler angles "rotation" (or "x", "y", "z") in "time" or at "speed".</summary>
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, true); }

    static void Launch(GameObject target, Hashtable args, bool rotate)
    {
        if (target == null) return;
        foreach (iTween old in target.GetComponents<iTween>())
            if (old.rotate == rotate)
            {
                old.enabled = false;
                Destroy(old);
            }
        var tween = target.AddComponent<iTween>();
        tween.args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
        tween.rotate = rotate;
        tween.Begin();
    }

    void Begin()
    {
        isLocal = args["islocal"] is bool local && local;
        Vector3 start = rotate ? (isLocal ? transform.localEulerAngles : transform.eulerAngles)
                               : (isLocal ? transform.localPosition : transform.position);
        if (!rotate && args["path"] is Vector3[] path && path.Length > 0)
        {
            points = new Vector3[path.Length + 1];
            points[0] = start;
            Array.Copy(path, 0, points, 1, path.Length);
        }
        else
        {
            object to = args[rotate ? "rotation" : "position"];
            Vector3 end = to is Transform t ? (rotate ? t.eulerAngles : t.position) : to is Vector3 v ? v : start;
            if (args.ContainsKey("x")) end.x = Number("x", end.x);
            if (args.ContainsKey("y")) end.y = Number("y", end.y);
            if (args.ContainsKey("z")) end.z = Number("z", end.z);
            points = new[] { start, end };
        }
        delay = Number("delay", 0f);
        time = args.ContainsKey("speed") && !args.ContainsKey("time") ? Length() / Number("speed", 1f) : Number("time", 1f);
        object easeArg = args["easetype"];
        if (easeArg is EaseType e) ease = e;
        else if (easeArg is string name) Enum.TryParse(name, true, out ease);
    }

    float Number(string key, float fallback)
    {
        object value = args[key];
        return value is IConvertible ? Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture) : fallback;
    }

    float Length()
    {
        float length = 0f;
        for (int i = 1; i < points.Length; i++) length += Vector3.Distance(points[i - 1], points[i]);
        return length;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        float t = time > 0f ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
        Apply(t >= 1f ? 1f : Ease(t));
        if (t < 1f) return;
        Destroy(this);
        var name = args["oncomplete"] as string;
        if (string.IsNullOrEmpty(name)) return;
        GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
        receiver.SendMessage(name, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
    }

    float Ease(float t)
    {
        switch (ease)
        {
            case EaseType.spring: return 1f - Mathf.Cos(t * Mathf.PI * 4.5f) * (float)Math.Exp(-6f * t);
            case EaseType.easeInOutBack:
                const float s = 1.70158f * 1.525f;
                t *= 2f;
                if (t < 1f) return 0.5f * t * t * ((s + 1f) * t - s);
                t -= 2f;
                return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
            default: return t;
        }
    }

    /// <summary>Places the object at the fraction f of the way, measured along the points.</summary>
    void Apply(float f)
    {
        Vector3 value = points[points.Length - 1];
        float along = f * Length();
        for (int i = 1; i < points.Length; i++)
        {
            float segment = Vector3.Distance(points[i - 1], points[i]);
            if (along <= segment)
            {
                value = segment > 0f ? points[i - 1] + (points[i] - points[i - 1]) * (along / segment) : points[i];
                break;
            }
            along -= segment;
        }
        if (rotate)
        {
            if (isLocal) transform.localEulerAngles = value; else transform.eulerAngles = value;
        }
        else if (isLocal) transform.localPosition = value;
        else transform.position = value;
    }
}

/// <summary>A named path of points laid out in a scene, for iTween to move along.</summary>
public class iTweenPath : MonoBehaviour
{
    static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    void OnEnable() { paths[pathName.ToLowerInvariant()] = this; }

    void OnDisable() { paths.Remove(pathName.ToLowerInvariant()); }

    /// <summary>The points of the path of that name, or null when no such path is placed.</summary>
    public static Vector3[] GetPath(string requestedName)
    {
        return paths.TryGetValue((requestedName ?? "").ToLowerInvariant(), out iTweenPath p) ? p.nodes.ToArray() : null;
    }
}
