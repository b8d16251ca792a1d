/// <summary>
/// Result codes the social sample screen switches on: zero is success, as RENRELIAResult's code.
/// </summary>
public enum RENRELIAErrCode
{
	HSPOK = RENRELIAResult.RENRELIAResultCode.RENRELIA_RESULT_CODE_SUCCESS
}
