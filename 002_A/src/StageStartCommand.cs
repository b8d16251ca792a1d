/*
 * Parses the server's stage-start reply in a fixed wire order and hands the assembled stage to
 * Network.Instance.StageStart. Most lists in the packet have no count up front: each loop reads a
 * marker and stops at StageObject.END, or at zero for partner IDs. Enemy slot codes are merged
 * with the player's active-skill entries. NONE slots take one skill entry each, other codes get a
 * type and an enemy ID, and any skill entries left over are appended. On failure, paused and
 * running apps take different error paths.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StageStartCommand : Command
{
	public StageStartCommand() : base()
	{
	}
	
	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);
		
		// The retry state is cleared before the result is read, so it is reset whether the start
		// succeeded or failed.
		Network.Instance.ResetRetryPacket(PROTOCOL.STAGE_START);
		
		int result = _data.popInt();
		
		if(result == NetworkResult.SUCCESS)
		{
			short stageID = _data.popShort();
			string stageMode = _data.popString();
			
			int requireTotalHP = _data.popInt();
			
			int ticketCount = _data.popInt();
			long lastRevivalTicketRechargeTime = _data.popLong();
			string bgmName = _data.popString();
			
			#region STAGE_ENEMY_LIST
			
			Logger.Instance.DE_LOG("STAGE_ENEMY_LIST : " + stageID);
			
			// Keys are active-skill IDs and values are the slot byte read before each ID. A
			// repeated ID keeps the last slot read.
			Dictionary<int, byte> playerActiveSillLevelList = new Dictionary<int, byte>();
			byte active_skill_slot = _data.popByte();
		    while (active_skill_slot != StageObject.END)
		    {
				int active_skill_id = _data.popInt();
				playerActiveSillLevelList[active_skill_id] = active_skill_slot;
				
				Logger.Instance.DE_LOG("Player active skill slot : " + active_skill_slot + ", active_skill_id : " + active_skill_id);
		        active_skill_slot = _data.popByte();	
			}
			

			Logger.Instance.DE_LOG("enemyCount : " + active_skill_slot);
			
			int gimmickCount = _data.popInt();
			Logger.Instance.DE_LOG("gimmickCount : " + gimmickCount);
			
			
			
			List<CommonItem> commonItemArray = new List<CommonItem>();
			
			byte itemSlot = _data.popByte();
		    while (itemSlot != StageObject.END)
		    {
				CommonItem item = new CommonItem();
				
				item.Init();
				item.slot = itemSlot;
				item.itemid = _data.popInt();
				// The cast to short keeps only the low 16 bits, so a count of 40000 becomes
				// -25536.
				item.count = (short)_data.popInt();
				
				Logger.Instance.DE_LOG("item.slot : " + item.slot + ", item.itemid : " + item.itemid + ", item.count : " + item.count);
				
				commonItemArray.Add(item);
		        itemSlot = _data.popByte();	
			}
			
			int specialMapNodeCount = _data.popInt();
			int contentsMapNodeCount = _data.popInt();

			bool isRefreshChildInfo = false;
			List<long> partnerIDArray = new List<long>();
			long partnerID = _data.popLong();
		    // The list ends at partner ID 0. Each partner's AP values are applied as they are
		    // read. The partner refresh then runs once, only if at least one partner arrived.
		    while (partnerID != 0)
		    {
				partnerIDArray.Add(partnerID);

				int APValue = _data.popInt();
				long SellAPValue = _data.popLong();
				Network.Instance.SetPartnerAP(partnerID, APValue, SellAPValue);
				isRefreshChildInfo = true;
				
				Logger.Instance.DE_LOG("partnerID : " + partnerID + ", APValue : " + APValue + ", SellAPValue : " + SellAPValue);
		        partnerID = _data.popLong();	
			}

			if( isRefreshChildInfo ) {
				Network.Instance.RefreshPlayerPartner();
			}
			

			List<StageObject.JailInfo> enemyArray = new List<StageObject.JailInfo>();
			Dictionary<int, byte> responseClanSkill = new Dictionary<int, byte>();

			// Enemy slots are keyed by index and end at an int equal to StageObject.END. A
			// repeated index overwrites the earlier type code.
			int enemy_index = _data.popInt();
			while(enemy_index != StageObject.END)
			{
				byte enemyTypeID = _data.popByte();

				responseClanSkill[enemy_index] = enemyTypeID;
				Logger.Instance.DE_LOG("STAGE_ENEMY_LIST : enemy_index : " + enemy_index + ", enemyTypeID : " + enemyTypeID);

				enemy_index = _data.popInt();
			}

			foreach(KeyValuePair<int, byte> pair in responseClanSkill)
			{
				int slot_index = pair.Key;
				byte type_id = pair.Value;

				if(type_id == StageObject.ENEMY_SLOT_CODE_NONE)
				{
					byte skill_slot = 0;
					// If the slot index matches a skill key, that entry is used. Otherwise the
					// first enumerated entry is taken. For example, with skills {1001: 2} and NONE
					// slot 5, key 1001 is taken and removed, giving JailInfo(5, ENEMY, 2). With no
					// skills left, skill_slot stays 0.
					if(!playerActiveSillLevelList.TryGetValue(slot_index, out skill_slot))
					{
						int first_key = 42;

						foreach(KeyValuePair<int, byte> first_pair in playerActiveSillLevelList)
						{
							first_key = first_pair.Key;
							skill_slot = first_pair.Value;
							break;
						}
						bool bRemoved = playerActiveSillLevelList.Remove(first_key);
					}
					else
					{
						bool bRemoved = playerActiveSillLevelList.Remove(slot_index);
					}

					// A zero value, whether from an empty skill list or sent as zero, adds no
					// entry for this slot.
					if(skill_slot != 0)
					{
						enemyArray.Add(new StageObject.JailInfo(slot_index, StageObject.ENEMY, skill_slot, null));
					}
				}
				else
				{
					// A code matching none of the branches leaves both values at -1, and the entry
					// is still added.
					int type = -1;
					int enemy_id = -1;
					
					if(type_id == StageObject.ENEMY_SLOT_CODE_NORMAL)
					{
						type = StageObject.ENEMY;		
						// Unity's integer Random.Range excludes its maximum, so IDs fall in 50001
						// to 50403.
						enemy_id = UnityEngine.Random.Range(50001, 50404);
					}
					else if(type_id == StageObject.ENEMY_SLOT_CODE_ARROW)
					{
						type = StageObject.ARROW;		
						enemy_id = 50403;
					}
					else if(type_id == StageObject.ENEMY_SLOT_CODE_NORMAL_SHIELD)
					{
						type = StageObject.ENEMY;		
						enemy_id = UnityEngine.Random.Range(50501, 50804);
					}
					else if(type_id == StageObject.ENEMY_SLOT_CODE_ASSASIN_NORMAL)
					{
						type = StageObject.ASSASIN;
						enemy_id = UnityEngine.Random.Range(50101, 50304);
					}	
					else if(type_id == StageObject.ENEMY_SLOT_CODE_ARROW_SHIELD)
					{
						type = StageObject.ARROW;				
						enemy_id = 50803;
					}
					else if(type_id == StageObject.ENEMY_SLOT_CODE_ASSASIN_ARROW)
					{
						type = StageObject.ASSASIN;
						enemy_id = 50303;
					}

					
					enemyArray.Add(new StageObject.JailInfo(slot_index, type, enemy_id, null));
				}
			}
			
			// Skill entries not consumed by NONE slots become ASSASIN entries. The skill ID is
			// used as the slot index and the slot byte as the third argument.
			foreach(KeyValuePair<int, byte> pair in playerActiveSillLevelList)
			{
				enemyArray.Add(new StageObject.JailInfo(pair.Key, StageObject.ASSASIN, pair.Value, null));
			}
			
			
			#endregion TICKET

			int playerCash = _data.popInt();
			int playerPEB = _data.popInt();

			List<int> contentsNodeIDList = new List<int>();
			// Each node is a marker byte followed by an int, and only the ints are kept.
			byte contentsNodeID = _data.popByte();
		    while (contentsNodeID != StageObject.END)
		    {
				int nodeID = _data.popInt();
				contentsNodeIDList.Add(nodeID);
		        contentsNodeID = _data.popByte();	
			}
		
			
			
			
			Logger.Instance.DE_LOG("STAGE_ENEMY_LIST : enemyArray.length : " + specialMapNodeCount + ", " + contentsMapNodeCount + ", " + enemyArray.Count + ", " + playerActiveSillLevelList.Count);
			// Ticket, cash and PEB data are stored before StageStart runs.
			Network.Instance.SetPlayerTicketData(ticketCount, lastRevivalTicketRechargeTime, true);
			Network.Instance.SetPlayerCash(playerCash, true, false);
			Network.Instance.SetPlayerPEB(playerPEB, true);
			
			// The campaign flag is a case-sensitive exact match of the mode string.
			Network.Instance.StageStart(stageMode.Equals("campaign"), stageID, bgmName, gimmickCount, enemyArray.ToArray(), commonItemArray.ToArray(), specialMapNodeCount, contentsMapNodeCount, partnerIDArray.ToArray(), contentsNodeIDList);
			UpsightControl.LogStartStage(stageID);
		}
		else
		{
			Logger.Instance.LOG_ERROR("StageStartCommand : result : " + result);
			// When the app is paused, the error is registered with MainManager for later handling
			// instead of being sent to the callback now.
			bool networkError = Network.ShowNetworkErrorMessage(result, (MainManager.Instance.isPauseApp == true));
			if (MainManager.Instance.isPauseApp == true)
			{
				MainManager.Instance.RegisterHandlerStageStartError(true, result);
			}
			else
			{
				Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new StageObject.StageStartResult(result));
			}
		}
		
		
		
	}	
}
