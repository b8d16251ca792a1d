/// <summary>
/// Names the in-game UI shares with the screens before a stage.
/// </summary>
public static class InGameUIMain
{
	// The character resource (by name) whose stand-in skills the UI effects borrow; while the
	// resource table has no such row the flights are skipped and the scene changes at once.
	public const string TEMP_CHARACTER_ID_USE_PLACEHOLDER_RESOURCE = "placeholder";
}
