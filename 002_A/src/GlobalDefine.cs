/// <summary>
/// Server reply checks.
/// </summary>
public static partial class GlobalDefine
{
	public static class ServerErrorCheck
	{
		// The reply that still carries a short result block ("the value 100").
		public const int PROTOCOL_ERROR = 100;
	}
}
