// Stand-in for the Unity engine: Debug writes the log to standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }

        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }

        /// <summary>A failed assertion is logged as an error; the code goes on.</summary>
        public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }

        public static void Assert(bool condition, string message) { if (!condition) LogError(message); }
    }
}
