/// <summary>
/// Names of the partner gacha screen's methods that its tweens, taps, popups and requests call
/// back (PartnerGachaUIControl).
/// </summary>
public static class TextForCallback
{
	public const string ON_END_MOVING_ROOT_UI_BG_FOR_SHOW = "EndMovingRootUIBGForShow";
	public const string ON_END_MOVING_ROOT_UI_BG_FOR_HIDE = "EndMovingRootUIBGForHide";
	public const string ON_TOUCH_PARTNER_CARD = "TouchPartnerCard";
	public const string TOGGLE_POSISION_END = "ShowPartner3DObject";
	public const string TOGGLE_ALPHA_END = "HiddenCardInfo";
	public const string CONFIRM_REMOVE_CARD = "RemoveCardConfirm";
	public const string ON_RECEIVE_SEND_GACHA_RESULT = "NetworkResultRecruit";
	public const string ON_CLICK_GAIN_PARTNER_GACHA_POPUP_OK_BUTTON = "CloseGainPartnerPopup";
	public const string ON_CLICK_GAIN_PARTNER_GACHA_POPUP_RETRY_BUTTON = "InvokeBuyRetry";
	public const string ON_RECEIVE_SEND_BUY_PARTNER_GACHA_RESULT = "NetworkBuyPartnerGachaCallback";
}
