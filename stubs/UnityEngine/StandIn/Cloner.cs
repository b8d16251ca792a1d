// Stand-in for the Unity engine: Instantiate's copy of an object tree. As Unity's serializer does, it copies the
// serialized fields (public or [SerializeField], not [NonSerialized]; every field of an engine or plug-in stand-in),
// points references inside the copied tree at the copies, and then wakes the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    static class Cloner
    {
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // An original that is neither a GameObject nor a Component comes back as the same
            // object. Unity makes a copy of such an object, for example a ScriptableObject.
            if (source == null) return original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source.transform, map).gameObject;
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            copy.activeSelfValue = source.activeSelf;
            if (copy.activeInHierarchy) Lifecycle.HierarchyActiveChanged(copy, true);
            return map[original];
        }

        static Transform CloneTree(Transform source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { activeSelfValue = false };
            map[source.gameObject] = go;
            Transform t = go.transform;
            map[source] = t;
            t.localPosition = source.localPosition;
            t.localRotation = source.localRotation;
            t.localScale = source.localScale;
            foreach (Component c in source.gameObject.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.gameObject = go;
                go.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.children)
            {
                Transform childCopy = CloneTree(child, map);
                childCopy.SetParent(t);
                childCopy.gameObject.activeSelfValue = child.gameObject.activeSelf;
            }
            go.tag = source.gameObject.tag;
            go.layer = source.gameObject.layer;
            return t;
        }

        static bool IsStandIn(Type t)
        {
            string a = t.Assembly.GetName().Name;
            return a == "UnityEngine" || a == "Plugins";
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly &&
                        (f.IsPublic || f.IsDefined(typeof(SerializeField), false) || IsStandIn(t)))
                        yield return f;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(type))
            {
                object value = f.GetValue(from);
                if (TryCopy(value, f.FieldType, map, out object copied)) f.SetValue(to, copied);
            }
        }

        static bool TryCopy(object value, Type declared, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            if (value == null) return !declared.IsValueType;
            if (value is Object o) { copy = map.TryGetValue(o, out Object m) ? m : o; return true; }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || value is decimal) return true;
            if (value is Array array)
            {
                Type element = type.GetElementType();
                Array result = Array.CreateInstance(element, array.Length);
                for (int i = 0; i < array.Length; i++)
                    if (TryCopy(array.GetValue(i), element, map, out object e)) result.SetValue(e, i);
                copy = result;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.GetGenericArguments()[0];
                var result = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                    result.Add(TryCopy(item, element, map, out object e) ? e : null);
                copy = result;
                return true;
            }
            if (type.IsValueType) return true;
            if (!type.IsDefined(typeof(SerializableAttribute), false)) return false;
            // Unity's serializer makes the copy without a constructor when the class has no parameterless one.
            copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, copy, type, map);
            return true;
        }
    }
}
