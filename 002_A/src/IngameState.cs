/// <summary>
/// The states MainManager keeps as its in-game state (SetIngameState): TITLE is the game at its
/// title, where a language change sends it back so every screen rebuilds its text.
/// </summary>
public static class IngameState
{
	public enum State : byte
	{
		TITLE = 0,
	}
}
