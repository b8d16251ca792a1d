// DummyParameter0 … DummyParameter26 are the code's hidden values: not decoded, each is 0.
/// <summary>
/// Values of the partner skill sender screen (PartnerSkillSenderUIControl): its hidden switches,
/// the empty-list texts, the skill transfer kinds (0 paid in PEB, 1 in gems), the partner
/// statuses it leaves out and the network success code.
/// </summary>
public static class Global
{
	public static readonly int DummyParameter0;
	public static readonly int DummyParameter1;
	public static readonly int DummyParameter2;
	public static readonly int DummyParameter3;
	public static readonly int DummyParameter4;
	public static readonly int DummyParameter5;
	public static readonly int DummyParameter6;
	public static readonly int DummyParameter7;
	public static readonly int DummyParameter8;
	public static readonly int DummyParameter9;
	public static readonly int DummyParameter10;
	public static readonly int DummyParameter11;
	public static readonly int DummyParameter12;
	public static readonly int DummyParameter13;
	public static readonly int DummyParameter14;
	public static readonly int DummyParameter15;
	public static readonly int DummyParameter16;
	public static readonly int DummyParameter17;
	public static readonly int DummyParameter18;
	public static readonly int DummyParameter19;
	public static readonly int DummyParameter20;
	public static readonly int DummyParameter21;
	public static readonly int DummyParameter22;
	public static readonly int DummyParameter23;
	public static readonly int DummyParameter24;
	public static readonly int DummyParameter25;
	public static readonly int DummyParameter26;

	public const int NoItemShow = 0;
	public const int NoItemTitleMent = 202001;
	public const int NoItemSubMent1 = 202002;
	public const int NoItemSubMent2 = 202003;

	public const byte SKILL_TRANS_NORMAL = 0;
	public const byte SKILL_TRANS_CASH = 0;
	public const byte SKILL_TRANS_GEM = 1;

	public const byte PARTNER_STATUS_LOOTING = (byte)PARTNER_STATUS.LOOTING;
	public const byte PARTNER_STATUS_OUTFORCE = (byte)PARTNER_STATUS.OUTFORCE;

	public const int NETWORK_OK = NetworkResult.SUCCESS;
}
