/// <summary>
/// Kinds of a part item (GameDB.Items.I_Type2) that the smelt screen tells apart.
/// </summary>
public enum ITEM_SPECIES
{
	NONE = 0,
	WEAPON = 1,
	ORBITER = 2,
}
