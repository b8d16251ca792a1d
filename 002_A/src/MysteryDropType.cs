/// <summary>
/// What a mystery box holds (Mystery3DBoxControl.ShowMysteryBox): a partner, an accessory or a
/// weapon of some kind.
/// </summary>
public enum MysteryDropType
{
	NONE = 0,
	PARTNER = 1,
	ACC = 2,
	WEAPON = 3,
	WEAPON_GEM = 4,
	WEAPON_SPECIAL = 5,
}
