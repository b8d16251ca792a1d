using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Members that the other StageReadyUIControl pieces use and that no piece declared. The window's widgets that no
// code binds are serialized fields, wired by the window's view (CommonGUI/StageReady/UI_StageReady) as a prefab wires them.
public partial class StageReadyUIControl : AbstractGlobalInstance<StageReadyUIControl>
{
	List<BattleBuffItemUI> activeBalloons;
	List<TweenAlpha> blindTweens;
	Transform boosterParent;
	GameObject itemDetailPopupObject;
	UILabel c12e827588072441ccb0d1412633007e7;
	[SerializeField] List<BattleBuffItemUI> buffItemUIs;
	[SerializeField] UILabel scoreLabel;
	[SerializeField] UILabel clearRateLabel;
	Transform c258bdc1e101538292a2cb615938c02e1;
	UILabel tierLabel;
	[SerializeField] UISprite clearRateBarSprite;
	[SerializeField] UI_TweenScaleButton gameStartButton;
	[SerializeField] Transform rewardPanel;
	GameObject c531745bc3480acfba491d37480ca5d56;
	[SerializeField] GameObject firstRoomClearMissionObject;
	int partnerSlotIndex;
	Player swapTargetPartner;
	eHowToShowUI howToShowUI;
	[SerializeField] UILabel ticketCountLabel;
	[SerializeField] UILabel clearTextLabel;
	LobbyAreaStageListCommand.StageScoreData shownStageScoreData;
	GameObject popupDimLayer;
	bool c8d8156c99097b38204db3dd271aacb3d;
	UISprite reqAttIconSprite;
	[SerializeField] UILabel clearTimeLabel;
	bool isInPVMode;
	UISprite recommendLvArrowSprite;
	ToggleTweenPosition rewardPanelTweenPosition;
	[SerializeField] UILabel stageDescLabel;
	GameObject cce666af9c8ca975e8c00931760f52096;
	Transform inGameDimLayer;
	UISprite reqAttArrowSprite;
	bool ce4c585b5f72875be0648b513636c5c6e;
	[SerializeField] Transform[] stageInfoStars;
	UILabel reqAttLabel;
	UILabel recommendLvLabel;
	CommonUIItemSlot[] criterionUIItemSlot;
	CommonUIPartnerIcon[] criterionUIPartnerIcon;
	int curStageID;
	List<TweenAlpha> dangerAlphaTweens;
	Transform dangerModeUI;
	UILabel descTextBuffIcon;
	bool dirInGateUI;
	GameObject gameObject_touchMakeItemInfo;
	GameObject guideTarget;
	bool isShowFromLeft;
	GameObject itemDetailPopup;
	Transform[] itemSolt;
	UILabel noPotionText;
	GameObject potionSlot;
	Transform[] resultTicketBooster;
	Transform ruby_UI_BackMapObj;
	GameObject ruby_UI_BackObj;
	// The stage the window shows (SetStageData's), which the start checks and a ticket charge reopen.
	int selectedStageID { get { return shownStageID; } set { shownStageID = value; } }
	Transform stageUIRootTransform;
	Transform textBuffPopup;
	int[] ticketBoosterLevel;
	int[] ticketBosterMultipleValue;
	Transform transform_connectingInfo;
	Transform transform_itemListInfo;
	Transform transform_touchMakeItemInfo;
	Transform transform_touchMakeItemInfo_Material;
	Transform transform_touchMove_slideIcon;
	UI_TweenScaleButton uiButton_touchChangeItemListMode;
	UILabel uiLabel_ItemListModeText;
	UILabel[] uiLabel_questCollectItemCount;
	UISprite[] uiSprite_questCollectPartnerType;

	enum eHowToShowUI { STAGE_READY_TO_GAME, GAME_TO_STAGE_READY }
	Transform childTransform;
	int rewardPanelOffsetY;
	bool c273fe075b9e49a31d9fcd004a6ac8a66;
	bool cae203b423cbf2c3947061480ec1f9841;
	int shownStageID;
	int changeableSlotIndex;
	string enterStageName;
	GameObject gameObject_connectingNetworkError;
	bool isInArea;
	bool isShowDangerUI;
	bool isShowGuide;
	bool isWideScreen;
	Parameter mainHeroParam;
	CallbackHandler onClosedHandler;
	bool reservedQuit;
	UITexture ruby_UI_BackObjComponent;
	int scaleAnimPlayCount;
	GameObject sprCurBoosterBtn;
	string startHandlerFunctionName;
	GameObject startHandlerTarget;
	UILabel uiLabel_connectingLoginText;
	UILabel uiLabel_connectingNetworkError;
	UILabel uiLabel_connectingText;
	UILabel uiLabel_exp;
	UILabel uiLabel_itemListCurrentItem_Count;
	UILabel uiLabel_itemListCurrentItem_Description;
	UILabel uiLabel_itemListCurrentItem_Name;
	UILabel uiLabel_partyCurrentCostAmount;
	UILabel uiLabel_partyMaxCostAmount;
	UILabel uiLabel_questInfo_difficult;
	UILabel uiLabel_ruby;
	UILabel uiLabel_ticket;
	UILabel uiLabelCorpCoinCountingText;
	UILabel uiLabelTouchTotalItemInfo;
	UISprite uiSprite_connectingIcon;
	UISprite uiSprite_experiencePointTable;
	UISprite uiSprite_itemListCurrentItem_Slot;
	UISprite uiSprite_partyPartnerCost;
	UISprite uiSprite_touchMove_slideIcon;
	UITexture uiTexture_itemSlotBg;
	UITexture uiTexture_slideMagnitude_connecting;

	CommonUIItemSlot[] consumablePotionSlots;
	Transform[] bestStarTransforms;
	[SerializeField] CommonUIPartnerIcon[] partnerSlotIcons;
	[SerializeField] UILabel[] emptyPartnerLabels;
	StageReadyUIDropItemListManager roundDropItemListManager;
	StageReadyUIDropItemListManager c3768f2b588e8a86e2a92960822336012;
	InventoryUIControl inventoryUI;
	PartnerUIControl partnerUI;

	public enum PotionState { STATE_NONE, STATE_POTION }
	PotionState potionState;
	LobbyAreaStageListCommand.StageScoreData selectedStage { get { return shownStageScoreData; } set { shownStageScoreData = value; } }
	int entranceTicketFeatureType;
	int[] heroList;
	int[] meonList;

	/// <summary>
	/// The star grade of the player's best score on this stage.
	/// </summary>
	public int GetBestClearedStar()
	{
		GameDB.Maps map;
		if (!AbstractSingleton<GameDB>.Instance.GetData(shownStageID, out map))
			return 0;
		LobbyAreaStageListCommand.StageScoreData scoreData;
		Network.Instance.GetStageScoreData(shownStageID, out scoreData);
		return map.GetStar(scoreData.score);
	}

	public void HideGuideForFriendShip()
	{
		isShowGuide = false;
		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGuidePoint(false);
	}

	public void HideGuideForPartnerSet()
	{
		isShowGuide = false;
		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGuidePoint(false);
	}

	/// <summary>
	/// Points the guide at the friend (partner) slot.
	/// </summary>
	public void ShowFriendButtonGuide()
	{
		guideTarget = friendObject;
		ShowGuideOnTarget();
	}

	public bool isShowStageReadyWindow()
	{
		return gameObject.activeInHierarchy;
	}

	/// <summary>
	/// The stage stored while the window was hidden reaches the UI here, with the ticket count and
	/// partner slots in their current state.
	/// </summary>
	public void RefreshReadyUI()
	{
		SetStageDataBody();
		RefreshTicketNum();
		SetPartner();
	}

	public void SetEntranceTicketFeatureType(int featureType)
	{
		entranceTicketFeatureType = featureType;
	}

	public void SetTimeScale(float value)
	{
		Time.timeScale = value;
	}

	public void SetGameTimeScale(float value)
	{
		Time.timeScale = value;
	}

	public void SetHeroImage(int[] heroList, int[] meonList)
	{
		this.heroList = heroList;
		this.meonList = meonList;
	}

	/// <summary>
	/// The potion slots sit above the stage panel by the slot offset.
	/// </summary>
	public void SetPotionListUIPosition()
	{
		potionSlot.transform.localPosition = new Vector3(0f, POTION_SLOT_POSITION_Y_MOVE_OFFSET, 0f);
	}

	/// <summary>
	/// The potion picker list shows while potions are being chosen.
	/// </summary>
	public void SetPotionSeleteUIPosition(PotionState state)
	{
		potionState = state;
		transform_itemListInfo.gameObject.SetActive(PotionState.STATE_POTION == state);
	}

	/// <summary>
	/// Shows as many potion slots as the player has opened.
	/// </summary>
	public void UpdatePotionList()
	{
		Player player = Network.Instance.GetMyInfo();
		for (int i = 0; i < MAX_POTION_SLOT; i++)
		{
			potionSlot.transform.FindChild("Potion_0" + (i + 1)).gameObject.SetActive(i < player.potionMaxSlot);
		}
	}

	/// <summary>
	/// The expected reward badge shows in PV mode only.
	/// </summary>
	public void SetPVExpectedRewardForUI()
	{
		rewardPanel.gameObject.SetActive(isInPVMode);
	}

	/// <summary>
	/// Opens the ready window for the stage (after a ticket charge).
	/// </summary>
	public void StartStageReady(int stageID, LobbyAreaStageListCommand.StageScoreData scoreData)
	{
		SetStageData(stageID, scoreData);
		Show(true);
	}

	// One step of the danger icon's scale animation: the icon, when it starts, how long it runs and
	// the scale it goes to.
	class ScaleAnimStep
	{
		public Transform transConcerned;
		public float delay;
		public float duration;
		public float scaleX;
		public float scaleY;
		public Color color = Color.white;

		public ScaleAnimStep(GameObject target, float delay, float duration, float scale)
		{
			this.transConcerned = target.transform;
			this.delay = delay;
			this.duration = duration;
			this.scaleX = scale;
			this.scaleY = scale;
		}
	}
	GameObject dangerIconObj;

	// A reward flash of one target: its effect object and how many runs show it.
	class c838aef66a583bad09055a88c1f38eb06
	{
		public GameObject effectPrefab;
		public int animCount;
	}

	enum c414375a4409055e309b5e47cdf86d65c { NONE }

	bool[] clearRewardInformation = new bool[3];

	/// <summary>
	/// True once the window is no longer shown.
	/// </summary>
	public bool CheckStageReadyClosed()
	{
		return !isShowStageReadyWindow();
	}

	/// <summary>
	/// The result screen's reward choices that the ready window keeps (cleared each time it opens).
	/// </summary>
	public void SetClearRewardInformation(bool first, bool second, bool third)
	{
		clearRewardInformation[0] = first;
		clearRewardInformation[1] = second;
		clearRewardInformation[2] = third;
	}

	/// <summary>
	/// Points the guide at the first item slot, which opens the inventory.
	/// </summary>
	public void ShowInventoryGuide()
	{
		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGuidePoint(true, criterionUIItemSlot[0].transform, false);
	}

	/// <summary>
	/// The window as the result screen's next-stage panel.
	/// </summary>
	public void InGameNextStageResultSetActive(bool active)
	{
		gameObject.SetActive(active);
	}

	// The potion slots: as many as the screen shows can be opened, each bought from the shop's
	// potion-slot products (category 3, any item kind) at the level of the slots already open.
	const int MAX_POTION_COUNT = MAX_POTION_SLOT;
	const int POTION_SLOT_UNLOCK_SHOP_TABID = 3;
	const int POTION_SLOT_UNLOCK_SHOP_SUBID = 0;

	// Text ids of the screen's popups (and the first home-touch talk).
	static class ID
	{
		public const int POTION_ADD_PANAL_TITLE = 92001;
		public const int POTION_ADD_PANAL_CONTENTS = 92002;
		public const int POTION_CHANGE_NO_POTION = 92003;
		public const int UI_INVENTORY_FULL_TITLE = 92004;
		public const int POPUP_INVENTORY_SLOT_CHECK = 92005;
		public const int UI_PARTNER_FULL_TITLE = 92006;
		public const int POPUP_PARTNER_SLOT_CHECK = 92007;
		public const int UI_PARTNER_STATUS_TITLE = 92008;
		public const int POPUP_PARTNER_DIE = 92009;
		public const int TICKET_NOT_USE_POPUP_TITLE = 92010;
		public const int TICKET_NOT_USE_POPUP_CONTENTS = 92011;
		public const int TUTORIAL_FIRST_HOMETOUCH = 92012;
	}

	// The methods the screen's popups and requests call back by name.
	const string CALLBACK_MESSAGE_CONFIRM = "AddPotionSlotCallback";
	const string CALLBACK_POTION_SLOT_RESULT = "PotionSlotResult";
	const string CALLBACK_MESSAGE_CHECK_INVENTORY_SLOT = "CheckInventorySlotCallback";
	const string CALLBACK_MESSAGE_CHECK_PARTNER_FULL = "CheckPartnerFullCallback";
	const string CALLBACK_MESSAGE_CHECK_PARTNER_STATUS = "CheckPartnerAPCallback";
	const string CALLBACK_MESSAGE_PARTNER_AP_CHECK = "LowPlasmaLevelConfirm";
	const string STAGE_READY_RESULT = "EnterStageResult";
	const string MAKE_DELAY_CHANGE_CALL = "ChangeSceneToEnter";
	const string CALLBACK_CHARGE_TICKET = "ChargeTicketCallback";
	const string CHECK_COLLECTION_EFFECT = "CheckCollectionEffect";
	// A popup with no callback and no button text.
	const string CONSTANS_EMPTT_MSG = "";
	const string COMMON_MESSAGE_EMPTY = "";

	static string MSG_POPUP_WILL_LOBBY { get { return GameDB.GetLocalizedString("MSG_POPUP_WILL_LOBBY"); } }

	// No slot chosen; one more; no time.
	const int INT_VALUE_NONE = -1;
	const int INT_VALUE_ONE = 1;
	const float FLOAT_VALUE_NONE = 0f;

	// Where the stage panel stands when the screen is in place (before the potion slot offset).
	const float HOME_STATE_POS_X = 0f;
	const float HOME_STATE_POS_Y = 0f;
	const float HOME_STATE_POS_Z = 0f;

	// The first stage of the game (the map table's first map); the preference of its home-touch talk.
	const int GAME_START_INIT_STAGE_ID = 10001;
	const string PREFERENCE_TUTORIALGUIDE_HOMEONE = "TUTORIALGUIDE_HOMEONE";

	// The two battle slots of the partners.
	enum SELECTED_PARTNER_SLOT_INDEX { FIRST = 0, SECOND = 1 }

	// A partner that fell in battle is charging until it can fight again.
	const byte PLAYER_STATE_DEAD = SERVERCONSTANTS.PARTNER_STATUS_CHARGING;

	enum PacketResult { SUCCESS = NetworkResult.SUCCESS }

	// The ticket-use effect: the depth of the effect in the fx camera, its play speed and the wait
	// after its hit frame; the effects made so far by target, and the shots fired.
	const float ACTOR_Z_VALUE = 10f;
	const float FLAME_SPEED_NOMAL = 1f;
	const float FX_MOTION_DELAY_SECOND = 0.5f;
	Dictionary<ScaleAnimTarget, ActionControllTarget> effectControllers = new Dictionary<ScaleAnimTarget, ActionControllTarget>();
	int effectActionIndex;

	// The fly root of an effect (with its ActionObject) and the effect under it.
	class ActionControllTarget
	{
		public GameObject topGUI;
		public GameObject target;

		public ActionControllTarget(GameObject topGUI, GameObject target)
		{
			this.topGUI = topGUI;
			this.target = target;
		}
	}

	// The potion picker is the screen's potion list; whether it carries its make-potion row.
	StageReadyUIItemListManager potionListMgr { get { return itemListManager; } }
	bool ScrollList_Result;


	// The potion slots' name labels and drop-zone sprites, beside the slots.
	UILabel[] potionSlotNameLabels;
	UISprite[] potionSlotDropZoneSprites;

	// The ticket boosters as the formula gives them (Awake): their multipliers and open levels.
	int[] boosterValue { get { return ticketBosterMultipleValue; } }
	int[] boosterOpenLv { get { return ticketBoosterLevel; } }
	// A booster button's check icon and title label.
	const string BoosterButtonComponent = "ICON-iconCheck";
	const string BoosterLabel = "LABEL-title";

	// The stage whose map the suggestion reads.
	int mapLevel { get { return shownStageID; } }

	// The danger UI (the one TouchDangerUI closes), as the screen's GUI at MapGui.
	const int MapGui = 0;
	GameObject[] uiSprites { get { return new GameObject[] { dangerModeUI.gameObject }; } }

	// The buff description popup's sprite, sized to its text.
	UISprite sprTextBuffPopup { get { return textBuffPopup.GetComponent<UISprite>(); } }

	/// <summary>
	/// The best score counts up on the score label, from the 0 that Show leaves there to the score
	/// SetStageDataBody shows (0 without a record), a twentieth of it every 0.05 seconds.
	/// </summary>
	IEnumerator ScoreAnimation()
	{
		int score = 0 != selectedStage.stageid ? selectedStage.score : 0;
		int step = Mathf.Max(1, Mathf.CeilToInt(score / 20f));

		// SetStageDataBody writes the whole score right after starting this; the count starts a frame later.
		yield return null;

		for (int shown = 0; shown < score; shown += step)
		{
			scoreLabel.text = shown.ToString();
			yield return new WaitForSeconds(0.05f);
		}
		scoreLabel.text = score.ToString();
	}
}
