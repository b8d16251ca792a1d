/// <summary>
/// Limits of a player name: Definitions.MakeUpSize pads a shorter name to the minimum.
/// </summary>
public static class Rules
{
	public const int MIN_USERNAME_CHARACTERS = 2;
	public const int MAX_USERNAME_CHARACTERS = 12;
}
