/// <summary>
/// The end of a visited player's skill lists.
/// </summary>
public static class NPortrait
{
	public const ushort BIND_SKILL_END = 0;
}
