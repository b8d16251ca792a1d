/// <summary>
/// The class types the player info panel draws an icon for, by their class index.
/// </summary>
public static class PlayerInfoData
{
	public const int PLAYER_CLASS_TYPE_WARRIOR = CONSTANTS.PC_CLASS_INDEX_FIGHTER;
	public const int PLAYER_CLASS_TYPE_GUN = CONSTANTS.PC_CLASS_INDEX_GUNNER;
	public const int PLAYER_CLASS_TYPE_MACHINE = CONSTANTS.PC_CLASS_INDEX_MECHANICIAN;
}
