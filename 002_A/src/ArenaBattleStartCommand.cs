/*
 * Handles the server's reply to starting an arena battle, and every reply first clears the retry
 * entry for ARENA_BATTLE_START. On code 1 it reads the arena id, chapter, level, script, balances
 * and a zero-terminated boss list, stores them, starts the arena and logs the opponent level to
 * analytics. On failure it shows either a cash message or the generic error, reports a
 * StageStartResult carrying the code, and hides the busy indicator if it is open.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaBattleStartCommand : Command
{
	public override void Request (ZPacketOut _data)
	{
		_data.StartPacket (true);

		Network.Instance.ResetRetryPacket(PROTOCOL.ARENA_BATTLE_START);

		int resultcode = _data.popInt ();

		if (resultcode == 1) {
			long arenaID = _data.popLong();
			byte chapter = _data.popByte();
			int level = _data.popInt();
			string script = _data.popString();
			int peb = _data.popInt();
			int cash = _data.popInt();

			List<int> _boss = new List<int>();
			// Each boss entry is a nonzero marker byte followed by an int id, and a zero byte ends
			// the list, so the marker value itself is not kept.
			for( byte bossIndex = _data.popByte(); bossIndex != 0; bossIndex = _data.popByte() )
			{
				int bossID = _data.popInt();
				_boss.Add(bossID);
			}

			Logger.Instance.DE_LOG (ToString () + "===> resultcode = " + resultcode
				+ " arenaID = " + arenaID
				+ " chapter = " + chapter
				+ " level = " + level
				+ " script = " + script
                +" peb = " + peb
                + " cash = " + cash );

			// Season and zone are not part of this packet, so they are stored as 0, with a result
			// of 0.
			Network.Instance.SetArenaData (chapter, level, 0, 0, arenaID, (byte)0);
            Network.Instance.SetPlayerCash(cash, true, true);
            Network.Instance.SetPlayerPEB( peb, true );

            Network.Instance.ArenaStart (arenaID, script, _boss);

            int opponentLevel = Network.Instance.FindArenaOpponent(arenaID);
            UpsightControl.LogStartArena(opponentLevel);


        } else {
			Logger.Instance.LOG_ERROR (ToString () + "===> error = " + resultcode);

			bool showerror = true;
			// A cash shortage gets a localized message box instead of the generic error display.
			if( resultcode == (int)ZErrorCode.Common_CashNotEnough ) {
				AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox( GameDB.GetLocalizedString ("%^_001"), AbstractSingleton<MainManager>.Instance.isOpenNetworkBusy(), CommonGUIControl.MessageBox.TOP_CENTER,null);
			}
			else
				showerror = Network.ShowNetworkErrorMessage (resultcode, AbstractSingleton<MainManager>.Instance.isOpenNetworkBusy());
			

			Network.Instance.CallbackServerResponse ( protocol, new StageObject.StageStartResult(resultcode));

			if( AbstractSingleton<MainManager>.Instance.isOpenNetworkBusy() )
				AbstractSingleton<MainManager>.Instance.ShowNetworkBusy( false, 0.0f );
        }
	}
}
