/// <summary>
/// Ids of the texts that the key barricades show (GameDB.GetText): the lock notice is the lock text
/// that their checks take by default (75); the skill-level notices follow it.
/// </summary>
public static class TextData
{
	public const int TEXT_INTEGER_BARRICADE_LOCK = 75;
	public const int TEXT_INTEGER_BARRICADE_SKILL_LEVEL_1 = 76;
	public const int TEXT_INTEGER_BARRICADE_SKILL_LEVEL_2 = 77;
}
