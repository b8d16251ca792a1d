/// <summary>
/// Slot numbers of an item record (CommonItem.slot, GameDB.Items.I_Slot_Type): an equipped item
/// sits in a slot below SLOT_MAX; SLOT_NON_EQUIPMENT (255, as a reward item is given) is none.
/// </summary>
public static class ItemDataManager
{
	public const int SLOT_MAX = 255;
	public const int SLOT_NON_EQUIPMENT = 255;
}
