/// <summary>
/// Text ids of the game's string table that the settings, patch, continue and error messages show.
/// </summary>
public static class STRING_INDEX
{
	/// <summary>
	/// The ids run one apart from 90001 to 90040 in the alphabetical order of their names, so each
	/// name has its own id, and a new entry needs an id that none of these uses.
	/// </summary>
	public const int CONTINUE_PRICE_TEXT = 90001;
	public const int CONTINUE_PRICE_TEXT_2 = 90002;
	public const int CONTINUE_PRICE_VALUE = 90003;
	public const int CONTINUE_REVIVAL_NOTICE = 90004;
	public const int CONTINUE_TIMEOVER = 90005;
	/// <summary>
	/// The four IDS_TIMEANDCHAR ids are consecutive, 90006 to 90009, for the suffixes 11 to 14.
	/// </summary>
	public const int IDS_TIMEANDCHAR_11 = 90006;
	public const int IDS_TIMEANDCHAR_12 = 90007;
	public const int IDS_TIMEANDCHAR_13 = 90008;
	public const int IDS_TIMEANDCHAR_14 = 90009;
	public const int MAIN_ERROR_T = 90010;
	public const int MSG_CONFIRM = 90011;
	/// <summary>
	/// The OPTION ids take 90012 to 90032, twenty-one ids in a row.
	/// </summary>
	public const int OPTION_ACCESS_TURMS = 90012;
	public const int OPTION_BGM = 90013;
	public const int OPTION_BTN_CANCEL = 90014;
	public const int OPTION_BTN_OK = 90015;
	public const int OPTION_CAMERA = 90016;
	public const int OPTION_CONNECT_A = 90017;
	public const int OPTION_CONNECT_ALREADY_MESSAGE = 90018;
	public const int OPTION_CONNECT_ALREADY_TITLE = 90019;
	public const int OPTION_CONNECT_F = 90020;
	public const int OPTION_CONNECT_G = 90021;
	public const int OPTION_EFFECTSOUND = 90022;
	public const int OPTION_JOYPAD = 90023;
	public const int OPTION_LANGUAGE = 90024;
	public const int OPTION_PRIVACY_POLICY = 90025;
	public const int OPTION_PUSH = 90026;
	public const int OPTION_QUALITY = 90027;
	public const int OPTION_RECORD = 90028;
	public const int OPTION_TAB_GENERAL = 90029;
	public const int OPTION_TAB_SOUND = 90030;
	public const int OPTION_TITLE = 90031;
	public const int OPTION_VIB = 90032;
	/// <summary>
	/// The three PATCH ids take 90033 to 90035.
	/// </summary>
	public const int PATCH_COMPLETED_RESTART = 90033;
	public const int PATCH_DOWNLOAD_PATCH_FILE = 90034;
	public const int PATCH_PROGRESS = 90035;
	/// <summary>
	/// The three RESULT_ERROR ids take 90036 to 90038.
	/// </summary>
	public const int RESULT_ERROR_ITEM_NOT_ENOUGH = 90036;
	public const int RESULT_ERROR_NOT_ENOUGH_CASH = 90037;
	public const int RESULT_ERROR_NOT_ENOUGH_MONEY = 90038;
	/// <summary>
	/// TURTLE_PRICE_TEXT and TURTLE_PRICE_VALUE close the table at 90039 and 90040.
	/// </summary>
	public const int TURTLE_PRICE_TEXT = 90039;
	public const int TURTLE_PRICE_VALUE = 90040;
}
