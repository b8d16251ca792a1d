/// <summary>
/// Text ids of the partner info popup (PartnerUIInfoPopupControl).
/// </summary>
public static class Script_String
{
	/// <summary>
	/// The popup's ids run one apart from 204001 to 204015, a range separate from STRING_INDEX's
	/// 90001 to 90040.
	/// </summary>
	public const int STR_PARTNER_UPGRADING = 204001;
	public const int STR_SKILL_NAME = 204002;
	public const int STR_SKILL_TRANS = 204003;
	public const int STR_BTN_SKILL_REFRESH = 204004;
	public const int STR_INFO_GEM_USE = 204005;
	public const int STR_PARTNER_JOIN = 204006;
	public const int STR_PARTNER_JOIN_DIS = 204007;
	public const int STR_BTN_INFO_DESCRIBE_TRANSMISSION_COMPLETE = 204008;
	public const int STR_INFO_UPGRADE = 204009;
	/// <summary>
	/// The three CHARGE ids take 204010, 204011 and 204015.
	/// </summary>
	public const int STR_INFO_CHARGE = 204010;
	public const int STR_INFO_CHARGE_AP = 204011;
	/// <summary>
	/// STR_PARTNER_ALREADY_UPGRADING (204012) is a different id from STR_PARTNER_UPGRADING
	/// (204001).
	/// </summary>
	public const int STR_PARTNER_ALREADY_UPGRADING = 204012;
	public const int STR_PARTNER_MAX_SKILL_LEVEL = 204013;
	public const int STR_PARTNER_CAN_NOT_JOIN_COMBAT = 204014;
	public const int STR_PARTNER_CHARGING = 204015;
}
