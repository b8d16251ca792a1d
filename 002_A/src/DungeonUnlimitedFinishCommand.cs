/*
 * Handles the server reply that ends an unlimited-dungeon run. It reads the final stage, score and
 * PEB rewards from the packet, updates the cached player state on Network, and hands a
 * DungeonUnlimitedFinishCommandResult to the protocol callback. On failure only the error code is
 * passed on. Fields must be popped in exactly the server's order, because each pop advances the
 * read position.
 */
using UnityEngine;


public class DungeonUnlimitedFinishCommand : Command
{
	/// <summary>
	/// Payload handed to listeners of this protocol; on failure only result is set, and the other
	/// fields keep their default zero or false.
	/// </summary>
	public class DungeonUnlimitedFinishCommandResult
	{
		public int result;
		public int stageid;
		public int score;
		public bool isBestScore;
		public int peb;
		public int peb_bonus;
		public int playcount;
		public int ranking;
		public int totalranking;

		public DungeonUnlimitedFinishCommandResult(int result)
		{
			this.result = result;
		}
		
		public DungeonUnlimitedFinishCommandResult(int result, int stageid, int score, bool isBestScore, int peb, int peb_bonus, int playcount, int ranking, int totalranking)
		{
			this.result = result;
			this.stageid = stageid;
			this.score = score;
			this.isBestScore = isBestScore;
			this.peb = peb;
			this.peb_bonus = peb_bonus;
			this.playcount = playcount;
			this.ranking = ranking;
			this.totalranking = totalranking;
		}
	}

	public DungeonUnlimitedFinishCommand() {  }

	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);
		// Cleared before the result check, so a failed finish also stops the pending retry.
		Network.Instance.ResetRetryPacket(PROTOCOL.DUNGEON_UNLIMITED_FINISH);

		int _result = _data.popInt();
		if (_result != ERROR_CODE.SUCCESS)
		{
			AbstractSingleton<Logger>.Instance.LOG_WARNING("DUNGEON_UNLIMITED_PLAY fail. result[" + _result);
			bool _errorPopupForceQuit = Network.ShowNetworkErrorMessage(_result, true);
			Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new DungeonUnlimitedFinishCommandResult(_result));
			return;
		}

		short uStageId = _data.popShort();
		int uStageScore = _data.popInt();
		int ePebGot = _data.popInt();
		int ePebBonus = _data.popInt();
		int peb = _data.popInt();
		byte uLastGameResultType = _data.popByte();
		int uLastStageScore = _data.popInt();
		int uLastGameDifficule = _data.popInt();

		AbstractSingleton<Logger>.Instance.DE_LOG("stageId[" + uStageId + "] score[" + uStageScore + "] peb[" + 
		                   ePebGot + "] bonus[" + ePebBonus + "] result[" + 
		                   uLastGameResultType + "] stagescore[" + uLastStageScore + "] level[" + uLastGameDifficule);

		// Each ranking entry is prefixed by an int holding its rank, and a zero ends the list: 1,
		// entry, 2, entry, 0 reads two entries. Here the entries are only logged.
		int _rankingCount = _data.popInt();
		while (_rankingCount != 0)
		{
			long _userId = _data.popLong();
			string _name = _data.popString();
			int _level = _data.popInt();
			byte _classId = _data.popByte();
			int _score = _data.popInt();
			AbstractSingleton<Logger>.Instance.DE_LOG("rank[{0}] name[{1}] level[{2}] score[{3}] classid[{4}]", _rankingCount, _name, _level, _score, _classId);

			_rankingCount = _data.popInt();
		}

		Network.Instance.lastDungeonStage = 0;
		// Only a strictly greater score counts as a new best. With a stored best of 1200, a score
		// of 1500 gives true and a best of 1500, while a score of 1200 gives false and keeps 1200.
		// Both values are computed before SetDungeonUnlimitedData overwrites the cache.
		bool _isBestScore = Network.Instance.GetMyInfo().dungeonUnlimitedBestScore < uStageScore;
		int _bestScore = Mathf.Max(Network.Instance.GetMyInfo().dungeonUnlimitedBestScore, uStageScore);

		Network.Instance.SetDungeonUnlimitedData(uLastGameResultType, _bestScore, uLastStageScore, uLastGameDifficule, 0, (byte) 0);
		Network.Instance.SetPlayerPEB(peb);
		Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new DungeonUnlimitedFinishCommandResult(_result, uStageId, uStageScore, _isBestScore, ePebGot, ePebBonus, uLastGameResultType, uLastStageScore, uLastGameDifficule));

        UpsightControl.DungeonUnlimitedFinish(uStageScore);
        UpsightControl.TrackGameplay(ePebGot + ePebBonus, uStageId);
	}
}
