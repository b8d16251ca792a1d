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
}
