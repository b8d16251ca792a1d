/// <summary>
/// Result codes the Toast sample screen tells apart after a login.
/// </summary>
public static class Const
{
	public static class Code
	{
		public static class Login
		{
			public const int FAILURE = RENRELIAResult.RENRELIAResultCode.RENRELIA_RESULT_CODE_LOGIN_FAIL;
		}
	}

	public static class DetailCode
	{
		public static class Login
		{
			/// <summary>The login failed because the device is on a guest account.</summary>
			public const int GUEST_LOGIN = RENRELIAResult.RENRELIAResultCode.RENRELIA_RESULT_CODE_NOT_LOGIN;
		}
	}
}
