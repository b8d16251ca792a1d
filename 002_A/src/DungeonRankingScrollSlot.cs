using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One row of a ranking list (the unlimited dungeon's and the arena's): rank, name, level and score of a
/// player; the name can be replaced by the player's platform name once it is known.
/// </summary>
public class DungeonRankingScrollSlot : MonoBehaviour
{
	private UILabel rankLabel;
	private UILabel nameLabel;
	private UILabel levelLabel;
	private UILabel scoreLabel;
	private UILabel clearLevelLabel;
	private long uuid;

	void Awake()
	{
		rankLabel = transform.FindChild("Rank").GetComponent<UILabel>();
		nameLabel = transform.FindChild("Name").GetComponent<UILabel>();
		levelLabel = transform.FindChild("Level").GetComponent<UILabel>();
		scoreLabel = transform.FindChild("Score").GetComponent<UILabel>();
		clearLevelLabel = transform.FindChild("ClearLevel").GetComponent<UILabel>();
	}

	public void SetData(DungeonUnlimitedRankingCommand.DungeonUnlimitedRanking data)
	{
		SetRow(data.rank, data.uuid, data.name, data.level, data.score);
	}

	public void SetData(ArenaBattleRankingCommand.ArenaBattleRanking data)
	{
		SetRow(data.rank, data.uuid, data.name, data.level, data.score);
	}

	private void SetRow(int rank, long uuid, string name, int level, int score)
	{
		this.uuid = uuid;
		rankLabel.text = rank.ToString();
		nameLabel.text = name;
		levelLabel.text = level.ToString();
		scoreLabel.text = score.ToString();
		clearLevelLabel.text = string.Empty;
	}

	/// <summary>
	/// Players whose id is in the table are shown under that name.
	/// </summary>
	public void SetRankingUserName(Dictionary<long, string> nameInfo)
	{
		string name;
		if (nameInfo != null && nameInfo.TryGetValue(uuid, out name) && !string.IsNullOrEmpty(name))
			nameLabel.text = name;
	}

	/// <summary>
	/// The highest level of the dungeon each player has cleared, by player id.
	/// </summary>
	public void SetDungeonClearLvDic(Dictionary<long, string> clearLevels)
	{
		string level;
		if (clearLevels != null && clearLevels.TryGetValue(uuid, out level))
			clearLevelLabel.text = level;
	}

	private string profileImageUrl;

	/// <summary>
	/// The address of this row's player picture, from the table of addresses by player id.
	/// </summary>
	public void SetProfileImageUrls(Dictionary<long, string> urls)
	{
		string url;
		if (urls != null && urls.TryGetValue(uuid, out url))
			profileImageUrl = url;
	}
}
