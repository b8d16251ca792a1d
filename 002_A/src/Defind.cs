/// <summary>
/// Sprite names of the doctor retention rewards (PlasmaDoctorRetention).
/// </summary>
public static class Defind
{
	public const string SPRITE_ICON_GOLD = "Item_Icon_gold";
	public const string SPRITE_ICON_STONE = "Item_Icon_stone";
	public const string SPRITE_ICON_RING = "Item_Icon_ring";
	public const string SPRITE_ICON_BLUEPOSTSMALL = "Item_Icon_bluepost_small";
	public const string SPRITE_ICON_CHARACTERKEY = "Item_Icon_characterkey";
	public const string SPRITE_PLASMA_ICON = "Item_Icon_plasma";
}
