// Stand-in for the Unity engine: the Java bridge. AndroidJavaClass(name) reaches the C# class whose full name is
// that Java name, and an AndroidJavaObject a C# object; UnityPlayer.UnitySendMessage delivers a message to an
// object by name on the next frame.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Reflection stands in for JNI: Java class names resolve to loaded C# types, and calls go to
    /// C# methods by name.
    /// </summary>
    public delegate void AndroidJavaRunnable();

    /// <summary>A Java object: here a C# object, whose methods are called by name.</summary>
    public class AndroidJavaObject : IDisposable
    {
        internal Type type;
        internal object instance;

        internal AndroidJavaObject() { }

        internal static AndroidJavaObject Wrap(object o) { return o == null ? null : new AndroidJavaObject { type = o.GetType(), instance = o }; }

        object Invoke(string methodName, object[] args, BindingFlags kind)
        {
            // Matches by name and argument count only, unlike Unity, which builds a JNI signature
            // from the argument types.
            MethodInfo m = type.GetMethods(BindingFlags.Public | kind)
                .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length)
                ?? throw new Exception("java.lang.NoSuchMethodError: " + type.FullName + "." + methodName);
            try { return m.Invoke(kind == BindingFlags.Static ? null : instance, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        static T Convert<T>(object result) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)Wrap(result) : (T)result; }

        public void Call(string methodName, params object[] args) { Invoke(methodName, args, BindingFlags.Instance); }

        public T Call<T>(string methodName, params object[] args) { return Convert<T>(Invoke(methodName, args, BindingFlags.Instance)); }

        public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args, BindingFlags.Static); }

        public T CallStatic<T>(string methodName, params object[] args) { return Convert<T>(Invoke(methodName, args, BindingFlags.Static)); }

        /// <summary>A static field or property of the class.</summary>
        public T GetStatic<T>(string fieldName)
        {
            MemberInfo member = type.GetMember(fieldName, BindingFlags.Public | BindingFlags.Static).FirstOrDefault()
                ?? throw new Exception("java.lang.NoSuchFieldError: " + type.FullName + "." + fieldName);
            return Convert<T>(member is FieldInfo f ? f.GetValue(null) : ((PropertyInfo)member).GetValue(null));
        }

        /// <summary>
        /// Does nothing here, unlike Unity, where Dispose releases the Java reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            type = FindType(className) ?? throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        static Type FindType(string name)
        {
            return string.IsNullOrEmpty(name) ? null : StandIn.Assemblies.All().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
        }
    }
}

namespace com.unity3d.player
{
    using UnityEngine;

    public static class UnityPlayer
    {
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            EngineLoop.Post(() =>
            {
                GameObject go = GameObject.Find(objectName);
                if (go == null) Debug.LogError("UnitySendMessage: object " + objectName + " not found!");
                else go.SendMessage(methodName, message);
            });
        }
    }
}
