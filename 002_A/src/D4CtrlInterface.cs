/// <summary>
/// The elements of an attack, as the damage popup shows them (DamageEffect): NONE keeps the
/// popup's own colour, each other element has its sprite and colour.
/// </summary>
public class D4CtrlInterface
{
	public enum ELEMENT_TYPE
	{
		NONE = 0,
		WATER = 1,
		FIRE = 2,
		WIND = 3,
		DARK = 4,
		THUNDER = 5,
		LIGHT = 6,
	}
}
