/// <summary>
/// Names of the animations kept in a character's resource (GameDB.SCharacterResourceData.skills).
/// </summary>
public static class AnimDefinition
{
	// The stand-in second attack that the ready screens play for a ticket flying to the top bar.
	public const string SKILL_PLACEHOLDER_ATTACK2 = "attack2";
}
