/// <summary>
/// How a mission's progress changes: added to or set.
/// </summary>
public enum AchievementMissionActType
{
	Add = 0,
	Set = 1,
}
