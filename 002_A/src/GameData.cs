/// <summary>
/// Sizes and switches of the game data: the part entries of an item record, and whether the HUD
/// alarms snap their arrow to fixed angles (off, as ShowAlarmBody's default).
/// </summary>
public static partial class GameData
{
	public const int EVOLVE_COMMON_MAX = CommonItem.MAX_PARTS;

	public const int G_BATTLE_PLAYER_ALARM_SNAP = 0;
	public const int G_RAID_ALARM_SNAP = 0;
}
