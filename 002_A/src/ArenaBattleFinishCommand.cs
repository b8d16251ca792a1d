/// <summary>
/// Handles the arena battle finish reply. It first clears the retry entry for this protocol. On a
/// zero result it reads the outcome fields, refreshes Network's arena data, reports an
/// ArenaBattleFinishCommandResult through CallbackServerResponse and passes the new score on for
/// tracking. A non-zero result shows an error and reports a result carrying only the code.
/// </summary>
public class ArenaBattleFinishCommand : Command
{
	public ArenaBattleFinishCommand()
	{
	}

	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(false);
		// This runs before the result is read, so a stored retry for this protocol is dropped on
		// success and failure alike.
		Network.Instance.ResetRetryPacket(PROTOCOL.ARENA_BATTLE_FINISH);
		int result = _data.popInt();
		if (result == 0)
		{
			byte victory = _data.popByte();
			long opponentUuid = _data.popLong();
			int thisScore = _data.popInt();
			int score = _data.popInt();
			// The play count arrives as one byte, so it ranges from 0 to 255, and it is widened to
			// int in the result.
			byte playCount = _data.popByte();
			int ranking = _data.popInt();
			int totalRanking = _data.popInt();
			int itemId = _data.popInt();
			if (itemId > 0)
			{
				Network.Instance.ResetMailListTime();
			}
			Logger.Instance.DE_LOG("victory:" + opponentUuid + ":" + "opponent_uuid:" + victory + ":" + "this_score:" + thisScore + ":" + "score:" + score + ":" + "playcount:" + playCount + ":" + "ranking:" + ranking + ":" + "totalranking:" + totalRanking + ":" + "itemid:" + itemId);
			Network.Instance.SetArenaData(playCount, score, ranking, totalRanking, 0, 74);
			Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new ArenaBattleFinishCommandResult(result, victory, opponentUuid, thisScore, score, playCount, ranking, totalRanking, itemId));
			UpsightControl.TrackArenaPoints(score);
		}
		else
		{
			Logger.Instance.LOG_ERROR("[ERROR] Unhandled packet result: " + result);
			Network.ShowNetworkErrorMessage(result, false);
			// The fields other than result keep their default of zero, so they read as zero
			// whenever result is non-zero.
			Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new ArenaBattleFinishCommandResult(result));
		}
	}

	public class ArenaBattleFinishCommandResult
	{
		public int result;

		public byte victory;

		public long opponent_uuid;

		public int this_score;

		public int score;

		public int playcount;

		public int ranking;

		public int totalranking;

		public int itemid;

		public ArenaBattleFinishCommandResult(int result)
		{
			this.result = result;
		}

		public ArenaBattleFinishCommandResult(int result, byte victory, long opponent_uuid, int this_score, int score, int playcount, int ranking, int totalranking, int itemid)
		{
			this.result = result;
			this.victory = victory;
			this.opponent_uuid = opponent_uuid;
			this.this_score = this_score;
			this.score = score;
			this.playcount = playcount;
			this.ranking = ranking;
			this.totalranking = totalranking;
			this.itemid = itemid;
		}
		// The rank tier of the arena's top table, 0 the best (the result's stars count down from it).
		public int top_rank;
	}
}
