/// <summary>
/// Build switches of the SDK sample: this build is not the Japanese one.
/// </summary>
public static class RENRELIAConfig
{
	public const bool SDK_FOR_JAPAN = false;
}
