/// <summary>
/// The second item type (GameDB.Items.I_Type2) of the consumables that achievements count.
/// </summary>
public enum ItemType2
{
	HURB = 201,
	BULLETP = 202,
	ARBULLET = 203,
	EXPLOSIVES = 204,
	EMP = 205,
}
