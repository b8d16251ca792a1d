/// <summary>
/// Kinds of the item updates in a reply's item list: NONE ends the list, and a drop put on at once
/// comes with AUTO_EQUIP added to its kind.
/// </summary>
public static class ProtocolItem
{
	public const byte ITEM_UPDATE_NONE = byte.MaxValue;
	public const byte ITEM_UPDATE_AUTO_EQUIP = 100;
}
