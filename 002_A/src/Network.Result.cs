/// <summary>
/// Result codes that the server sends as the first int of a reply. Commands compare them against
/// SUCCESS and hand failures to ShowNetworkErrorMessage. Codes are grouped by section, mostly in
/// blocks of ten thousand. No two constants share a value, so any of them can appear together as
/// case labels in a single switch.
/// </summary>
public class NetworkResult {
	/// <summary>
	/// The only negative code, so it lies outside every section's range.
	/// </summary>
	public const int PURCHASE_CANCELLED = -524296;
	
    /// <summary>
    /// The mail commands treat only this value as success; every other code takes their failure
    /// path.
    /// </summary>
    public const int SUCCESS = 1;

    // Section 0
    public const int STAGE_LOSE = 2;
    public const int STAGE_CANNOT_ENTER = 3;

    public const int STAGE_CANNOT_INVALID_PARTNER = 4;
    public const int STAGE_CANNOT_INVALID_POTION = 5;

    public const int RENRELIA_PAYMENT_DUPLICATE = 6;
    public const int NO_SHOP_ID = 7;

    /// <summary>
    /// MailGetAttachItemCommand does not log this code as an error, though it still shows it
    /// through ShowNetworkErrorMessage.
    /// </summary>
    public const int ERROR_PLAYER_SLOT = 8; // 유효하지 않은 메일 슬롯
    public const int ERROR_TICKET_LIMIT = 9; // 최대 가챠 구매수 도달 : 가챠
    public const int ERROR_ALREADY_DONE = 10;     // 뭔가 이미 했음
    public const int ERROR_NOT_USER = 11;

    // 99900~
    public const int COMMON_ERROR = 99999;
    /// <summary>
    /// Counts down from 99999 at the top of the range.
    /// </summary>
    public const int STAGE_AUTH_ERROR = 99998;
    public const int DUPLICATE_DONE = 99997;


    // Section 1
    public const int NO_DOCTOR = 10001;
    public const int INVALID_INVENSLOT = 10002;
    public const int INVALID_ITEMID = 10003;
    public const int INVALID_ITEM_TYPE = 10004;
    public const int INVALID_DOCTOR_POSITION = 10005;
    public const int INVALID_DOCTOR_LEVEL = 10006;
    public const int ERROR_PROMOTE_MAX = 10007;
    public const int ERROR_PROMOTE_NO_NEXTID = 10008;
    public const int REVIVAL_NO_MORE = 10009;
    public const int EXTEND_NO_MORE = 10010;        // 소환석 구매수 도달
    public const int ERROR_TICKET_ALREADY_MAX = 10011;

    // Section 2
    public const int NEED_PEB = 20001;
    public const int NEED_GOLD = 20002;
    public const int NEED_GEM = 20003;
    public const int NEED_PROMOTEVALUE = 20004;
    public const int NEED_ENCHANT = 20005;
    public const int NEED_TICKET = 20006;
    public const int NEED_PARTNERSLOT = 20007;
	public const int NEED_FP = 20008;
	public const int NEED_LEVEL = 20009;

	// Section 3
    public const int SOCIAL_INVALID_FRIEND = 30001;
	public const int SOCIAL_INVALID_GACHABOX = 30002;
	public const int SOCIAL_NOT_ENOUGH_INVEN = 30003;
	public const int SOCIAL_MAX_DELETE_FRIEND = 30004;

	// Section 4 : Partner
	public const int PARTNER_ERROR_SKILLTRANS_MAXLEVEL = 1001;
	public const int PARTNER_ERROR_SKILLTRANS_SERVER = 1002;
	public const int PARTNER_NOT_TARGET = 1003;
	public const int PARTNER_ERROR_SKILL_UPGRADE = 1104;

    // Section 5 : Coupon
    public const int COUPON_DUPLICATE_CODE = 72;
    /// <summary>
    /// Coupon codes are two-digit values, so they sit just above section 0.
    /// </summary>
    public const int COUPON_DUPLICATE_ACCOUNT = 81;
    public const int COUPON_EXPIRED = 82;
    public const int COUPON_INVALID = 84;

    // Section 6 : Retention
    public const int RETENTION_INVALID = 40001;
    public const int RETENTION_INVALID_TYPE = 40002;
    public const int RETENTION_TIME_REMAIN = 40003;

    // Section 7 : Arena PVP
    public const int ARENA_BATTLE_ERROR_INVALID_UUID = 50001;
    public const int ARENA_BATTLE_ERROR_RETRY_OPPONENT = 50002;

    // Section 8 : Expire
    public const int EXPIRED_PERIOD = 60001;

	// Section 9 : Drop Check Result
	public const int MISSION_CHECK_FAIL = 6002;
	public const int REWARD_ALREADY_DONE = 6003;

	// Codes that ShowNetworkErrorMessage shows; numbered clear of the sections above.
	public const int DATA_CORRUPT = 70001;
	public const int SERVICE_STOP = 70002;
	public const int API_LEVEL_UP = 70003;
	public const int TITLE_VERSION = 70004;
	public const int OPERATION_FAILED = 70005;
	public const int OPERATION_FINISHED = 70006;
	public const int INVALID_RIVAL_STAGE = 70007;
	public const int ALREADY_FINISHED_STAGE = 70008;
	public const int RIVAL_ERROR = 70009;
	public const int BATTLE_SERIAL_ERROR = 70010;
	public const int SERIAL_ERROR = 70011;
	public const int BATTLE_PROGRESSING = 70012;
	public const int ENERGY_LACK = 70013;
	public const int COIN_LACK = 70014;
	public const int ITEM_LACK = 70015;
	public const int ITEM_FULL = 70016;
	public const int EVIL_SOUL_LACK = 70017;
	public const int CHARACTER_LIST_FULL = 70018;
	public const int CHARACTER_LIST_FULL_2 = 70019;
	public const int CHARACTER_CANT_BE_SOLD = 70020;
	public const int CHARACTER_NOT_EXIST = 70021;
	public const int ENERGY_MAX = 70022;
	public const int ENERGY_CHARGING = 70023;
	public const int EVILSOUL_MAX = 70024;
	public const int EVILSOUL_CHARGING = 70025;
	public const int TOO_MANY_ITEMS = 70026;
	public const int GACHA_NOT_AVAILABLE = 70027;
	public const int GACHA_COOLTIME = 70028;
	public const int NOT_AVAILABLE_IN_BETA = 70029;
	public const int NO_MORE_CONTINUE = 70030;
	public const int DECK_MAX = 70031;
	public const int PLAYER_LIST_FULL = 70032;
	/// <summary>
	/// The last of the display codes, which run in steps of one from 70001.
	/// </summary>
	public const int INSTANCE_FULL = 70033;
}
