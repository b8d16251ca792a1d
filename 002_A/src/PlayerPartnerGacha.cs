/// <summary>
/// The player's partner gacha (Player.playerPartnerGacha): the data of the current level, null
/// until it is loaded, and how many draws were made in that level.
/// </summary>
public class PlayerPartnerGacha
{
	public class GachaData
	{
		public int countThisLevel;
	}

	public GachaData gachaData;
}
