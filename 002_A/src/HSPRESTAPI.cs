/// <summary>
/// Result codes of the platform's account API that the sample screens tell apart.
/// </summary>
public static class HSPRESTAPI
{
	public const int RENRELIA_REMAPPING_IDENTITY = RENRELIAResult.RENRELIAResultCode.RENRELIA_RESULT_CODE_ALREADY_MAPPED_ACCOUNT;
}
