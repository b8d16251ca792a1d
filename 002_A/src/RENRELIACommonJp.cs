/// <summary>
/// The values the Japanese coin sample leaves for the tester to fill in.
/// </summary>
public static class RENRELIACommonJp
{
	public const int INVALID_INT = -1;
	public const string INVALID_STR = "";
}
