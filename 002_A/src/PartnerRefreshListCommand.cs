/*
 * Reads the server's full partner list and replaces the player's partners with it. ReadPacket
 * decodes one partner record and is shared with the grade upgrade reply, so its pop order sets the
 * record layout for both.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PartnerRefreshListCommand : Command
{
	/// <summary>
	/// Fills newPlayer in this fixed order: class, level, exp, active skill, passive skill, status,
	/// transfer time, AP, refresh time, battle slot. The uuiddb comes in as a parameter because
	/// callers pop it before the rest of the record.
	/// </summary>
	public static void ReadPacket(ZPacketOut _data, Player newPlayer, long uuiddb)
	{
		newPlayer.uuiddb				= uuiddb;
		
		newPlayer.byClass				= _data.popByte();
		newPlayer.level					= _data.popInt();
		newPlayer.exp					= _data.popInt();
		
		UInt16 _partner_active_skill	= _data.popUShort();
		UInt16 _partner_passive_skill	= _data.popUShort();
		
		newPlayer.partner_active_skill	= _partner_active_skill;
		newPlayer.partner_passive_skill	= _partner_passive_skill;
		
		newPlayer.status				= _data.popByte();
		
		long transDate					= _data.popLong();
		
		// Only non-zero skill IDs are kept, so active 12 with passive 0 gives skillIDs [12].
		List<UInt16> _skillIDs		= new List<UInt16>();
		if(_partner_active_skill != 0)	_skillIDs.Add(_partner_active_skill);
		if(_partner_passive_skill != 0)	_skillIDs.Add(_partner_passive_skill);
		
		newPlayer.skillIDs					= _skillIDs.ToArray();
		newPlayer.skillTransCompleteTime	= transDate;			
		newPlayer.partnerAP					= _data.popInt();
		newPlayer.RefreshTime				= _data.popLong();
		
		// 전투 슬롯 정보
		newPlayer.battleslot	= _data.popByte();

		AbstractSingleton<Logger>.Instance.LOG_WARNING("PlayerPartnerSkillTransCompleteTime "
													  + newPlayer.uuiddb + ":" + newPlayer.skillTransCompleteTime);
	}

	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);
		Response(_data.popInt(), _data);
	}

	public override void Response(int result, ZPacketOut _data)
	{
		switch(result)
		{
		case ResultCode.SUCCESS:
			goto case ResultCode.NONE;

		case ResultCode.NONE:
			{
				List<Player> playerList = new List<Player>();
				// A zero uuiddb ends the list. If the first value is zero, the player gets an
				// empty partner array.
				for(long uuiddb = _data.popLong(); uuiddb != 0; uuiddb = _data.popLong())
				{
					Player newPlayer = new Player();

					newPlayer.Init();

					ReadPacket(_data, newPlayer, uuiddb);
					
					AbstractSingleton<Logger>.Instance.DE_LOG("Get Partner Info " + uuiddb 
														   + ", Class " + newPlayer.byClass
														   + ", Level " + newPlayer.level);
					playerList.Add(newPlayer);
				}
				Network.Instance.SetPlayerPartners(playerList.ToArray());
			}
			break;

		default:
			AbstractSingleton<Logger>.Instance.LOG_ERROR("Error result> " + result);
			break;
		}
	}
}
