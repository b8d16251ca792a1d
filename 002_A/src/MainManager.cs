using UnityEngine;

/// <summary>
/// The game's central object, made on first use by AbstractSingleton: it owns the platform, the OS
/// functions, the current stage and the game UI, and answers the game clock and the common GUI.
/// </summary>
public class MainManager : AbstractSingleton<MainManager>
{
}
