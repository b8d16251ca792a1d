/// <summary>
/// How a partner skill transfer was paid, as the request's type sent it (Global.SKILL_TRANS_*).
/// </summary>
public static class S2CPartnerSkillTrans
{
	public const byte BILLINGTYPE_PEB = Global.SKILL_TRANS_NORMAL;
	public const byte BILLINGTYPE_ADBALLOON = Global.SKILL_TRANS_GEM;
}
