// Stand-in for the Unity engine: the script messages Unity sends by name (Awake, OnEnable, Start, …) and
// SendMessage, found through reflection as Unity finds them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    static class Lifecycle
    {
        internal static bool Enabled(Component c) { return !c.destroyed && (!(c is Behaviour b) || b.enabled); }

        internal static void Call(Component c, string message)
        {
            if (c.destroyed || !(c is MonoBehaviour mb)) return;
            MethodInfo m = Messages.Find(c.GetType(), message, 0);
            if (m == null) return;
            try
            {
                if (m.Invoke(c, null) is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Awaken(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            Call(c, "Awake");
            if (c is Behaviour b && b.enabled && !c.destroyed) Call(c, "OnEnable");
        }

        internal static void HierarchyActiveChanged(GameObject go, bool active)
        {
            foreach (Transform t in ActiveSubtree(go.transform))
                foreach (Component c in t.gameObject.components.ToList())
                {
                    if (active)
                    {
                        if (!c.awoken) Awaken(c);
                        else if (c is Behaviour b && b.enabled) Call(c, "OnEnable");
                    }
                    else
                    {
                        if (c.awoken && c is Behaviour b && b.enabled) Call(c, "OnDisable");
                        if (c is MonoBehaviour mb) Coroutines.Stop(mb, r => true);
                    }
                }
        }

        static IEnumerable<Transform> ActiveSubtree(Transform t)
        {
            yield return t;
            foreach (Transform c in t.children.ToList())
                if (c.gameObject.activeSelf)
                    foreach (Transform d in ActiveSubtree(c)) yield return d;
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (!b.awoken) Awaken(b);
            else Call(b, enabled ? "OnEnable" : "OnDisable");
        }

        internal static void Destroyed(Component c)
        {
            if (c.awoken && c.gameObject.activeInHierarchy && c is Behaviour b && b.enabled) Call(c, "OnDisable");
            if (c.awoken) Call(c, "OnDestroy");
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                Coroutines.Stop(mb, r => true);
                Invokes.Cancel(mb, null);
            }
        }
    }

    static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>A method of that name with the given number of parameters, declared on the type or a base, any access.</summary>
        internal static MethodInfo Find(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (cache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethodDefinition);
            return cache[key] = found;
        }

        /// <summary>Calls the method by name with the value when it takes one, else with none; null when there is none.</summary>
        internal static object Invoke(MonoBehaviour target, string name, object value, bool startsRoutine)
        {
            MethodInfo m = Find(target.GetType(), name, 1);
            object[] args = null;
            if (m != null && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                args = new[] { value };
            else
                m = Find(target.GetType(), name, 0);
            if (m == null) return null;
            try
            {
                object result = m.Invoke(target, args);
                if (!startsRoutine && result is IEnumerator routine) target.StartCoroutine(routine);
                return result ?? (object)true;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return true;
            }
        }

        /// <summary>Unity's SendMessage: every script on the object with a method of that name; false when none has one.</summary>
        internal static bool Send(GameObject go, string name, object value)
        {
            // Unity's SendMessage, with its default that a receiver is required, logs an error
            // when no script has the method. This stub logs nothing and only returns false.
            if (go == null || !go.activeInHierarchy) return false;
            bool any = false;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                any |= Invoke(mb, name, value, false) != null;
            return any;
        }
    }
}
