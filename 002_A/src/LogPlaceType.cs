/// <summary>
/// Defines two classes of named integer codes, one for actions in numbered blocks per subject and
/// one for places. Because the members are const, callers compile the numbers in, so a changed
/// value takes effect only after every user is rebuilt.
/// </summary>
public class LogActionType
{
	// 파트너 307XX
	public const int PARTNER_EDIT = 30710;
	public const int PARTNER_ACQUIRE = 30720;
	public const int PARTNER_ACQUIRE_EXP = 30721;
	public const int PARTNER_PROMOTE_UP = 30722;
	public const int PARTNER_DEL = 30730;
	/// <summary>
	/// The four use codes share the 3074x block, and the SKILLTRNS start and finish steps take the
	/// neighbouring values 30742 and 30743.
	/// </summary>
	public const int PARTNER_USE_EXPLORE = 30741;
	public const int PARTNER_USE_SKILLTRNS_START = 30742;
	public const int PARTNER_USE_SKILLTRNS_FINISH = 30743;
	public const int PARTNER_USE_ENCHANT = 30744;
	
	// 아이템 40XXX
	public const int ITEM_PURCHASE = 40010;
	public const int ITEM_ACQUIRE = 40020;
	public const int ITEM_WITHDRAW = 40030;
	public const int ITEM_USE = 40040;
	public const int ITEM_SELL = 40050;
	public const int ITEM_SMELT = 40060;
	public const int ITEM_MAKE = 40070;
	public const int ITEM_PROMOTE = 40080;
	public const int ITEM_ENCHANT_UP = 40090;
	/// <summary>
	/// Enchant use and remove step by one under 4010x instead of by ten, as parts use and restore
	/// do under 4011x.
	/// </summary>
	public const int ITEM_ENCHANT_USE = 40101;
	public const int ITEM_ENCHANT_REMOVE = 40102;
	public const int ITEM_PARTS_USE = 40110;
	public const int ITEM_PARTS_RESTORE = 40111;
	public const int ITEM_PARTS_EQUIP = 40120;
	public const int ITEM_PARTS_CANCEL = 40121;
	public const int ITEM_EQUIP = 40130;
	public const int ITEM_ANALYZE = 40140;

	// 스테이지 50XXX
	public const int STAGE_UNKNOWN = 50000;
	public const int STAGE_START = 50010;
	/// <summary>
	/// STAGE_UNKNOWN holds the bottom of the range at 50000, and the start and the three finish
	/// outcomes follow in steps of ten.
	/// </summary>
	public const int STAGE_FINISH_VICTORY = 50020;
	public const int STAGE_FINISH_FAIL = 50030;
	public const int STAGE_FINISH_SKIP = 50040;
}

public class LogPlaceType
{
	/// <summary>
	/// NONE is 0, which is also the default of an unassigned int field.
	/// </summary>
	public const int NONE = 0;
	public const int ADMIN = 110;
	public const int TEST = 120;
	public const int ACCHIVEMENT = 140;
	public const int CASH_SHOP = 150;
	public const int ITEM_SHOP = 160;
	public const int ITEM_SHOP_GACHA = 161;
	public const int SHOP_CLASS = 162;
	public const int PLASMA_FUSION = 170;
	public const int STAGE = 190;
	public const int DUNGEON_UNLIMITED = 196;
	public const int ARENA_BATTLE = 197;
	public const int INVEN = 200;
	public const int MAIL = 210;
	public const int PARTNER = 220;
	public const int GIFT = 250;
	public const int FRIEND = 260;
	public const int FRIEND_PRESENT = 261;
	/// <summary>
	/// Values from 1000 up form a second series apart from the three-digit place codes.
	/// </summary>
	public const int EVENT = 1000;
	public const int COUPON_REGISTER = 1002;
	public const int PARTNER_ENCHANT = 1003;
	public const int PARTNER_PROMOTE = 1004;
	public const int EVENT_LOGIN = 1005;
}
