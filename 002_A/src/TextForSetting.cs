/// <summary>
/// Separators of the game's setting strings: a partner gacha entry is "partnerID,price".
/// </summary>
public static class TextForSetting
{
	public const string SETTING_FUNCTIONAL_COMMON_DIVISOR = ",";
}
