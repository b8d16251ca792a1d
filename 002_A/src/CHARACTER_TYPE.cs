/// <summary>
/// Character ids the logics check for. Neither is one of the player classes
/// (CONSTANTS.PC_CLASS_INDEX_*, from 1), so 0 stands for them.
/// </summary>
public static class CHARACTER_TYPE
{
	public const int ARISTELLA_COMMON = 0;
	public const int CHILD = 0;
}
