/// <summary>
/// The kinds of reward a coupon grants (CouponRegisterCommand reads one from the server's reply and
/// passes the currency ones on to UpsightControl.ContentRewardRequest).
/// </summary>
public static class UpsightPublisherRewardID
{
	public const int Diamond = 1;
	public const int Gold = 2;
	public const int Esper = 3;
	public const int Item = 4;
}
