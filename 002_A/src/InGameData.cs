/// <summary>
/// In-game result kinds: the clear-time rank a stage reached, fastest first.
/// </summary>
public class InGameData
{
	public enum ClearRank
	{
		Rank1 = 1,
		Rank2 = 2,
		Rank3 = 3,
	}
}
