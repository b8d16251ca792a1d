/// <summary>
/// Game rules that the network layer applies to the player data.
/// </summary>
public static class Utility
{
	// The level from which a player has the second partner battle slot.
	public const int PARTNER_SLOT_2_LEVEL = 10;

	/// <summary>
	/// The last partner battle slot open at a player level.
	/// </summary>
	public static int GetMaxPartnerSlot(int level)
	{
		return level >= PARTNER_SLOT_2_LEVEL ? CONSTANTS.PARTNER_BATTLE_SLOT_NO_02 : CONSTANTS.PARTNER_BATTLE_SLOT_NO_01;
	}
}
