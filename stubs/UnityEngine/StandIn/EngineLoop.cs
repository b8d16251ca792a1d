// Stand-in for the Unity engine: the player's frame loop, which Unity runs natively. Not part of Unity's API;
// the player stand-in and the tests drive it (RunFrame), and the engine classes above call into it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.StandIn
{
    public static class EngineLoop
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly Queue<Action> pendingMessages = new Queue<Action>();
        static string pendingLevel;
        static float fixedTimeDue;

        /// <summary>What each level holds: scenes are not written, so the player says what to place in a level.</summary>
        public static readonly Dictionary<string, Action> LevelContents = new Dictionary<string, Action>();

        /// <summary>The levels in build order (their index is Application.loadedLevel).</summary>
        public static readonly List<string> Levels = new List<string>();

        public static string LoadedLevelName { get; private set; } = "";

        /// <summary>Seconds that one frame advances Time.time by (before Time.timeScale).</summary>
        public static float FrameStep = 1f / 30f;

        /// <summary>Clears every object, message and setting: a fresh player.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) DestroyNow(go);
            objects.Clear();
            pendingDestroys.Clear();
            pendingMessages.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            pendingLevel = null;
            fixedTimeDue = 0f;
            LoadedLevelName = "";
            Time.Reset();
            PlayerPrefs.DeleteAll();
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static List<GameObject> AllSceneObjects() { return objects.Where(o => !o.destroyed).ToList(); }

        /// <summary>Queues a call to run on the main thread at the start of the next frame (as Unity delivers native messages).</summary>
        public static void Post(Action message) { lock (pendingMessages) pendingMessages.Enqueue(message); }

        /// <summary>Clicks the OnGUI button with this label the next time one is drawn.</summary>
        public static void ClickButton(string label) { GUI.pendingClick = label; }

        /// <summary>Presses a key (the device's back key is Escape): it is down through the next frame.</summary>
        public static void PressKey(KeyCode key) { Input.Press(key); }

        internal static void RequestLevel(string name) { pendingLevel = name; }

        /// <summary>Loads a level now: destroys what is not kept, places the level's contents, sends OnLevelWasLoaded.</summary>
        public static void LoadLevelNow(string name)
        {
            pendingLevel = null;
            foreach (GameObject go in AllSceneObjects())
                if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            LoadedLevelName = name;
            Time.LevelLoaded();
            if (LevelContents.TryGetValue(name, out Action place)) place();
            int index = Levels.IndexOf(name);
            foreach (GameObject go in AllSceneObjects()) Messages.Send(go, "OnLevelWasLoaded", index);
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) RunFrame();
        }

        public static void RunFrame()
        {
            Time.Advance(FrameStep);
            Input.BeginFrame();
            while (true)
            {
                Action message;
                lock (pendingMessages) { if (pendingMessages.Count == 0) break; message = pendingMessages.Dequeue(); }
                message();
            }
            foreach (Component c in Live())
                if (!c.started && Lifecycle.Enabled(c))
                {
                    c.started = true;
                    Lifecycle.Call(c, "Start");
                }
            for (fixedTimeDue += Time.deltaTime; fixedTimeDue >= Time.fixedDeltaTime; fixedTimeDue -= Time.fixedDeltaTime)
                foreach (Component c in Live()) if (c.started && Lifecycle.Enabled(c)) Lifecycle.Call(c, "FixedUpdate");
            foreach (Component c in Live()) if (c.started && Lifecycle.Enabled(c)) Lifecycle.Call(c, "Update");
            Invokes.RunDue();
            Coroutines.Step(false);
            foreach (Component c in Live()) if (c.started && Lifecycle.Enabled(c)) Lifecycle.Call(c, "LateUpdate");
            GUI.BeginFrame();
            foreach (Component c in Live()) if (c.started && Lifecycle.Enabled(c)) Lifecycle.Call(c, "OnGUI");
            GUI.EndFrame();
            Coroutines.Step(true);
            foreach (var d in pendingDestroys.Where(d => d.Value <= Time.time).ToList())
            {
                pendingDestroys.Remove(d);
                DestroyNow(d.Key);
            }
            if (pendingLevel != null) LoadLevelNow(pendingLevel);
        }

        static List<Component> Live()
        {
            return AllSceneObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.components.ToList()).ToList();
        }

        internal static void ScheduleDestroy(Object obj, float delay) { pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform t in go.transform.Subtree().Reverse().ToList())
                {
                    foreach (Component c in t.gameObject.components.ToList()) Lifecycle.Destroyed(c);
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                Lifecycle.Destroyed(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }
    }
}
