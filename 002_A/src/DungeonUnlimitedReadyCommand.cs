/*
 * Reads the unlimited-dungeon ready-info reply and stores on Network the last game's result type,
 * reward stage, score and difficulty, plus today's state and the reset count. It then signals
 * CallbackForDungeonUnlimitedReady with only the result code, so listeners read the data back from
 * Network.
 */
using UnityEngine;


public class DungeonUnlimitedReadyCommand : Command
{
    public DungeonUnlimitedReadyCommand() {  }

    public override void Request(ZPacketOut _data)
    {
		_data.StartPacket(true);

		int _result = _data.popInt();
		if (_result != ERROR_CODE.SUCCESS)
		{
			AbstractSingleton<Logger>.Instance.LOG_WARNING("DUNGEON_UNLIMITED_READY_INFO fail. result[" + _result);
			bool _errorPopupForceQuit = Network.ShowNetworkErrorMessage(_result, true);
			Network.Instance.CallbackForDungeonUnlimitedReady(_result);
			return;
		}

		byte uLastGameResultType = _data.popByte();
		int uLastRewardStage = _data.popInt();
		int uLastStageScore = _data.popInt();
		int uLastGameDifficule = _data.popInt();

		AbstractSingleton<Logger>.Instance.DE_LOG("resulttype[" + uLastGameResultType + "] tutolastclear[" + uLastRewardStage + "] stagescore[" + 
		                   uLastStageScore + "] level[" + uLastGameDifficule);

		// Ranking entries use the same zero-terminated layout as the other dungeon commands. They
		// are only logged here, but they must be fully popped because the user fields below follow
		// them.
		int rankCount = _data.popInt();
		while (rankCount != 0)
		{
			long _userId = _data.popLong();
			string _name = _data.popString();
			int _level = _data.popInt();
			byte _classId = _data.popByte();
			int _score = _data.popInt();
			AbstractSingleton<Logger>.Instance.DE_LOG(string.Format("rank[{0}] name[{1}] level[{2}] score[{3}] classid[{4}]", rankCount, _name, _level, _score, _classId));

			rankCount = _data.popInt();
		}

		long uUserId = _data.popLong();
		byte uTodayGameResultType = _data.popByte();
		// Sent as a single byte and widened to int.
		int _resetPlayCount = _data.popByte();
		AbstractSingleton<Logger>.Instance.DE_LOG("userinfo " + uUserId + " - " + uTodayGameResultType + " reset " + _resetPlayCount);

		Network.Instance.SetDungeonUnlimitedData(uLastGameResultType, uLastRewardStage, uLastStageScore, uLastGameDifficule, uUserId, uTodayGameResultType);
		Network.Instance.SetDungeonUnlimitedResetPlayCount(_resetPlayCount);
		Network.Instance.CallbackForDungeonUnlimitedReady(_result);
    }
}
