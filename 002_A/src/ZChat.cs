/// <summary>
/// Chat kinds of an incoming chat packet. Normal, whisper and notice have the numbers that the chat
/// screen shows (Definitions.CHAT_TYPE_*); the event kinds follow them.
/// </summary>
public static class ZChat
{
	public const byte CHAT_NORMAL = Definitions.CHAT_TYPE_NORMAL;
	public const byte CHAT_NOTICE_CHANNEL = Definitions.CHAT_TYPE_NOTICE;
	public const byte CHAT_PARTY = 3;
	public const byte CHAT_BUDDY_EVENT = 4;
	public const byte CHAT_GUILD_EVENT = 5;
	public const byte CHAT_EVENT = 6;
	public const byte CHAT_CHANNEL = 7;
}
