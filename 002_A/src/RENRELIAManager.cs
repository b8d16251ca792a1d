/// <summary>
/// Values shared by the SDK sample screens.
/// </summary>
public static class RENRELIAManager
{
	public const int INVALID_VALUE = 0;
}
