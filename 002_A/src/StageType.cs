/// <summary>
/// Stage kinds the AI's target search tells apart by MainManager.stageType. This program builds
/// neither a raid nor a lobby stage (its stage types are 0 story, 1 arena, 2 unlimited dungeon),
/// so they take values no stage sets.
/// </summary>
public enum StageType
{
	RAID = 100,
	LOBBY = 101,
}
