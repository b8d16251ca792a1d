/// <summary>
/// Reward kinds of the plasma fusion analysis, numbered as the server's gacha box rewards
/// (SERVERCONSTANTS.GACHABOX_TYPE_*): the material is an item, the battery a ticket, cash a gem.
/// </summary>
public static class PlasmaFusionReward
{
	public const int MATERIAL = SERVERCONSTANTS.GACHABOX_TYPE_ITEM;
	public const int GOLD = SERVERCONSTANTS.GACHABOX_TYPE_GOLD;
	public const int PEB = SERVERCONSTANTS.GACHABOX_TYPE_PEB;
	public const int FP = SERVERCONSTANTS.GACHABOX_TYPE_FP;
	public const int BATTERY = SERVERCONSTANTS.GACHABOX_TYPE_TICKET;
	public const int CASH = SERVERCONSTANTS.GACHABOX_TYPE_GEM;
}
