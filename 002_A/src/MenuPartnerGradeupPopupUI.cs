/// <summary>
/// The partner grade-up popup: the kinds of upgrade its request names, as the partner screen sends
/// them (PartnerUIControl: 0 when paid with PEB, else 1, paid with cash) and the reply echoes them.
/// </summary>
public class MenuPartnerGradeupPopupUI
{
	public enum UpgradeType : byte
	{
		PEB = 0,
		AD = 1,
	}
}
