/// <summary>
/// Texts and child names of the partner gacha screen (PartnerGachaUIControl): the text ids it
/// shows, the card model's children "card_back_N" and "card_back_N_front", and the info box's
/// "skill_N" rows.
/// </summary>
public static class TextForUI
{
	public const int COMMON_NOTICE = 200001;
	public const int PARTNER_UI_GACHA_CARD_LIST = 200002;
	public const int PARTNER_UI_GACHA_SELECT_CARD = 200003;
	public const int PARTNER_UI_GACHA_RECURIT_BUTTON = 200004;
	public const int PARTNER_UI_GACHA_REMOVE_BUTTON = 200005;
	public const int PARTNER_REMOVE_TEXT_COST = 200006;

	public const string PARTNER_CARD_BACK = "card_back_";
	public const string PARTNER_CARD_FRONT = "_front";
	public const string PARTNER_CARD_SKILL = "skill_";
}
