// Stand-in for the Unity engine: immediate-mode GUI. Nothing is drawn; the first button drawn with the label the
// player was told to click (EngineLoop.ClickButton) returns true, and no other, a text field returns what
// the player typed after the label drawn just before it (GUI.TypeText), and the text areas keep what they show
// (GUI.Shown) so a test can read a screen's result area.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        internal static string pendingClick;
        static bool clicked;
        static readonly Dictionary<string, string> typed = new Dictionary<string, string>();
        internal static string lastLabel;

        /// <summary>The texts the text areas and labels showed in the last OnGUI pass, in order.</summary>
        public static readonly List<string> Shown = new List<string>();
        static readonly List<string> showing = new List<string>();

        public static GUISkin skin = new GUISkin();

        /// <summary>Types text into the field drawn after this label (the next time it is drawn), as the player would.</summary>
        public static void TypeText(string label, string text) { typed[label] = text; }

        internal static void BeginFrame()
        {
            clicked = false;
            lastLabel = null;
            showing.Clear();
        }

        internal static void EndFrame()
        {
            if (clicked) pendingClick = null;
            if (showing.Count > 0)
            {
                Shown.Clear();
                Shown.AddRange(showing);
            }
        }

        internal static bool Clicked(string label)
        {
            lastLabel = label;
            if (label == null || label != pendingClick) return false;
            // As IMGUI uses the event at the first button that takes it, no other button sees the click.
            clicked = true;
            pendingClick = null;
            return true;
        }

        internal static string Show(string text)
        {
            showing.Add(text);
            return text;
        }

        internal static string Field(string text)
        {
            string value;
            if (lastLabel != null && typed.TryGetValue(lastLabel, out value))
            {
                typed.Remove(lastLabel);
                return value;
            }
            return text;
        }

        public static bool Button(Rect position, string text) { return Clicked(text); }

        public static void Label(Rect position, string text) { lastLabel = text; Show(text); }

        public static string TextField(Rect position, string text) { return Field(text); }

        public static string TextArea(Rect position, string text) { return Show(text); }
    }

    public sealed class GUILayoutOption
    {
        internal readonly string kind;
        internal readonly object value;

        internal GUILayoutOption(string kind, object value)
        {
            this.kind = kind;
            this.value = value;
        }
    }

    /// <summary>Layout is not computed (nothing is drawn): each call keeps its place in the pass and returns what it was given.</summary>
    public static class GUILayout
    {
        public static void Space(float pixels) { }

        public static void BeginHorizontal(params GUILayoutOption[] options) { }

        public static void EndHorizontal() { }

        public static void BeginVertical(params GUILayoutOption[] options) { }

        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }

        /// <summary>A vertical group drawn in the skin's style of that name ("box").</summary>
        public static void BeginVertical(string style, params GUILayoutOption[] options) { }

        public static void EndVertical() { }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }

        public static void EndScrollView() { }

        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Clicked(text); }

        public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(default(Rect), text); }

        public static string TextField(string text, params GUILayoutOption[] options) { return GUI.Field(text); }

        /// <summary>A grid of buttons: the one the player clicks becomes the selection.</summary>
        public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options)
        {
            for (int i = 0; i < texts.Length; i++)
                if (GUI.Clicked(texts[i])) selected = i;
            return selected;
        }

        public static GUILayoutOption Width(float width) { return new GUILayoutOption("width", width); }

        public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption("minWidth", minWidth); }

        public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption("expandWidth", expand); }

        public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption("expandHeight", expand); }
    }

    public static class GUILayoutUtility
    {
        public static Rect GetRect(float width, float height) { return new Rect(0f, 0f, width, height); }
    }

    public class GUIStyle
    {
        public int fontSize;

        public GUIStyle() { }
    }

    public sealed class GUISkin
    {
        public GUIStyle box = new GUIStyle();
        public GUIStyle button = new GUIStyle();
        public GUIStyle label = new GUIStyle();
        public GUIStyle textField = new GUIStyle();
        public GUIStyle textArea = new GUIStyle();
    }
}
