/// <summary>
/// Named values of the lobby's lab and home: the menu flags of its bottom UI, the doctors' stands,
/// the special dialogue events after a battle, the placeholder characters' grade and values, and
/// the partner pets' states.
/// </summary>
public static partial class Constants
{
	// The bottom menu's lab button: off in the player's own lobby (touch is on when the friend-lobby
	// flag equals it); the change-go and main-screen flags are on.
	public const int MENU_BUTTON_SE = 0;
	public const int MENU_BUTTON_CHANGEGO = 1;
	public const int USE_MAIN_SCREEN = 1;

	// The five classes whose characters stand in the lab (1-based class numbers); CJM is the
	// scientist, shown only when the game uses it.
	public const int DOCTOR_SEQ_MAX = 5;
	public enum DOCTOR_SEQ
	{
		CJM = 5,
	}

	// The special dialogue events a won battle can start.
	public enum SDE
	{
		GROW_PET = 1,
		AFTER_BATTLE = 2,
	}

	// A placeholder character's level and its zero values.
	public enum GRADE
	{
		GRADE_1 = 1,
	}
	public const int RETURN_0 = 0;

	// A partner pet shows in the lobby while selected (spawned) and waits while not.
	public enum PARTNER_STATE
	{
		STANDBY = SERVERCONSTANTS.PARTNER_STATUS_DESELECTED,
		SPAWN = SERVERCONSTANTS.PARTNER_STATUS_SELECTED,
	}
}
