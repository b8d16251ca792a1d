// Stand-in for the tutorial manager of an outside framework (BribeRio.Tutorial) that the in-game HUD asks whether
// its tutorial mode is available: no such framework is here, so it never is, and the HUD hides and shows its parts
// by activating them.
namespace BribeRio.Tutorial
{
    public class TutorialManager
    {
        public static TutorialManager Instance { get; } = new TutorialManager();

        public bool IsAvailableTutorialMode() { return false; }
    }
}
