/// <summary>
/// The kind of reward a gain popup shows for a mail attachment (ShowGainItemPopup's reward type), in the
/// codes AchievementRewardCommandResult.GetRewardTypeForGacha gives: item 2, gold 6, peb 7, friendship 8.
/// </summary>
public static class PopupType
{
	public const int GAIN_ITEM = 2;
	public const int GAIN_COIN = 6;
	public const int GAIN_SEED_COIN = 7;
	public const int GAIN_POTION = 8;
}
