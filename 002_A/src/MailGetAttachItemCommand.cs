/*
 * Turns the server's reply to a mail-attachment claim into local state changes, reading the packet
 * strictly in the server's field order, since each pop moves the read cursor. A first UUID equal
 * to InvalidMailUUID selects the claim-all layout: a run of per-mail records ending in that same
 * sentinel, followed by a trailing error code. Any other UUID is the one mail claimed, and its
 * record is applied at once. In the claim-all path, currency gains are merged per type and applied
 * only after the loop, and items are pushed in one batch. Both paths finish by passing a
 * MailGetAttachItemResult to CallbackServerResponse.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailGetAttachItemCommand : Command
{
	public MailGetAttachItemCommand () {}
	
	/// <summary>
	/// Per-currency accumulator for the claim-all path: amount is summed over mails, and
	/// final_amount keeps the largest total the server reported. As a struct, the copy that
	/// TryGetValue gives out must be stored back into the dictionary, which the code does after
	/// each update.
	/// </summary>
	private struct MailGetAttachItemGain
	{
		public int final_amount, amount;
		public MailGetAttachItemGain(int final_amount, int amount) {
			this.amount = amount;
			this.final_amount = final_amount;
		}
	}
	/// <summary>
	/// Payload for CallbackServerResponse: the result code plus the UUIDs of the mails this reply
	/// touched. The second constructor wraps a single UUID in a one-element list.
	/// </summary>
	public class MailGetAttachItemResult
	{
		public int result;
		public List<long> mailuuidList;
		
		public MailGetAttachItemResult(int result, List<long> mailuuidList)
		{
			this.result = result;
			this.mailuuidList = mailuuidList;
		}
		
		public MailGetAttachItemResult(int result, long mailuuid)
		{
			this.result = result;
			mailuuidList = new List<long>();
			mailuuidList.Add(mailuuid);
		}		
	}
	
	public override void Request (ZPacketOut _data)
	{
		_data.StartPacket(true);
		
		int result = _data.popInt();		
		if (result == NetworkResult.SUCCESS)
		{
			long retMailUUID = _data.popLong();
			if(retMailUUID == InvalidMailUUID)
			{
				// 모두 받기?
				Dictionary<int, MailGetAttachItemGain> attachGain = new Dictionary<int, MailGetAttachItemGain>();
				List<CommonItem> attachItems = new List<CommonItem>();
				List<long> mailuuidList = new List<long>();

				// If the first UUID read here is already the sentinel, the batch is empty, and
				// only the callback and the trailing error code remain.
				long mailuuid = _data.popLong();
				while(mailuuid != InvalidMailUUID)
				{
					// Every record starts with type, granted amount and resulting total;
					// type-specific fields follow inside the switch. These are read even when the
					// mail is not found locally, so the cursor stays aligned.
					byte attachtype = _data.popByte();						
					int amount = _data.popInt();
					int finalAmount = _data.popInt();
					
					CommonMail mail = Network.Instance.FindMail(mailuuid);
					if (mail != null) {
						mailuuidList.Add(mailuuid);
						// isGachaMail is taken from the mail's old attachtype before the server's
						// value overwrites it.
						mail.isGachaMail = (mail.attachtype == SERVERCONSTANTS.MAIL_ATTACHTYPE_GACHA);
						mail.attachtype = attachtype;													
						mail.amount = amount;
					}
					else {
						AbstractSingleton<Logger>.Instance.LOG_ERROR ("[MailGetAttachItemCommand] mail is null");	
					}
					
					switch ( attachtype )
					{
						case SERVERCONSTANTS.MAIL_ATTACHTYPE_COIN:
						case SERVERCONSTANTS.MAIL_ATTACHTYPE_GEM:
						case SERVERCONSTANTS.MAIL_ATTACHTYPE_PEB:
						case SERVERCONSTANTS.MAIL_ATTACHTYPE_FP:
						case SERVERCONSTANTS.MAIL_ATTACHTYPE_TICKET:
						{
							MailGetAttachItemGain get;
							// Example: coin records (amount 100, final 1100) and then (50, 1150)
							// merge to amount 150 and final_amount 1150.
							if (attachGain.TryGetValue((int)attachtype, out get) == false) {
								get = new MailGetAttachItemGain(finalAmount, amount);
							}
							else {
								get.amount += amount;
								get.final_amount = Mathf.Max(get.final_amount, finalAmount);
							}
							attachGain[(int)attachtype] = get;
							AbstractSingleton<Logger>.Instance.DE_LOG("[MailGetAttachItemCommand][AttachItem Gain]:"+attachtype +", amount:"+amount+", FinalAmount:"+finalAmount);
						}
						break;
						case SERVERCONSTANTS.MAIL_ATTACHTYPE_ITEM:
						{
							// When the slot byte is InvalidSlotNumber, no item fields follow.
							// Otherwise InvenRefreshCommand.GetItemBySlot reads them into the
							// inventory object already held in that slot.
							byte invenslot = _data.popByte();
							if(invenslot != InvalidSlotNumber)
							{
								AbstractSingleton<Logger>.Instance.DE_LOG("Attach Item invenslot =  "+invenslot);
								
								CommonItem item = Network.Instance.GetMyInfo().GetItemBySlot(invenslot);	
								item.isNewItem = false;							
								bool ret = InvenRefreshCommand.GetItemBySlot(_data, item, invenslot );
								attachItems.Add(item);
							}
							
							break;
						}
						case SERVERCONSTANTS.MAIL_ATTACHTYPE_GACHA:
							{												
								// Gacha records carry a partner UUID and a partner record, read
								// into a new Player, which is then added to the player's partners.
								Player gainPlayer = new Player();
								long uuid = _data.popLong();
								PartnerRefreshListCommand.ReadPacket(_data, gainPlayer,  uuid);
                                				
								Network.Instance.AddPlayerPartner(gainPlayer);
								
								List<Player> playerList = new List<Player>();
								playerList.Add(gainPlayer);
								
								if (mail != null) mail.gainPartner = gainPlayer;

                                AbstractSingleton<Logger>.Instance.DE_LOG(ToString() + ": mailget: player is " + gainPlayer.byClass);
								MainManager.Instance.UpdateGacha(); // 트윈으로 스카우트 퍼센트 갱신
							}
							break;
					} // switch
					
					AbstractSingleton<Logger>.Instance.DE_LOG("[MailGetAttachItemCommand] mail UUID = " + mailuuid);					

					// gainItems is copied from attachItems, which holds every item read so far in
					// this batch, not only this mail's.
					if (mail != null) mail.gainItems = new List<CommonItem>(attachItems).ToArray();
				
					mailuuid = _data.popLong();
				}
				
				// Each merged currency type is applied once, using its largest reported total. The
				// summed amount goes to the per-type LogGain call; FP has none.
				foreach (KeyValuePair<int, MailGetAttachItemGain> kv in attachGain)
				{
					switch ( kv.Key )
					{
						case SERVERCONSTANTS.MAIL_ATTACHTYPE_COIN:
							Network.Instance.SetPlayerGold(kv.Value.final_amount, true, false);
							AbstractSingleton<Logger>.Instance.DE_LOG("[MailGetAttachItemCommand.SetPlayerGold]"+kv.Value.final_amount);
							UpsightControl.LogGainGoldFromMail(kv.Value.amount);
							break;
						case SERVERCONSTANTS.MAIL_ATTACHTYPE_GEM:
							Network.Instance.SetPlayerCash(kv.Value.final_amount, true, false);
							AbstractSingleton<Logger>.Instance.DE_LOG("[MailGetAttachItemCommand.SetPlayerCash]"+kv.Value.final_amount);
							UpsightControl.LogGainGemFromMail(kv.Value.amount);
							break;
						case SERVERCONSTANTS.MAIL_ATTACHTYPE_FP:
							Network.Instance.SetPlayerFP(kv.Value.final_amount, true); 
							AbstractSingleton<Logger>.Instance.DE_LOG("[MailGetAttachItemCommand.SetPlayerFP]"+kv.Value.final_amount);
							break;
						case SERVERCONSTANTS.MAIL_ATTACHTYPE_PEB:
							Network.Instance.SetPlayerPEB(kv.Value.final_amount, true); 
							AbstractSingleton<Logger>.Instance.DE_LOG("[MailGetAttachItemCommand.SetPlayerPEB]"+kv.Value.final_amount);
							
							UpsightControl.LogGainPebFromMail(kv.Value.amount);
							break;
						case SERVERCONSTANTS.MAIL_ATTACHTYPE_TICKET:
							Network.Instance.SetPlayerTicketData(kv.Value.final_amount);
							AbstractSingleton<Logger>.Instance.DE_LOG("[MailGetAttachItemCommand.SetPlayerTicket]"+kv.Value.final_amount);
							UpsightControl.LogGainTicketFromMail(kv.Value.amount);
							break;
					}
				}
				
				if (attachItems.Count > 0)
				{
					Network.Instance.UpdatePlayerItems(attachItems.ToArray());

                    AbstractSingleton<Logger>.Instance.DE_LOG("[MailGetAttachItemCommand.UpdateAttachItems]" + attachItems.Count);
				}
				
				// The callback fires before the trailing error code is read. InvalidResult in that
				// code means there is no error to show.
				Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new MailGetAttachItemResult(result, mailuuidList));
				
				// END OF ALL
				int errCode = _data.popInt();
				if(errCode != InvalidResult)
				{
					bool tmp = Network.ShowNetworkErrorMessage(errCode, false);						
				}
			}
			else
			{				
				// 요청한 항목 받기?
				CommonMail mail = Network.Instance.FindMail(retMailUUID);
				List<CommonItem> updatedItems = new List<CommonItem>();
				
				byte attachtype = _data.popByte();						
				int amount = _data.popInt();
				int finalAmount = _data.popInt();
				
				mail.isGachaMail = (mail.attachtype == SERVERCONSTANTS.MAIL_ATTACHTYPE_GACHA);
				mail.attachtype = attachtype;													
				mail.amount = amount;
											
				switch ( attachtype )
				{
					case SERVERCONSTANTS.MAIL_ATTACHTYPE_COIN:
						Network.Instance.SetPlayerGold(finalAmount, true, false); 
						UpsightControl.LogGainGoldFromMail(amount);
						break;
					case SERVERCONSTANTS.MAIL_ATTACHTYPE_GEM:
						Network.Instance.SetPlayerCash(finalAmount, true, false); 
						UpsightControl.LogGainGemFromMail(amount);
						break;
					case SERVERCONSTANTS.MAIL_ATTACHTYPE_FP:
						Network.Instance.SetPlayerFP(finalAmount, true); 
						break;
					case SERVERCONSTANTS.MAIL_ATTACHTYPE_PEB:
						Network.Instance.SetPlayerPEB(finalAmount, true); 
						UpsightControl.LogGainPebFromMail(amount);
						break;
					case SERVERCONSTANTS.MAIL_ATTACHTYPE_TICKET:
						Network.Instance.SetPlayerTicketData(finalAmount);
						UpsightControl.LogGainTicketFromMail(amount);
						break;
					case SERVERCONSTANTS.MAIL_ATTACHTYPE_GACHA:
						{
							Player gainPlayer = new Player();
							long uuid = _data.popLong();
							PartnerRefreshListCommand.ReadPacket(_data, gainPlayer,  uuid);	
																		
							Network.Instance.AddPlayerPartner(gainPlayer);
							
							List<Player> playerList = new List<Player>();
							playerList.Add(gainPlayer);
							
							mail.gainPartner = gainPlayer;

                            AbstractSingleton<Logger>.Instance.DE_LOG(ToString() + ": mailget: player is " + gainPlayer.byClass);
						}
						break;
					case SERVERCONSTANTS.MAIL_ATTACHTYPE_ITEM:
						{
							byte invenslot = _data.popByte();
							if(invenslot != InvalidSlotNumber)
							{
								CommonItem item = Network.Instance.GetMyInfo().GetItemBySlot(invenslot);	
								item.isNewItem = false;							
								bool ret = InvenRefreshCommand.GetItemBySlot(_data, item, invenslot );
								updatedItems.Add(item);
							}
							
							// Runs even when the slot was the sentinel, so it can receive an empty
							// array.
							Network.Instance.UpdatePlayerItems(updatedItems.ToArray());
						}
						break;
					// A doctor record only carries an id. It is represented in gainItems as a
					// CommonItem with slot InvalidSlotNumber and is not pushed to the inventory.
					case SERVERCONSTANTS.MAIL_ATTACHTYPE_DOCTOR:
						{
							int doctorId = _data.popInt();
							
							CommonItem item = new CommonItem();
							item.itemid = doctorId;
							item.slot = InvalidSlotNumber;
							updatedItems.Add(item);

                            AbstractSingleton<Logger>.Instance.DE_LOG("Attach Item.doctorId =  " + doctorId);
						}
						break;
				} // switch
							
				mail.gainItems = updatedItems.ToArray();

                AbstractSingleton<Logger>.Instance.DE_LOG("[MailGetAttachItemCommand] mail UUID = " + retMailUUID);				

				Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new MailGetAttachItemResult(result, retMailUUID));
			}
		}
		else
		{
			// STAGE_LOSE and ERROR_PLAYER_SLOT skip the error log, yet every failure code still
			// goes to ShowNetworkErrorMessage.
			if(result != NetworkResult.STAGE_LOSE && result != NetworkResult.ERROR_PLAYER_SLOT)
			{
	            AbstractSingleton<Logger>.Instance.LOG_ERROR(ToString() + ": result is " + result);
			}

			bool show = Network.ShowNetworkErrorMessage(result, false);
		}
	}
} // class
