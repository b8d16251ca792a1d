/// <summary>
/// Kinds of shop product that open a list of what they hold (ShopUIProductSlot), by
/// GameDB.SShopData.ItemType.
/// </summary>
public enum ESHOP_ITEM_TYPE
{
	eNONE = 0,
	ePASSPORT = 10,
	ePACKAGE,
	eCHOICE_ITEM,
	ePARTNER,
	eITEM_PRODUCT,
	eSELECT_PRODUCT,
	eWEAPON_PRODUCT,
	eARMOR_PRODUCT,
	eACCESSORIES_PRODUCT,
}
