/// <summary>
/// What a partner gacha pick is paid with (GameDB.SShopData.PriceType), in the order of the
/// Currency values it is also read as.
/// </summary>
public enum ETypePrice
{
	NONE = 0,
	COIN = 1,
	EVENT = 2,
	CREDIT = 3,
	TICKET = 5,
}
