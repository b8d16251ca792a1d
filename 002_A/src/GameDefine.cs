/// <summary>
/// Named values of the achievement screen and the notice scheduler.
/// </summary>
public static class GameDefine
{
	public const int INVALID_INDEX = -1;
	/// <summary>
	/// Non-zero in a play-mode test build: the notice callbacks then drop themselves after one call.
	/// </summary>
	public const int ENABLE_PLAYMODE_TEST = 0;

	/// <summary>
	/// Tab indexes of the achievement screen; its tab objects are named "0" and "1".
	/// </summary>
	public enum ACHIEVEMENT_TAB
	{
		NONE = INVALID_INDEX,
		ACHIEVEMENT = 0,
		ACTIVITY = 1,
	}

	/// <summary>
	/// GameDB.Achievement.Achievement_Type: in-game achievements and out-of-game activities.
	/// </summary>
	public enum ACHIEVEMENT_ACTIVITY
	{
		NONE = 0,
		INGAME = 1,
		OUTGAME = 2,
	}

	/// <summary>
	/// GameDB.Achievement.ObjectType kinds that stay hidden until started.
	/// </summary>
	public enum ACHIEVEMENT_OBJECT_TYPE
	{
		BASIC = 0,
		LATENT = 1,
	}

	/// <summary>
	/// GameDB.Achievement.status as the screen sorts it: cleared (reward waiting) first, delivered last.
	/// </summary>
	public enum ACHIEVEMENT_STATUS
	{
		NONE = 0,
		CLEARED = 1,
		DELIVERED = 2,
	}

	public enum IN_GAME_VALUE
	{
		INVALID_INDEX = GameDefine.INVALID_INDEX,
		ZERO = 0,
	}

	/// <summary>
	/// The gain popup's reward kind; AchievementRewardCommandResult.GetRewardTypeForGacha answers 10 for a
	/// reward kind it does not know.
	/// </summary>
	public enum REWARD_TYPE
	{
		INVALID_REWARD_TYPE = 10,
	}

	public enum GACHA_BALLOON_TYPE
	{
		GAIN_REWARD = 0,
	}
}
