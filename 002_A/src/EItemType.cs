/// <summary>
/// Item kinds (GameDB.Items.I_Type1) that a shop product slot shows stats for.
/// </summary>
public enum EItemType
{
	WEAPON = 0,
	ARMOR = 1,
	BOOTS = 2,
	RING = 3,
	BELT = 4,
	CCA = 5,
	ACCCLE = 6,
	ARTIFACT = 7,
}
