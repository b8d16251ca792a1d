/// <summary>
/// Sizes of a player record: the worn items (one per part, ItemPart 0..9).
/// </summary>
public enum PLAYER
{
	MAX_EQUIP = 10,
}
