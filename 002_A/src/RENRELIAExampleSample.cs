/// <summary>
/// Whether this build is the SDK sample itself (its screens start enabled).
/// </summary>
public static class RENRELIAExampleSample
{
	public const bool isExampleSample = true;
}
