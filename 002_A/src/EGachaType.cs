/// <summary>
/// Kinds of gacha that Network.SendShopGacha asks for.
/// </summary>
public enum EGachaType
{
	ITEM = 0,
	PARTNER = 1,
}
