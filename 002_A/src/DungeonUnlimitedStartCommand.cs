/*
 * Decodes the server's reply to an unlimited-dungeon start and applies it to the Network
 * singleton. Every pop reads the next field in order, so the order of reads must match the
 * server's layout exactly. On success it stores the stage, ticket, season, cash and PEB data, then
 * calls DungeonStart with the kill data and logs the start to analytics. On failure it shows a
 * stamina or network error, returns a StageStartResult through the protocol callback, and resets
 * the in-game view if the game is running.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DungeonUnlimitedStartCommand : Command
{
	public DungeonUnlimitedStartCommand() : base() {}
	
	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);
		
		Network.Instance.ResetRetryPacket( (PROTOCOL) _data.Protocol );
		
		int result = _data.popInt();
		
		if( result == (int) NetworkAppShell.RESULT_OK )
		{
			short stageNo = _data.popShort();
			byte season = _data.popByte();
			int currentKillCount = _data.popInt();
			string killedMonsterGrpID = _data.popString();
			int tKey = _data.popInt();
			long tValue = _data.popLong();
			int gold = _data.popInt();
			int PEB = _data.popInt();
			List<int> firstKillMonsterGrpIDList = new List<int>();
			byte killMonsterGrpIDCount = _data.popByte();
			// Each first-kill ID follows a one-byte marker, and a marker equal to
			// PROTOBUF_END_FLAG ends the list. For example, markers 1, 1, end yield two IDs, and a
			// lone end marker yields an empty list.
			while( killMonsterGrpIDCount != (int)NetworkAppShell.PROTOBUF_END_FLAG ) {
				int val = _data.popInt();
				firstKillMonsterGrpIDList.Add(val);
				killMonsterGrpIDCount = _data.popByte();
			}
			// 티켓 시간 종료
			Network.Instance.SetPlayerTicketData(tKey, tValue, (byte)_data.popByte() != (int)NetworkAppShell.STAGETICKET_NONE);
			
			Logger.Instance.DE_LOG ("DungeonUnlimitedStartCommand stageNo : "+stageNo+" season : "+season+" currentKillCount : "+currentKillCount+" killedMonsterGrpID : "+killedMonsterGrpID);
			Network.Instance.lastDungeonStage = stageNo;
			// C# evaluates arguments left to right, so these pops read a byte, an int, an int and
			// a byte in that order. Reordering the arguments would misread the packet.
			Network.Instance.SetDungeonUnlimitedData(season, currentKillCount, (byte)_data.popByte(), _data.popInt(), _data.popInt(), (byte)_data.popByte());
			// The first byte is compared with gToneType_DiamondGold and the second with
			// PREV_CASH_NONE, in that read order.
			Network.Instance.SetPlayerCash(gold, (byte)_data.popByte() != (int)NetworkAppShell.gToneType_DiamondGold, (byte)_data.popByte() != (int)NetworkAppShell.PREV_CASH_NONE	);
			Network.Instance.SetPlayerPEB(PEB, (byte)_data.popByte() != (int)NetworkAppShell.PREV_PEB_NONE	);

			//DungeonUnlimitedCheckCommand와 동일하게 보냄.
			Network.Instance.DungeonStart(stageNo, killedMonsterGrpID, firstKillMonsterGrpIDList);

			UpsightControl.LogStartDungeon(stageNo);
		}
		else
		{
			AbstractSingleton<Logger>.Instance.LOG_ERROR("DungeonStartCommand result : "+result);
			
			Boolean yesOrNo = AbstractSingleton<MainManager>.Instance.IsInGameState();
			if( result == (int) NetworkAppShell.RESULT_NOT_ENOUGH_STAMINA ) {
				AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("mail_no_stamina"), yesOrNo,  CommonGUIControl.MessageBox.TOP_CENTER, null);
			}
			else {
				Boolean isPop = Network.ShowNetworkErrorMessage(result, yesOrNo);
			}
			// The callback runs before the view reset, and it runs whether or not the game is in
			// the in-game state.
			Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new StageObject.StageStartResult(result));
			
			if( AbstractSingleton<MainManager>.Instance.IsInGameState() ) {
				// These trailing byte and int fields are only read while in game. Outside the game
				// they are left unread.
				AbstractSingleton<MainManager>.Instance.InGameViewReset( (byte)_data.popByte() != (int)NetworkAppShell.PROTOBUF_END_FLAG, (int) _data.popInt() );
			}
		}
	}
}
