/*
 * Decodes the server's reply to a shop purchase from a ZPacketOut and applies it to the client
 * state held by Network.Instance. The packet opens with an error code. On success it reads a fixed
 * header, branches on the kind code in count to read that kind's tail, reads the currency flag
 * bytes, and finally notifies listeners. Fields are popped strictly in order, so each branch must
 * consume exactly the bytes written for its kind before the shared currency section. On failure it
 * shows an error message and reports ERR_FAIL to listeners.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Command class for item purchase
/// </summary>
public class ShopBuyItemCommand : Command
{
	public ShopBuyItemCommand() : base()
	{
	}

	/// <summary>
	/// Reads the server's response to an item purchase
	/// </summary>
	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(false);
		FLASH_ERR      err      = (FLASH_ERR)_data.popInt();
		
		if (err == FLASH_ERR.ERR_NONE)
		{
			int  shopid = _data.popInt();
            // Branches that already called CallbackServerResponse with their own payload set this,
            // so the generic shopid callback at the end is skipped.
            bool disableShowResult = false;
			// For BUY_PARTNER_TIME_SLOT this field carries the partner uuid rather than an amount.
			long cash   = _data.popLong();
			// Selects which currency setter and spend-tracking call run after the branch section:
			// GameDB.CASH, GOLD, PEB or FP.
			int  cash_c = _data.popInt();	// buy cash
			int  cash_s = _data.popInt();  // remain money
			// Despite the name, this is compared against the slot-kind constants on Network to
			// pick how the rest of the packet is read.
			int  count  = _data.popInt();	// 1 or 10 or 100
            // Meaning depends on the kind: the partner slot index, the ticket max points, or the
            // amount added in the *_GET_SLOT branches.
            int menu = (int)_data.popInt();

			if (count == Network.ITEM_KIND_SLOT_NUM)       // update inventory
			{
				// This first byte is stored as the inventory slot level and also offsets the item
				// index below.
				byte fstslot = _data.popByte();
				Network.Instance.GetMyInfo().inventorySlotLevel = fstslot;
				
				// Slot bytes are read until the 255 terminator, and each slot byte is followed by
				// the item's uuid.
				for (byte i = _data.popByte(); i != 255; i = _data.popByte())
				{
					long uuiditem  = _data.popLong();
					
					CommonItem item = new CommonItem();
					item.Init();
					item.slot = i;
					item.uuid = uuiditem;
					
					// The index is invensize plus fstslot, truncated to a byte. For example,
					// invensize 40 and fstslot 3 give 43.
					byte temp = (byte)(Network.Instance.GetMyInfo().invensize + fstslot);
					
					Debug.Log(this + " : slot:" + i + ", uuid:" + uuiditem + ", itemindex:" + temp + ", " + item);
					
					// The last argument is true only for the entry whose slot equals
					// ITEM_KIND_SLOT_NUM - 1.
					Network.Instance.AddPlayerItemSlot(temp, item, i == (Network.ITEM_KIND_SLOT_NUM - 1));
				}
			}
			else if (count == Network.PARTNER_SLOT_NUM)    // update partner inventory slot
			{
                byte slotLevel = _data.popByte();
				// menu, cast to a byte, names the partner slot, and the byte just read is its new
				// level.
				Network.Instance.SetPlayerPartnerSlot((byte)menu, slotLevel);
			}
            else if (count == Network.POTION_SLOT)
            {
                Network.Instance.SetPlayerPotionSlot((byte)menu);
            }
            else if (count == Network.TICKET_SLOT)
            {
                // For tickets, menu carries the max point value.
                int buyMaxPoint = menu;
                Network.Instance.SetPlayerTicketData(buyMaxPoint, 0);
            }
            else if(
                count == Network.BUY_WEAPON_SLOT
                || count == Network.BUY_ARMOR_SLOT
                || count == Network.BUY_ACCESSORY_SLOT
                || count == Network.BUY_GLOVE_SLOT
                || count == Network.BUY_SHOES_SLOT
                )
			{
                CommonItem item = new CommonItem();
				byte slot = _data.popByte();

				// Reads the rest of the item record for this slot out of the packet into item.
				bool ivolked = InvenRefreshCommand.GetItemBySlot(_data, item, slot);

                List<CommonItem> items = new List<CommonItem>();
                items.Add(item);

                Network.Instance.UpdatePlayerItems(items.ToArray());

                // Listeners get the item list here only when count also matches an EQUIP_*
                // constant, and the generic callback is then suppressed.
                if (count == Network.EQUIP_WEAPON_SLOT
                    || count == Network.EQUIP_ARMOR_SLOT
                    || count == Network.EQUIP_ACCESSORY_SLOT
                    || count == Network.EQUIP_GLOVE_SLOT)
                {
                    // 장비라면 현재 나의 모습을 바궈준다.(코스튬도 한번에 바꿔줌)
                    Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, items);
                    disableShowResult = true;
                }
			}
			else if (count == Network.BUY_PARTNER_SLOT)
			{
				Player info = new Player();
				long thisuuid = _data.popLong();
				// The partner record follows its uuid and is parsed by
				// PartnerRefreshListCommand.ReadPacket.
				PartnerRefreshListCommand.ReadPacket(_data, info, thisuuid);

				Network.Instance.AddPlayerPartner(info, true);
                // After a partner purchase the gacha level is set to 0 and the gacha data is
                // cleared.
                Network.Instance.SetPlayerPartnerGachaLevel(0);
                Network.Instance.SetPlayerPartnerGachaData(null);

                List<Player> plist = new List<Player>();
                plist.Add(info);
                Debug.Log(this + " : success purchase partner!!! : class(" + info.byClass + ")");
                Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new ShopGachaRequestCommand.ShopGachaRequestCommandResult((int)err, plist));
                // 캐시일때만
                disableShowResult = true;
                // The tracking call and the navigation target both depend on which currency paid.
                if (cash_c == GameDB.CASH)
                {
                    UpsightControl.OnUSBuyPartner(info.byClass, Network.Instance.GetMyInfo().lastStage);
                    MainManager.Instance.SetMovePartner();
                }
                else if (cash_c == GameDB.PEB)
                {
                    UpsightControl.OnJPBuyPartner(info.byClass, Network.Instance.GetMyInfo().lastStage);
                    MainManager.Instance.SetMovePartnerPromote();      // 하드코딩...
                }
			}
			else if (count == Network.BUY_PARTNER_TIME_SLOT)
			{
				// No extra bytes are read here, because the uuid arrived in the header's cash
				// field.
				long thisuuid = cash;
				
				Debug.Log(this + " : success purchase partner time!!! : uuid(" + thisuuid + ")");
				
				Network.Instance.SetFriendPromoteTime(thisuuid, 0);
			}
			else if (count == Network.BUY_PARTNERS_SLOT)
			{		
				List<string> itemids = new List<string>();
				
				// Item id bytes are read until a 0 terminator, and each is followed by a count
				// byte. For example, id 5 with count 2 becomes "5-2".
				for (byte i = _data.popByte(); i != 0; i = _data.popByte())
				{
					byte itemcount = _data.popByte();
					itemids.Add(string.Format("{0}-{1}", i, itemcount));
					Debug.Log(this + " : success purchase : item id(" + i + "), item count(" + itemcount + ")");
				}

                disableShowResult = true;
				Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, itemids);
                MainManager.Instance.SetMovePartner();      // 하드코딩...
			}
			else if (count == Network.BUY_GACHA_SLOT)	    // 20갯 가챠 구매이다.
			{
				// Unlike BUY_PARTNER_SLOT, this branch leaves the gacha state as it is and lets
				// the generic shopid callback fire.
				Player info = new Player();
				long thisuuid = _data.popLong();
				PartnerRefreshListCommand.ReadPacket(_data, info, thisuuid);
				
				Network.Instance.AddPlayerPartner(info, true);
				
				List<Player> plist = new List<Player>();
				plist.Add(info);
				Debug.Log(this + " : success purchase partner!!! : class(" + info.byClass + ")");
				UpsightControl.OnUSBuyPartner(info.byClass, Network.Instance.GetMyInfo().lastStage);
				MainManager.Instance.SetMovePartner();
			}
            else if (count == Network.SELECT_GACHA_SLOT)
            {
                byte gachaSeedValue = _data.popByte();
                Network.Instance.SetPlayerPartnerGachaLevel(gachaSeedValue);
                Debug.Log("Set Player Partner Gacha Level " + gachaSeedValue);
            }
			else if (count == Network.BUY_BATTLES_SLOT)
			{
				List<Player> players = new List<Player>();
				
				// Opponent records are read until a uuid of 0.
				for (long thisuuid = _data.popLong(); thisuuid != 0; thisuuid = _data.popLong())
				{	
					Player info = null;
					
					info = new Player();
					info.uuiddb = thisuuid;
					info.accountname = _data.popString();
					info.playername  = info.accountname;	// opponent는 닉네임이 없다.
					info.level    = _data.popInt();
					info.byClass  = _data.popByte();
					info.face     = _data.popByte();
					info.hair     = _data.popByte();
					
					Debug.Log(this 
						+ " : success : " + info.accountname + "(" + info.playername + ") : " 
						+ info.level + ": " 
						+ info.byClass + ", " + info.face + ", " + info.hair
						);
					
					List<CommonItem> items = new List<CommonItem>();
					
					// At most MAX_EQUIP entries are read. A 0 slot byte ends the list early, but a
					// full list consumes no terminator.
					for (int i = 0; i < (int)PLAYER.MAX_EQUIP; ++i)
					{
						byte slot = _data.popByte();
						if (slot  == 0)		// nothing
						{
							break;
						}
						
						CommonItem item = new CommonItem();
						
						bool ivolked = InvenRefreshCommand.GetItemBySlot(_data, item, slot);
						Debug.Log(this + " : equipment(" + slot + ") : " + item.itemid);
						items.Add(item);
					}
					
					info.items = items.ToArray();
					
					List<ushort> skills = new List<ushort>();
					
					// Two separate zero-terminated skill id lists follow, and both are appended
					// into one array.
					for (ushort skillid = _data.popUShort(); skillid != 0; skillid = _data.popUShort())
					{
						skills.Add(skillid);
					}
					
					for (ushort skillid = _data.popUShort(); skillid != 0; skillid = _data.popUShort())
					{
						skills.Add(skillid);
					}
					
					info.skillIDs = skills.ToArray();
					
					players.Add(info);

				}
				
				// The next arena time follows the 0 uuid that ends the opponent list.
				long arenactime = _data.popLong();
				Debug.Log(this + " : next arenactime(" + arenactime + ")");
				
				Network.Instance.SetArenaOpponent(players, arenactime);
				
			}
			else if (count == Network.ARENA_COUNT_SLOT)
			{
				// Both values arrive as single bytes: the current play count first, then the max.
				byte count2 = _data.popByte();
				int  count3 = _data.popByte();
				Debug.Log(this + " : number arena current(" + count2 + "), max(" + count3 + ")");

				Network.Instance.SetArenaPlayCount(count2);
				Network.Instance.SetArenaResetPlayCount(count3);
			}
			else if (count == Network.PVP_COUNT_SLOT)
			{
				byte count2 = _data.popByte();
				int  count3 = _data.popByte();
				Debug.Log(this + " : number pvp current(" + count2 + "), max(" + count3 + ")");
				
				Network.Instance.SetDungeonUnlimitedPlayCount(count2);
				Network.Instance.SetDungeonUnlimitedResetPlayCount(count3);
			}
			else if (count == Network.GACHA_TYPE_SLOT)
			{
				// These values are popped only to move past them in the packet.
				long gachaPartnerUUID1 = _data.popLong();
				long gachaPartnerUUID2 = _data.popLong();
			}
			
			// --------
			
			GameDB.SShopData shopdata;
			// shopdata supplies the Price passed to the spend-tracking calls below.
			bool found = GameDB.Instance.GetData(shopid, out shopdata);
			
			if (err == FLASH_ERR.ERR_NONE)
			{		
                // The number of trailing flag bytes depends on the currency: CASH and GOLD read
                // two, PEB and FP read one, and any other cash_c reads none.
                if (cash_c == GameDB.CASH)
				{
                    // Named arguments are evaluated left to right, so the refresh byte is read
                    // before the sound byte. Swapping them would swap the flags.
                    Network.Instance.SetPlayerCash(cash_s, refresh: (byte)_data.popByte() != 0, playSound: (byte)_data.popByte() != 0);
					UpsightControl.OnUSSpendContents(shopid, Network.Instance.GetMyInfo().level, shopdata.Price);
				}
				else if (cash_c == GameDB.GOLD)
				{
                    Network.Instance.SetPlayerGold(cash_s, refresh: (byte)_data.popByte() != 0, playSound: (byte)_data.popByte() != 0);
					UpsightControl.OnUSSpendGold(shopid, Network.Instance.GetMyInfo().level, shopdata.Price);
				}
				else if (cash_c == GameDB.PEB)
				{
                    Network.Instance.SetPlayerPEB(cash_s, refresh: (byte)_data.popByte() != 0);
					UpsightControl.OnJPSpendContents(shopid, Network.Instance.GetMyInfo().level, shopdata.Price);
				}
				else if (cash_c == GameDB.FP)
				{
                    Network.Instance.SetPlayerFP(cash_s, refresh: (byte)_data.popByte() != 0);
				}		
			}
			
			// The *_GET_SLOT kinds add menu to the current balance and then read one refresh byte.
			// For example, gold 1000 and menu 500 become 1500. This runs after the currency
			// section, so both can apply to one packet.
			if (count == Network.CASH_GET_SLOT)
			{
                Network.Instance.SetPlayerCash(Network.Instance.GetMyInfo().cash + menu, refresh: (byte)_data.popByte() != 0);

			}
			else if( count == Network.GOLD_GET_SLOT)
			{
                Network.Instance.SetPlayerGold(Network.Instance.GetMyInfo().gold + menu, refresh: (byte)_data.popByte() != 0);
			}
			else if (count == Network.PEB_GET_SLOT)
			{
                Network.Instance.SetPlayerPEB(Network.Instance.GetMyInfo().PEB + menu, refresh: (byte)_data.popByte() != 0);
			}

			Debug.Log(this + " : menu(" + menu + ") " + count + "," + cash_c + "," + cash_s);

            // This is the generic result carrying the shop id, used when no branch has already
            // answered.
            if (!disableShowResult)
            {
                Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, shopid);
            }
		}
		else
		{
			// An inventory-space failure still shows its message, but it is not written to the
			// error log.
			if (err != FLASH_ERR.ERR_FAIL_NOT_ENOUGHT_INVEN_SPACE)
			{
				Logger.Instance.LOG_ERROR(this + " : failed" + ", stage(" + err + ")");
			}
            // One trailing byte becomes the bool argument, and the parse of its string gives back
            // the byte's value.
            bool result = Network.ShowNetworkErrorMessage((int)err, int.Parse(_data.popByte().ToString()) != 0);
			// Listeners receive ERR_FAIL whatever the specific err was.
			Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, FLASH_ERR.ERR_FAIL);
		}
	}
}
