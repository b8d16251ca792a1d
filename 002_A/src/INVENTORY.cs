/// <summary>
/// Item slot numbers (CommonItem.slot): worn slots lie below EQUIPMENT; INVENTORY is the bag.
/// </summary>
public enum INVENTORY
{
	EQUIPMENT = 10,
	INVENTORY = ItemDataManager.SLOT_NON_EQUIPMENT,
}
