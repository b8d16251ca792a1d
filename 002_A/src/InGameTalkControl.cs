using UnityEngine;

/// <summary>
/// The in-game talk's state: which scene dialogue runs now (0 or 1 while none has moved past the
/// first scene, which lets the result screen start its own dialogue checks).
/// </summary>
public class InGameTalkControl : MonoBehaviour
{
	public static int currentScnDialogue;
}
