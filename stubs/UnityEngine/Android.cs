// Stand-in for the Unity engine: the Java bridge. AndroidJavaClass(name) reaches the C# class whose full name is
// that Java name; UnityPlayer.UnitySendMessage delivers a message to an object by name on the next frame.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class AndroidJavaClass : IDisposable
    {
        readonly Type type;

        public AndroidJavaClass(string className)
        {
            type = FindType(className) ?? throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        static Type FindType(string name)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().ToList())
            {
                Type t = a.GetType(name);
                if (t != null) return t;
                foreach (AssemblyName r in a.GetReferencedAssemblies())
                {
                    try { t = Assembly.Load(r).GetType(name); } catch (Exception) { t = null; }
                    if (t != null) return t;
                }
            }
            return null;
        }

        object Call(string methodName, object[] args)
        {
            MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length)
                ?? throw new Exception("java.lang.NoSuchMethodError: " + type.FullName + "." + methodName);
            try { return m.Invoke(null, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }

        public T CallStatic<T>(string methodName, params object[] args) { return (T)Call(methodName, args); }

        public void Dispose() { }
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
