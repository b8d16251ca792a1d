/// <summary>
/// A partner's status (Player.status) as the partner info popup names it; the values are
/// PARTNER_STATUS's.
/// </summary>
public static class STATUS_ID
{
	public const byte IDLE = (byte)PARTNER_STATUS.NORMAL;
	public const byte CHARGE_AP = (byte)PARTNER_STATUS.USE_PARTNERS_BATTLE;
	public const byte STRENGTHEN_SKILL = (byte)PARTNER_STATUS.SKILL_TRANSMISSION;
	public const byte SUPPORT = (byte)PARTNER_STATUS.LOOTING;
}
