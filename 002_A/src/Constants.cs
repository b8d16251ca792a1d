/// <summary>
/// Named values of the game's item rules.
/// </summary>
public static partial class Constants
{
	/// <summary>
	/// Which dropped items a player keeps (Items_Area.GetFilteredReward).
	/// </summary>
	public static class LooteringOption
	{
		public const int ALL = 0;
		public const int EXCEPT_LEGEND = 1;
		public const int COMMON = 2;
	}

	/// <summary>
	/// Item kinds (Items.I_Type1).
	/// </summary>
	public static class ItemType
	{
		public const int WEAPON = (int)GameDB.ITEM.WEAPON;
		public const int ARMOR = (int)GameDB.ITEM.OUTER;
	}
}
