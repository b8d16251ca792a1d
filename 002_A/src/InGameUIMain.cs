/// <summary>
/// Numbers the in-game UI shares with the screens before a stage.
/// </summary>
public static class InGameUIMain
{
	// The character resource whose stand-in skills the UI effects borrow; 0 is no row, so the
	// flights are skipped and the scene changes at once.
	public const int TEMP_CHARACTER_ID_USE_PLACEHOLDER_RESOURCE = 0;
}
