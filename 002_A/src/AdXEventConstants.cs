/// <summary>
/// Names of the install-tracking events that AdXManager sends to AdX, Upsight and the OS's analytics.
/// </summary>
public static class AdXEventConstants
{
	public const string Achieved = "Achieved";
	public const string CrossPromoAt1min = "CrossPromoAt1min";
	public const string CrossPromoMoreGames = "CrossPromoMoreGames";
	public const string CustomValue = "CustomValue";
	public const string FirstEasyQuizNotPlayedAdWord = "FirstEasyQuizNotPlayedAdWord";
	public const string FirstEasyQuizPlayed = "FirstEasyQuizPlayed";
	public const string FirstEasyQuizPlayedAdWord = "FirstEasyQuizPlayedAdWord";
	public const string FirstISOPlayed = "FirstISOPlayed";
	public const string LowAchievementHomeScreenView = "LowAchievementHomeScreenView";
	public const string UpsightCrossPromoAt1minEvent = "UpsightCrossPromoAt1minEvent";
	public const string UpsightCrossPromoMoreGamesEvent = "UpsightCrossPromoMoreGamesEvent";
	public const string UpsightFirstEasyQuizPlayedEvent = "UpsightFirstEasyQuizPlayedEvent";
	public const string UpsightFirstIsoPlayedEvent = "UpsightFirstIsoPlayedEvent";
	public const string UpsightInMin10Event = "UpsightInMin10Event";
	public const string UpsightInMin15Event = "UpsightInMin15Event";
	public const string UpsightInMin1Event = "UpsightInMin1Event";
	public const string UpsightInMin20Event = "UpsightInMin20Event";
	public const string UpsightInMin25Event = "UpsightInMin25Event";
	public const string UpsightInMin25PlusEvent = "UpsightInMin25PlusEvent";
	public const string UpsightInMin2Event = "UpsightInMin2Event";
	public const string UpsightInMin3Event = "UpsightInMin3Event";
	public const string UpsightInMin5Event = "UpsightInMin5Event";
	public const string UpsightLowAchievementHomeScreenViewEvent = "UpsightLowAchievementHomeScreenViewEvent";
	public const string amazonSKLevel = "amazonSKLevel";
	public const string galaxySKLevel = "galaxySKLevel";
	public const string loadTime = "loadTime";

	/// <summary>
	/// Suffixes that tell the platform an event came from.
	/// </summary>
	public const string IOS = "_iOS";
	public const string Android = "_Android";

	/// <summary>
	/// Log prefixes.
	/// </summary>
	public const string Event = "AdX event: ";
	public const string VideoComplete = "Video complete: ";

	/// <summary>
	/// Prefix of the Upsight copy of an AdX event.
	/// </summary>
	public const string UpsightEventPrefix = "AdX.";

	/// <summary>
	/// Loading times are reported in seconds.
	/// </summary>
	public const string loadTimeUnit = "s";
}
