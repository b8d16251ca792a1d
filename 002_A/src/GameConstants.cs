/// <summary>
/// Text ids of the friend and common error messages, and the look of the target markers.
/// </summary>
public static class GameConstants
{
	// Text ids of the error messages the friend replies show.
	public const int UI_ID_ERROR_COMMON = 91001;
	public const int UI_ID_ERROR_TOO_MUCH = 91002;
	public const int UI_ID_ERROR_PLEASE_RETRY_AFTER_RELOAD = 91003;
	public const int UI_ID_FRIEND_ERROR_FAIL = 91004;
	public const int UI_ID_FRIEND_ERROR_FULL_LIST = 91005;
	public const int UI_ID_FRIEND_ERROR_TOO_MUCH = 91006;
	public const int UI_ID_FRIEND_ERROR_NICK_ALREADY = 91007;
	public const int UI_ID_FRIEND_ERROR_ALREADY_FRIEND = 91008;
	public const int UI_ID_FRIEND_ERROR_NOT_IN_NEW = 91009;
	public const int UI_ID_FRIEND_ERROR_MINE = 91010;
	public const int UI_ID_FRIEND_ERROR_NOT_FIND_CHARACTER = 91011;
	public const int UI_ID_FRIEND_ERROR_UPDATE_FAIL = 91012;

	// The level the character screens go to when they are done.
	public static readonly string TOWN_SCENE_NAME = CONSTANTS.SCENE_LOBBY;

	// Selection rings: play speed, and the time one ring takes to appear (a ring lasts twice that).
	public const float SELECTION_GREEN_PARTICLE_DURATION = 1f;
	public const float SELECTION_GREEN_PARTICLE_BIRTH = 0.5f;
	public const float SELECTION_RED_PARTICLE_DURATION = 1f;
	public const float SELECTION_RED_PARTICLE_BIRTH = 0.5f;

	// The target arrow stands over the mob: Y is a factor of its half height.
	public const float TARGET_EFFECT_OFFSET_X = 0f;
	public const float TARGET_EFFECT_OFFSET_Y = 2f;
	public const float TARGET_EFFECT_OFFSET_Z = 0f;
}
