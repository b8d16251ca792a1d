/*
 * Reads a player-state reply field by field and pushes each part into Network.Instance: currencies
 * and stats, skills, items, fusion data and partners. The fields are read in sequence, so changing
 * the order or width of any read shifts every later field. A non-OK status returns with no message
 * and no update.
 */
using System.Collections.Generic;
using System.Linq;

public class LobbyCheatInfoCommand : Command
{
	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);

		int result = _data.popInt();
		if (result != (int)eERROR.OK)
			return;

		int gold = _data.popInt();
		Network.Instance.SetPlayerGold(gold);

		int peb = _data.popInt();
		Network.Instance.SetPlayerPEB(peb);

		int cash = _data.popInt();
		Network.Instance.SetPlayerCash(cash);

		int myExp = _data.popInt();
		Network.Instance.SetPlayerTicketData(myExp, eCharKind.None);

		int fp = _data.popInt();
		Network.Instance.SetPlayerFP(fp);

		int level = _data.popInt();
		int exp = _data.popInt();
		short skillpoint = _data.popShort();

		// gold was already applied above and is passed again here together with level, exp and
		// skill points.
		Network.Instance.SetPlayerData(exp, level, gold, skillpoint);

		List<ushort> skillList = new List<ushort>();

		ushort skill;
		// Two runs of ids, each ending with eCharKind.None, are read back to back and merged into
		// one skillIDs array.
		while ((skill = _data.popUShort()) != (ushort)eCharKind.None)
		{
			skillList.Add(skill);
		}
		while ((skill = _data.popUShort()) != (ushort)eCharKind.None)
		{
			skillList.Add(skill);
		}

		Network.Instance.GetMyInfo().skillIDs = skillList.ToArray();

		List<CommonItem> items = new List<CommonItem>();
		byte slotindex;
		while ((slotindex = _data.popByte()) != (byte)eWEAPON_TYPE.MAX)
		{
			CommonItem ci = new CommonItem();
			// GetItemBySlot reads the rest of each item after its slot byte. A slot equal to
			// eWEAPON_TYPE.MAX ends the list.
			bool equip = InvenRefreshCommand.GetItemBySlot(_data, ci, slotindex);
			items.Add(ci);
		}
		Network.Instance.UpdatePlayerItems(items.ToArray());

		byte fusionkindIndex = _data.popByte();
		int fusionLevel = _data.popInt();
		Logger.Instance.DE_LOG("parsing fusion level size :" + fusionkindIndex + " level :" + fusionLevel + "\r\n");

		List<int> fusionTypes = new List<int>();
		List<int> fusionLevels = new List<int>();
		List<long> fusionExps = new List<long>();
		short fusionType;
		// Each fusion entry is a short type, an int level and a long exp, kept in three parallel
		// arrays at matching indexes.
		while ((fusionType = _data.popShort()) != (short)eCharKind.None)
		{
			int level2 = _data.popInt();
			long exp2 = _data.popLong();

			Logger.Instance.DE_LOG("parsing fusion type :" + fusionType + " level :" + level2 + "\r\n");
			fusionTypes.Add(fusionType);
			fusionLevels.Add(level2);
			fusionExps.Add(exp2);
		}
		Network.Instance.SetPlayerFusionData(fusionkindIndex, fusionLevel, fusionTypes.ToArray(), fusionLevels.ToArray(), fusionExps.ToArray());

		List<Player> players = new List<Player>();
		long charType;
		// Partner entries start with a long id. Each new Player is initialised before ReadPacket
		// fills it from the stream.
		while ((charType = _data.popLong()) != (long)eCharKind.None)
		{
			Player pd = new Player();
			pd.Init();

			PartnerRefreshListCommand.ReadPacket(_data, pd, charType);
			Logger.Instance.DE_LOG("charType:" + charType + " class:" + pd.byClass + " level:" + pd.level);
			players.Add(pd);
		}
		Network.Instance.SetPlayerPartners(players.ToArray());
	}
}
