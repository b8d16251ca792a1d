// Stand-in for the Unity engine: immediate-mode GUI. Nothing is drawn; a button returns true in the OnGUI pass
// in which its label is the one the player was told to click (EngineLoop.ClickButton).
namespace UnityEngine
{
    public static class GUI
    {
        internal static string pendingClick;
        static bool clicked;

        internal static void BeginFrame() { clicked = false; }

        internal static void EndFrame() { if (clicked) pendingClick = null; }

        internal static bool Clicked(string label)
        {
            if (label == null || label != pendingClick) return false;
            clicked = true;
            return true;
        }
    }
}
