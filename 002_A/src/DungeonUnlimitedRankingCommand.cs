/*
 * Handles a ranking-page reply for the unlimited dungeon. It clears the waiting flag, reads the
 * page bounds and the total, and stores the total on Network. It then builds a list of
 * DungeonUnlimitedRanking entries, which goes to the protocol callback inside a
 * DungeonUnlimitedRankingCommandResult.
 */
using UnityEngine;
using System.Collections.Generic;


public class DungeonUnlimitedRankingCommand : Command
{
	public class DungeonUnlimitedRanking
	{
		public int rank;
		public long uuid;
		public string name;
		public int level;
		public byte classid;
		public int score;

		public DungeonUnlimitedRanking()
		{
			rank = 0;
			uuid = 0;
			name = string.Empty;
			level = 0;
			classid = 0;
			score = 0;
		}
		
		public DungeonUnlimitedRanking(int rank, long uuid, string name, int level, byte classid, int score)
		{
			this.rank = rank;
			this.uuid = uuid;
			this.name = name;
			this.level = level;
			this.classid = classid;
			this.score = score;
		}
	}
	
	/// <summary>
	/// On failure list is null and the bounds are zero, so callers must check result before reading
	/// list.
	/// </summary>
	public class DungeonUnlimitedRankingCommandResult
	{
		public int result;
		public int start;
		public int end;
		public int total;
		public List<DungeonUnlimitedRanking> list;

		public DungeonUnlimitedRankingCommandResult(int result)
		{
			this.result = result;
			start = 0;
			end = 0;
			total = 0;
			list = null;
		}
		
		public DungeonUnlimitedRankingCommandResult(int result, int start, int end, int total, List<DungeonUnlimitedRanking> list)
		{
			this.result = result;
			this.start = start;
			this.end = end;
			this.total = total;
			this.list = list;
		}
	}

	public DungeonUnlimitedRankingCommand() {  }

	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);
		// Runs before the result check, so the wait is cleared on both the error path and the
		// success path.
		Network.Instance.ResetWaitForDungeonUnlimitedRanking();
	
		int _result = _data.popInt();
		if (_result != ERROR_CODE.SUCCESS)
		{
			AbstractSingleton<Logger>.Instance.LOG_WARNING("DUNGEON_UNLIMITED_RANKING fail. result[" + _result);
			bool _errorPopupForceQuit = Network.ShowNetworkErrorMessage(_result, true);
			Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new DungeonUnlimitedRankingCommandResult(_result));
			return;
		}

		int _start = _data.popInt();
		int _end = _data.popInt();
		int _total = _data.popInt();
		
		Network.Instance.SetDungeonUnlimitedTotalRanking(_total);

		// Prints as start - end followed by the total, e.g. "1 - 50 (total 300)".
		AbstractSingleton<Logger>.Instance.DE_LOG(string.Format("{1} - {2} (total {0})", _total, _start, _end));

		List<DungeonUnlimitedRanking> _rankList = new List<DungeonUnlimitedRanking>();

		// The leading int of each entry is stored as its rank and also serves as the loop
		// sentinel. A zero ends the list, so a reply with no entries yields an empty list rather
		// than null.
		int _rankingCount = _data.popInt();
		while (_rankingCount != 0)
		{
			long _userId = _data.popLong();
			string _name = _data.popString();
			int _level = _data.popInt();
			byte _classId = _data.popByte();
			int _score = _data.popInt();
			AbstractSingleton<Logger>.Instance.DE_LOG(string.Format("rank[{0}] name[{1}] level[{2}] score[{3}] classid[{4}]", _rankingCount, _name, _level, _score, _classId));

			_rankList.Add(new DungeonUnlimitedRanking(_rankingCount, _userId, _name, _level, _classId, _score));

			_rankingCount = _data.popInt();
		}

		Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new DungeonUnlimitedRankingCommandResult(_result, _start, _end, _total, _rankList));
	}
}
