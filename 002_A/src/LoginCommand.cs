/*
 * Parses the server's login reply from a ZPacketOut into a new Player and hands the result code,
 * the player and sometimes a saved packet to Network.Instance.SetLoginResult. Fields are popped in
 * a fixed order, and most variable-length sections end at a marker value, so every read must stay
 * in step with the layout. When ResourceManager reports that the initial patch is not finished,
 * only the header and skill lists are parsed. A packet positioned at the start is then passed
 * along with placeholder arrays. Request is the Command entry point and only delegates here.
 */
using System.Collections.Generic;

public class LoginCommand : Command
{
	public static void ReadLoginResult(ZPacketOut _data)
	{
		// Stays null unless the initial patch is unfinished; it is built before any pop so it
		// keeps the packet's starting position.
		ZPacketOut zPacketOut = null;
		if (!AbstractSingleton<ResourceManager>.Instance.IsInitPatchFinished())
		{
			zPacketOut = new ZPacketOut(_data.Data, ObfuscatedValues.GetInt(62599), _data.Size, _data.Pos);
		}
		Network.Instance.ResetRetryPacket((PROTOCOL)ObfuscatedValues.GetInt(62603));
		_data.StartPacket(ObfuscatedValues.GetInt(62607) != 0);
		// Result code. Only the matching success value leads to parsing; any other code gets an
		// empty Player.
		int num = _data.popInt();
		if (num == ObfuscatedValues.GetInt(62611))
		{
			Player player = new Player();
			Player myInfo = Network.Instance.GetMyInfo();
			// These fields are not in this packet, so they are carried over from the current
			// player info when one exists, instead of being reset.
			if (myInfo != null)
			{
				player.fusion_id = myInfo.fusion_id;
				player.fusion_exp = myInfo.fusion_exp;
				player.doctor_ids = myInfo.doctor_ids;
				player.doctor_exps = myInfo.doctor_exps;
				player.doctor_cooltimes = myInfo.doctor_cooltimes;
				player.todayFriendDeleteCount = myInfo.todayFriendDeleteCount;
				player.dungeonUnlimitedBestScore = myInfo.dungeonUnlimitedBestScore;
			}
			player.uuid = _data.popInt();
			player.userid = _data.popString();
			player.playername = _data.popString();
			player.accountname = player.playername;
			player.byClass = _data.popByte();
			player.level = _data.popInt();
			player.exp = _data.popInt();
			player.gold = _data.popInt();
			player.cash = _data.popInt();
			player.heart = _data.popInt();
			player.lastusedate = _data.popLong();
			player.ticket = _data.popInt();
			player.invensize = _data.popByte();
			player.lastStage = _data.popUShort();
			player.face = _data.popByte();
			player.hair = _data.popByte();
			List<ushort> list = new List<ushort>();
			List<ushort> list2 = new List<ushort>();
			List<ushort> list3 = new List<ushort>();
			// Passive skill IDs come first, then active ones, each ending at its own marker. Both
			// go into the combined list, so passive 10, 11 and active 20 give skillIDs [10, 11,
			// 20], passiveSkillIDs [10, 11] and activeSkillIDs [20].
			while (true)
			{
				ushort unsignedShort = _data.popUShort();
				if (unsignedShort == ObfuscatedValues.GetInt(62615))
				{
					break;
				}
				list.Add(unsignedShort);
				list3.Add(unsignedShort);
			}
			while (true)
			{
				ushort unsignedShort2 = _data.popUShort();
				if (unsignedShort2 == ObfuscatedValues.GetInt(62619))
				{
					break;
				}
				list.Add(unsignedShort2);
				list2.Add(unsignedShort2);
			}
			player.skillIDs = list.ToArray();
			player.activeSkillIDs = list2.ToArray();
			player.passiveSkillIDs = list3.ToArray();
			// Before the patch is done, the remaining sections are left unread. Placeholder arrays
			// are set, and the saved packet from the start is handed over instead of null.
			if (!AbstractSingleton<ResourceManager>.Instance.IsInitPatchFinished())
			{
				player.items = new CommonItem[ObfuscatedValues.GetInt(62623)];
				player.partners = new Player[ObfuscatedValues.GetInt(62627)];
				player.tutorialList = new byte[ObfuscatedValues.GetInt(62631)];
				AbstractSingleton<Logger>.Instance.DE_LOG("FileKeyManager Before InitPatch");
				Network.Instance.SetLoginResult(num, player, zPacketOut);
				return;
			}
			// Sorting happens only on the full path, after the skill arrays are assigned.
			player.SortSkills();
			List<CommonItem> list4 = new List<CommonItem>();
			// At most invensize entries are read, and a marker slot byte ends the loop early. Each
			// slot byte is passed to GetItemBySlot, which reads that item's data. With invensize 3
			// and a marker after one item, items has length 1.
			for (int i = ObfuscatedValues.GetInt(62635); i < player.invensize; i += ObfuscatedValues.GetInt(62663))
			{
				byte b = _data.popByte();
				if (b == ObfuscatedValues.GetInt(62639))
				{
					break;
				}
				CommonItem commonItem = new CommonItem();
				InvenRefreshCommand.GetItemBySlot(_data, commonItem, b);
				list4.Add(commonItem);
				Logger instance = AbstractSingleton<Logger>.Instance;
				object[] array = new object[4];
				array[0] = "Login Receive Inventory Slot:";
				array[1] = b;
				array[2] = " ";
				array[3] = commonItem.itemid;
				instance.DE_LOG(string.Concat(array));
			}
			player.items = list4.ToArray();
			Logger instance2 = AbstractSingleton<Logger>.Instance;
			object[] array2 = new object[4];
			array2[0] = "Login Inventory Size Save:";
			array2[1] = player.invensize;
			array2[2] = " ";
			array2[3] = player.items.Length;
			instance2.DE_LOG(string.Concat(array2));
			List<Player> list5 = new List<Player>();
			// The partner count is not sent. Each partner starts with a long ID, and a marker ID
			// ends the list. The next ID is read only after ReadPacket has consumed the current
			// partner's data.
			long num2 = _data.popLong();
			while (num2 != ObfuscatedValues.GetInt(62739))
			{
				Player player2 = new Player();
				player2.Init();
				PartnerRefreshListCommand.ReadPacket(_data, player2, num2);
				if (Logger.ENABLE_LOG)
				{
					Logger instance3 = AbstractSingleton<Logger>.Instance;
					object[] array3 = new object[12];
					array3[0] = "Partner Data:";
					array3[1] = num2;
					array3[2] = " Class:";
					array3[3] = player2.byClass;
					array3[4] = " flowerActiveSkillCompleteTime:";
					array3[5] = player2.skillTransCompleteTime;
					array3[6] = " slot:";
					array3[7] = player2.battleslot;
					array3[8] = " status:";
					array3[9] = player2.status;
					array3[10] = " AP:";
					array3[11] = player2.partnerAP;
					instance3.DE_LOG(string.Concat(array3));
				}
				num2 = _data.popLong();
				list5.Add(player2);
			}
			player.partners = list5.ToArray();
			// Called after all partners are known, so it sees the full array.
			player.AdjustPartnerBattleSlot();
			// This string is only used as ServerTime in the success log.
			string string2 = _data.popString();
			player.PEB = _data.popInt();
			// Stored as an offset from the timestamp of the first login, plus a fixed constant.
			player.offsetservertime = _data.popLong() - Network.Instance.GetFirstLoginTimeStamp() + ObfuscatedValues.GetInt(62743);
			player.promotevalue = _data.popInt();
			player.partnerMaxslot = _data.popByte();
			player.potionMaxSlot = _data.popByte();
			// The slot and inventory-slot byte pairs are present only above this threshold.
			// Otherwise nothing is read, and the potion arrays are not assigned here.
			if (player.potionMaxSlot > ObfuscatedValues.GetInt(62747))
			{
				player.potion_slot = new byte[player.potionMaxSlot];
				player.potion_invenslot = new byte[player.potionMaxSlot];
				for (int j = ObfuscatedValues.GetInt(62751); j < player.potionMaxSlot; j += ObfuscatedValues.GetInt(62755))
				{
					player.potion_slot[j] = _data.popByte();
					player.potion_invenslot[j] = _data.popByte();
				}
			}
			// Runs after the potion slots are filled.
			player.RefreshUsingPotions();
			List<byte> list6 = new List<byte>();
			// Tutorial bytes run until the marker byte.
			for (byte b2 = _data.popByte(); b2 != ObfuscatedValues.GetInt(62759); b2 = _data.popByte())
			{
				list6.Add(b2);
			}
			player.tutorialList = list6.ToArray();
			byte b3 = _data.popByte();
			byte b4 = _data.popByte();
			player.inventorySlotLevel = b3;
			player.partnerSlotLevel = b4;
			byte b5 = _data.popByte();
			List<string> list7 = new List<string>();
			// Each entry is a key byte followed by a value byte, stored as text. For example, 3
			// and 5 become "3-5", as the partner gacha screen splits them.
			for (byte b6 = _data.popByte(); b6 != ObfuscatedValues.GetInt(62763); b6 = _data.popByte())
			{
				byte b7 = _data.popByte();
				list7.Add(string.Format("{0}-{1}", b6, b7));
			}
			player.partnerGachaLevel = b5;
			player.partnerGachaData = list7.ToArray();
			// Both timestamps are only written to the log.
			long num3 = _data.popLong();
			long num4 = _data.popLong();
			// Key and value byte pairs are read and dropped so later sections stay aligned.
			for (byte b8 = _data.popByte(); b8 != ObfuscatedValues.GetInt(62767); b8 = _data.popByte())
			{
				_data.popByte();
			}
			List<int> list8 = new List<int>();
			// Each key byte is followed by a value byte, and only the value is kept. The pair 2, 7
			// stores 7.
			for (byte b8 = _data.popByte(); b8 != ObfuscatedValues.GetInt(62771); b8 = _data.popByte())
			{
				byte b9 = _data.popByte();
				list8.Add(b9);
			}
			player.usingSkillIdxs = list8.ToArray();
			// On the full path no packet is handed over, since everything has been consumed.
			Network.Instance.SetLoginResult(num, player, null);
			// The summary logs are built only when logging is enabled.
			if (Logger.ENABLE_LOG)
			{
				Logger instance4 = AbstractSingleton<Logger>.Instance;
				object[] array4 = new object[14];
				array4[0] = "Login Success uuid:";
				array4[1] = player.uuid;
				array4[2] = " Cash:";
				array4[3] = player.cash;
				array4[4] = " Gold:";
				array4[5] = player.gold;
				array4[6] = " LastStage:";
				array4[7] = player.lastStage;
				array4[8] = " PEB:";
				array4[9] = player.PEB;
				array4[10] = " ServerTime:";
				array4[11] = string2;
				array4[12] = " InvenSize:";
				array4[13] = player.invensize;
				instance4.DE_LOG(string.Concat(array4));
				Logger instance5 = AbstractSingleton<Logger>.Instance;
				object[] array5 = new object[8];
				array5[0] = "Ticket:";
				array5[1] = player.ticket;
				array5[2] = " lastusedate:";
				array5[3] = player.lastusedate;
				array5[4] = " offsetservertime:";
				array5[5] = player.offsetservertime;
				array5[6] = " promotevalue:";
				array5[7] = player.promotevalue;
				instance5.DE_LOG(string.Concat(array5));
				AbstractSingleton<Logger>.Instance.DE_LOG("partnerLastStatusUpdateTimeStampUTC:" + num3.ToString() + " serverTimeStampUTC:" + num4.ToString());
				Logger instance6 = AbstractSingleton<Logger>.Instance;
				object[] array6 = new object[4];
				array6[0] = "partnerSlotLevel:";
				array6[1] = b3;
				array6[2] = " inventorySlotLevel:";
				array6[3] = b4;
				instance6.DE_LOG(string.Concat(array6));
				Logger instance7 = AbstractSingleton<Logger>.Instance;
				object[] array7 = new object[4];
				array7[0] = " partnerGachaLevel:";
				array7[1] = b5;
				array7[2] = " partnerGachaData:";
				array7[3] = player.partnerGachaData.ToString();
				instance7.DE_LOG(string.Concat(array7));
			}
		}
		else
		{
			// A failed login still reports its code, with a fresh Player that has no parsed data.
			Network.Instance.SetLoginResult(num, new Player(), null);
		}
	}

	public override void Request(ZPacketOut _data)
	{
		ReadLoginResult(_data);
	}
}
