using UnityEngine;
using System.Collections.Generic;

// Members that the other LobbyUIControl pieces use and that no piece declared. An obfuscated name that stands
// for one of the plain fields of LobbyUIControl.cs (same type, same role) reads and writes that field.
public partial class LobbyUIControl : AbstractGlobalInstance<LobbyUIControl>
{
	// Flags passed as (value != 0) in GoLabCallback and SetDeckMember; their values are what the calls imply.
	int _1 = -1;
	int _any = -1;
	int _bbyumUpdate = 1;
	int _checkSeq = 1;
	int _false = 0;
	int _falset = 0;
	int _inboxScene = 0;
	int _isBattle = 0;
	int _isBotTomUI = 1;
	int _isInbox = 0;
	int _isTopAndBotTomUI = 1;
	int _mnLT = 0;
	int _TopHpMpUI = 1;
	int _true = 1;
	int _useMainScreen = 1;
	List<EventActiveListCommand.EventListResult> activeEvents;
	List<GameObject> partnerPets;
	GameObject soundButtonObject;
	List<Transform> c1baad15634e4aacdac6979e955334bbb = new List<Transform>();
	SceneType storedFocusTarget;
	bool attendancePopupPending;
	bool packageSalePopupPending;
	List<GameDB.SShopData> limitedSaleProductList;
	int mainGateMapID;
	bool isPanelOpen;
	bool limitedSalePopupPending;
	object earthSceneMapData;
	Parameter lobbyPlayerParameter;
	ScreenState touchState;
	bool shopDataAndEventInfoPending;
	GameObject createCharUIObject;
	bool unfinishedPartnerGachaShown;
	int stageListAreaIndex;
	PlasmaFusion swipePlasmaFusion;
	List<GameObject> spawnedCharacters;
	bool pendingLabForTutorial;
	GameObject selectedCharacterObject;
	List<GameDB.SShopData> packageSaleProductList;
	bool forceShowEventPopup;
	string battleModeButtonName;
	GameObject lobbyPlayer;
	CommonItem pendingLabTargetItem;
	GameObject otherPlayerObject;
	EventAttendanceCommand.EventAttendanceResult attendanceResult;
	bool baseRootReady;
	bool isBannerShowing;
	bool packagePartnerGachaPurchased;
	bool forceNewDrTutorial;
	// The lobby's bottom bar: the one of its shared top and bottom UI, which Awake takes.
	CommonUIBottomBtn lobbyBottomBar;
	Player selectedCharacter;
	bool focusToEarthGrid;
	int remainingShopDataAndEventReplies;
	List<GameObject> characterStands = new List<GameObject>();
	SceneType currentSceneType;
	int pendingLabDoctorID;
	Vector3 touchStartPos;
	bool currentlyMainGUIShown;
	// The view the lobby shows: its home.
	GameObject currentView { get { return homeUIControl != null ? homeUIControl.gameObject : null; } }
	INIT_WINDOW initWindowFlag;
	object initWindowParam;
	// The lobby's popup check reads the events Network holds (nothing switches it off).
	bool isEventCheck = true;
	Vector3 lastTouchPos;
	// The lobby's kind follows the scene it was loaded in (Awake's isFriendLobby): a friend's lobby or the home.
	SceneType lobbyType { get { return isFriendLobby ? SceneType.FRIEND : SceneType.HOME; } }
	HomeUIControl monitorLeft;
	GameObject monitorLeft_BtnBattle;
	bool r_init;
	ServerListState serverListState;
	GameObject settingUI;
	bool showSkillPopup;
	WebCamObject webCamProgressIcon;
	enum ScreenState { NONE, READY, MOVING, LEAVING, ON_TARGET, SWIPING }

	bool touchLocked;
	bool clickBlocked;

	// One focus change under the names the callers use: the target scene becomes the current one. A focus that
	// moves to the lab arrives there the next frame (GoLabCallback: the lab's UI and the doctor it was entered for).
	public void ChangeSceneFocusTarget(SceneType sceneType, bool toEarthGrid, bool withTween)
	{
		bool toLab = sceneType == SceneType.LAB && currentSceneType != SceneType.LAB;
		focusToEarthGrid = toEarthGrid;
		currentSceneType = sceneType;
		if (toLab)
			Invoke("GoLabCallback", 0.0f);
	}

	public void SwitchScene(SceneType sceneType, bool withTween, bool toEarthGrid) { ChangeSceneFocusTarget(sceneType, toEarthGrid, withTween); }
	public void ShowScene(SceneType sceneType, bool withTween, bool toEarthGrid) { ChangeSceneFocusTarget(sceneType, toEarthGrid, withTween); }
	public void SwitchCutSceneLayer(SceneType sceneType, bool withTween, bool toEarthGrid) { NowCutScene(true); ChangeSceneFocusTarget(sceneType, toEarthGrid, withTween); }
	public void ChangeSceneAfterLoading(SceneType sceneType, bool moveToRandom, bool withTween) { ChangeSceneFocusTarget(sceneType, moveToRandom, withTween); }
	public void GoToScene(SceneType sceneType) { ChangeSceneFocusTarget(sceneType, false, true); }
	public void CreateYesNoPopup(SceneType sceneType, bool withTween, bool toEarthGrid) { ChangeSceneFocusTarget(sceneType, toEarthGrid, withTween); }

	public void NowCutScene(SceneType sceneType, bool useMainScreen, bool inbox)
	{
		NowCutScene(true);
		ChangeSceneFocusTarget(sceneType, false, useMainScreen);
	}

	// The lab is entered through GoToSceneAfterLoading under these names (same four arguments).
	public void TouchLabButton(bool moveToRandom, int labInitDoctorID, CommonItem targetItem, bool forTutorial) { GoToSceneAfterLoading(moveToRandom, labInitDoctorID, targetItem, forTutorial); }
	public void EnterPlasmaEnhanceUI(bool moveToRandom, int labInitDoctorID, CommonItem targetItem, bool forTutorial = false) { GoToSceneAfterLoading(moveToRandom, labInitDoctorID, targetItem, forTutorial); }
	// The lab is reached: its fusion UI, hidden by Awake until then, shows.
	public void ProcGoLab(bool useMainScreen) { plasmaFusionUIControl.gameObject.SetActive(true); }
	public void EnterLabTutorial(bool forTutorial) { GoToSceneAfterLoading(false, 0, null, forTutorial); }
	public void ExitLab(bool moveToRandom, int labInitDoctorID, CommonItem targetItem, bool forTutorial) { ChangeSceneFocusTarget(SceneType.HOME, moveToRandom, true); }

	public void ShowShop(bool show, int tab, object data, bool withTween) { AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowCommonShopUI(show, tab); }

	public HomeUIControl GetHomeUI() { return homeUIControl; }
	public PartnerUIControl GetPartnerUI() { return partnerUIControl; }
	public GameObject GetMyPlayerObject() { return GetMyLobbyPlayer(); }
	public GameObject GetAvatar() { return GetMyLobbyPlayer(); }
	public static T GetInstanceNonCreate<T>() { return (T)(object)GetGlobalInstance(); }

	public bool IsShown() { return gameObject.activeInHierarchy; }
	public bool IsShow() { return IsShown(); }
	public bool IsTopUIPanel() { return !AnyGUIShown(); }
	public bool IsInterfaceElement() { return !AnyGUIShown(); }
	public bool IsCommonBuildingType() { return currentSceneType == SceneType.HOME; }
	public bool IsTouchable() { return !touchLocked && !clickBlocked && !nowCutScene; }
	public bool OnTutorialScene() { return nowCutScene; }
	public bool FreeUsingPlasmaFusion() { return plasmaFusion != null; }
	public void SetTouchLock(bool locked) { touchLocked = locked; }

	public void SetClickBlock(bool block, bool withTopBar, bool withBottomBar)
	{
		clickBlocked = block;
	}

	public int GetEventCouponCount() { return eventCouponCount; }

	// StartCoroutine("CheckPopup") starts the popup check under this name.
	public System.Collections.IEnumerator CheckPopup() { return WaitAndCheckPopup(); }
	public void StartCheckPopup() { StartCoroutine(CheckPopup()); }

	public void ShowBodyUIParent(bool show) { if (homeUIControl != null) homeUIControl.gameObject.SetActive(show); }
	public void ShowLobbyUI(bool show) { ShowBodyUIParent(show); ShowTopBar(show); }
	public void ShowHomeButtonOnly(bool show) { ShowBodyUIParent(!show); }
	public void ShowEarth(bool show) { if (earthUIObject != null) earthUIObject.SetActive(show); }
	public void ShowPartnerPopup(bool show) { ShowUserPartner(show); }
	public void OpenChatUIControl(bool show) { ShowChatting(show); }
	public void OpenChattingWindow(bool show) { ShowChatting(show); }
	public void TouchCloseRenewalPartnerUI(bool show) { ShowUserPartner(show); }
	public void GotoHomeAsBuildingType(bool withTween) { ChangeSceneFocusTarget(SceneType.HOME, false, withTween); }
	public void ProcessBackButton(bool withTween) { BackKeyFunction(); }
	public void BackToMyPcPanel() { ChangeSceneFocusTarget(SceneType.HOME, false, true); }

	public void RefreshSelf() { RefreshTopBarContents(false); }
	public void RefreshNext() { RefreshCommunityButtons(); }
	public void UpdateLobbyUIControl() { RefreshPlayerInfo(); }
	public void RefreshPartnerSlots() { RefreshPartnerPetSpace(); }
	public void RefreshPartnerSetting() { RefreshPartnerPetSpace(); }
	public void SetPartnerOnHomeFilld() { RefreshPartnerPetSpace(); }
	public void OnRefreshPartner(bool withTween) { RefreshPartnerPetSpace(); }
	public void RefreshNewContentsUI() { ShowHomeMainMenu(); }
	public void RefreshChangableButton() { RefreshCommunityButtons(); }
	public void RefreshButtonColors() { RefreshCommunityButtons(); }
	public void RefreshMissionButtonStates(bool show) { ShowHomeMainMenu(); }
	public void OnUpdatedPowerRank() { RefreshTopBarContents(false); }
	public void CheckInitRequestUserData() { RequestEventAttendance(); }
	public void CheckNotifyMessage() { RefrashMailCount(false); }
	public void CheckReservedPackCount() { ShowUnFinishedPartnerGacha(); }
	public void ChangeAvatar() { RefreshLobbyPlayerData(); }
	public void ShowChangeAvatarItemPlayer() { RefreshLobbyPlayerData(); }
	public void InitEarth() { if (earthMap == null && earthUIObject != null) earthMap = earthUIObject.GetComponentInChildren<NewEarthMap>(); }
	// The scene's resources are at hand (no patch here): the base is readied (InitBaseRoot holds the panels
	// while it is), then the lobby is at its home with the panels free and its initialisation done.
	// The load starts at home unless Awake already set where the lobby goes after loading (the intro lab's lab).
	public void SceneResourceLoadStart(bool withTween) { InitBaseRoot(); isPanelOpen = false; if (currentSceneType == SceneType.NONE) ChangeSceneFocusTarget(SceneType.HOME, false, withTween); r_init = true; }
	public void SetCrystalUI(bool show) { RefreshTopBarContents(show); }
	public void SetHomeLobbyInfoUI(bool show, bool dataMergeOpen) { if (homeUIControl != null) homeUIControl.ShowPlayerInfoUI(show); }
	public void SetEndBanner(bool update) { isBannerShowing = false; }
	// The screens' closes hand the lobby back its panel: its own Show…(false) of that screen clears what its show set.
	public void AchievementUIShown(bool show) { ShowAchievementUI(show); }
	// The account link is done in the options screen.
	public void AccountLinkSuggest(bool confirmed) { if (confirmed) ShowOptionBG(true); }
	public void SendArenaOpponent(bool show) { Network.Instance.SendArenaOpponent(new CallbackHandler(gameObject, "SendArenaOpponentCallback", true)); }
	public void StartLobbyActiveEvent(bool show) { ReqShopDataAndEventInfo(); }
	public void StartOfferCouponForPC(bool show) { CheckEventPopup(null); }
	// The home's banner and radar come back as the options close.
	public void ShowBannerAndRadar(bool show) { ShowOptionBG(!show); }
	public void ShowFloorName(bool show) { ShowTopBar(show); }
	public void EnableGachaButton(bool enable) { if (homeUIControl != null) homeUIControl.ToggleMenuButton(HomeUIControl.MENU_BUTTON_TYPE.Gacha, enable); }
	public void DestoryAllExceptTokenScreen() { ChangeAllUIState(false); }
	public void Reset() { ClearSwipe(); }
	public void PopSpeechBubble(bool show) { if (homeUIControl != null) homeUIControl.ShowPlayerInfoUI(show); }
	public void PopSpeechBubbleForProductBuy() { PopSpeechBubble(true); }
	// The mail box closed: the lobby hides it and refreshes the mail count.
	public void UpdateAWhale(bool show) { ShowMailListUI(show); }
	public void TouchItemRegister() { ShowInventory(true); }
	public void GetMyBitMark() { RefreshPlayerNewContentsData(); }
	// The event popups, one after another while events are left (the lobby's popup check goes on after them).
	public void ShowPatchNote() { CheckEventPopup(null); }
	public void HidePatchNote() { if (eventPopup != null) eventPopup.gameObject.SetActive(false); }
	// The lab doctor's probability popup, as MainManager opens it outside the lobby.
	public void ShowProbabilityPopup(bool show, int doctorID, CommonItem targetItem, bool forTutorial) { AbstractSingleton<MainManager>.Instance.ShowProbabilityPopup(doctorID, null); }
	public void showTutorialUIObjects(bool show, int doctorID, CommonItem targetItem, bool forTutorial) { ShowHomeBar(show); }
	// Nothing in this version of the lobby has a bookshelf, private rooms or channel types; the buttons only refresh the lobby.
	public void ShowBookshelf(bool show) { ShowHomeMainMenu(); }
	public void ShowPrivateRoomList(bool show) { ShowHomeMainMenu(); }
	public void ChangeChannelType(bool show) { ShowChatting(show); }

	enum ServerListState { INIT }

	// The lobby's state (kept for the lobby's own use).
	enum LobbyState { NONE }

	// The server's codes the lobby reads: chat kinds, a visit's result, the gacha box flag.
	static class Protocol
	{
		public static class Chat
		{
			public static class TYPE
			{
				public const byte GENERAL = Definitions.CHAT_TYPE_NORMAL;
				public const byte PARTY = CONSTANTS.SND_TYPE_CHAT_PARTY;
				public const byte NOTIFY = Definitions.CHAT_TYPE_NOTICE;
				public const byte WORLD = 3;
			}
		}

		public static class Result
		{
			public const int SUCCESS = NetworkResult.SUCCESS;
		}

		public static class Player
		{
			public enum GACHA_BOX_TYPE { NOTHING = 0 }
		}
	}

	// The prefab a spawned partner pet is made from.
	static class Prefabs
	{
		public const string PartnerPetSpawn = "Prefabs/PartnerPetSpawn";
	}

	/// <summary>
	/// After the character list came in, the lobby shows the player's data and currencies again.
	/// </summary>
	public void StateReload()
	{
		RefreshLobbyPlayerData();
		RefreshTopBarContents(true);
	}
}
