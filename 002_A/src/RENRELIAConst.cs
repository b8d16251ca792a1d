/// <summary>
/// Names shared by the SDK sample screens.
/// </summary>
public static class RENRELIAConst
{
	public const string SAMPLE_MAIN_OBJECT = "RENRELIASceneMenu";
	public const string EXMP_HR = "\n====================\n";
}
