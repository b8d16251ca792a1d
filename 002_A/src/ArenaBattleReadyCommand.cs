/*
 * Handles the server's reply to an arena battle ready request: on result code 1 it pops the arena
 * fields in wire order and stores them and the reset play count on Network, otherwise it logs and
 * shows an error, and the arena-ready callback receives the code either way.
 */
using UnityEngine;

public class ArenaBattleReadyCommand : Command
{
	public override void Request (ZPacketOut _data)
	{

		_data.StartPacket (true);

        
        int resultcode = _data.popInt();

        if (resultcode == 1) {
            // Fields must be popped in exactly this order, since reading one out of order shifts
            // every later value.
            byte chapterIndex = _data.popByte();
            int chapterLevel = _data.popInt();
            int season = _data.popInt();
            int zone = _data.popInt();
            long arenaID = _data.popLong();
            byte result = _data.popByte();

            int playCount = _data.popInt();

            Logger.Instance.DE_LOG (ToString () + "===> resultcode = " + resultcode
				+" chapterIndex = " + chapterIndex
				+ " chapterLevel = " + chapterLevel
				+ " season = " + season
				+ " zone = " + zone
				+" arenaID = " + arenaID
				+" result = " + result
                + " playCount = " + playCount
            );

			Network.Instance.SetArenaData (chapterIndex, chapterLevel, season, zone, arenaID, result);

            Network.Instance.SetArenaResetPlayCount(playCount);
        } else {
			Logger.Instance.LOG_ERROR ("ArenaBattleReady error resultcode : " + resultcode);

			Network.ShowNetworkErrorMessage (resultcode);
		}

		Network.Instance.CallbackForArenaReady (resultcode);
	}
}
