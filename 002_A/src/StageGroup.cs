/// <summary>
/// The groups of stages that the result screen tells apart (a dungeon is not retried).
/// </summary>
public enum StageGroup
{
	Normal,
	Dungeon,
	Arena,
}
