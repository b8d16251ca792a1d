/// <summary>
/// Text ids of the friend and common error messages, and the level the character screens go to.
/// </summary>
public static partial class GameConstants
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

}
