/// <summary>
/// The worn slots under the names the friend info popup gives them, at the game's own slot numbers
/// (ItemPart): the ten slots from 0 are the worn ones, MAX is the first past them.
/// </summary>
public enum CHARACTER_EQUIPMENT
{
	KNIFE = (int)ItemPart.WEAPON,
	PANTS = (int)ItemPart.BACK,
	COSTUMEITEM = (int)ItemPart.AVATAR,
	GANGSTERITEM = (int)ItemPart.VEHICLE,
	BOOTS = (int)ItemPart.SHOES,
	TATOO = (int)ItemPart.NECK,
	GLOVE = (int)ItemPart.BRACER,
	PERSONA = (int)ItemPart.RING,
	HELMET = (int)ItemPart.HELMET,
	SHIRT = (int)ItemPart.SUIT,
	MAX = 10,
}
