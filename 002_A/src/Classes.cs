/// <summary>
/// The class ids Definitions names its class texts by: the first player classes, from 1 as
/// CONSTANTS.FIRST_CLASS_INDEX.
/// </summary>
public static class Classes
{
	public const int warrior = CONSTANTS.FIRST_CLASS_INDEX;
	public const int longbow = CONSTANTS.FIRST_CLASS_INDEX + 1;
	public const int cleric = CONSTANTS.FIRST_CLASS_INDEX + 2;
	public const int thief = CONSTANTS.FIRST_CLASS_INDEX + 3;
}
