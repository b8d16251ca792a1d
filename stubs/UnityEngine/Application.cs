// Stand-in for the Unity engine: Application (levels, platform facts, the web player's external calls).
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isWebPlayer { get { return false; } }

        public static void ExternalCall(string functionName, params object[] args) { }

        /// <summary>There is no renderer: nothing is captured.</summary>
        public static void CaptureScreenshot(string filename) { }

        public static string loadedLevelName { get { return EngineLoop.LoadedLevelName; } }

        public static int loadedLevel { get { return EngineLoop.Levels.IndexOf(EngineLoop.LoadedLevelName); } }

        public static void LoadLevel(string name) { EngineLoop.RequestLevel(name); }

        public static void LoadLevel(int index) { LoadLevel(EngineLoop.Levels[index]); }

        public static int levelCount { get { return EngineLoop.Levels.Count; } }

        /// <summary>Adds a level's contents to the current one (nothing is destroyed).</summary>
        public static void LoadLevelAdditive(string name)
        {
            if (EngineLoop.LevelContents.TryGetValue(name, out Action place)) place();
        }

        /// <summary>There is no player process to end: the quit is logged.</summary>
        public static void Quit() { Debug.Log("Application.Quit"); }
    }
}
