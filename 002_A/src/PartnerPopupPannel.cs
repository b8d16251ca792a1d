/// <summary>
/// Texts of the gained-partner popup when a partner changes class (PartnerUIControl).
/// </summary>
public static class PartnerPopupPannel
{
	public const int PANNEL_LABEL_CLASS_CONVERSION = 206001;
	public const int PANNEL_COMMENT_CLASS_CONVERSION = 206002;
}
