/// <summary>
/// Numbers of the partner info popup (PartnerUIInfoPopupControl): its two skill slots (active,
/// passive), the marker of a skill with no slot, the step over the skill list, the AP a charge
/// gives and the battle slot of a partner joining combat; and the kinds of partner table item.
/// </summary>
public static class Constant
{

	public const int PARTNER_ACTIVESKILL_SLOT_DEF = 0;
	public const int PARTNER_PASSIVESKILL_SLOT_DEF = 1;
	public const int PARTNER_ALLSKILL_SLOT = 2;
	public const int PARTNER_UNLOCK_SLOT = -1;
	public const int SHORT_SIZE = 2;
	public const int PARTNER_AP_CHARGE = 100;
	public const int PARTNER_JOIN_COMBAT = 1;
}
