using UnityEngine;

/// <summary>
/// The game's saved states, kept in PlayerPrefs under their keys (the play-time check among them).
/// </summary>
public class GameDataManager : AbstractSingleton<GameDataManager>
{
	public long GetDungeonFinalState(string key)
	{
		long value;
		long.TryParse(PlayerPrefs.GetString(key, "0"), out value);
		return value;
	}

	/// <summary>The stage just played: its clear rate (percent) and the clear-time rank it reached.</summary>
	public class StageData
	{
		public float clearRate;
		public InGameData.ClearRank clearFastTime;
	}

	public StageData stageData = new StageData();
}
