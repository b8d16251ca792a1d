/// <summary>
/// Small conversions the screens share.
/// </summary>
public static class UtilForGame
{
	public static int BoolToInt(bool value)
	{
		return value ? 1 : 0;
	}
}
