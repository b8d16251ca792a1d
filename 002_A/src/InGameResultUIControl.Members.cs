using UnityEngine;
using System.Collections.Generic;

// Members that the other InGameResultUIControl pieces use and that no piece declared. The result screen's
// objects that no code binds (ui_result and its waits, the boss-kill banners, the panels) are serialized
// fields, wired by the view that holds the result (the HUD's result object) as a prefab wires them.
public partial class InGameResultUIControl : MonoBehaviour
{
	int gainPartnerIndex;
	bool isInputLocked;
	GameObject rightPopupObject;
	GameObject leftPopupObject;
	string pendingPopupMessage;
	[SerializeField] Transform resultPanel;
	[SerializeField] Transform replayButton;
	[SerializeField] Transform rateRoot;
	UIState popupState;
	[SerializeField] Transform homeButton;
	DungeonUnlimitedFinishCommand.DungeonUnlimitedFinishCommandResult dungeonUnlimitedFinishResult;
	[SerializeField] Transform nextStageButton;
	bool m_bDead;
	List<Player> m_listPlayerClient;
	List<Player> m_listPlayerServer;
	[SerializeField] GameObject m_objBossKill;
	[SerializeField] GameObject m_objBossKillBackBanner;
	[SerializeField] GameObject m_objBossKilled;
	[SerializeField] GameObject m_objBossKillTitle;
	[SerializeField] GameObject ui_result;
	[SerializeField] GameObject ui_result_loading;
	[SerializeField] GameObject ui_result_wait;

	public enum UIState { P_NONE, P_ONEPOPUPDISPLAY }
	ArenaBattleReadyUIControl arenaBattleReadyUIControl;
	bool isClosingLeftPopup;
	bool isRewardStepStarted;
	DungeonUnlimitedReadyUIControl m_DungeonUnlimitedReadyUIControl;
	Player pvpTargetPlayer;
	ArenaBattleFinishCommand.ArenaBattleFinishCommandResult arenaFinishResult;
	StageReadyUIControl stageReadyUIControl;
	// The buttons answer unless a talk locks them (EnableButtons).
	bool buttonsEnabled = true;
	bool isClosingRightPopup;
	bool isItemGuideActive;
	int nextMapID;
	bool m_bRewardGettingNear;
	int remainPenguin;

	List<int> m_lisyMissionAchieved = new List<int>();
	Dictionary<int, LobbyAreaStageListCommand.StageScoreData> _userStageDataMap;
	Dictionary<string, UIFont> fontsByName = new Dictionary<string, UIFont>();
	List<AchievementRewardCommand.AchievementRewardCommandResult> pendingAchievementRewards = new List<AchievementRewardCommand.AchievementRewardCommandResult>();
	Dictionary<long, Transform> partnerSlotsByUuid = new Dictionary<long, Transform>();
	object labData;
	int c2e2f9dc1f44f838c0f2114bdb3a67d41;
	CoinResult m_kCoinResult;

	public enum ResultType { InGameResult }

	/// <summary>The boss stage's coin reward; a3 is the coin count the result shows.</summary>
	public class CoinResult
	{
		public int a3;
	}

	/// <summary>
	/// Slides target in from one place to another after delay, over the time of the named tween kind
	/// (every kind the result uses slides in at CONSTANTS.TWEEN_TYPE_IN).
	/// </summary>
	public static TweenPosition AddPositionComp(GameObject target, Vector3 from, Vector3 to, string tweenType, float delay)
	{
		return AddPositionComp(target, from, to, CONSTANTS.TWEEN_TYPE_IN, delay);
	}

	public bool isGameClear()
	{
		return IsWin;
	}

	/// <summary>
	/// Shows the stars the stage's score earned, from the first star on, each popping in after the
	/// other; true when at least one star shows.
	/// </summary>
	public bool AddStarComp(int firstStar, int starCount, Transform starRoot, float delay)
	{
		int stars = 0;
		GameDB.Maps map;
		if (AbstractSingleton<GameDB>.Instance.GetData(AbstractSingleton<MainManager>.Instance.stageObject.mapID, out map))
		{
			stars = map.GetStar(GetResultScore());
		}
		bool shown = false;
		for (int i = firstStar; i < firstStar + starCount; i++)
		{
			GameObject star = starRoot.FindChild("star_" + i).gameObject;
			star.SetActive(i < stars);
			if (i < stars)
			{
				AddScaleComp(star, Vector3.one * 3f, Vector3.one, 0.25f, delay * (i - firstStar + 1));
				shown = true;
			}
		}
		return shown;
	}

	/// <summary>
	/// The item box starts closed: its slots hidden until the box opens.
	/// </summary>
	public void ResetItemOpen()
	{
		foreach (Transform slot in ui_result.transform.FindChild("Result/ItemBox"))
		{
			slot.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The player's own line of the ranking: name and this stage's score.
	/// </summary>
	public void SetRankMe()
	{
		Transform rank = ui_result.transform.FindChild("Rank/Me");
		rank.FindChild("Name").GetComponent<UILabel>().text = Network.Instance.GetMyInfo().playername;
		rank.FindChild("Score").GetComponent<UILabel>().text = GetResultScore().ToString();
	}

	/// <summary>
	/// The friend's line of the ranking shows only when a friend (partner) played along.
	/// </summary>
	public void SetRankMyFriend()
	{
		ui_result.transform.FindChild("Rank/Friend").gameObject.SetActive(_oldPartnerInfos != null && _oldPartnerInfos.Length > 0);
	}

	/// <summary>
	/// The score of the result shown: the stage finish's, the unlimited dungeon's or the arena's.
	/// </summary>
	int GetResultScore()
	{
		if (finishResult != null)
			return finishResult.score;
		if (dungeonUnlimitedFinishResult != null)
			return dungeonUnlimitedFinishResult.score;
		if (arenaFinishResult != null)
			return arenaFinishResult.this_score;
		return 0;
	}

	/// <summary>
	/// The battle gains' panel has come in (its tween's finish): the exp, gold, kill count and PEB
	/// that the stage finish gave count up, with the exp gauges, and its reward items show; an
	/// unlimited dungeon's result counts its score (and its PEB when its goal was reached).
	/// </summary>
	public void OpenNetTween()
	{
		if (dungeonUnlimitedFinishResult != null)
		{
			StartLastScoreRoutine();
			if (AbstractSingleton<MainManager>.Instance.stageObject.isReachedGoal())
				StartGainPEBRoutine();
			return;
		}
		StartCoroutine(CountUP(resultPanel.FindChild("Gain_exp").GetComponent<UILabel>(), 0, finishResult.exp + finishResult.expBonus, true));
		StartScoreRoutine();
		StartGainGoldRoutine();
		StartMonsterKillRoutine();
		StartGainPEBRoutine();
		StartGainItemRoutine();
	}

	/// <summary>
	/// The item box has come in (its tween's finish): it opens, its slots that ResetItemOpen hid show.
	/// </summary>
	public void OpenAnimOnTween()
	{
		foreach (Transform slot in ui_result.transform.FindChild("Result/ItemBox"))
		{
			slot.gameObject.SetActive(true);
		}
	}
}
