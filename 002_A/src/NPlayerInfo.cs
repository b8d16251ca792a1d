/// <summary>
/// The empty value of a visited player's lists (no doctor, no partner class).
/// </summary>
public static class NPlayerInfo
{
	public const int NULL = 0;
}
