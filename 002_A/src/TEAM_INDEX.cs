/// <summary>
/// The two sides of an arena battle, as indices of the PvP colour list: the local player is left,
/// the opponent right.
/// </summary>
public enum TEAM_INDEX
{
	LEFT = 0,
	RIGHT = 1,
}
