/*
 * Parses a page of arena rankings into ArenaBattleRanking entries and reports them through
 * CallbackServerResponse as an ArenaBattleRankingCommandResult. The waiting state in Network is
 * reset first, whatever the result. A success packet holds start, end, a ranking type byte and a
 * total, followed by rank records that end at a zero rank. A failure shows an error and reports a
 * result with no list.
 */
using System.Collections.Generic;

public class ArenaBattleRankingCommand : Command
{
	public ArenaBattleRankingCommand()
	{
	}

	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(false);
		Network.Instance.ResetWaitForArenaRanking();
		int result = _data.popInt();
		if (result == 0)
		{
			int start = _data.popInt();
			int end = _data.popInt();
			byte rankingType = _data.popByte();
			int total = _data.popInt();
			Logger.Instance.DE_LOG(string.Format("myRank:{0}  start:{1}  end:{2}", total, start, end));
			List<ArenaBattleRankingCommand.ArenaBattleRanking> list = new List<ArenaBattleRankingCommand.ArenaBattleRanking>();
			// A rank of 0 ends the list, so no entry can carry rank 0. For example, ranks 1, 2 and
			// 3 followed by 0 give three entries.
			int rank = _data.popInt();
			while (rank != 0)
			{
				long uuid = _data.popLong();
				string name = _data.popString();
				int level = _data.popInt();
				byte classid = _data.popByte();
				int score = _data.popInt();
				Logger instance = Logger.Instance;
				string format = "rank {0}   name {1}   level {2}  FairyClimb {3}  classid {4}";
				object[] array = new object[5];
				array[0] = rank;
				array[1] = name;
				array[2] = level;
				array[3] = score;
				array[4] = classid;
				instance.DE_LOG(string.Format(format, array));
				list.Add(new ArenaBattleRankingCommand.ArenaBattleRanking(rank, uuid, name, level, classid, score));
				rank = _data.popInt();
			}
			Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new ArenaBattleRankingCommand.ArenaBattleRankingCommandResult(result, start, end, total, list));
		}
		else
		{
			Logger.Instance.LOG_ERROR("[ERROR] Unhandled packet result: " + result);
			Network.ShowNetworkErrorMessage(result, false);
			Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new ArenaBattleRankingCommand.ArenaBattleRankingCommandResult(result));
		}
	}

	public class ArenaBattleRanking
	{
		public int rank;

		public long uuid;

		public string name;

		public int level;

		public byte classid;

		public int score;

		/// <summary>
		/// Builds an empty entry with zero numbers and an empty name rather than a null one.
		/// </summary>
		public ArenaBattleRanking()
		{
			this.rank = 0;
			this.uuid = 0L;
			this.name = string.Empty;
			this.level = 0;
			this.classid = 0;
			this.score = 0;
		}

		public ArenaBattleRanking(int rank, long uuid, string name, int level, byte classid, int score)
		{
			this.rank = rank;
			this.uuid = uuid;
			this.name = name;
			this.level = level;
			this.classid = classid;
			this.score = score;
		}
	}

	public class ArenaBattleRankingCommandResult
	{
		public int result;

		public int start;

		public int end;

		public int total;

		public List<ArenaBattleRankingCommand.ArenaBattleRanking> list;

		/// <summary>
		/// This is the failure form: start, end and total are zero and list is null, so callers
		/// must check result before using list.
		/// </summary>
		public ArenaBattleRankingCommandResult(int result)
		{
			this.result = result;
			this.start = 0;
			this.end = 0;
			this.total = 0;
			this.list = null;
		}

		public ArenaBattleRankingCommandResult(int result, int start, int end, int total, List<ArenaBattleRankingCommand.ArenaBattleRanking> list)
		{
			this.result = result;
			this.start = start;
			this.end = end;
			this.total = total;
			this.list = list;
		}
	}
}
