// Stand-in for the Unity engine: Application (levels, platform facts, storage, the web player's external calls).
using System;
using System.IO;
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

        public static void LoadLevel(string name) { EngineLoop.RequestLevel(name); }

        public static void LoadLevel(int index) { LoadLevel(EngineLoop.Levels[index]); }

        public static int levelCount { get { return EngineLoop.Levels.Count; } }

        /// <summary>Whether the build holds a level of that name.</summary>
        public static bool CanStreamedLevelBeLoaded(string levelName) { return EngineLoop.Levels.Contains(levelName); }

        /// <summary>Adds a level's contents to the current one (nothing is destroyed).</summary>
        public static void LoadLevelAdditive(string name)
        {
            if (EngineLoop.LevelContents.TryGetValue(name, out Action place)) place();
        }

        /// <summary>There is no player process to end: the quit is logged.</summary>
        public static void Quit() { Debug.Log("Application.Quit"); }

        /// <summary>The player stands in for an Android device.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        /// <summary>The build as it was made: nothing has altered it.</summary>
        public static bool genuine { get { return true; } }

        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

        /// <summary>A folder under the temp dir, kept between runs as an app's own storage is.</summary>
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "UnityPlayerStandIn", "persistent")).FullName; }
        }

        /// <summary>Only the loopback network is there, as a local one.</summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        /// <summary>There is no browser: the URL is logged.</summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        /// <summary>The user is asked and answers no: nothing is granted.</summary>
        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode) { return new AsyncOperation { isDone = true }; }

        public static bool HasUserAuthorization(UserAuthorization mode) { return false; }
    }

    public enum RuntimePlatform { OSXEditor, Android, IPhonePlayer }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum UserAuthorization { WebCam }
}
