/*
 * Drives the ready popup for the stage type CONSTANTS.STAGE_TYPE_DUNGEON_UNLIMITED. It shows
 * remaining plays, best score and rank, the ticket cost, three buff items, a reward table and a
 * paged two-tab ranking list. Awake caches child transforms, fills static texts and selects the
 * first tab. SetShow slides the popup in or out, and the tween's finish callback either refreshes
 * the details and ranking or notifies the lobby and the close callback. Network replies come back
 * through CallbackHandler by method name, while flags block duplicate reward and stage-start
 * requests. Starting a stage may first play a ticket fly effect and delay the scene load by its
 * duration.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DungeonUnlimitedReadyUIControl : AbstractGlobalInstance< DungeonUnlimitedReadyUIControl >
{
	/// <summary>
	/// Keys for scaleAnimDic. Only TICKET has a case in CreateAndStoreScaleAnim and StartEffectFly;
	/// NONE or any other value is logged as an error there and nothing is played.
	/// </summary>
	public enum ScaleAnimTarget
	{
		NONE = -1,
		TICKET = 0,
	}


	/// <summary>
	/// Tab indices into tabBackGroundCollision and tabLabel, also sent to the server as the ranking
	/// type; TouchTab parses them from the sender's name.
	/// </summary>
	const int TAB_BEST = 0;
	const int TAB_FIND = 1;
	/// <summary>
	/// Page size: with 10 entries already loaded the next request asks for ranks 11 to 20.
	/// </summary>
	const int RANKING_REQUEST_NUM = 10;

	/// <summary>
	/// Colours are given as 0-255 channel values divided down to Unity's 0-1 range.
	/// </summary>
	readonly Color COLOR_SELECTED_TAB = new Color( 230f / 255f, 187f / 255f, 68f / 255f );
	readonly Color COLOR_UNSELECTED_TAB = new Color( 85f / 255f, 108f / 255f, 134f / 255f );

	/// <summary>
	/// Both arrays are sized TAB_FIND + 1 in Awake, one slot per tab.
	/// </summary>
	Transform[] tabBackGroundCollision;
	UILabel[] tabLabel;
	Transform popupTransform;
	Transform readyPopupTransform;
	Transform rewardPopupTransform;
	DungeonUnlimitedScrollManager dungeonUnlimitedScrollManager;

	UILabel remainStopWatchLabel;
	UILabel remainPlayNumLabel;
	UILabel arenaBattleRankingLabel;
	Transform inventoryButton;
	UILabel ticketNumLabel;
	Transform rankingTransform;
	UILabel remainTimeLabel;
	UILabel totalRankingLabel;

	private List<BattleBuffItemUI> buffIconList;
	private UILabel buffExplainLabel;

	/// <summary>
	/// True while the reward popup is in place of the ready view; the close paths read it to decide
	/// what to hide.
	/// </summary>
	bool isShownReward = false;
	/// <summary>
	/// Set when a reward request is sent and cleared in GetRewardCallback, so repeated taps send at
	/// most one request at a time.
	/// </summary>
	bool isRequestedReward = false;
	/// <summary>
	/// Set once BeginStageByAct accepts the request and cleared only when the start fails, so
	/// further Start taps are ignored meanwhile.
	/// </summary>
	bool isRequestedStartStage = false;

	InventoryUIControl inventoryUIControl = null;

	/// <summary>
	/// Kept so ChangeSceneToEnter, which may run later through Invoke, can read the map ID.
	/// </summary>
	StageObject.StageStartResult stageStartResult;

	/// <summary>
	/// One ScaleAnim per target, created on first use in StartEffectFly and reused afterwards.
	/// </summary>
	readonly Dictionary< ScaleAnimTarget, ScaleAnim > scaleAnimDic = new Dictionary< ScaleAnimTarget, ScaleAnim >();
	/// <summary>
	/// Effects started but not finished: incremented in StartEffectFly, decremented in
	/// ShowGUIEffectBody and clamped at zero.
	/// </summary>
	int playingAnimationCount = 0;

	/// <summary>
	/// uiCamera turns the ticket icon's position into viewport space and fxCamera turns it back
	/// into world space for the effect.
	/// </summary>
	public Camera uiCamera;
	public Camera fxCamera;

	/// <summary>
	/// Holds one effect: topGUI carries the ActionObject and parents effectPrefab. animCount counts
	/// overlapping displays so the effect is hidden only when the last one ends.
	/// </summary>
	private class ScaleAnim
	{
		public GameObject			topGUI;
		public GameObject			effectPrefab;
		public int					animCount;

		public ScaleAnim( GameObject topGUI, GameObject effectPrefab )
		{
			this.topGUI = topGUI;
			this.effectPrefab = effectPrefab;
			this.animCount = 0;
		}
	}

	/// <summary>
	/// Totals reported by the server per tab; zero means not known yet, so SelectTabType always
	/// sends a request.
	/// </summary>
	private int rankingTotalNum = 0;
	private int rivalTotalNum = 0;
	/// <summary>
	/// Tab whose ranking data is loaded; -1 until the first SelectTabType. selectedTab, by
	/// contrast, drives the tab visuals.
	/// </summary>
	private int totalRankingTabType = -1;
	private List<DungeonUnlimitedRankingCommand.DungeonUnlimitedRanking> rankingList = new List<DungeonUnlimitedRankingCommand.DungeonUnlimitedRanking>();
	private List<DungeonUnlimitedRankingCommand.DungeonUnlimitedRanking> rivalList = new List<DungeonUnlimitedRankingCommand.DungeonUnlimitedRanking>();

	/// <summary>
	/// Blocks SetShow while the slide tween runs; EndMovingBGForShow and EndMovingBGForHide clear
	/// it.
	/// </summary>
	bool isMoving = false;

	CallbackHandler closedCallback;

	/// <summary>
	/// -1 means no tab highlighted yet, so the first SelectTab has no previous highlight to remove.
	/// </summary>
	int selectedTab = -1;

	/// <summary>
	/// Order matters: ShowReward needs rewardPopupTransform, and OnUpdateRewardInfo needs every
	/// transform it moves plus the scroll manager and inventory button. SelectTab needs both tab
	/// arrays and sends the first ranking request, so these calls come last.
	/// </summary>
	void Awake ( )
	{
		popupTransform = transform.FindChild( "Popup_REAL" );
		readyPopupTransform = popupTransform.FindChild( "ReadyPopup" );
		dungeonUnlimitedScrollManager = transform.FindChild( "ScrollView" ).GetComponent<DungeonUnlimitedScrollManager>();
		dungeonUnlimitedScrollManager.gameObject.SetActive( true );
		dungeonUnlimitedScrollManager.SetReady( this );

		//나의 시즌랭킹
		Transform totalRankingContainer = readyPopupTransform.FindChild( "TotalRankingContainer" );
		rankingTransform = popupTransform.transform.FindChild( "BackgroundRanking" );
		totalRankingLabel = totalRankingContainer.FindChild( "MyTodayRankingValue" ).GetComponent<UILabel>();

		popupTransform.transform.FindChild( "MainStopWatch/Time" ).GetComponent<UILabel>().text = GameDB.Instance.GetText( 823 );

		remainStopWatchLabel = readyPopupTransform.FindChild( "Layout/StopWatch_Time" ).GetComponent<UILabel>();
		remainPlayNumLabel = readyPopupTransform.FindChild( "RemainPlayNumContainer/RemainPlayNum" ).GetComponent<UILabel>();
		arenaBattleRankingLabel = readyPopupTransform.FindChild( "Layout/Time2" ).GetComponent<UILabel>();

		inventoryButton = popupTransform.FindChild( "InventoryButton" );

		tabBackGroundCollision = new Transform[ TAB_FIND + 1 ];
		tabLabel = new UILabel[ TAB_FIND + 1 ];

		tabBackGroundCollision[ TAB_BEST ] = rankingTransform.FindChild( "All" );
		tabBackGroundCollision[ TAB_FIND ] = rankingTransform.FindChild( "MyFriends" );

		tabLabel[ TAB_BEST ] = rankingTransform.FindChild( "TextAllComponent" ).GetComponent<UILabel>();
		tabLabel[ TAB_FIND ] = rankingTransform.FindChild( "TextMyFriends" ).GetComponent<UILabel>();

		buffExplainLabel = readyPopupTransform.FindChild( "BuffDesc" ).GetComponent<UILabel>();
		buffExplainLabel.text = GameDB.Instance.GetText( 798 );

		// One handler is shared by all three icons; TouchBuffIcon receives the clicked
		// BattleBuffItemUI as its data.
		CallbackHandler callbackHandler = new CallbackHandler( gameObject, "TouchBuffIcon", false );
		int[] boardBuffItemID = new int[3];
		// The three buff item IDs come back through out parameters, one per icon slot.
		GameDB.Formula.GetArenaBattleCounterItem( out boardBuffItemID[0], out boardBuffItemID[1], out boardBuffItemID[2] );

		buffIconList = new List<BattleBuffItemUI>();

		// 아레나 버프 아이템 아이콘 세팅
		Transform buffIconClone = readyPopupTransform.FindChild( "Layout/BuffIcon" );
		// The scene's icon is the template and slot 0. Clones 1 and 2 are placed 80 units apart to
		// its right, e.g. a template at x = -50 gives clones at 30 and 110.
		buffIconList.Add( buffIconClone.GetComponent<BattleBuffItemUI>() );
		for( int i = 1; i < 3; i++ )
		{
			Transform buffIconObj = Instantiate( buffIconClone ) as Transform;
			buffIconObj.name = i.ToString();
			buffIconObj.parent = buffIconClone.parent;
			buffIconObj.localPosition = new Vector3( buffIconClone.localPosition.x + 80f * i, buffIconClone.localPosition.y, buffIconClone.localPosition.z );
			// Scale is reset after reparenting so the clones match the template's size.
			buffIconObj.localScale = Vector3.one;

			buffIconList.Add( buffIconObj.GetComponent<BattleBuffItemUI>() );
			buffIconList[ i ].DataBind( boardBuffItemID[ i ] );
			buffIconList[ i ].SetOnClickCallback( callbackHandler );
		}

		// The template is bound the same way as the clones, with item ID slot 0.
		buffIconList[ 0 ].SetOnClickCallback( callbackHandler );
		buffIconList[ 0 ].DataBind( boardBuffItemID[0] );

		tabLabel[ TAB_BEST ].text = GameDB.Instance.GetText( 585 );
		tabLabel[ TAB_FIND ].text = GameDB.Instance.GetText( 586 );

		readyPopupTransform.FindChild( "Layout/StopWatch_Label" ).GetComponent<UILabel>().text = GameDB.Instance.GetText( 827 );
		readyPopupTransform.FindChild( "RemainPlayNumContainer/StopWatch_Label" ).GetComponent<UILabel>().text = GameDB.Instance.GetText( 828 );
		readyPopupTransform.FindChild( "BuffCancelInfo" ).GetComponent<UILabel>().text = string.Format( GameDB.Instance.GetText( 799 ), 1 );

		remainTimeLabel = readyPopupTransform.FindChild( "RemainTime" ).GetComponent<UILabel>();

		readyPopupTransform.FindChild( "Button" ).GetComponent<UILabel>().text = GameDB.Instance.GetText( 822 );
		readyPopupTransform.FindChild( "TotalRankingContainer/Text" ).GetComponent<UILabel>().text = GameDB.Instance.GetText( 824 );

		ticketNumLabel = readyPopupTransform.FindChild( "TicketNum" ).GetComponent<UILabel>();

		rewardPopupTransform = transform.FindChild( "RewardPopup" );
		rewardPopupTransform.FindChild( "Title" ).GetComponent<UILabel>().text = GameDB.Instance.GetText( 825 );
		rewardPopupTransform.FindChild( "Desc" ).GetComponent<UILabel>().text = GameDB.Instance.GetText( 833 );

		// Reward rows are filled once from GameDB data, not from the network.
		ShowReward();

		// The popup opens on the ready view with the reward popup moved away.
		OnUpdateRewardInfo( false );

		SelectTab( TAB_BEST );
	}

	/// <summary>
	/// When the player can claim a reward, the reward marker sits at a fixed spot and NoReward is
	/// hidden; otherwise the reverse. Both are hidden by moving them to UI_HIDE_POS rather than
	/// deactivating them.
	/// </summary>
	void RefreshRankingPanel( )
	{
		Player player = Network.Instance.GetMyInfo();
		Transform totalReward = readyPopupTransform.FindChild( "Total/Reward" );
		Vector3 rewardPos;
		if( player.dungeonUnlimitedCanReward == true )
		{
			rewardPos = new Vector3( -103.7f, -24.3f, 0 );
		}
		else
		{
			rewardPos = InGameUIControl.UI_HIDE_POS;
		}
		totalReward.localPosition = rewardPos;

		Transform noRewardTransform = readyPopupTransform.FindChild("NoReward");
		Vector3 noRewardPos;
		if( player.dungeonUnlimitedCanReward == true )
		{
			noRewardPos = InGameUIControl.UI_HIDE_POS;
		}
		else
		{
			noRewardPos = new Vector3( -82f, -30f, 0 );
		}
		noRewardTransform.localPosition = noRewardPos;

		// This becomes an empty string when no end time is set or it has already passed.
		remainTimeLabel.text = ReplaceArenaBattleRankingLabel( GameDB.Instance.GetText(697) );
	}

	/// <summary>
	/// Remaining time is endTime minus (local epoch milliseconds plus the server offset), divided
	/// by 1000. For example, 125000 ms left gives 125 seconds, so the format receives {0} = 2
	/// minutes and {1} = 5 seconds. An empty format falls back to text 830.
	/// </summary>
	string ReplaceArenaBattleRankingLabel( string format = "" )
	{
		string resultText = string.Empty;
		Player player = Network.Instance.GetMyInfo();
		long endTime = player.dungeonUnlimitedEndTime;
		if( string.IsNullOrEmpty( format ) ) format = GameDB.Instance.GetText( 830 );

		if( endTime > 0 )
		{
			long seconds = ( endTime - ( Definitions.ElapsedMillisecondsFromEpochToNow() + Network.Instance.GetMyInfo().offsetservertime ) ) / 1000;

			if( seconds >= 0 )
			{
				// seconds / 60 is already integer division on a long, so the floor only converts
				// the result to int.
				int remainMinute = Mathf.FloorToInt( seconds / 60 );
				int remainSecond = Mathf.FloorToInt( ( seconds - 60 * remainMinute ) / 1 );

				resultText = string.Format( format, remainMinute, remainSecond );
			}
		}

		return resultText;
	}

	/// <summary>
	/// Row i uses the child named Top1to100Reward(i+1). Rows missing from the prefab are skipped,
	/// so list entries beyond the prefab's rows are not shown.
	/// </summary>
	void ShowReward( )
	{
		List<GameDB.RankingReward> rankingRewardList = GameDB.Instance.GetDungeonUnlimitedRankingRewardList();

		int itemCount = 0;
		while( itemCount < rankingRewardList.Count )
		{
			GameDB.RankingReward rewardItem = rankingRewardList[itemCount];

			Transform itemTransform = rewardPopupTransform.FindChild( "Top1to100Reward" + ( itemCount + 1 ) );
			if( itemTransform != null )
			{
				if( rewardItem.RankingType == 1 )
				{
					// 랭킹이 0인 경우는 그 위 등수
					string rankingString;
					// A RankingMin of 0 shows only the max, e.g. Min 0 and Max 3 give "3", while
					// Min 4 and Max 10 give "4 ~ 10". Other ranking types always use the range
					// form with text 322.
					if( rewardItem.RankingMin == 0 )
					{
						rankingString = rewardItem.RankingMax.ToString();
					}
					else
					{
						rankingString = string.Format( "{0} ~ {1}", rewardItem.RankingMin, rewardItem.RankingMax );
					}
					itemTransform.FindChild( "Label_Ranking" ).GetComponent<UILabel>().text = string.Format( GameDB.Instance.GetText( 321 ), rankingString );
				}
				else
				{
					string rankingString = string.Format( "{0} ~ {1}", rewardItem.RankingMin, rewardItem.RankingMax );
					itemTransform.FindChild( "Label_Ranking" ).GetComponent<UILabel>().text = string.Format( GameDB.Instance.GetText( 322 ), rankingString );
				}

				UISprite rewardIcon = itemTransform.FindChild( "Icon" ).GetComponent<UISprite>();
				string spriteName = string.Empty;
				// Item types 2, 4 and 9 map to sprites; any other type leaves the sprite name
				// empty.
				if( rewardItem.ItemType == 2 )
				{
					spriteName = "Icon_Coin";
				}
				else if( rewardItem.ItemType == 4 )
				{
					spriteName = "Icon_Jewellery";
				}
				else if( rewardItem.ItemType == 9 )
				{
					spriteName = "Icon_Stamina";
				}

				rewardIcon.spriteName = spriteName;
				itemTransform.FindChild( "Label_Value" ).GetComponent<UILabel>().text = string.Format( "{0}", rewardItem.ItemValue );
			}

			itemCount += 1;
		}
	}

	/// <summary>
	/// Unlike TouchCloseButton, this closes every layer in one call: inventory, reward popup, then
	/// the popup slide-out.
	/// </summary>
	public void CloseForGoLab()
	{
		if( null != inventoryUIControl )
		{
			if( inventoryUIControl.gameObject.activeInHierarchy )
			{
				inventoryUIControl.SetShow( false );
			}
		}

		if( isShownReward == true )
		{
			OnUpdateRewardInfo( false );
		}

		SetShow( false );
	}

	/// <summary>
	/// Each tap closes only the top layer: first the inventory, then the reward popup, and only
	/// then the whole popup.
	/// </summary>
	public void TouchCloseButton( GameObject sender )
	{
		if( null != inventoryUIControl )
		{
			if( inventoryUIControl.gameObject.activeInHierarchy )
			{
				inventoryUIControl.SetShow( false );
				return;
			}
		}

		if( isShownReward == true )
		{
			OnUpdateRewardInfo( false );
			return;
		}

		SetShow( false );
	}

	public void TouchCloseReward( GameObject sender )
	{
		OnUpdateRewardInfo( false );
	}

	/// <summary>
	/// Swaps the reward popup and the ready view by position; the scroll list and inventory button
	/// stay active only while the reward popup is hidden.
	/// </summary>
	public void OnUpdateRewardInfo( bool active )
	{
		isShownReward = active;

		rewardPopupTransform.localPosition = isShownReward == true ? new Vector3( 0f, 0f, 0f ) : InGameUIControl.UI_HIDE_POS;
		readyPopupTransform.localPosition = isShownReward == true ? InGameUIControl.UI_HIDE_POS : Vector3.zero;
		rankingTransform.localPosition = isShownReward == true ? InGameUIControl.UI_HIDE_POS : new Vector3( 0f, -34f, 0f );

		dungeonUnlimitedScrollManager.gameObject.SetActive( isShownReward == false );
		inventoryButton.gameObject.SetActive( isShownReward == false );
	}

	public void TouchViewReward( GameObject sender )
	{
		OnUpdateRewardInfo( true );
	}

	public void TouchGetReward( GameObject sender )
	{
		if( isRequestedReward == false )
		{
			Network.Instance.SendDungeonUnlimitedReward( new CallbackHandler( gameObject, "GetRewardCallback", false ) );
			isRequestedReward = true;
		}
	}

	/// <summary>
	/// The request flag is cleared whatever the result, so a failed claim can be retried. On
	/// success the markers switch to the no-reward layout directly instead of re-reading the player
	/// through RefreshRankingPanel.
	/// </summary>
	private void GetRewardCallback( object data )
	{
		DungeonUnlimitedRewardCommand.DungeonUnlimitedRewardCommandResult commandResult = (DungeonUnlimitedRewardCommand.DungeonUnlimitedRewardCommandResult)data;
		isRequestedReward = false;

		if( commandResult.result == (int)CommonCommandResult.RESULT_OK )
		{
			readyPopupTransform.FindChild( "Total/Reward" ).localPosition = InGameUIControl.UI_HIDE_POS;
			readyPopupTransform.FindChild( "NoReward" ).localPosition = new Vector3( -82f, -30f, 0 );

			int gainItemPopupItemType = AchievementRewardCommand.AchievementRewardCommandResult.GetRewardTypeForGacha( commandResult.rewardType );
			// The gain popup is shown only when the reward type maps to a nonzero gacha item type.
			if( gainItemPopupItemType != 0 )
			{
				MainManager.Instance.GetCommonGUIControl().ShowGainItemPopup( gainItemPopupItemType, commandResult.amount, commandResult.itemGot,
					GameDB.Instance.GetText( 315 ), null, 0, 0, null );
			}
		}
	}

	public void TouchBuyPlayNum( GameObject sender )
	{
		// Buying is only offered once every free play is used; an early call only logs.
		if( Network.Instance.GetMyInfo().dungeonUnlimitedPlayCount < GameDB.Formula.GetDungeonUnlimitedPlayNum() )
		{
			Logger.Instance.LOG_ERROR( "Not yet playcount. NowPlayedCount : " + Network.Instance.GetMyInfo().dungeonUnlimitedPlayCount + ", CanPlayCount : " + GameDB.Formula.GetDungeonUnlimitedPlayNum() );
		}
		else
		{
			int storeId = GameDB.Formula.GetDungeonUnlimitedPlayNumShopID();

			GameDB.SShopData shopData;
			if( GameDB.Instance.GetData( storeId, out shopData ) )
			{
				string desc = GameDB.Instance.GetText( 835 );
				// Format arguments: {0} is the one play being bought, {1} the price, {2} resets
				// used so far and {3} the reset limit.
				object[] format = 
				{
					1,
					shopData.Price,
					Network.Instance.GetMyInfo().dungeonUnlimitedResetPlayCount,
					GameDB.Formula.GetDungeonUnlimitedCanResetPlayNum()
				};
				desc = string.Format( desc, format );

				// Confirming calls BuyPlayNumConfirm on this gameObject with the user's choice.
				MainManager.Instance.GetCommonGUIControl().ShowMessagePopupForJustText( GameDB.Instance.GetText( 318 ), desc, false, gameObject, "BuyPlayNumConfirm",
															UIWidget.Pivot.Center, string.Empty, string.Empty, null, false );
			}
		}
	}

	public void TouchBuyPlayForRemainPlayNum( GameObject sender )
	{
		MainManager.Instance.GetCommonGUIControl().ShowMessageBox( GameDB.Instance.GetText( 880 ), false, CommonGUIControl.MessageBox.TOP_CENTER, null );
	}

	/// <summary>
	/// Shown when the buy limit is reached; the count in the message comes from
	/// GetArenaBattleCanResetPlayNum.
	/// </summary>
	public void TouchBuyPlayForOverResetPlayNum( GameObject sender )
	{
		MainManager.Instance.GetCommonGUIControl().ShowMessageBox( string.Format( GameDB.Instance.GetText( 881 ), GameDB.Formula.GetArenaBattleCanResetPlayNum() ), false, CommonGUIControl.MessageBox.TOP_CENTER, null );
	}

	/// <summary>
	/// A false result means the user declined. CanBuy checks the currency before a single unit is
	/// bought.
	/// </summary>
	public void BuyPlayNumConfirm( bool result )
	{
		if( result == true )
		{
			int storeId = GameDB.Formula.GetDungeonUnlimitedPlayNumShopID();

			GameDB.SShopData shopData;
			if( GameDB.Instance.GetData( storeId, out shopData ) )
			{
				if( Network.Instance.CanBuy( (Currency)shopData.PriceType, shopData.Price, false ) )
				{
					Network.Instance.SendShopBuyItem( storeId, 1, new CallbackHandler( gameObject, "SendBuyPlayNumCallback", false ) );
				}
			}
		}
	}

	/// <summary>
	/// Refreshes the count and button without looking at the reply's contents.
	/// </summary>
	public void SendBuyPlayNumCallback( object data )
	{
		RefreshBattlePlayNum();
	}

	/// <summary>
	/// The label shows max(0, limit - played): a limit of 5 with 3 played gives "2/5", and 6 played
	/// gives "0/5".
	/// </summary>
	public void RefreshBattlePlayNum()
	{
		Player player = Network.Instance.GetMyInfo();

		int requestPlayNum = GameDB.Formula.GetDungeonUnlimitedPlayNum();
		remainPlayNumLabel.text = string.Format( "{0}/{1}", Mathf.Max( 0, requestPlayNum - player.dungeonUnlimitedPlayCount ), requestPlayNum );

		// The buy button is active only when every free play is used and the buy limit is not reached
		// yet; when dimmed, its tap shows a message for whichever of the two is blocking.
		bool isShowImmediatePlayButton = requestPlayNum <= Network.Instance.GetMyInfo().dungeonUnlimitedPlayCount;
		bool isEnoughResetPlayNum = GameDB.Formula.GetDungeonUnlimitedCanResetPlayNum() > player.dungeonUnlimitedResetPlayCount;

		isShowImmediatePlayButton = isShowImmediatePlayButton && isEnoughResetPlayNum;

		UI_TweenScaleButton buyPlayButtonTweenScaleButton = readyPopupTransform.FindChild( "RemainImmediatePlayNum/Icon" ).GetComponent<UI_TweenScaleButton>();
		// Both branches below set the dimmed state again, so their result is what remains.
		buyPlayButtonTweenScaleButton.SetDimmed( !isEnoughResetPlayNum );
		if( isShowImmediatePlayButton )
		{
			buyPlayButtonTweenScaleButton.SetDimmed( false );
			buyPlayButtonTweenScaleButton.EnableScaling( true, true );
			buyPlayButtonTweenScaleButton.SetOnClickFunction( gameObject, "TouchBuyPlayNum" );
		}
		else
		{
			buyPlayButtonTweenScaleButton.SetDimmed( true );
			buyPlayButtonTweenScaleButton.EnableScaling( false, true );
			if( isEnoughResetPlayNum )
			{
				buyPlayButtonTweenScaleButton.SetOnClickFunction( gameObject, "TouchBuyPlayForRemainPlayNum" );
			}
			else
			{
				buyPlayButtonTweenScaleButton.SetOnClickFunction( gameObject, "TouchBuyPlayForOverResetPlayNum" );
			}
		}
	}

	/// <summary>
	/// The game mode and stage type are set before the request, and the flag is set only if
	/// BeginStageByAct accepts it, so a refused start can be tried again.
	/// </summary>
	public void TouchStart( GameObject sender )
	{
		if( isRequestedStartStage == true )
		{
			Logger.Instance.DE_LOG( "This instance is already managing event of request start stage." );
			return;
		}

		MainManager.Instance.gameMode = GameMode.RAID_DUNGEON;
		MainManager.Instance.stageType = CONSTANTS.STAGE_TYPE_DUNGEON_UNLIMITED;
		if( MainManager.Instance.BeginStageByAct( new CallbackHandler( gameObject, "EnterDungeonUnlimitedResult", false ) ) )
		{
			isRequestedStartStage = true;
		}
	}

	public void TouchInventory( GameObject sender )
	{
		ShowInventory( true );
	}

	/// <summary>
	/// The inventory prefab is created under this transform, 64 units down, on first use and reused
	/// afterwards. Activation changes only when the state differs, and its close callback is
	/// registered again each time it is shown.
	/// </summary>
	public void ShowInventory( bool show )
	{
		if (null == inventoryUIControl) {
			GameObject inventoryObj = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load( CONSTANTS.PREFAB_INVENTORY_UI, typeof( GameObject ), false, null )) as GameObject;
			inventoryObj.transform.parent = transform;
			inventoryObj.transform.localScale = Vector3.one;
			inventoryObj.transform.localPosition = new Vector3( 0f, -64f, 0f );

			inventoryUIControl = inventoryObj.GetComponent<InventoryUIControl>();
		}

		if (null != inventoryUIControl) {
			if( inventoryUIControl.gameObject.activeSelf != show )
			{
				inventoryUIControl.gameObject.SetActive( show );
			}

			if( show == true )
			{
				inventoryUIControl.SetShow( show );
				inventoryUIControl.InventoryShown();
				inventoryUIControl.SetCloseCallbackHandler( new CallbackHandler( gameObject, "ResultCallShopItemList", false ) );
			}
		}
	}

	/// <summary>
	/// On success with a top bar present, the ticket effect plays and the scene load waits for its
	/// returned duration; a zero duration or a missing top bar loads at once. The top bar is needed
	/// because StartEffectFly reads the ticket view position from it.
	/// </summary>
	void EnterDungeonUnlimitedResult( object data )
	{
		stageStartResult = (StageObject.StageStartResult)data;

		if( stageStartResult.result == (int)CommonCommandResult.RESULT_OK )
		{
			Logger.Instance.DE_LOG( "Start Dungeon Unlimited - StageID : " + stageStartResult.mapID );

			if( null != AbstractGlobalInstance< CommonUITopBar >.GetGlobalInstance() )
			{
				float playingAnimationDuration = ShowUseTicketEffect();
				if( playingAnimationDuration > 0f )
				{
					Invoke( "ChangeSceneToEnter", playingAnimationDuration );
				}
				else
				{
					ChangeSceneToEnter();
				}
			}
			else
			{
				ChangeSceneToEnter();
			}
		}
		else
		{
			// Only a failed start releases the flag; on success it stays set until the scene
			// changes.
			isRequestedStartStage = false;
		}
	}

	/// <summary>
	/// Also reached through Invoke by name, so renaming it breaks the delayed path.
	/// </summary>
	void ChangeSceneToEnter()
	{
		MainManager.Instance.LoadStage( stageStartResult.mapID );
	}

	/// <summary>
	/// Builds an empty root with an ActionObject and the effect instance as a child at its local
	/// origin, left inactive until ShowGUIEffectBody shows it. An unknown target is logged and
	/// nothing is stored.
	/// </summary>
	void CreateAndStoreScaleAnim( ScaleAnimTarget target )
	{
		string fxName = null;
		switch( target )
		{
		case ScaleAnimTarget.TICKET :
			fxName = CONSTANTS.PREFAB_USE_TICKET_EFFECT;
			break;
		default :
			Logger.Instance.LOG_ERROR( "Invalid Scale Target:" + target );
			return;
		}

		GameObject fxPrefab = Instantiate ( AbstractSingleton<ResourceManager>.Instance.Load( fxName, typeof( GameObject ), false, null ) ) as GameObject;

		GameObject topGUI = new GameObject();
		topGUI.transform.rotation = Quaternion.identity;

		fxPrefab.transform.parent = topGUI.transform;
		fxPrefab.transform.localPosition = Vector3.zero;
		fxPrefab.SetActive( false );

		ActionObject actionObject = topGUI.AddComponent<ActionObject>();

		scaleAnimDic[ target ] = new ScaleAnim( topGUI, fxPrefab );
	}

	/// <summary>
	/// Places the effect root over the ticket icon and starts the skill effect from it toward the
	/// top bar's ticket. It returns how long to wait before leaving, or 0 when the target,
	/// character resource or skill is missing.
	/// </summary>
	float StartEffectFly( ScaleAnimTarget target )
	{
		string skillAnimationName = null;
		switch( target )
		{
		case ScaleAnimTarget.TICKET:
			skillAnimationName = AnimDefinition.SKILL_PLACEHOLDER_ATTACK2;
			break;
		default:
			Logger.Instance.LOG_ERROR( "Invalid Scale Target:" + target );
			return 0f;
		}

		if( !scaleAnimDic.ContainsKey( target ) )
		{
			CreateAndStoreScaleAnim( target );
		}

		ScaleAnim scaleAnim = scaleAnimDic[ target ];

		Transform center = null;
		switch( target )
		{
		case ScaleAnimTarget.TICKET:
			center = readyPopupTransform.FindChild( "TicketIcon" );
			break;
		}

		// The icon is mapped into viewport space with uiCamera, then z is set as a distance of 0.7
		// from fxCamera, so ViewportToWorldPoint puts the effect at that depth over the same
		// screen spot.
		Vector3 centerPosInViewport = uiCamera.WorldToViewportPoint( center.position );
		centerPosInViewport.z = 0.7f;

		scaleAnim.topGUI.transform.position = fxCamera.ViewportToWorldPoint( centerPosInViewport );

		GameDB.SCharacterResourceData charResource;
		if( GameDB.Instance.GetData( InGameUIMain.TEMP_CHARACTER_ID_USE_PLACEHOLDER_RESOURCE, out charResource ) )
		{
			GameDB.SAttackResource attackResource;
			if(charResource.skills.TryGetValue( skillAnimationName, out attackResource ))
			{
				playingAnimationCount += 1;
				// The top bar's ticket position is treated as a viewport point and converted
				// through fxCamera as the effect's target.
				attackResource.tempWorldPosition = fxCamera.ViewportToWorldPoint(
					AbstractGlobalInstance< CommonUITopBar >.GetGlobalInstance().GetTicketViewPos()
				);
				ActionObject actionObject = scaleAnim.topGUI.GetComponent<ActionObject>();
				if( null != actionObject )
				{
					actionObject.ShowSkillEffectBody(
						ref attackResource, GameDB.ActionDurationType.SPECIFIED_RELATIVE_SECONDS,
						1f, scaleAnim.topGUI, null
					);
				}

				Coroutine showEffectBodyCoroutine = StartCoroutine( ShowGUIEffectBody( target, (float)attackResource.hitFrame ) );

				// For example, a hitFrame of 1.2 makes the caller wait 1.7 seconds before loading
				// the stage.
				return (float)attackResource.hitFrame + 0.5f;
			}
		}

		return 0f;
	}
	
	/// <summary>
	/// Waits until the hit time, shows the effect and plays a sound, then hides it 0.8 seconds
	/// later unless another display of the same target is still running.
	/// </summary>
	IEnumerator ShowGUIEffectBody( ScaleAnimTarget target, float duration )
	{
		yield return new WaitForSeconds( duration );

		ScaleAnim scaleAnim = scaleAnimDic[ target ];

		scaleAnim.animCount += 1;
		scaleAnim.effectPrefab.SetActive( true );

		AbstractSingleton< Sound >.Instance.PlayEffectSound( null, CONSTANTS.SOUND_GOLD, 1f, 1f );

		yield return new WaitForSeconds( 0.8f );

		scaleAnim.animCount -= 1;
		playingAnimationCount -= 1;
		if( scaleAnim.animCount <= 0 )
		{
			scaleAnim.effectPrefab.SetActive( false );
			scaleAnim.animCount = 0;
		}

		if( playingAnimationCount <= 0 )
		{
			playingAnimationCount = 0;
		}
	}

	float ShowUseTicketEffect()
	{
		const ScaleAnimTarget target = ScaleAnimTarget.TICKET;
		return StartEffectFly( target );
	}

	/// <summary>
	/// With no argument the current tab is kept and its next page requested; this is what
	/// SetEndOfList relies on. A new tab clears both lists, both totals and the scroll list, so
	/// switching back starts from rank 1 again.
	/// </summary>
	public void SelectTabType( int tabType = -1 )
	{
		if( tabType == -1 )
		{
			tabType = totalRankingTabType;
		}

		if( totalRankingTabType != tabType )
		{
			rankingTotalNum = 0;
			rivalTotalNum = 0;
			rankingList.Clear();
			rivalList.Clear();
			dungeonUnlimitedScrollManager.ResetRankingList();
			dungeonUnlimitedScrollManager.SetScrollTypeList( false );
		}

		totalRankingTabType = tabType;

		if( totalRankingTabType == TAB_BEST )
		{
			// For example, with 20 loaded and a total of 25 this asks for 21 to 30; once 25 are
			// loaded it only logs. A total of zero counts as unknown, so it always requests.
			if( rankingTotalNum == 0 || rankingTotalNum > rankingList.Count )
			{
				Network.Instance.SendDungeonUnlimitedRanking( rankingList.Count + 1, rankingList.Count + RANKING_REQUEST_NUM, totalRankingTabType, new CallbackHandler( gameObject, "RankingResult", false ) );
			}
			else
			{
				Logger.Instance.DE_LOG( "Request Total Num : " + rankingTotalNum + ", " + rankingList.Count );
			}
		}
		else
		{
			// Any tab type other than TAB_BEST uses the rival list.
			if( rivalTotalNum == 0 || rivalTotalNum > rivalList.Count )
			{
				Network.Instance.SendDungeonUnlimitedRanking( rivalList.Count + 1, rivalList.Count + RANKING_REQUEST_NUM, totalRankingTabType, new CallbackHandler( gameObject, "RankingResult", false ) );
			}
			else
			{
				Logger.Instance.DE_LOG( "Request Total Num : " + rivalTotalNum + ", " + rivalList.Count );
			}
		}
	}

	/// <summary>
	/// A page is accepted only if it starts right after the loaded entries. If two end-of-list
	/// calls both ask for 21 to 30, the second reply starts at 21 when 30 are loaded and is
	/// rejected. Failed results are ignored.
	/// </summary>
	void RankingResult( object data )
	{
		DungeonUnlimitedRankingCommand.DungeonUnlimitedRankingCommandResult commandResult = (DungeonUnlimitedRankingCommand.DungeonUnlimitedRankingCommandResult)data;

		if( commandResult.result == (int)CommonCommandResult.RESULT_OK )
		{
			if( totalRankingTabType == TAB_BEST )
			{
				if( rankingList.Count + 1 == commandResult.start )
				{
					rankingList.AddRange( commandResult.list );
					rankingTotalNum = commandResult.total;
					DisplayResult( commandResult.start, commandResult.list );
				}
				else
				{
					Logger.Instance.LOG_ERROR( "ErrorCase!! List Count : " + rankingList.Count + ", " + commandResult.start );
				}
			}
			else if( totalRankingTabType == TAB_FIND )
			{
				if( rivalList.Count + 1 == commandResult.start )
				{
					rivalList.AddRange( commandResult.list );
					rivalTotalNum = commandResult.total;
					DisplayResult( commandResult.start, commandResult.list );
				}
				else
				{
					Logger.Instance.LOG_ERROR( "ErrorCase!! List Count : " + rivalList.Count + ", " + commandResult.start );
				}
			}
		}
	}

	/// <summary>
	/// Passes the scroll manager a map of long IDs to image URLs.
	/// </summary>
	void GetProfileImageUrlsCallback( object data )
	{
		dungeonUnlimitedScrollManager.UpdateProfileImageUrls( (Dictionary<long, string>)data );
	}

	/// <summary>
	/// Only the new page is appended, since the scroll manager keeps earlier pages until
	/// SelectTabType resets it on a tab change. The visible items are then rebuilt.
	/// </summary>
	void DisplayResult( int startIndex, List<DungeonUnlimitedRankingCommand.DungeonUnlimitedRanking> rankingList )
	{
		// 보기 화면의 목록은 지운다.
		dungeonUnlimitedScrollManager.ClearItem();
		if( startIndex == 0 )
		{
			dungeonUnlimitedScrollManager.ResetRankingList();
		}

		Player player = Network.Instance.GetMyInfo();
		foreach( DungeonUnlimitedRankingCommand.DungeonUnlimitedRanking ranking in rankingList )
		{
			dungeonUnlimitedScrollManager.AddRankingList( ranking );
		}

		// 목록을 단다.
		dungeonUnlimitedScrollManager.SetTotalItemNum( 2 );
		dungeonUnlimitedScrollManager.SetScrollTypeList( false );

		// 랭킹표시
		totalRankingLabel.text = dungeonUnlimitedScrollManager.GetMyRankingString() <= 0 ? GameDB.Instance.GetText( 834 ) : string.Empty;
	}

	public void RootUIShown()
	{
		SetShow( true );
	}

	/// <summary>
	/// Ignored while a slide is running. Showing moves the popup from y = 1000 to 0 with EaseInOut,
	/// and hiding moves it from 0 to 1000 with EaseIn, both over 0.75 seconds with x at 0. Buff
	/// selections are cleared first.
	/// </summary>
	public void SetShow( bool isShow )
	{
		if( isMoving == true ) return;

		foreach( BattleBuffItemUI item in buffIconList )
		{
			if( item.IsSelected )
				item.SetSelected( false );
		}

		isMoving = true;

		if( null != dungeonUnlimitedScrollManager )
			dungeonUnlimitedScrollManager.gameObject.SetActive( true );

		float xHidePosition = 1000f;
		float yIdlePosition = 0f;
		float movingDuration = 0.75f;

		float xShowPosition = 0;
		float yStartPosition = isShow == true ? xHidePosition : yIdlePosition;
		float yEndPosition = isShow == true ? yIdlePosition : xHidePosition;

		Vector3 fromPosition = new Vector3( xShowPosition, yStartPosition, 0f );
		Vector3 toPosition = new Vector3( xShowPosition, yEndPosition, 0f );

		TweenPosition tweenPosition = popupTransform.GetComponent<TweenPosition>();
		tweenPosition.Reset();
		popupTransform.localPosition = fromPosition;
		tweenPosition.to = toPosition;
		tweenPosition.from = fromPosition;
		tweenPosition.duration = movingDuration;
		tweenPosition.enabled = true;
		tweenPosition.eventReceiver = gameObject;
		tweenPosition.method = isShow == true ? UITweener.Method.EaseInOut : UITweener.Method.EaseIn;
		// The tween calls this method by name on eventReceiver when it finishes, which releases
		// isMoving.
		tweenPosition.callWhenFinished = isShow == true ? "EndMovingBGForShow" : "EndMovingBGForHide";
		tweenPosition.Play();

		PartnerUIControl.SetEnableInputFieldForHideLayer( isShow, popupTransform.gameObject );
	}

	/// <summary>
	/// Refreshes the detail labels, then loads the first page of TAB_BEST.
	/// </summary>
	public void EndMovingBGForShow()
	{
		isMoving = false;

		dungeonUnlimitedScrollManager.gameObject.SetActive( true );

		UpdateDetailInfo();

		SelectTabType(TAB_BEST);

		// The one-time key is marked before the talk starts, so the tutorial is offered only once
		// even if it is interrupted.
		if( !Preference.readOnetime( "DungeonUnlimitedTutorial" ) )
		{
			Preference.completeOnetime( "DungeonUnlimitedTutorial" );
			GameObject talkObject = new GameObject( "TalkSystem" );
			// A freshly created GameObject has no TalkSystem, so the component is added.
			TalkSystem talkSystem = talkObject.GetComponent<TalkSystem>();
			if( null == talkSystem )
			{
				talkSystem = talkObject.AddComponent<TalkSystem>();
			}
			TalkSystem.TalkData talkData = new TalkSystem.TalkData( 0, null, null, null );
			talkSystem.StartTalk( talkData );
		}
	}

	private void UpdateDetailInfo()
	{
		GameDB.Maps mapData;
		bool ret = GameDB.Instance.GetMapForStageType( CONSTANTS.STAGE_TYPE_DUNGEON_UNLIMITED, out mapData );

		RefreshBattlePlayNum();

		// Best score is shown here, but both labels switch to text 834 while the player is
		// unranked (ranking 0).
		remainStopWatchLabel.text = Network.Instance.GetMyInfo().dungeonUnlimitedBestScore.ToString();

		int ranking = Network.Instance.GetMyInfo().dungeonUnlimitedRanking;
		if( ranking == 0 )
		{
			arenaBattleRankingLabel.text = GameDB.Instance.GetText( 834 );
			remainStopWatchLabel.text = GameDB.Instance.GetText( 834 );
		}
		else
		{
			float topPercent = 1.0f;
			int divisionOfRanking = GameDB.Formula.GetDungeonBaseRanking();
			int totalRanking = Network.Instance.GetMyInfo().dungeonUnlimitedTotalRanking;
			if( totalRanking > divisionOfRanking &&
				ranking > divisionOfRanking )
			{				
				// Only when both the total and the rank exceed the base rank: base 100, total 1100
				// and rank 350 give 250 / 1000 * 100 = 25. Otherwise topPercent stays 1.0.
				topPercent = ( float )( ranking - divisionOfRanking ) / ( float )( totalRanking - divisionOfRanking ) * 100.0f;
			}
			
			// Ranks up to the base show the rank with text 824; higher ranks also show the percent
			// with text 831.
			arenaBattleRankingLabel.text = ranking <= divisionOfRanking ? string.Format( GameDB.Instance.GetText( 824 ), ranking ) : 
																			string.Format( GameDB.Instance.GetText( 831 ), ranking, topPercent );
		}

		RefreshRankingPanel();
		RefreshTicketNum();
	}

	/// <summary>
	/// The label shows the map's ticket cost and tints the word with NGUI colour markup when the
	/// player holds fewer tickets than that cost.
	/// </summary>
	public void RefreshTicketNum()
	{
		GameDB.Maps mapData;
		bool ret = GameDB.Instance.GetMapForStageType( CONSTANTS.STAGE_TYPE_DUNGEON_UNLIMITED, out mapData );

		string format = "TICKET\n{0}";
		if( Network.Instance.GetMyInfo().ticket < mapData.Ticket )
		{
			format = "[f4867f]TICKET[-]\n{0}";
		}
		ticketNumLabel.text = string.Format( format, mapData.Ticket );
	}

	/// <summary>
	/// Stored here and invoked with true once the hide slide finishes.
	/// </summary>
	public void SetCloseCallback( CallbackHandler closedCallback )
	{
		this.closedCallback = closedCallback;
	}

	/// <summary>
	/// Re-enables the lobby's gacha button if a lobby exists, then notifies the close callback.
	/// </summary>
	public void EndMovingBGForHide()
	{
		isMoving = false;

		LobbyUIControl lobbyUIControl = AbstractGlobalInstance< LobbyUIControl >.GetGlobalInstance();
		if( null != lobbyUIControl )
		{
			lobbyUIControl.EnableGachaButton( true );
		}

		if( closedCallback != null )
		{
			closedCallback.Callback( true );
		}
	}

	/// <summary>
	/// The tab index is the sender object's name, "0" or "1" as with TAB_BEST and TAB_FIND; a
	/// non-numeric name is ignored.
	/// </summary>
	public void TouchTab( GameObject sender )
	{
		int tabType = 0;
		if( !int.TryParse( sender.name, out tabType ) ) return;

		SelectTab( tabType );
	}

	/// <summary>
	/// The previous highlight is moved away and recoloured before the new tab is highlighted at z =
	/// 1 and its ranking data requested.
	/// </summary>
	public void SelectTab(int tab)
	{
		if( selectedTab != -1 )
		{
			tabBackGroundCollision[ selectedTab ].localPosition = InGameUIControl.UI_HIDE_POS;
			tabLabel[ selectedTab ].color = COLOR_UNSELECTED_TAB;
		}

		selectedTab = tab;

		tabBackGroundCollision[ selectedTab ].localPosition = new Vector3( 0f, 0f, 1f );
		tabLabel[ selectedTab ].color = COLOR_SELECTED_TAB;

		bool scrollRect = selectedTab == TAB_BEST || selectedTab == TAB_FIND;
		if( scrollRect != dungeonUnlimitedScrollManager.gameObject.activeInHierarchy )
		{
			dungeonUnlimitedScrollManager.gameObject.SetActive( scrollRect );
		}

		if( selectedTab == TAB_BEST )
		{
			SelectTabType(TAB_BEST);
		}
		else if( selectedTab == TAB_FIND )
		{
			SelectTabType(TAB_FIND);
		}
	}

	/// <summary>
	/// Shows the tapped icon's info while it is selected and the default buff text 798 otherwise.
	/// </summary>
	public void TouchBuffIcon( object data )
	{
		BattleBuffItemUI itemUI = (BattleBuffItemUI)data;
		if( itemUI.IsSelected )
		{
			buffExplainLabel.text = itemUI.GetInfoMsg();
		}
		else
		{
			buffExplainLabel.text = GameDB.Instance.GetText( 798 );
		}
	}

	/// <summary>
	/// The ranking list was scrolled to its end: the next page of the tab shown is asked for.
	/// </summary>
	public void SetEndOfList( bool isEnd )
	{
		// A false value is ignored. Calling SelectTabType without an argument keeps the loaded
		// lists, so only the next page is fetched.
		if( isEnd )
		{
			SelectTabType();
		}
	}
}
