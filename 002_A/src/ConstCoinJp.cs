/// <summary>
/// Request values of the Japanese coin sample: the channel, the coin kind and the duplicate check.
/// </summary>
public static class ConstCoinJp
{
	public const string CHANNEL_STATUS = "GG";
	public const string PG_COIN = "PGCOIN";
	public const string DUP_CHK_ON = "COIN_TYPE_PGID";
}
