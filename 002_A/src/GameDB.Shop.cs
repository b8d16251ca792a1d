/// <summary>
/// Shop products by their category and level, and the kinds the screens compare table values with.
/// </summary>
public partial class GameDB : AbstractSingleton<GameDB>
{
	/// <summary>
	/// The ID of a product or row that the table does not hold.
	/// </summary>
	public const int INVALID_ID = 0;

	/// <summary>
	/// Skills.Type2 of a partner's skills: the first (active, with a cool time) and the second
	/// (passive).
	/// </summary>
	public enum SkillTabType
	{
		FIRST_SKILL = 1,
		SECOND_SKILL = 2
	}

	/// <summary>
	/// Text ids of the messages a failed plasma fusion request shows.
	/// </summary>
	public static class GAMEBDID
	{
		public const int STRTBL_NET_UNDEFINED_ERROR = 9101;
		public const int STRTBL_NET_INSUFFICIENT_BLANK_SPACE = 9102;
		public const int STRTBL_NET_INSUFFICIENT_DOCTOR_POINT = 9103;
		public const int STRTBL_NET_INSUFFICIENT_PLASMA_ENERGY = 9104;
		public const int STRTBL_NET_TARGET_FULL_POINT = 9105;
	}

	/// <summary>
	/// The product of a shop category at a level (the slot, gacha or upgrade step it sells), of
	/// one item kind when one is given; an empty product (ID INVALID_ID) when the table has none.
	/// </summary>
	public SShopData GetShopData(int nCategory, int nLevel, int nItemType = 0)
	{
		foreach (SShopData data in _tShopData.Values)
		{
			if (data.Category == nCategory && data.Level == nLevel && (nItemType == 0 || data.ItemType == nItemType))
				return data;
		}

		AbstractSingleton<Logger>.Instance.LOG_WARNING("GameDB.GetShopData() - no product. Category : " + nCategory + ", Level : " + nLevel);
		return new SShopData();
	}
}

public partial class GameDB
{
	/// <summary>
	/// Keeps the price text that the store shows for a product (in the player's currency), on
	/// every shop product sold under that store product id.
	/// </summary>
	public void RegistLocalizedPriceString(string productID, string priceText)
	{
		foreach (SShopData data in _tShopData.Values)
		{
			if (data.ProductID == productID)
				data.PriceText = priceText;
		}
	}

	/// <summary>
	/// The shop product sold under a store product id; false and an empty product when the table
	/// has none.
	/// </summary>
	public bool GetShopDataForRENRELIA(string productID, out SShopData shopData)
	{
		foreach (SShopData data in _tShopData.Values)
		{
			if (data.ProductID == productID)
			{
				shopData = data;
				return true;
			}
		}

		shopData = new SShopData();
		return false;
	}
}
