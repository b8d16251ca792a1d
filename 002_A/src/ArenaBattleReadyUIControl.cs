/*
 * Drives the arena lobby panel. It has three tabs: the player's own arena record with up to three
 * opponent slots, and day and crew ranking lists fed page by page into a scroll manager. It also
 * has a reward panel, buff icons, and buttons to buy plays, refresh opponents and start a fight.
 * Awake finds the widgets by child path and fills fixed texts once. Touch handlers send requests
 * through Network, and the answers come back in callbacks named on this object. Ranking pages are
 * cached per rank level under the selected class and level, and ShowBattleReadyUI slides the body
 * in or out, refusing new calls until the tween's finish callback runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArenaBattleReadyUIControl : MonoBehaviour
{
    /// <summary>
    /// Tab indices. They index tabBGTransform, tabText and myPlayerRankingTransform, and match the
    /// numeric names that TouchTab parses from the tab objects.
    /// </summary>
    private const int TAB_MY_INFO = 0;
    private const int TAB_DAY_RANKING = 1;
    private const int TAB_CREW_RANKING = 2;
    /// <summary>
    /// Page size for ranking requests: each request asks for the ten ranks after the cached ones.
    /// </summary>
    private const int TOTAL_COUNT_PER_PAGE = 10;
    
    #region Variables
    private readonly Color DISABLED_TEXT_COLOR = new Color(0.5f, 0.5f, 0.5f);
    private readonly Color ENABLED_TEXT_COLOR = new Color(1.0f, 1.0f, 1.0f);
    
    private Transform bodyTransform;
    private Transform[] tabBGTransform;
    private UILabel[] tabText;
    /// <summary>
    /// One body per tab. The day and crew entries point at the same transform (see Awake), so both
    /// ranking tabs show one shared body.
    /// </summary>
    private Transform[] myPlayerRankingTransform;
    /// <summary>
    /// Per-class reward rows, sized to the class count chosen in Awake. SetClassAndRankLevel shows
    /// the RewardInfo child for the selected class and the Table child for the rest.
    /// </summary>
    private Transform[] rankingRewardTransform;
    private Transform[] rankingRewardItemTransform;
    private Transform buffTransform;
    private Transform tabButtonsTransform;
    private Transform bottomMenuTransform;
    private UILabel maxRankingLabel;
    private UILabel playNumLabel;
    private UILabel rankingLabel;
    private UILabel remainTimeLabel;
    private Transform rewardBodyTransform;
    private UILabel rewardRemainTimeLabel;
    private UILabel noRankingLabel;
    private ArenaBattleRankingScrollManager scrollManager;
	
	private ArenaPlayerSlot[] playerSlot;
	
	private int selectedClassNumber;
    
    private List<BattleBuffItemUI> buffList;
	
	private UILabel buffDescLabel;
	
	/// <summary>
	/// -1 means no tab has been shown yet, so SetTab skips hiding a previous tab on its first call.
	/// </summary>
	private int currentTabNumber = -1;
	
	private int selectedRankLevel;
	// True when the class or rank level changed while a page was asked for: its reply is for the
	// ones left, and Network dropped the request of the new ones.
	private bool isRankingReplyStale = false;
	/// <summary>
	/// Total rank count reported by the server for each level. -1 means unknown, which lets
	/// RefreshPlayersRanking ask for the first page unconditionally.
	/// </summary>
	private int totalRankingCount_Day = -1;
	private int totalRankingCount_Crew = -1;
	
	/// <summary>
	/// Cached ranking pages, in rank order. Their Count decides the start of the next page request
	/// and the start a reply must have to be accepted.
	/// </summary>
	private List<ArenaBattleRankingCommand.ArenaBattleRanking> playerRanking_Day = new List<ArenaBattleRankingCommand.ArenaBattleRanking>();
	private List<ArenaBattleRankingCommand.ArenaBattleRanking> playerRanking_Crew = new List<ArenaBattleRankingCommand.ArenaBattleRanking>();
    private List<Player> arenaOpponent;
    private Parameter myParameter = null;
	/// <summary>
	/// Seconds until new opponents can be matched, computed in UpdateMyPlayerInfo and counted down
	/// by ShowRemainTimeInvoke.
	/// </summary>
	private long remainMatchingTime;
    
    /// <summary>
    /// True while the reward panel is open, so the close handlers shut that panel before closing
    /// the whole UI.
    /// </summary>
    private bool needTouchCloseButton;
    /// <summary>
    /// Time of the last fight request in milliseconds. float.MinValue means no request is pending,
    /// so the next tap passes the two-second check.
    /// </summary>
    private float lastFightButtonOnClick;
    private InventoryUIControl inventoryUI;
    /// <summary>
    /// True while the body tween runs; ShowBattleReadyUI returns at once while it is set.
    /// </summary>
    private bool movingBG;
    #endregion
    
    #region Callbacks
    private CallbackHandler onClosedHandler;
    #endregion
    
    #region Initialize and Release
    private void Awake()
    {
        bodyTransform = transform.FindChild("Body");

        rewardBodyTransform = transform.FindChild("RewardBody");
        // The reward panel is hidden by moving it off-screen (ShowReward), not by deactivating it,
        // so it is switched on here once.
        if (!rewardBodyTransform.gameObject.activeInHierarchy)
            rewardBodyTransform.gameObject.SetActive(true);
			
		tabButtonsTransform = bodyTransform.transform.FindChild("MyRewardBody");
		buffTransform = bodyTransform.transform.FindChild("BuffBody");
		bottomMenuTransform = bodyTransform.FindChild("BottomMenu");
        tabBGTransform = new Transform[3];
        tabText = new UILabel[3];
        myPlayerRankingTransform = new Transform[3];
        tabBGTransform[TAB_MY_INFO] = tabButtonsTransform.FindChild("RankingSetBtn");
        tabBGTransform[TAB_DAY_RANKING] = tabButtonsTransform.FindChild("RewardViewBtn");
        tabBGTransform[TAB_CREW_RANKING] = tabButtonsTransform.FindChild("BuffSetBtn");
        tabText[TAB_MY_INFO] = tabButtonsTransform.FindChild("RankingSetBtn/Text").GetComponent<UILabel>();
        tabText[TAB_DAY_RANKING] = tabButtonsTransform.FindChild("RewardViewBtn/Text").GetComponent<UILabel>();
        tabText[TAB_CREW_RANKING] = tabButtonsTransform.FindChild("BuffSetBtn/Text").GetComponent<UILabel>();
        myPlayerRankingTransform[TAB_MY_INFO] = bodyTransform.FindChild("MyRankingBody");
        myPlayerRankingTransform[TAB_DAY_RANKING] = bodyTransform.FindChild("MyRewardViewBody");
        // The crew tab reuses the day tab's body, so SetTab hides and then shows the same
        // transform when switching between them, and it ends visible.
        myPlayerRankingTransform[TAB_CREW_RANKING] = myPlayerRankingTransform[TAB_DAY_RANKING];

        noRankingLabel = myPlayerRankingTransform[TAB_DAY_RANKING].FindChild("RankingTitle/Num").GetComponent<UILabel>();


        bool isScientist = AbstractSingleton<GameDB>.Instance.GetOtherData().useScientist;
        // With useScientist set, only three reward rows are used and the fourth row is switched
        // off in the loop below.
        int classCount = isScientist ? 3 : 4;

        int[] captions = {
            1910,
            1912,
            1914,
            1941
        };
        rankingRewardTransform = new Transform[classCount];
        rankingRewardItemTransform = new Transform[classCount];
        // The loop runs over all four captions. A row index at or past the class count (3 when
        // classCount is 3) deactivates that row and skips filling it.
        for (int i = 0; i < captions.Length; ++i) {
            if (rankingRewardTransform.Length <= i) {
                myPlayerRankingTransform[TAB_DAY_RANKING].FindChild("RewardList/Reward" + i.ToString()).gameObject.SetActive(false);
                continue;
            }

            rankingRewardItemTransform[i] = myPlayerRankingTransform[TAB_DAY_RANKING].FindChild("RewardList/Reward" + i.ToString() + "/Table");
            rankingRewardTransform[i] = myPlayerRankingTransform[TAB_DAY_RANKING].FindChild("RewardList/Reward" + i.ToString() + "/RewardInfo");
	        
            (rankingRewardItemTransform[i].FindChild("Text").GetComponent<UILabel>()).text = AbstractSingleton<GameDB>.Instance.GetText(AbstractSingleton<GameDB>.Instance.GetClassNameStringIndex(captions[i]));
	        
            (rankingRewardTransform[i].FindChild("Text").GetComponent<UILabel>()).text = AbstractSingleton<GameDB>.Instance.GetText(AbstractSingleton<GameDB>.Instance.GetClassNameStringIndex(captions[i]));
        }
		
        buffDescLabel = buffTransform.FindChild("BuffDesc/Desc").GetComponent<UILabel>();
        buffDescLabel.text = AbstractSingleton<GameDB>.Instance.GetText(421);
		
		// Max rank levels for the four buff icons: the first three come from the formula and the
		// fourth is fixed at 0.
		int[] maxRankLevels = new int[4];
		GameDB.Formula.GetBuffMaxRankLevels(out maxRankLevels[0], out maxRankLevels[1], out maxRankLevels[2]);
		maxRankLevels[3] = 0;

        buffList = new List<BattleBuffItemUI>();
		// Grade-00 is the template icon and stays at index 0. The three clones are named "1", "2"
		// and "3" and are placed 96 units apart to its right, so the clone at index 3 sits 288
		// units from the template.
		Transform buffItem = buffTransform.FindChild("Grade/Grade-00");
        buffList.Add(buffItem.GetComponent<BattleBuffItemUI>());
		
        // One shared handler routes every buff icon click to TouchBuffIcon, which gets the clicked
        // BattleBuffItemUI as its data.
        CallbackHandler ch = new CallbackHandler(gameObject, "TouchBuffIcon", false);

        for (int i = 1; i < maxRankLevels.Length; ++i) {
            Transform newBuff = Instantiate(buffItem) as Transform;
            newBuff.name = i.ToString();
            newBuff.parent = buffItem.parent;
            newBuff.localPosition = new Vector3(buffItem.localPosition.x + 96 * i, buffItem.localPosition.y, buffItem.localPosition.z);
            newBuff.localScale = Vector3.one;
            buffList.Add(newBuff.GetComponent<BattleBuffItemUI>());
            buffList[i].SetMaxRankLevel(maxRankLevels[i]);
            buffList[i].SetOnClickCallback(ch);
        }
        buffList[0].SetOnClickCallback(ch);
        buffList[0].SetMaxRankLevel(maxRankLevels[0]);
		
		scrollManager = transform.FindChild("BestRanking/ArenaMemberListSet/ArenaMemberList").GetComponent<ArenaBattleRankingScrollManager>();
        // The ranking scroll list stays hidden until a ranking tab is selected (SetTab).
        scrollManager.gameObject.SetActive(false);
        scrollManager.SetBattleReadyUIControl(this);
		
        Vector3[] slotPosition = {
            new Vector3(-378, -437, 0), new Vector3(378, -437, 0), new Vector3(0, -437, 0)
        };
        // Each opponent slot gets a level bonus from the formula by index. All three slots have
        // one, since both arrays have three entries.
        int[] levelBonus = new int[3];
        GameDB.Formula.GetArenaLevelBonus(out levelBonus[0], out levelBonus[1], out levelBonus[2]);
        playerSlot = new ArenaPlayerSlot[slotPosition.Length];
        for (int i = 0; i < playerSlot.Length; ++i) {
            Transform slotTransform = bodyTransform.FindChild("PlayerSlot" + i.ToString());
            int bonus = 0;
            if (i < levelBonus.Length)
                bonus = levelBonus[i];
            playerSlot[i] = new ArenaPlayerSlot(slotTransform, bonus, slotPosition[i], i);
			// Slots start off-screen. ArenaPlayerSlot.ShowSlot moves a slot to its stored position
			// once SetPlayer gets a player with a nonzero class.
			slotTransform.transform.localPosition = InGameUIControl.UI_HIDE_POS;
        }
        
		maxRankingLabel = bodyTransform.transform.FindChild("BestRanking/MyBestRanking/BestScore").GetComponent<UILabel>();
		playNumLabel = bodyTransform.transform.FindChild("PlayNum/Num").GetComponent<UILabel>();
		rankingLabel = bodyTransform.transform.FindChild("MyRanking/MyRankingNums/Ranking").GetComponent<UILabel>();
		remainTimeLabel = bodyTransform.transform.FindChild("MyRankingBody/MyRanking/RemainTime/Text").GetComponent<UILabel>();

        tabText[TAB_MY_INFO].text = AbstractSingleton<GameDB>.Instance.GetText(18637);
        tabText[TAB_DAY_RANKING].text = AbstractSingleton<GameDB>.Instance.GetText(18638);
        tabText[TAB_CREW_RANKING].text = AbstractSingleton<GameDB>.Instance.GetText(18639);
		
		bodyTransform.FindChild("PlayerInfo/LevelMax").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(18000);
		bodyTransform.FindChild("CurrencyIcon/Value").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(273);
        bodyTransform.FindChild("RemainRewardTime/Text").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(18324);
        bodyTransform.FindChild("RankingTitle/Description/Text").GetComponent<UILabel>().text = string.Format(AbstractSingleton<GameDB>.Instance.GetText(439), 1);
        rewardRemainTimeLabel = bodyTransform.FindChild("RemainRewardTime/Time").GetComponent<UILabel>();
        // The first text comes from a different format string than the one ShowReward(false) uses
        // later for this label.
        rewardRemainTimeLabel.text = GetRewardRemainTimeString(AbstractSingleton<GameDB>.Instance.GetText(2280));
        bodyTransform.FindChild("RemainChallengeCount/Text").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(440);
        bodyTransform.FindChild("RemainChallengeCount/Num").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(18579);
		
        UISprite priceTypeSprite = bodyTransform.FindChild("PlayNumBuy/Buy/Icon").GetComponent<UISprite>();
        // The buy-play icon follows the force-refresh shop entry's price type. Types other than
        // ruby and fragment leave the prefab's sprite unchanged.
        GameDB.SShopData priceData = GetArenaForceRefreshShopInfo();
        if (priceData.PriceType == (int)Currency.RUBY)
            priceTypeSprite.spriteName = "ruby_icon";
        else if (priceData.PriceType == (int)Currency.FRAGMENT)
            priceTypeSprite.spriteName = "fragment_icon";

        bodyTransform.FindChild("PlayNumBuy/Buy/Text").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(18640);
        rewardBodyTransform.FindChild("CloseRewardBtn/Text").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(3166);
        rewardBodyTransform.FindChild("ViewRewardExBtn/Text").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(18642);

		GameDB.PC_Status characterInfo;
		// The selected class starts as the player's own class. If the lookup fails, it stays 0,
		// and SetClassAndRankLevel then returns early without requesting rankings.
		if(AbstractSingleton<GameDB>.Instance.GetData(Network.Instance.GetMyInfo().byClass, out characterInfo))
		{
            selectedClassNumber = characterInfo.Class;
		}

        // SetTab must run before ShowReward(false), which places the tab bodies by
        // currentTabNumber.
        SetTab(TAB_MY_INFO);
        ShowReward(false);
        SetRankingRewardList();
    }

    /// <summary>
    /// Shop entry for the paid opponent refresh, used for the price icon in Awake and for the
    /// purchase in TouchForceRefresh and ForceRefreshCallback.
    /// </summary>
    private GameDB.SShopData GetArenaForceRefreshShopInfo()
    {
        int shopID = GameDB.Formula.GetArenaForceRefreshShopID();
        GameDB.SShopData priceData;
        AbstractSingleton<GameDB>.Instance.GetData(shopID, out priceData);
        return priceData;
    }
    #endregion

    /// <summary>
    /// Tab buttons are named by their tab index. A name that is not a number is ignored.
    /// </summary>
    public void TouchTab(GameObject sender)
    {
        int tabNumber;
        if (int.TryParse(sender.name, out tabNumber) == false)
            return;
        SetTab(tabNumber);
    }

    /// <summary>
    /// Hides the previous tab's background and body, dims its text, then shows the new tab. The new
    /// tab either fills the player info or requests a ranking page for its level.
    /// </summary>
    public void SetTab(int number)
    {
        if (currentTabNumber != -1)
        {
            tabBGTransform[currentTabNumber].localPosition = InGameUIControl.UI_HIDE_POS;
            tabText[currentTabNumber].color = DISABLED_TEXT_COLOR;
            myPlayerRankingTransform[currentTabNumber].localPosition = InGameUIControl.UI_HIDE_POS;
        }
        currentTabNumber = number;
        tabBGTransform[currentTabNumber].localPosition = new Vector3(0, 0, -0);
        tabText[currentTabNumber].color = ENABLED_TEXT_COLOR;
        myPlayerRankingTransform[currentTabNumber].localPosition = Vector3.zero;

        bool scrollEnabled = currentTabNumber == TAB_DAY_RANKING || currentTabNumber == TAB_CREW_RANKING;
        // SetActive is only called when the state actually changes.
        if (scrollEnabled != scrollManager.gameObject.activeInHierarchy)
            scrollManager.gameObject.SetActive(scrollEnabled);
        if (currentTabNumber == TAB_MY_INFO)
            UpdateMyPlayerInfo();
        else if (currentTabNumber == TAB_DAY_RANKING)
            SetRankLevel(Definitions.ARENA_RANKING_DAY);
        else if (currentTabNumber == TAB_CREW_RANKING)
            SetRankLevel(Definitions.ARENA_RANKING_CREW);
    }

    private void SetRankLevel(int rankLevel)
    {
        SetClassAndRankLevel(selectedClassNumber, rankLevel);
    }

    /// <summary>
    /// Maps the class icon's object name to a class number. An unknown name falls back to knight,
    /// and the current rank level is kept.
    /// </summary>
    public void TouchSetClassButton(GameObject sender)
    {
        int classNumber = Definitions.CLASS_KNIGHT;
        switch (sender.name)
        {
            case "Icon_Knight":
                classNumber = Definitions.CLASS_KNIGHT;
                break;
            case "Icon_Speed":
                classNumber = Definitions.CLASS_SPEED;
                break;
            case "Icon_Atk":
                classNumber = Definitions.CLASS_ATK;
                break;
        }
		
		SetClassAndRankLevel(classNumber, selectedRankLevel);
    }
    
	/// <summary>
	/// A class number of 0 is ignored. Otherwise the selected class's reward row is expanded, the
	/// others are collapsed, and a ranking page is requested.
	/// </summary>
	public void SetClassAndRankLevel(int playerClassNumber, int rankLevel)
	{
		if(0 == playerClassNumber)
			return;
		
		for (int i = 0; i < rankingRewardTransform.Length; ++i)
		{
			// Row 0 is knight, row 1 is speed and row 2 is attack. A fourth row, when present,
			// never matches, so it always shows its collapsed Table view.
			if( (playerClassNumber == Definitions.CLASS_KNIGHT && i == 0) 
				|| (playerClassNumber == Definitions.CLASS_SPEED && i == 1) 
				|| (playerClassNumber == Definitions.CLASS_ATK && i == 2))
			{
				rankingRewardTransform[i].localPosition = Vector3.zero;
				rankingRewardItemTransform[i].localPosition = InGameUIControl.UI_HIDE_POS;
			}
			else
			{
				rankingRewardTransform[i].localPosition = InGameUIControl.UI_HIDE_POS;
				rankingRewardItemTransform[i].localPosition = Vector3.zero;
			}
		}
		
		RefreshPlayersRanking(playerClassNumber, rankLevel);
	}
	
	/// <summary>
	/// The default arguments 0 and -1 mean "keep the current class and level", which is how
	/// page-loading callers ask for the next page of the list already shown.
	/// </summary>
	public void RefreshPlayersRanking(int playerClassNumber = 0, int rankingLevel = -1)
	{
		if(playerClassNumber == 0)
            playerClassNumber = selectedClassNumber;
		
		if(rankingLevel == -1)
			rankingLevel = selectedRankLevel;

        // A new class or level makes the cached pages and totals meaningless. Both levels are
        // reset, the scroll list is emptied, and a reply still pending for the old selection is
        // marked stale.
        if (selectedClassNumber != playerClassNumber || selectedRankLevel != rankingLevel)
        {
            totalRankingCount_Day = -1;
            totalRankingCount_Crew = -1;
            playerRanking_Crew.Clear();
            playerRanking_Day.Clear();
            isRankingReplyStale = Network.Instance.IsWaitingForArenaRanking();
            scrollManager.ReqRankingListDataInit();

            scrollManager.SetInfinityScrollable(true);
        }

        selectedClassNumber = playerClassNumber;
        selectedRankLevel = rankingLevel;
        if (rankingLevel == Definitions.ARENA_RANKING_CREW)
        {
            // Requests ranks Count+1 to Count+10. With 20 cached entries that is ranks 21 to 30.
            // No request is sent once the known total is at or below the cached count.
            if (totalRankingCount_Crew == -1 || totalRankingCount_Crew > playerRanking_Crew.Count)
                Network.Instance.SendArenaRanking(playerRanking_Crew.Count + 1, playerRanking_Crew.Count + TOTAL_COUNT_PER_PAGE, (byte)playerClassNumber, rankingLevel, new CallbackHandler(gameObject, "RankingResult"));
            else
            {
                // Nothing is sent because every rank reported by the server is already cached.
                AbstractSingleton<Logger>.Instance.DE_LOG("retry : 20171 count = " + totalRankingCount_Crew + " / " + playerRanking_Crew.Count);
            }
        }
        else
        {
            if (totalRankingCount_Day == -1 || totalRankingCount_Day > playerRanking_Day.Count)
                Network.Instance.SendArenaRanking(playerRanking_Day.Count + 1, playerRanking_Day.Count + TOTAL_COUNT_PER_PAGE, (byte)playerClassNumber, rankingLevel, new CallbackHandler(gameObject, "RankingResult"));
            else
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("retry : 20171 count = " + totalRankingCount_Day + " / " + playerRanking_Day.Count);
            }
        }
	}
	
	/// <summary>
	/// Handles a ranking page. A stale reply triggers a fresh request for the current selection,
	/// and replies that are not OK are ignored.
	/// </summary>
	private void RankingResult(object data)
	{
		// A page asked for before the class or rank level changed is dropped, and the page of the
		// ones shown is asked for.
		if (isRankingReplyStale)
		{
			isRankingReplyStale = false;
			RefreshPlayersRanking();
			return;
		}
		var rankingResult = (ArenaBattleRankingCommand.ArenaBattleRankingCommandResult)data;
		if(rankingResult.result == (int)CommonCommandResult.RESULT_OK)
		{
			// A page is accepted only if its start follows directly on the cached entries. Late or
			// duplicate replies of the class and level shown fail this check and are dropped, so
			// the lists never hold gaps or repeats.
			if(selectedRankLevel == Definitions.ARENA_RANKING_DAY)
			{
				// With 10 cached day entries, only a reply starting at 11 is appended. The total
				// from that reply then bounds further requests.
				if(playerRanking_Day.Count + 1 == rankingResult.start)
				{
					playerRanking_Day.AddRange(rankingResult.list);
					totalRankingCount_Day = rankingResult.total;
					
					AddPlayerRankingOnScrollManager(rankingResult.start, rankingResult.list);
				}
				else
				{
					AbstractSingleton<Logger>.Instance.LOG_ERROR("이상함!!, Count : " + playerRanking_Day.Count + " / " + rankingResult.start);
				}
			}
			else if(selectedRankLevel == Definitions.ARENA_RANKING_CREW)
			{
				if(playerRanking_Crew.Count + 1 == rankingResult.start)
				{
					playerRanking_Crew.AddRange(rankingResult.list);
					totalRankingCount_Crew = rankingResult.total;
					
					AddPlayerRankingOnScrollManager(rankingResult.start, rankingResult.list);
				}
				else
				{
					AbstractSingleton<Logger>.Instance.LOG_ERROR("이상함!!, Count : " + playerRanking_Crew.Count + " / " + rankingResult.start);
				}
			}
		}
	}
	
	private void GetProfileImageUrlsCallback(object data)
	{
        scrollManager.UpdateProfileImageUrls((Dictionary<long, string>)data);
	}
	
	/// <summary>
	/// Adds accepted entries to the scroll list and shows the empty-list text when the list holds
	/// no rows.
	/// </summary>
	private void AddPlayerRankingOnScrollManager(int downloadStart, List<ArenaBattleRankingCommand.ArenaBattleRanking> playerRanking)
	{
		scrollManager.HideDownloadButton();
        if (downloadStart == 0)
        {
            scrollManager.ReqRankingListDataInit();
        }
		
		foreach(var eachPlayerRanking in playerRanking)
		{
            // Each entry is stamped with the selected class, which is the class the request was
            // sent for.
            eachPlayerRanking.classid = (byte)selectedClassNumber;
            scrollManager.AddRankingList(eachPlayerRanking);
		}
		
		scrollManager.SetTotalItemNum(10);
		scrollManager.SetInfinityScrollable(true);

        // The label shows a text only when the scroll list is empty and is cleared otherwise.
        noRankingLabel.text = scrollManager.GetRankingListCount() <= 0 ? AbstractSingleton<GameDB>.Instance.GetText(273) : string.Empty;
	}
	
	/// <summary>
	/// Opponent list reply, requested in ShowBattleReadyUI. On success the info tab is redrawn with
	/// the new opponents.
	/// </summary>
	public void SendArenaOpponentCallback(object data)
	{
		int resultCode = (int)data;
		if(resultCode == (int)CommonCommandResult.RESULT_OK)
		{
			UpdateMyPlayerInfo();
		}
	}
	
	/// <summary>
	/// Redraws the info tab from Network's player data: rank, best score, play count, up to three
	/// opponents and the matching countdown. It does nothing on other tabs.
	/// </summary>
	private void UpdateMyPlayerInfo()
	{
        if (currentTabNumber != TAB_MY_INFO)
            return;

        // The player's own stats are needed to compare against opponents. They come from the lobby
        // avatar or, without a lobby, from a temporary player built from the player's info. They
        // are cached after the first call.
        if (null == myParameter)
        {
            LobbyUIControl lobbyUI = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
            if (null != lobbyUI)
            {
                myParameter = lobbyUI.GetAvatar().GetComponent<Parameter>();
            }
            else
            {
                GameObject temp = MainManager.CreateOtherPlayer(Network.Instance.GetMyInfo());
                myParameter = temp.GetComponent<Parameter>();
                Destroy(temp);
            }
        }

		var playerInfo = Network.Instance.GetMyInfo();	
		
		var myPlayerInfo = bodyTransform.FindChild("PlayerInfo");
        // PlayerInfo and MyInfo share one position and only one is shown: MyInfo when a reward can
        // be collected, PlayerInfo otherwise.
        myPlayerInfo.localPosition = playerInfo.arenaCanReward ? InGameUIControl.UI_HIDE_POS : new Vector3(0, -105, 0);
		var myPlayerInfoForReward = bodyTransform.FindChild("MyInfo");
        myPlayerInfoForReward.localPosition = playerInfo.arenaCanReward ? new Vector3(0, -105, 0) : InGameUIControl.UI_HIDE_POS;

		maxRankingLabel.text = playerInfo.arenaBestScore.ToString();

        RefreshBattlePlayNum();
		
		int arenaRanking = playerInfo.arenaRanking;
		
		// A ranking of 0 means unranked, and both the rank and best score labels show the same
		// text. This overwrites the best score written above.
		if(arenaRanking == 0)
		{
			rankingLabel.text = AbstractSingleton<GameDB>.Instance.GetText(273);
			maxRankingLabel.text = AbstractSingleton<GameDB>.Instance.GetText(273);
		}
		else
		{
            float rankingPercent = 0f;
            int topRankingCount = GameDB.Formula.GetArenaTopRankingCount();
            int totalRanking = playerInfo.arenaTotalRanking;
            // The percent counts only ranks below the top group. With a top group of 100, a total
            // of 1100 and rank 350, it is (350-100)/(1100-100)*100 = 25.
            if (totalRanking > topRankingCount && arenaRanking > topRankingCount)
                rankingPercent = (float)(arenaRanking - topRankingCount) / (float)(totalRanking - topRankingCount) * 100f;

            if (arenaRanking <= topRankingCount)
                rankingLabel.text = string.Format(AbstractSingleton<GameDB>.Instance.GetText(18493), arenaRanking);
            else
                rankingLabel.text = string.Format(AbstractSingleton<GameDB>.Instance.GetText(18494), arenaRanking, rankingPercent);
		}
        // Without an opponent list, the slots and countdown are left unchanged.
        arenaOpponent = Network.Instance.GetArenaOpponent();
        if(null == arenaOpponent)
            return;

        for (int i = 0; i < playerSlot.Length; ++i)
        {
            // Slots beyond the number of opponents get null and are hidden by SetPlayer.
            if (arenaOpponent.Count > i)
            {
                playerSlot[i].SetPlayer(arenaOpponent[i], myParameter);
            }
            else
            {
                playerSlot[i].SetPlayer(null, null);
            }
        }

        long nextMatchingTime = Network.Instance.GetArenaOpponentsNextTime();
        remainMatchingTime = 0;
        if (nextMatchingTime > 0)
        {
            // The server time is estimated as local epoch milliseconds plus the player's server
            // offset. The difference is turned into whole seconds and a past time is clamped to 0.
            long nowServerTime = Definitions.ElapsedMillisecondsFromEpochToNow() + Network.Instance.GetMyInfo().offsetservertime;
            remainMatchingTime = (nextMatchingTime - nowServerTime) / 1000;
            if (remainMatchingTime <= 0)
            {
                remainMatchingTime = 0;
            }
        }
        remainTimeLabel.text = PartnerUIControl.GetRemainTimeFormatString(remainMatchingTime, string.Empty);
        // Restarts the countdown so that repeated calls do not leave two coroutines writing to the
        // same label.
        StopCoroutine("ShowRemainTimeInvoke");
        StartCoroutine("ShowRemainTimeInvoke");
	}

    /// <summary>
    /// Updates the countdown once a minute. With 150 seconds it shows 150, then 90, then 30, and
    /// stops after the next wait, leaving the last text. When the time is 0 it clears the label
    /// instead.
    /// </summary>
    private System.Collections.IEnumerator ShowRemainTimeInvoke()
    {
        remainTimeLabel.text = string.Empty;
        long remainTime = remainMatchingTime;

        while (remainTime > 0)
        {
            remainTimeLabel.text = PartnerUIControl.GetRemainTimeFormatString(remainTime, string.Empty);
            remainTime -= 60;

            yield return new WaitForSeconds(60);
        }
        remainMatchingTime = 0;
    }

    /// <summary>
    /// Opens or closes the reward panel. While open, the tab bodies, buffs, tab buttons, bottom
    /// menu and ranking list are moved away or hidden, and the close handlers close this panel
    /// first.
    /// </summary>
    public void ShowReward(bool isShow)
    {
        needTouchCloseButton = isShow;

        rewardBodyTransform.localPosition = isShow ? new Vector3(116, 400, 0) : InGameUIControl.UI_HIDE_POS;

        for (int i = 0; i < myPlayerRankingTransform.Length; ++i)
        {
            if (isShow)
                myPlayerRankingTransform[i].localPosition = InGameUIControl.UI_HIDE_POS;
            else if (currentTabNumber == i)
                myPlayerRankingTransform[i].localPosition = Vector3.zero;
            else
                myPlayerRankingTransform[i].localPosition = InGameUIControl.UI_HIDE_POS;
        }

        buffTransform.localPosition = isShow ? InGameUIControl.UI_HIDE_POS : new Vector3(0, 0, 0);
        tabButtonsTransform.localPosition = isShow ? InGameUIControl.UI_HIDE_POS : new Vector3(0, -437, 0);
        bottomMenuTransform.localPosition = isShow ? InGameUIControl.UI_HIDE_POS : new Vector3(0, 0, 0);

        // The scroll list is only active when the panel is closed and a ranking tab is current.
        scrollManager.gameObject.SetActive(!isShow && (currentTabNumber == TAB_DAY_RANKING || currentTabNumber == TAB_CREW_RANKING));

        if (isShow)
        {
            UILabel rewardAvailableLabel = rewardBodyTransform.FindChild("RewardAvailable/Text").GetComponent<UILabel>();
            rewardAvailableLabel.text = GetRewardRemainTimeString(string.Empty);
        }
        else
        {
            rewardRemainTimeLabel.text = GetRewardRemainTimeString(AbstractSingleton<GameDB>.Instance.GetText(2270));
        }
    }

    /// <summary>
    /// Formats the time left until arenaEndTime as hours and minutes. An empty format falls back to
    /// a default text. The result is empty when no end time is set or the end time is in the past.
    /// </summary>
    private string GetRewardRemainTimeString(string format = "")
    {
        string unzippedString = string.Empty;
        long endTime = Network.Instance.GetMyInfo().arenaEndTime;
        if (string.IsNullOrEmpty(format))
        {
            format = AbstractSingleton<GameDB>.Instance.GetText(2270);
        }
        if (endTime > 0)
        {
            long remainTimeSec = (endTime - (Definitions.ElapsedMillisecondsFromEpochToNow() + Network.Instance.GetMyInfo().offsetservertime)) / 1000;
            if (remainTimeSec >= 0)
            {
                int remainTimeMinute, remainTimeHour;
                // Worked example: 7385 seconds left gives 2 hours and (7385-7200)/60 = 3 minutes.
                remainTimeHour = Mathf.FloorToInt(remainTimeSec / 3600);
                remainTimeMinute = Mathf.FloorToInt((remainTimeSec - 3600L * remainTimeHour) / 60);

                unzippedString = string.Format(format, remainTimeHour, remainTimeMinute);
            }
        }
        return unzippedString;
    }

    public void TouchViewReward()
    {
        ShowReward(true);
    }

    public void TouchGetReward()
    {
        Network.Instance.SendArenaReward(new CallbackHandler(gameObject, "NetworkSendArenaRewardResult"));
    }

    /// <summary>
    /// On a successful claim, MyInfo is hidden and PlayerInfo is shown again, the reverse of the
    /// arenaCanReward layout in UpdateMyPlayerInfo. A gain popup appears when the reward maps to a
    /// nonzero item.
    /// </summary>
    private void NetworkSendArenaRewardResult(object data)
    {
        var result = (ArenaBattleRewardCommand.ArenaBattleRewardCommandResult)data;
        if(result.result == (int)CommonCommandResult.RESULT_OK)
        {
            bodyTransform.FindChild("MyInfo").localPosition = InGameUIControl.UI_HIDE_POS;
            bodyTransform.FindChild("PlayerInfo").localPosition = new Vector3(0, -105, 0);

            int acquiredItem = AchievementRewardCommand.AchievementRewardCommandResult.GetRewardTypeForGacha(result.rewardType);
            if (acquiredItem != 0)
            {
                AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGainItemPopup(acquiredItem, result.amount, result.itemGot,
                    AbstractSingleton<GameDB>.Instance.GetText(18630), null);
            }
        }
    }
	
	/// <summary>
	/// Buying plays is only offered once every play is used up. Otherwise it logs and returns. The
	/// confirm popup calls BuyPlayNumConfirm with the player's answer.
	/// </summary>
	public void TouchBuyPlayNum(GameObject sender)
	{
        if (Network.Instance.GetMyInfo().arenaPlayCount < GameDB.Formula.GetArenaMaxTicket())
        {
            AbstractSingleton<Logger>.Instance.LOG_ERROR("GetArenaMaxTicket() = " + Network.Instance.GetMyInfo().arenaPlayCount + " ! < " + GameDB.Formula.GetArenaMaxTicket() + string.Empty);
            return;
        }

		int shopID = GameDB.Formula.GetArenaBattlePlayNumShopID();
			
		GameDB.SShopData shopData;
		if(AbstractSingleton<GameDB>.Instance.GetData(shopID, out shopData))
		{
            string message = AbstractSingleton<GameDB>.Instance.GetText(18730);
            // The format gets the count bought (1), the price, the resets used and the reset
            // limit.
            message = string.Format(message, 1, shopData.Price, Network.Instance.GetMyInfo().arenaResetPlayCount, GameDB.Formula.GetArenaBattleCanResetPlayNum());
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(AbstractSingleton<GameDB>.Instance.GetText(18716), message, true, gameObject, "BuyPlayNumConfirm");
		}
	}
	
	public void TouchBuyPlayForRemainPlayNum(GameObject sender)
	{
        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(18717), true, CommonGUIControl.MessageBox.TOP_CENTER, null);
	}
	
	public void TouchBuyPlayForOverResetPlayNum(GameObject sender)
	{
		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(string.Format(AbstractSingleton<GameDB>.Instance.GetText(18727), GameDB.Formula.GetArenaBattleCanResetPlayNum()), true, CommonGUIControl.MessageBox.TOP_CENTER, null);
	}
	
	/// <summary>
	/// Runs after the confirm popup. It rechecks the shop entry and whether the player can pay
	/// before sending the purchase.
	/// </summary>
	public void BuyPlayNumConfirm(bool result)
	{
		if(result == false)
			return;
			
		int shopID = GameDB.Formula.GetArenaBattlePlayNumShopID();
			
		GameDB.SShopData shopData;
		if(AbstractSingleton<GameDB>.Instance.GetData(shopID, out shopData))
		{
			if(Network.Instance.CanBuy((Currency)shopData.PriceType, shopData.Price, false))
			{
				Network.Instance.SendShopBuyItem(shopID, 1, new CallbackHandler(gameObject, "SendBuyPlayNumCallback", true));
			}
		}	
	}

    public void SendBuyPlayNumCallback(object data)
    {
        RefreshBattlePlayNum();
    }

    /// <summary>
    /// Shows remaining plays as remaining/max, clamped at 0. With a max of 5 and 7 plays used it
    /// shows "0/5". It also sets what the buy button does.
    /// </summary>
    public void RefreshBattlePlayNum()
    {
        Player playerInfo = Network.Instance.GetMyInfo();
        int maxArenaPlayCount = GameDB.Formula.GetArenaMaxTicket();
		playNumLabel.text = string.Format("{0}/{1}", Mathf.Max(0, maxArenaPlayCount - playerInfo.arenaPlayCount), maxArenaPlayCount);

        // Buying is enabled only when all plays are used and resets remain. Otherwise a tap shows
        // a message: the reset limit when none remain, or that plays are still left.
        bool hasNoPlayNum = maxArenaPlayCount <= playerInfo.arenaPlayCount;
        bool hasMoreResetPlayNum = GameDB.Formula.GetArenaBattleCanResetPlayNum() > playerInfo.arenaResetPlayCount;
        bool isEnabled = hasNoPlayNum && hasMoreResetPlayNum;
        UI_TweenScaleButton buyTweenButton = bodyTransform.FindChild("PlayNumBuy").GetComponent<UI_TweenScaleButton>();
        buyTweenButton.SetDimmed(!hasMoreResetPlayNum);
        if (isEnabled)
        {
            buyTweenButton.SetDimmed(false);
            buyTweenButton.EnableScaling(true, true);
            buyTweenButton.SetOnClickFunction(gameObject, "TouchBuyPlayNum");
        }
        else
        {
            buyTweenButton.SetDimmed(true);
            buyTweenButton.EnableScaling(false, true);
            if (false == hasMoreResetPlayNum)
            {
                buyTweenButton.SetOnClickFunction(gameObject, "TouchBuyPlayForOverResetPlayNum");
            }
            else
            {
                buyTweenButton.SetOnClickFunction(gameObject, "TouchBuyPlayForRemainPlayNum");
            }

        }
    }

    public void TouchCloseReward()
    {
        ShowReward(false);
    }
	
    /// <summary>
    /// Fills the reward table rows named Reward-01, Reward-02 and so on from the ranking reward
    /// list. Entries without a matching row are skipped.
    /// </summary>
    private void SetRankingRewardList()
    {
        List<GameDB.RankingReward> rewardList = AbstractSingleton<GameDB>.Instance.GetRankingRewardList();

        for (int i = 0; i < rewardList.Count; ++i)
        {
            GameDB.RankingReward reward = rewardList[i];
            Transform rewardTransform = rewardBodyTransform.FindChild("RankingRewardList/Reward-0" + (i + 1));
            if (rewardTransform != null)
            {
                if (reward.RankingType == 1)
                {
                    string rankTypeDescLayout;
                    // For type 1, a minimum of 0 shows only the maximum. Otherwise both types show
                    // "min~max".
                    if (reward.RankingMin == 0)
                        rankTypeDescLayout = reward.RankingMax.ToString();
                    else
                        rankTypeDescLayout = string.Format("{0}~{1}", reward.RankingMin, reward.RankingMax);
                    rewardTransform.FindChild("Table/RankingDivisionText").GetComponent<UILabel>().text = string.Format(AbstractSingleton<GameDB>.Instance.GetText(18643), rankTypeDescLayout);
                }
                else
                {
                    string rankTypeDesc = string.Format("{0}~{1}", reward.RankingMin, reward.RankingMax);
                    rewardTransform.FindChild("Table/RankingDivisionText").GetComponent<UILabel>().text = string.Format(AbstractSingleton<GameDB>.Instance.GetText(18644), rankTypeDesc);
				}
					
				UISprite itemImage = rewardTransform.FindChild("Table/CurrencyIcon").GetComponent<UISprite>();
				string spriteName = string.Empty;
				// Item types 0, 1 and 2 choose an icon. Any other type leaves the sprite name
				// empty.
				if(reward.ItemType == 0)
					spriteName = "ruby_icon";
				else if(reward.ItemType == 1)
					spriteName = "Common_WingItem";
				else if(reward.ItemType == 2)
					spriteName = "fragment_icon";
					
				itemImage.spriteName = spriteName;
				// The amount gets group separators, so 12345 shows as "x 12,345" and 0 as "x 0".
				rewardTransform.FindChild("Table/Value").GetComponent<UILabel>().text = string.Format("x {0:###,###0}", reward.ItemValue);
            }
        }
    }
    
    /// <summary>
    /// Starts a fight with the opponent whose index is the sender's name. Taps within two seconds
    /// of a pending request show a message instead, and a new request needs a free play.
    /// </summary>
    public void TouchFightButton(GameObject sender)
    {
        if (arenaOpponent == null || arenaOpponent.Count <= 0)
        {
            AbstractSingleton<Logger>.Instance.LOG_ERROR("중복 전투 버튼!!!");
            return;
        }

        int index;
        if (false == int.TryParse(sender.name, out index))
            return;

        if (arenaOpponent.Count <= index)
            return;

        if (AbstractSingleton<MainManager>.Instance.UpdatedCurrentTimeInMilli() - lastFightButtonOnClick < 2000)
        {
            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(18674), true, CommonGUIControl.MessageBox.TOP_CENTER, null);
            return;
        }

        // Cleared first, so that a request that is not sent (no plays left) does not block the
        // next tap.
        lastFightButtonOnClick = float.MinValue;

        int maxArenaPlayCount = GameDB.Formula.GetArenaMaxTicket();
        if (maxArenaPlayCount > Network.Instance.GetMyInfo().arenaPlayCount)
        {
            // The time is recorded only when a request goes out. A tap 1500 ms later is refused
            // until the reply resets this field.
            lastFightButtonOnClick = AbstractSingleton<MainManager>.Instance.UpdatedCurrentTimeInMilli();
            Network.Instance.SendArenaStart(arenaOpponent[index].uuiddb, new CallbackHandler(gameObject, "SendArenaStartCallback", true));
        }
        else
        {
            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(string.Empty, AbstractSingleton<GameDB>.Instance.GetText(18731), true);
        }
    }

    private void SendArenaStartCallback(object data)
    {
        // Any reply clears the throttle, so the player can tap again after a failure.
        lastFightButtonOnClick = float.MinValue;

        var startResult = (StageObject.StageStartResult)data;
        if (startResult.result == (int)CommonCommandResult.RESULT_OK)
        {
            // The opponent is looked up by the uuid the server returns. The main manager is then
            // set up for an arena stage, saving the previous hard level before entering.
            Player arenaPlayer = Network.Instance.FindArenaOpponentPlayer(startResult.targetuuid);
            if (null != arenaPlayer)
            {
                AbstractSingleton<MainManager>.Instance.PvPTarget = arenaPlayer;
                AbstractSingleton<MainManager>.Instance.stageType = Definitions.STAGE_TYPE_ARENA;
                AbstractSingleton<MainManager>.Instance.enteringStage = Definitions.STAGE_MARKET;
                AbstractSingleton<MainManager>.Instance.prevStageHardLevel = AbstractSingleton<MainManager>.Instance.stageHardLevel;
                AbstractSingleton<MainManager>.Instance.stageHardLevel = 0;
                AbstractSingleton<MainManager>.Instance.EnterStage(GameMode.COMMON_STAGE);
            }
            else
            {
                AbstractSingleton<Logger>.Instance.LOG_ERROR("Find UUID F~!!");
            }
        }
    }
    
	public void TouchInventory(GameObject sender)
	{
		ShowInventory(true);
	}
	
	/// <summary>
	/// Creates the inventory UI under this object on first use, then shows or hides it. When shown,
	/// closing it calls RootUIShown, which slides this panel back in.
	/// </summary>
	public void ShowInventory(bool show)
	{
		if(null == inventoryUI)
		{
			GameObject uiCommon = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_INVENTORY_UI, typeof(GameObject))) as GameObject;
			uiCommon.transform.parent = transform;
			uiCommon.transform.localScale = Vector3.one;
			uiCommon.transform.localPosition = new Vector3(0, 0, 0);
			inventoryUI = uiCommon.GetComponent<InventoryUIControl>();
		}
		
		if( inventoryUI )
		{
			if(inventoryUI.gameObject.activeSelf != show)
				inventoryUI.gameObject.SetActive(show);
			if(show)
			{
				inventoryUI.SetShow(show);
				inventoryUI.InventoryShown();
				inventoryUI.SetCloseCallbackHandler(new CallbackHandler(gameObject, "RootUIShown", true));
			}
		}
	}
	
	/// <summary>
	/// Asks for confirmation of the paid opponent refresh when a shop entry exists (ID not 0), its
	/// price type is not NONE and the player can pay.
	/// </summary>
	public void TouchForceRefresh(GameObject sender)
	{
        GameDB.SShopData priceData = GetArenaForceRefreshShopInfo();

		if(priceData.ID == 0)
			return;
			
		Currency priceType = (Currency)priceData.PriceType;

		if(priceType != Currency.NONE && Network.Instance.CanBuy(priceType, priceData.Price, true))
		{
			string priceLabel = string.Empty;
				
			priceLabel = Definitions.GetPriceText(priceType, priceData.Price);
				
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustTextGem(AbstractSingleton<GameDB>.Instance.GetText(18787), AbstractSingleton<GameDB>.Instance.GetText(18692), false, 
				gameObject, "ForceRefreshCallback", UIWidget.Pivot.Center, priceLabel, priceType);
		}
	}
		
	/// <summary>
	/// On confirmation, buys the refresh entry. The result arrives in NetworkForceRefreshCallback.
	/// </summary>
	private void ForceRefreshCallback(bool ok)
	{
		if(ok == false)
			return;
			
        CallbackHandler callback = new CallbackHandler(gameObject, "NetworkForceRefreshCallback", true);
        GameDB.SShopData priceData = GetArenaForceRefreshShopInfo();

        Network.Instance.SendShopBuyItem(priceData.ID, 1, callback);
	}
	
	private void NetworkForceRefreshCallback(object data)
	{
        int result = (int)data;
		// Any nonzero result code redraws the info tab, which reads the opponent list again from
		// Network.
		if(result != 0)
		{
            UpdateMyPlayerInfo();
		}
	}
    
    public void RootUIShown()
    {
        ShowBattleReadyUI(true);
    }

    /// <summary>
    /// Closes every layer at once: the inventory, the reward panel when open, and then the panel
    /// itself.
    /// </summary>
    public void CloseForGoLab()
    {
        if (null != inventoryUI)
        {
            if (inventoryUI.gameObject.activeInHierarchy)
                inventoryUI.SetShow(false);
        }
        if(needTouchCloseButton)
            ShowReward(false);
        ShowBattleReadyUI(false);
    }
    
    /// <summary>
    /// Closes one layer per tap: an open inventory first, then the reward panel, and only then the
    /// whole panel.
    /// </summary>
    public void TouchCloseButton(GameObject sender)
    {
        if (null != inventoryUI)
        {
            if (inventoryUI.gameObject.activeInHierarchy)
            {
                inventoryUI.SetShow(false);
                return;
            }
        }

        if (needTouchCloseButton)
        {
            ShowReward(false);
            return;
        }

        ShowBattleReadyUI(false);
    }
	
	/// <summary>
	/// Slides the body between y 245 and y 400 over half a second: a bounce from 245 to 400 when
	/// showing, and a linear move back when hiding. Buff selections are cleared and the ranking
	/// list is hidden first.
	/// </summary>
	public void ShowBattleReadyUI(bool show)
	{
        if (movingBG)
            return;

	    foreach (BattleBuffItemUI eachBuffItemUI in buffList)
	    {
	        if (eachBuffItemUI.IsSelected)
                eachBuffItemUI.SetSelected(false);
	    }

		movingBG = true;

		if(null != scrollManager)
		{
			scrollManager.gameObject.SetActive(false);
		}
		
		float onTopViewPos = 245f;
		float offTopViewPos = 400f;
		float duration = 0.5f;

		Vector3 beginPos = new Vector3(0, show ? onTopViewPos : offTopViewPos, 0);
		Vector3 endPos = new Vector3(0, show ? offTopViewPos : onTopViewPos, 0);
		
		TweenPosition tween = bodyTransform.GetComponent<TweenPosition>();
		
		// The tween is reset and the body is placed at the start point before from and to are set,
		// so it plays from a known position.
		tween.Reset();
		bodyTransform.localPosition = beginPos;
		tween.to = endPos;
		tween.from = beginPos;
        tween.duration = duration;
        tween.enabled = true;
		
		tween.eventReceiver = gameObject;
		
		tween.method = show ? UITweener.Method.BounceIn : UITweener.Method.Linear;
		// The finish callback clears movingBG, which lets ShowBattleReadyUI run again.
		tween.callWhenFinished = show ? "EndMovingBGForShow" : "EndMovingBGForHide";
		
		tween.Play();
		
		PartnerUIControl.SetEnableInputFieldForHideLayer(show, bodyTransform.gameObject);
		
		// Showing also asks for opponents. SendArenaOpponentCallback redraws the info tab with
		// them.
		if(show)
			Network.Instance.SendArenaOpponent(new CallbackHandler(gameObject, "SendArenaOpponentCallback"));
	}
	
	/// <summary>
	/// After the slide-in, returns to the info tab and, the first time only, starts the reward
	/// tutorial talk and records that it was shown.
	/// </summary>
	public void EndMovingBGForShow()
	{
        movingBG = false;

        SetTab(TAB_MY_INFO);

        if (!Preference.readOnetime(Definitions.PREF_ARENA_REWARD_TAP))
        {
            Preference.completeOnetime(Definitions.PREF_ARENA_REWARD_TAP);

            GameObject dialog = new GameObject("TalkSystem");
            TalkSystem talk = dialog.GetComponent<TalkSystem>();
            if (talk == null) talk = dialog.AddComponent<TalkSystem>();

            TalkSystem.TalkData data = new TalkSystem.TalkData(Definitions.TALK_REWARD,
                                                                null,
                                                                null,
                                                                null);
            talk.StartTalk(data);
        }
	}

    public void SetCloseCallback(CallbackHandler closedCallback)
    {
        onClosedHandler = closedCallback;
    }
	
	/// <summary>
	/// After the slide-out, hides the lobby floor name when a lobby exists and calls the close
	/// callback with false.
	/// </summary>
	public void EndMovingBGForHide()
	{
        movingBG = false;

		LobbyUIControl lobbyUI = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
		if(lobbyUI)
		{
			lobbyUI.ShowFloorName(false);
		}
        if (null != onClosedHandler)
        {
            onClosedHandler.Callback(false);
        }
	}
	
    /// <summary>
    /// Opens the profile of the opponent whose index is the sender's name. Missing opponents and a
    /// uuid of 0 are ignored.
    /// </summary>
    public void TouchMatchingSlot(GameObject sender)
    {
        int index;
        if (int.TryParse(sender.name, out index) == false)
            return;
        if (arenaOpponent == null ||
            arenaOpponent.Count <= index)
            return;

        if (arenaOpponent[index] != null)
        {
            if (arenaOpponent[index].uuiddb != 0)
            {
                AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowFriendInfoUI(arenaOpponent[index].uuiddb, false);
            }
        }
    }

    /// <summary>
    /// Click target for every buff icon. A selected icon's info text replaces the description, and
    /// deselecting it restores the default text.
    /// </summary>
    public void TouchBuffIcon(object data)
    {
        BattleBuffItemUI selectedBuffUI = (BattleBuffItemUI)data;
        if (selectedBuffUI.IsSelected)
        {
            buffDescLabel.text = selectedBuffUI.GetInfoMsg();
        }
        else
        {
            buffDescLabel.text = AbstractSingleton<GameDB>.Instance.GetText(421);
        }
    }

    /// <summary>
    /// One opponent slot. It is stored in an array and updated in place through playerSlot[i], so
    /// its methods change the stored slot.
    /// </summary>
    private struct ArenaPlayerSlot
    {
        public Transform root;
        public UILabel levelLabel;
        public UILabel nicknameLabel;
        public UILabel[] abilityLabel;
        public UISprite[] abilityIcon;
        public CommonUIClassIcon classIcon;

        private Vector3 originalPosition;
        private int levelBonus;
		
        public ArenaPlayerSlot(Transform rootTransform, int levelBonus, Vector3 originalPosition, int slotPosition)
        {
            this.root = rootTransform;
            this.levelBonus = levelBonus;
            this.originalPosition = originalPosition;

            rootTransform.FindChild("matchingsearch").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(15444);
            // The button is renamed to the slot index, so touch handlers that parse sender.name
            // get the opponent index.
            rootTransform.FindChild("Btn").name = slotPosition.ToString();
			
            levelLabel = rootTransform.FindChild("LevelBody/Num").GetComponent<UILabel>();
			nicknameLabel = rootTransform.FindChild("PlayerName").GetComponent<UILabel>();
			
			Transform paramBody = rootTransform.FindChild("Parameter");
			
			abilityLabel = new UILabel[3];
			abilityIcon = new UISprite[3];
			
			int[] captions = {920, 896, 897};
			for(int i = 0; i < 3; ++i)
			{
				paramBody.FindChild(i.ToString() + "/Text").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(captions[i]);
				abilityLabel[i] = paramBody.FindChild(i.ToString() + "/Num").GetComponent<UILabel>();
                abilityIcon[i] = paramBody.FindChild(i.ToString()).GetComponent<UISprite>();
			}
			
            GameObject UI = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_COMMON_CLASS_ICON, typeof(GameObject))) as GameObject;
            UI.transform.parent = rootTransform.FindChild("PlayerBody");
            UI.transform.localScale = Vector3.one;
            UI.transform.localPosition = Vector3.zero;
			
			classIcon = UI.GetComponent<CommonUIClassIcon>();
        }

        public void ShowSlot(bool isShow)
        {
            root.localPosition = isShow ? originalPosition : InGameUIControl.UI_HIDE_POS;
        }
		
		/// <summary>
		/// A null player or a class of 0 hides the slot. Otherwise it fills the class icon, name,
		/// level with bonus, and stats. The stats are compared with the player's own when those are
		/// given.
		/// </summary>
		public void SetPlayer(Player info, Parameter myParam = null)
		{
			if(info == null || info.byClass == 0)
			{
				ShowSlot(false);
				return;
			}
			
			ShowSlot(true);
			
			GameDB.PC_Status status;
			// When the class has no status data, the knight icon is used.
			if(AbstractSingleton<GameDB>.Instance.GetData(info.byClass, out status))
			{
				classIcon.SetClassIcon(status.Class);
			}
			else
			{
			    classIcon.SetClassIcon(Definitions.CLASS_KNIGHT);
			}
				
			nicknameLabel.text = info.accountname;
			levelLabel.text = string.Format("Lv.{0} ({1})", info.level, levelBonus);

            // A temporary player object is built only to read its stats, and it is destroyed at
            // the end of this method.
            var go = MainManager.CreateOtherPlayer(info);
            var other = go.GetComponent<Parameter>();
            if(null == myParam)
            {
                abilityLabel[0].text = other.GetATK().ToString();
                abilityLabel[1].text = other.GetSpeed().ToString();
                abilityLabel[2].text = other.DEF.ToString();
                abilityIcon[0].spriteName = string.Empty;
                abilityIcon[1].spriteName = string.Empty;
                abilityIcon[2].spriteName = string.Empty;          
            }
            else
            {
                abilityLabel[0].text = GetCompareString(other.GetATK(), myParam.GetATK());
                abilityLabel[1].text = GetCompareString((int)other.GetSpeed(), (int)myParam.GetSpeed());
                abilityLabel[2].text = GetCompareString(other.DEF, myParam.DEF);

                abilityIcon[0].spriteName = other.GetATK() < myParam.GetATK() ? "img_arrow_down_rank" : other.GetATK() > myParam.GetATK() ? "img_arrow_up_rank" : "img_dot_rank";
                abilityIcon[1].spriteName = other.GetSpeed() < myParam.GetSpeed() ? "img_arrow_down_rank" : other.GetSpeed() > myParam.GetSpeed() ? "img_arrow_up_rank" : "img_dot_rank";
                abilityIcon[2].spriteName = other.DEF < myParam.DEF ? "img_arrow_down_rank" : other.DEF > myParam.DEF ? "img_arrow_up_rank" : "img_dot_rank";
            }
            Destroy(go);		
		}
		
		/// <summary>
		/// Colours a stat against the player's own. 120 against 100 gives green "120 (+20)", 90
		/// against 100 gives red "90 (-10)", and equal values show white with no difference.
		/// </summary>
		public string GetCompareString(int value, int myValue)
		{
			string fmt = "{0} ({1})";
			string unzippedString = string.Empty;
			if(value == myValue)
			{
				unzippedString = "<color=#ffffff>" + value.ToString() + "</color>";
			}
			else if(value > myValue)
			{
				unzippedString = "<color=#66db55>" + string.Format(fmt, value, "+" + (value - myValue).ToString()) + "</color>";
			}
			else if(value < myValue)
			{
				unzippedString = "<color=#ff8080>" + string.Format(fmt, value, (value - myValue).ToString()  ) + "</color>";
			}
			return unzippedString;
		}
    }

    /// <summary>
    /// The ranking list was scrolled to its end: with loadMore the next page of the class and
    /// level shown is asked for; fromStart empties the list first.
    /// </summary>
    public void delMethodtoLoadMoreRank(bool loadMore, bool fromStart)
    {
        // Only the scroll list is emptied. The cached pages stay, so the next request still starts
        // after the cached entries.
        if (fromStart)
            scrollManager.ReqRankingListDataInit();

        if (loadMore)
            RefreshPlayersRanking();
    }
}
