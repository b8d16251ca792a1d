/// <summary>
/// Achievement conditions that an item upgrade fulfils (PlasmaItemUpgradeUIContorl).
/// </summary>
public static class CHEEVO
{
	public enum Condition
	{
		C_ENCHANT_GREAVES = 1,
		C_ENCHANT_WEAPON_ETC,
		C_ENCHANT_WEAPON_STOCK,
		C_ENCHANT_WEAPON_BODY,
		C_ENCHANT_WEAPON_BARREL,
		C_ENCHANT_WEAPON_MAGAZINE,
	}
}
