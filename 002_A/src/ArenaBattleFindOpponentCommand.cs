/*
 * Turns the server's arena opponent list into Player objects and passes them, with a target player
 * id, to Network.SetArenaOpponent. Opponent records run until a zero uuid. Whatever the result
 * code, CallbackServerResponse then receives the protocol and the raw code, so waiting callers
 * hear of failures too.
 */
using System.Collections.Generic;

public class ArenaBattleFindOpponentCommand : Command
{
	public ArenaBattleFindOpponentCommand()
	{
	}

	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(false);
		int result = _data.popInt();
		if (result != 0)
		{
			Logger.Instance.LOG_ERROR("[ERROR] Unhandled packet result: " + result);
			Network.ShowNetworkErrorMessage(result, false);
		}
		else
		{
			List<Player> opponents = new List<Player>();
			long uuid = _data.popLong();
			while (uuid != 0L)
			{
				Player player = null;
				player = new Player();
				player.uuiddb = uuid;
				player.accountname = _data.popString();
				// Each record carries a single name, so it fills both name fields.
				player.playername = player.accountname;
				player.level = _data.popInt();
				player.byClass = _data.popByte();
				player.face = _data.popByte();
				player.hair = _data.popByte();
				Logger.Instance.DE_LOG("accountname:" + player.accountname + ":playername:" + player.playername + ":level:" + player.level + ":byclass:" + player.byClass + ":face" + player.face + ":hair:" + player.hair);
				List<CommonItem> items = new List<CommonItem>();
				// At most four items are read, since i takes the values 0, 2, 4 and 6. A slot of
				// 255 ends the list earlier, but after a fourth item no 255 byte is read, and the
				// next bytes are taken as skill ids.
				for (int i = 0; i < 8; i += 2)
				{
					byte slot = _data.popByte();
					if (slot == 255)
					{
						break;
					}
					CommonItem commonItem = new CommonItem();
					InvenRefreshCommand.GetItemBySlot(_data, commonItem, slot);
					Logger.Instance.DE_LOG("slot:" + slot + ":" + " : " + "itemid:" + commonItem.itemid);
					items.Add(commonItem);
				}
				player.items = items.ToArray();
				List<ushort> skillIDs = new List<ushort>();
				// Two zero-terminated lists of skill ids follow, and they are merged into one
				// array with the first list first.
				while (true)
				{
					ushort skillID = _data.popUShort();
					if (skillID == 0)
					{
						break;
					}
					skillIDs.Add(skillID);
				}
				while (true)
				{
					ushort extraSkillID = _data.popUShort();
					if (extraSkillID == 0)
					{
						break;
					}
					skillIDs.Add(extraSkillID);
				}
				player.skillIDs = skillIDs.ToArray();
				opponents.Add(player);
				uuid = _data.popLong();
			}
			long targetPlayerId = _data.popLong();
			Network.Instance.SetArenaOpponent(opponents, targetPlayerId);
		}
		Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, result);
	}
}
