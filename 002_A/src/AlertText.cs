/// <summary>
/// Text ids of the shop's purchase messages (ShopUIControl).
/// </summary>
public static class AlertText
{
	public const int SHOP_BUY_TITLE = 201001;
	public const int SHOP_BUY_MSG_SUCCEED = 201002;
	public const int SHOP_CERTAIN_GUIDANCE_GACHA = 201003;
	public const int SHOP_CERTAIN_GUIDANCE_GIFT = 201004;
	public const int ITEM_PURCHASE_FAIL = 201005;
	public const int ERROR_UNKNOWN_ERROR = 201006;
	public const int ERROR_ALREADY_PURCHASE_GIFT = 201007;
}
