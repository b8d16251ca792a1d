/// <summary>
/// Defines byte codes grouped by name prefix, and the groups reuse the same numbers, so a byte has
/// meaning only when its group is known: 1 is REVIVAL_TYPE_GOLD, GACHA_PARTNER_CASH, PARTNER_PEB
/// and PARTNER_ACTIVE at once.
/// </summary>
public class PROTOCOLPARAM
{
	public const byte REVIVAL_TYPE_GEM = 0;
	public const byte REVIVAL_TYPE_GOLD = 1;
	/// <summary>
	/// Currency order differs between groups: revival puts GEM at 0 and PEB at 2, while the
	/// PARTNER_ and SENT_TYPE_ codes put PEB at 1 and GEM at 2.
	/// </summary>
	public const byte REVIVAL_TYPE_PEB = 2;
	public const byte GACHA_PARTNER_GOLD = 0;
	public const byte GACHA_PARTNER_CASH = 1;
	public const byte CHAT_TYPE_CHANNEL_NORMAL = 1;
	public const byte CHAT_TYPE_WHISPER = 2;
	public const byte CHAT_TYPE_SYSTEM_PARTNER = 3;
	public const byte CHAT_TYPE_SYSTEM_NOTICE = 4;
	public const byte CHAT_TYPE_SYSTEM_ITEM = 5;
	public const byte CHAT_TYPE_SYSTEM_TICKET_PRESENT = 6;
	public const byte CHAT_TYPE_SYSTEM_FUSION_ARREST_THIEF = 7;
	public const byte RANDOM_JAIL_TYPE_NORMAL = 1;
	public const byte RANDOM_JAIL_TYPE_PARTNER = 2;
	public const byte RANDOM_JAIL_TYPE_BOMB = 3;
	public const byte RANDOM_JAIL_TYPE_GOLD = 4;
	public const byte RANDOM_JAIL_TYPE_PEB = 5;
	public const byte RANDOM_JAIL_TYPE_MONSTER = 6;
	public const byte RANDOM_JAIL_TYPE_SANTA = 7;
	public const byte PARTNER_PEB = 1;
	public const byte PARTNER_GEM = 2;
	public const byte PARTNER_ACTIVE = 1;
	public const byte PARTNER_PASSIVE = 2;
	public const byte SENT_TYPE_NONE = 0;
	public const byte SENT_TYPE_PEB = 1;
	public const byte SENT_TYPE_GEM = 2;
	public const byte RANKING_AREA_ALL = 0;
	public const byte RANKING_AREA_COUNTRY = 1;
	public const byte RANKING_AREA_FRIEND = 2;
}
