using UnityEngine;
using System.Collections.Generic;

// Members that the other InGameResultUIControl pieces use and that no piece declared. The result screen's
// objects that no code binds (ui_result and its waits, the boss-kill banners, the panels) are serialized
// fields, wired by the view that holds the result (the HUD's result object) as a prefab wires them.
public partial class InGameResultUIControl : MonoBehaviour
{
	// The fusion exp and level before the stage, as SetResultData stores them (the fusion bar reads them under these names).
	int _beforeFusionForce { get { return _oldFusionExp; } }
	int _beforeFusionLevel { get { return _oldFusionID; } }
	int c0b0a0e2cc17b9e97ca894c68c638848f;
	bool c273fe075b9e49a31d9fcd004a6ac8a66;
	GameObject c2a0584bfb6eba46b432048c894c2fa2f;
	GameObject c46fd3fcd80de954628a923b01c8dac59;
	string c6b5261385873772273633751bb94a983;
	[SerializeField] Transform c6b5b221c1189ff35afb77b004e1fe7f4;
	[SerializeField] Transform c71577254cb8b29fc579d6e4b256ca93f;
	[SerializeField] Transform c8807877448fb1f7997ef633cc4d6727d;
	UIState c8863188482cb6d26100af413821d94b3;
	[SerializeField] Transform c8ddaec71c408ac30d837324be4394f2b;
	DungeonUnlimitedFinishCommand.DungeonUnlimitedFinishCommandResult cba410094d5bc8b824192fdc820564b3a;
	[SerializeField] Transform cfc633bdbe58b2102f5a2a17bd6203036;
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
	// The fusion exp and level after the stage, as SetResultData stores them.
	int _afterFusionForce { get { return _fusionExp; } }
	int _fusionLevel { get { return _fusionID; } }
	ArenaBattleReadyUIControl arenaBattleReadyUIControl;
	bool c2b5042b0ed63314263109104b9aa4dca;
	bool c2b8ecee67d98aa31f308316161f5c6e3;
	DungeonUnlimitedReadyUIControl m_DungeonUnlimitedReadyUIControl;
	Player c47958b2ff120ba7e0849fa2da0eaf962;
	ArenaBattleFinishCommand.ArenaBattleFinishCommandResult c65b73c4f169c838ec0cb9a009647919f;
	StageReadyUIControl ca2ed02dd376799c86bebec6b918c9016;
	// The buttons answer unless a talk locks them (EnableButtons).
	bool cd52a43ff87652405e22f4e9a2d57d46f = true;
	bool ce986242c504b144defc89bd78d07b27c;
	bool ce98717be4141f96388ad727fe6c09363;
	int cf4fd4d87355125f4872834fb21eba74d;
	bool m_bRewardGettingNear;
	int remainPenguin;

	List<int> m_lisyMissionAchieved = new List<int>();
	Dictionary<int, LobbyAreaStageListCommand.StageScoreData> _userStageDataMap;
	Dictionary<string, UIFont> c7c5d324932cd28068552744476289894 = new Dictionary<string, UIFont>();
	List<AchievementRewardCommand.AchievementRewardCommandResult> c0ac9ae82bd1b562475502b8ba5f86512 = new List<AchievementRewardCommand.AchievementRewardCommandResult>();
	Dictionary<long, Transform> ca345ad61b54c6bc006ddabffb7a61113 = new Dictionary<long, Transform>();
	object cccebe864d62dd8285774182b691fc693;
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
		if (cba410094d5bc8b824192fdc820564b3a != null)
			return cba410094d5bc8b824192fdc820564b3a.score;
		if (c65b73c4f169c838ec0cb9a009647919f != null)
			return c65b73c4f169c838ec0cb9a009647919f.this_score;
		return 0;
	}

	/// <summary>
	/// The battle gains' panel has come in (its tween's finish): the exp, gold, kill count and PEB
	/// that the stage finish gave count up, with the exp gauges, and its reward items show; an
	/// unlimited dungeon's result counts its score (and its PEB when its goal was reached).
	/// </summary>
	public void OpenNetTween()
	{
		if (cba410094d5bc8b824192fdc820564b3a != null)
		{
			StartLastScoreRoutine();
			if (AbstractSingleton<MainManager>.Instance.stageObject.isReachedGoal())
				StartGainPEBRoutine();
			return;
		}
		StartCoroutine(CountUP(c6b5b221c1189ff35afb77b004e1fe7f4.FindChild("Gain_exp").GetComponent<UILabel>(), 0, finishResult.exp + finishResult.expBonus, true));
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
