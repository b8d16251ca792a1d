/*
 * Parses a stage score reply. After the status check it reads an int and a run of stage records
 * that ends with a sentinel id, then passes both to the protocol's callback as a
 * LobbyAreaStageListResult.
 */
using System.Collections.Generic;

public class LobbyAreaStageListCommand : Command
{
	public struct LobbyAreaStageListResult
	{
		public int area;
		public List<StageScoreData> scoreList;

		public LobbyAreaStageListResult(int area, List<StageScoreData> scoreList)
		{
			this.area = area;
			this.scoreList = scoreList;
		}
	}

	public struct StageScoreData
	{
		public int stageid;
		public int score;
		public int clearRate;
		public int clearTime;

		/// <summary>
		/// stageid comes from the packet as a short and is widened to the int field.
		/// </summary>
		public StageScoreData(short stageid, int score, int clearRate, int clearTime)
		{
			this.stageid = stageid;
			this.score = score;
			this.clearRate = clearRate;
			this.clearTime = clearTime;
		}
	}

	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);
		int result = _data.popInt();
		if (result != (int)eERROR.OK)
		{
			MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.Instance.GetText((int)result) + "result : " + result.ToString() + "\r\n", true, CommonGUIControl.MessageBox.TOP_CENTER, null);
			return;
		}
		// The status variable is reused for the next int, which becomes the result's area.
		result = (int)_data.popInt();
		List<StageScoreData> stageList = new List<StageScoreData>();
		short stageid;
		// Each record is a short id followed by three ints. An id equal to eSTAGE.MAX ends the
		// list, so an empty list is just the sentinel.
		while ((stageid = _data.popShort()) != (short)eSTAGE.MAX)
		{
			int score = _data.popInt();
			int clearRate = _data.popInt();
			int clearTime = _data.popInt();
			Logger.Instance.DE_LOG("stageid:" + stageid + " score:" + score + " clearRate:" + clearRate + "clearTime:" + clearTime + "\r\n");
			stageList.Add(new StageScoreData(stageid, score, clearRate, clearTime));
		}
		Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new LobbyAreaStageListResult(result, stageList));
	}
}
