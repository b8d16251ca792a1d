/// <summary>
/// Separators of the game's setting strings: a partner gacha entry is two numbers, "3-5".
/// </summary>
public static class TextForSetting
{
	public const string SETTING_FUNCTIONAL_COMMON_DIVISOR = "-";
}
