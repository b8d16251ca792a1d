/// <summary>
/// Worn equipment positions (GameDB.Items.I_Slot_Type, the inventory's equipment slots).
/// </summary>
public static class ItemConstants
{
	public enum PC_EQUIPMENT_POSITION
	{
		WEAPON = 0,
		ARMOR = 1,
	}
}
