/// <summary>
/// The first item type (GameDB.Items.I_Type1): equipment or consumable.
/// </summary>
public enum ItemType1
{
	EQUIP = 1,
	CONSUME = 2,
}
