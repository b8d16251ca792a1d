/// <summary>
/// Class icon sprite names of a friend row (PlasmaPromotionFriendListSlot), by class id 0, 1, 2.
/// </summary>
public static class GameUI
{
	public const string ClassIconKnight = "gui_class_icon_0";
	public const string ClassIconGamble = "gui_class_icon_1";
	public const string ClassIconLookater = "gui_class_icon_2";
}
