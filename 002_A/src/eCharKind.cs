/// <summary>
/// The empty kind: it ends the skill, fusion and partner lists of a reply and stands for no date.
/// </summary>
public static class eCharKind
{
	public const int None = 0;
}
