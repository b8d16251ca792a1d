/// <summary>
/// Text ids of the partner icon (CommonUIPartnerIcon).
/// </summary>
public static class LocaleID
{
	public const int PARTNER_LV_UP_STATE = 203001;
	public const int GUI_ACTION_POINT = 203002;
	public const int UI_COMBAT = 203003;
	public const int OUTLAY = 203004;
	public const int NURTURE = 203005;
}
