/// <summary>
/// The element a skill effect carries (the effect's element argument); None is no element.
/// </summary>
public static class ElementType
{
	public const int None = 0;
}
