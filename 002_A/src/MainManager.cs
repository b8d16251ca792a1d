using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's central object, made on first use by AbstractSingleton: it owns the platform, the OS
/// functions, the current stage and the game UI, and answers the game clock and the common GUI.
/// </summary>
public class MainManager : AbstractSingleton<MainManager>
{

    public enum LastStageResult { None, Win, Clear, Fail, DungeonFail, Main }

    public enum ELoadingType { NETWORK }

    /// <summary>Stage types that stageType is compared with; 0 is the single (offline) stage.</summary>
    public static class STAGE_TYPE
    {
        public const int OFFLINE = 0;
    }

    // Run settings: the player (or the scene) sets them before the first frame.
    public bool clientOnly = false;
    public bool usePatch = false;
    public bool isGstar = false;
    public bool editor = false;
    public bool couponActive = false;

    // The stage the player enters next, and what the last one left.
    public int stageHardLevel = 0;
    public int prevStageHardLevel = 0;
    public GameMode gameMode = GameMode.NORMAL;
    public int stageType = STAGE_TYPE.OFFLINE;
    public int mapID = 0;
    public string enteringStage = string.Empty;
    public int ticketBooster = 0;
    public Player PvPTarget = null;
    public LastStageResult stageResultWin = LastStageResult.None;
    public int prevDiscountRate = 0;
    public bool isPauseApp = false;
    public bool firstVideoRecorded = false;
    public bool IsFinishGame = false;
    public bool isEnterChargerListUIGuide = false;
    public bool isAutoAttack = false;
    public bool viewportChanging = false;
    public Rect camViewport = new Rect(0f, 0f, 1f, 1f);
    public GameObject nextStageGuide = null;
    public GameObject nextStageGuideRoot = null;
    public GameObject navIndicator = null;

    private GamePlatform _platform;
    private OSFunctions _osFunctions;
    private StageObject _stageObject;
    private InGameUIControl _gameUI;
    private AchievementManager _achievementManager;
    private SceneResources _sceneResources;
    private CommonGUIControl commonGUIControl;

    // Buttons blocked from a second touch until ResetAllTouchableButtons.
    private readonly List<GameObject> untouchableButtons = new List<GameObject>();

    public override void Init()
    {
        // The managers' object lives through every level, as the game's central object must.
        DontDestroyOnLoad(gameObject);
        AbstractSingleton<Logger>.Instance.DE_LOG("MainManager.Init clientOnly=" + clientOnly + " usePatch=" + usePatch);
    }

    void Update()
    {
        // The back key (Escape) goes to the screen of the current level.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackKeyFunction();
        }
    }

    /// <summary>
    /// Hands the back key to the current screen: the character creation while it is shown (the
    /// lobby's intro lab opens it over the lobby), the lobby (which passes it on to its open panels)
    /// or a stage's HUD.
    /// </summary>
    public void BackKeyFunction()
    {
        NewCreateCharUIControl creation = NewCreateCharUIControl.GetGlobalInstance();
        if (creation != null)
        {
            creation.BackKeyFunction();
            return;
        }

        LobbyUIControl lobby = LobbyUIControl.GetGlobalInstance();
        if (lobby != null)
        {
            lobby.BackKeyFunction();
            return;
        }

        // In a stage, the HUD's back handler (its open popup, the result screen, the revival check).
        InGameUIControl hud = InGameUIControl.GetGlobalInstance();
        if (hud != null)
        {
            hud.TouchPause(null);
        }
    }

    /// <summary>The platform (sign-in, billing) object that the intro scene holds.</summary>
    public GamePlatform platform
    {
        get
        {
            if (_platform == null)
            {
                _platform = (GamePlatform)FindObjectOfType(typeof(GamePlatform));
                if (_platform != null)
                    DontDestroyOnLoad(_platform.gameObject);
            }
            return _platform;
        }
    }

    public OSFunctions osFunctions
    {
        get
        {
            if (_osFunctions == null)
            {
                _osFunctions = (OSFunctions)FindObjectOfType(typeof(OSFunctions));
                if (_osFunctions == null)
                    _osFunctions = gameObject.AddComponent<OSFunctions>();
                else
                    DontDestroyOnLoad(_osFunctions.gameObject);
            }
            return _osFunctions;
        }
    }

    /// <summary>The stage of the current level, or null outside a stage.</summary>
    public StageObject stageObject
    {
        get
        {
            if (_stageObject == null)
                _stageObject = (StageObject)FindObjectOfType(typeof(StageObject));
            return _stageObject;
        }
    }

    /// <summary>The in-game HUD of the current level, or null outside a stage.</summary>
    public InGameUIControl gameUI
    {
        get
        {
            if (_gameUI == null)
                _gameUI = (InGameUIControl)FindObjectOfType(typeof(InGameUIControl));
            return _gameUI;
        }
    }

    public SceneResources sceneResources
    {
        get
        {
            if (_sceneResources == null)
                _sceneResources = (SceneResources)FindObjectOfType(typeof(SceneResources));
            return _sceneResources;
        }
    }

    public AchievementManager achievementManager
    {
        get
        {
            if (_achievementManager == null)
            {
                _achievementManager = GetComponent<AchievementManager>();
                if (_achievementManager == null)
                    _achievementManager = gameObject.AddComponent<AchievementManager>();
            }
            return _achievementManager;
        }
    }

    /// <summary>
    /// The common GUI layer (message boxes, popups, dim layer, loading tip), built once from its
    /// view and kept under this object through every level.
    /// </summary>
    public CommonGUIControl GetCommonGUIControl()
    {
        if (commonGUIControl == null)
        {
            GameObject guiObject = (GameObject)Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_COMMON_GUI, typeof(GameObject)));
            guiObject.name = "Common_GUI";
            guiObject.transform.parent = transform;
            commonGUIControl = guiObject.GetComponent<CommonGUIControl>();
            commonGUIControl.Init();

            // The intro title UI lives in the common layer; SceneIntro shows it through ShowIntroJack2DUI.
            GameObject introObject = (GameObject)Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_INTRO_JACK2D_UI, typeof(GameObject)));
            introObject.name = "IntroJack2D";
            introObject.transform.parent = guiObject.transform;
            introObject.SetActive(false);
            commonGUIControl.SetIntroJack2DUI(introObject.GetComponent<IntroJack2DUIControl>());
        }
        return commonGUIControl;
    }

    /// <summary>
    /// The game clock in seconds (scaled time since the start), which logic, AI and network timers
    /// compare against.
    /// </summary>
    public float GetTime()
    {
        return Time.time;
    }

    /// <summary>The same clock in milliseconds.</summary>
    public float UpdatedCurrentTimeInMilli()
    {
        return GetTime() * 1000f;
    }

    /// <summary>
    /// Starts networking once the platform is ready: connects (in client-only mode the login is
    /// made up at once), then runs the platform's patch check and login.
    /// </summary>
    public void InitNetwork()
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("MainManager.InitNetwork");
        Network.Instance.Restart(true);
        if (platform != null)
            platform.Login();
    }

    /// <summary>
    /// Called when the login request is sent. In client-only mode no server answers, so a frame later,
    /// as a reply would come, the login held for resending is let go as the login reply does, and the
    /// login made up by Network.Restart is handed to the platform's login callback as a success.
    /// </summary>
    public void HandleLoginResult()
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("MainManager.HandleLoginResult clientOnly=" + clientOnly);
        if (clientOnly && platform != null)
            Invoke("ClientOnlyLoginReply", 0f);
    }

    private void ClientOnlyLoginReply()
    {
        Network.Instance.ResetRetryPacket(PROTOCOL.LOGIN_S);
        platform.SendMessage(GamePlatform.LOGIN_RESULT_METHOD, 0);
    }

    public void OnLoginResponse()
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("MainManager.OnLoginResponse loginResult=" + Network.Instance.loginResult);
    }

    public void OnUpdatePlayerInfo(Player info)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("MainManager.OnUpdatePlayerInfo " + (info == null ? "none" : info.uuid.ToString()));
    }

    public void OnPatchCompleted()
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("MainManager.OnPatchCompleted");
    }

    public void OnResourcesReady()
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("MainManager.OnResourcesReady");
    }

    public void SetServerPatchVersion(string from, bool downloaded)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("MainManager.SetServerPatchVersion " + from + " " + downloaded);
    }

    /// <summary>Whether the tables a scene needs before its patch are already loaded.</summary>
    public bool HasTablesForPrepareScene(string sceneName)
    {
        return !usePatch;
    }

    public bool IsUnitilizedResourceRepository()
    {
        return AbstractSingleton<ResourceManager>.Instance.GetResourceRepository() == null;
    }

    /// <summary>Loads a level by name; with single false it is added to the current one.</summary>
    public void ChangeScene(string sceneName, bool single = true)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("MainManager.ChangeScene " + sceneName + " single=" + single);
        if (single)
        {
            GetCommonGUIControl().DestroyHiddenPopups();
            prevSceneName = Application.loadedLevelName;
            // The intro's title, which SceneIntro showed in the common layer, goes with the intro level.
            if (prevSceneName == CONSTANTS.SCENE_INTRO)
                GetCommonGUIControl().ShowIntroJack2DUI(false);
            Application.LoadLevel(sceneName);
        }
        else
            Application.LoadLevelAdditive(sceneName);
    }

    /// <summary>
    /// Leaves the intro for the lobby: with fade the dim layer fades in first and the level
    /// changes when it is dark.
    /// </summary>
    public void FadeChangeScene(bool fade)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("MainManager.FadeChangeScene " + fade);
        if (fade)
            GetCommonGUIControl().FadeDimLayer(true, 0.6f, new CallbackHandler(gameObject, "LoadLobbyLevel", true));
        else
            LoadLobbyLevel(null);
    }

    private void LoadLobbyLevel(object data)
    {
        ChangeScene(CONSTANTS.SCENE_LOBBY);
    }

    /// <summary>Scene-load hooks of the common GUI (queued message boxes, the dim layer).</summary>
    void OnLevelWasLoaded(int level)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("MainManager.OnLevelWasLoaded " + level + " " + Application.loadedLevelName);
        // The in-game loading level goes on to the level of the stage entered (enteringStage).
        if (Application.loadedLevelName == CONSTANTS.SCENE_LOADING_INGAME)
            ChangeScene(enteringStage);
        if (commonGUIControl == null)
            return;
        commonGUIControl.InitCommonUI();
        commonGUIControl.ShowHiddenMessageBox(level);
        if (commonGUIControl.IsShown(CommonGUIControl.FLAG_DIM_LAYER))
            commonGUIControl.FadeDimLayer(false, 0.6f);
        // A lab load with apply set goes on to the lab once the lobby is there (before its Start sends it home).
        if (enterLabOnLobby && Application.loadedLevelName == CONSTANTS.SCENE_LOBBY)
        {
            enterLabOnLobby = false;
            AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance().GoToLabSceneAfterLoading();
        }
        // A screen asked for on the way home opens once the lobby is there.
        if (openHomeUIGroup && Application.loadedLevelName == CONSTANTS.SCENE_LOBBY)
        {
            openHomeUIGroup = false;
            if (homeUIGroup == MAIN_UI_GROUP.SHOP_UI)
                commonGUIControl.ShowCommonShopUI(true);
        }
    }

    public void LoadLobbyScene(bool fade)
    {
        FadeChangeScene(fade);
    }

    public void ReturnToLobby(bool fade)
    {
        FadeChangeScene(fade);
    }

    public void GoToLobby(bool fade, int mapID)
    {
        this.mapID = mapID;
        FadeChangeScene(fade);
    }

    /// <summary>After a failed login in the intro: the intro level starts over.</summary>
    public void LoadFirstStage()
    {
        ChangeScene(CONSTANTS.SCENE_INTRO);
    }

    /// <summary>Quits when confirmed (true); false keeps playing.</summary>
    public void QuitApplicationConfirm(bool quit)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("MainManager.QuitApplicationConfirm " + quit);
        if (quit)
            Application.Quit();
    }

    public void PauseGame(bool pause)
    {
        isPauseApp = pause;
        Time.timeScale = pause ? 0f : 1f;
    }

    /// <summary>Blocks (touchable false) or frees a button against repeated touches.</summary>
    public void SetTouchableButton(GameObject button, bool touchable)
    {
        if (touchable)
            untouchableButtons.Remove(button);
        else if (!untouchableButtons.Contains(button))
            untouchableButtons.Add(button);
    }

    public bool CanTouchButton(GameObject button)
    {
        return !untouchableButtons.Contains(button);
    }

    public void ResetAllTouchableButtons()
    {
        untouchableButtons.Clear();
    }

    public void ClearLocalPushAlram()
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("MainManager.ClearLocalPushAlram");
    }

    // ---------------------------------------------------------------------------------------
    // Levels: the stage, the lobby and its lab, the character screens.

    /// <summary>Enters the stage of mapID in the given mode, through the in-game loading level.</summary>
    public void EnterStage(GameMode mode)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("MainManager.EnterStage " + mode + " map " + mapID);
        gameMode = mode;
        IsFinishGame = false;
        stageStartPending = false;
        ChangeScene(CONSTANTS.SCENE_LOADING_INGAME);
    }

    public void LoadStage(int mapID)
    {
        this.mapID = mapID;
        // The level of the map, or of the map that an unlimited dungeon's stage id plays on.
        GameDB.Maps map;
        GameDB.DungeonUnlimitedData dungeon;
        if (AbstractSingleton<GameDB>.Instance.GetData(mapID, out map)
            || AbstractSingleton<GameDB>.Instance.GetData(mapID, out dungeon) && AbstractSingleton<GameDB>.Instance.GetData(dungeon.mapID, out map))
            enteringStage = map.Resource_Name;
        EnterStage(gameMode);
    }

    /// <summary>Asks the server to start the unlimited dungeon (its ready screen's start); the handler hears the answer. False when a start is already on its way.</summary>
    public bool BeginStageByAct(CallbackHandler handler)
    {
        if (stageStartPending)
            return false;
        stageStartPending = true;
        Network.Instance.SendDungeonUnlimitedStart(handler);
        return true;
    }

    public void RegisterHandlerStageStartError(bool showMessage, int result)
    {
        AbstractSingleton<Logger>.Instance.LOG_WARNING("MainManager.RegisterHandlerStageStartError " + result);
        stageStartPending = false;
        if (showMessage)
            Network.ShowNetworkErrorMessage(result);
    }

    public void StartUIStageMoveScene(string sceneName, object sceneData, bool fade, bool single)
    {
        if (fade)
        {
            pendingSceneName = sceneName;
            GetCommonGUIControl().FadeDimLayer(true, 0.6f, new CallbackHandler(gameObject, "LoadPendingSceneName", true));
        }
        else
            ChangeScene(sceneName, single);
    }

    private void LoadPendingSceneName(object data)
    {
        ChangeScene(pendingSceneName);
    }

    /// <summary>Enters a map's own scene when the build holds it; the earth's worlds and stages stay on the lobby's world map.</summary>
    public void EnterMapWithCheckingHistory(string sceneName)
    {
        if (Application.CanStreamedLevelBeLoaded(sceneName))
            StartUIStageMoveScene(sceneName, null, true, true);
    }

    public void LoadLobbySceneForStageResult(LastStageResult result)
    {
        stageResultWin = result;
        LoadLobbyScene(true);
    }

    public void GameOverToLobby(bool fade, int mapID)
    {
        IsFinishGame = true;
        GoToLobby(fade, mapID);
    }

    /// <summary>The lab lives in the lobby level: the lobby loads, and shows the lab when apply is set.</summary>
    public void LoadLabScene(object labData, object sceneData, bool apply, bool fade)
    {
        enterLabOnLobby = apply;
        LoadLobbyScene(true);
    }

    public void LoadCommandCenter(bool fade, object data)
    {
        LoadLobbyScene(true);
    }

    /// <summary>Back to the lobby with one of its main screens (the shop) to open there.</summary>
    public void GoToHome(bool fade, MAIN_UI_GROUP group)
    {
        homeUIGroup = group;
        openHomeUIGroup = true;
        if (Application.loadedLevelName == CONSTANTS.SCENE_LOBBY)
            GetCommonGUIControl().ShowCommonShopUI(true);
        else
            LoadLobbyScene(fade);
    }

    public void GoToFriendLobbyScene(long friendUUID, Vector3 cameraPosition)
    {
        friendLobbyUUID = friendUUID;
        friendLobbyCameraPosition = cameraPosition;
        ChangeScene(CONSTANTS.SCENE_LOBBY_FRIEND);
    }

    public void MoveToPrevScene()
    {
        if (string.IsNullOrEmpty(prevSceneName) || prevSceneName == Application.loadedLevelName)
            LoadLobbyScene(true);
        else
            ChangeScene(prevSceneName);
    }

    /// <summary>The lobby's bottom button: home (the lobby) or, with toLobby false, the screen named.</summary>
    public void LobbyBtnClicked(bool toLobby, string menuName)
    {
        SetCurrentMenu(menuName);
        if (toLobby)
            LoadLobbyScene(true);
    }

    /// <summary>After the version check: the start scene's flow goes on to the login.</summary>
    public void StartApplication()
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("MainManager.StartApplication");
        InitNetwork();
    }

    /// <summary>Sets up the next level's map and enters it (the lab map enters the lobby).</summary>
    public void InitMainManager(int mapID, object sceneData, bool fade)
    {
        this.mapID = mapID;
        if (mapID == (int)CONSTANTS.MAPID.LAB)
            LoadLabScene(null, sceneData, false, fade);
        else
            EnterStage(gameMode);
    }

    /// <summary>A popup in the current scene after a stage: the stage result.</summary>
    public void OpenPopup(int kind, object data, bool fade, bool single)
    {
        if (gameUI != null)
            gameUI.gameObject.SendMessage("ShowResult", SendMessageOptions.DontRequireReceiver);
    }

    public void GotoInGame(bool sendAll, byte state)
    {
        ingameState = state;
        IsFinishGame = false;
    }

    public void GotoTransition(byte state, bool sendAll)
    {
        ingameState = state;
        GetCommonGUIControl().FadeDimLayer(true, 0.6f);
    }

    public void InGameViewReset(bool more, int value)
    {
        ingameState = 0;
        IsFinishGame = false;
    }

    public void FinishStageResult()
    {
        IsFinishGame = true;
        stageResultWin = LastStageResult.Clear;
    }

    public void ResolveFinalSuccess()
    {
        stageResultWin = LastStageResult.Win;
    }

    public void DisableDuringMission()
    {
        ResetAllTouchableButtons();
    }

    public bool IsGameStarted()
    {
        return stageObject != null && !IsFinishGame;
    }

    public bool IsInGameState()
    {
        return gameUI != null;
    }

    public bool CheckIfIngame()
    {
        return IsInGameState();
    }

    public void SetIngameState(object state)
    {
        ingameState = System.Convert.ToByte(state);
    }

    public int GetDungeonQuestID()
    {
        return mapID;
    }

    public float GetCurrentEnemyHpRate()
    {
        return currentEnemyHpRate;
    }

    public void StopAllActionEffect()
    {
        foreach (ActionObject actionObject in FindObjectsOfType(typeof(ActionObject)))
            actionObject.StopAllCoroutines();
    }

    // ---------------------------------------------------------------------------------------
    // Menus, tutorial and guides.

    public void SetCurrentMenu(string menuName)
    {
        currentMenu = menuName;
    }

    public bool IsTutorial()
    {
        return !string.IsNullOrEmpty(tutorialTag) && tutorialTag != "tutorial_end";
    }

    public void SetTutorialTag(string tag)
    {
        tutorialTag = tag;
    }

    public void RestoreTutorial(bool restore, bool blockTouch)
    {
        if (restore)
            tutorialTag = string.Empty;
    }

    public void CheckTutorialStaffBeforeMovingToBattle(bool check)
    {
        if (check && IsTutorial())
            AbstractSingleton<Logger>.Instance.DE_LOG("MainManager: tutorial " + tutorialTag + " before battle");
    }

    public void SetGuideProgress(object progress)
    {
        guideProgress = progress;
    }

    public bool IsFirstTimeEvent(object eventName)
    {
        string key = "FirstTimeEvent_" + eventName;
        if (PlayerPrefs.GetInt(key, 0) != 0)
            return false;
        PlayerPrefs.SetInt(key, 1);
        return true;
    }

    public void ShowLobbyTopBtns(bool show)
    {
        CommonUIBottomBtn bottom = (CommonUIBottomBtn)FindObjectOfType(typeof(CommonUIBottomBtn));
        if (bottom != null)
            bottom.gameObject.SetActive(show);
    }

    public void HideGstarResult(bool hide)
    {
        if (hide)
            LoadLobbyScene(true);
    }

    // ---------------------------------------------------------------------------------------
    // Network waits and popups.

    public bool isOpenNetworkBusy()
    {
        return networkBusy;
    }

    public void ShowNetworkBusy(bool show, float delay)
    {
        networkBusy = show;
        if (show)
            GetCommonGUIControl().ShowLoadingTip(true);
        else
            GetCommonGUIControl().HideLoadingTip();
    }

    public void OpenLoadingBox(bool open, string message)
    {
        ShowNetworkBusy(open, 0f);
        if (open && !string.IsNullOrEmpty(message))
            GetCommonGUIControl().SetLoadingProgress(message);
    }

    public void ServerResponse(bool received, string message)
    {
        ShowNetworkBusy(false, 0f);
        if (!string.IsNullOrEmpty(message))
            GetCommonGUIControl().ShowMessageBox(message);
    }

    /// <summary>Resources waited for by name: the busy wait shows while any is outstanding.</summary>
    public void IncludeWaitCount(bool include, string name)
    {
        if (include)
            waitNames.Add(name);
        else
            waitNames.Remove(name);
        ShowNetworkBusy(waitNames.Count > 0, 0f);
    }

    public void CommonMessageForBattle(string message, CallbackHandler handler, bool isOnlyOK, bool toLobby)
    {
        GetCommonGUIControl().ShowMessagePopupForJustText(string.Empty, message, isOnlyOK, null, null, UIWidget.Pivot.Top,
            "", "", handler);
    }

    public void ShowProbabilityPopup(int doctorID, CallbackHandler handler)
    {
        GetCommonGUIControl().ShowGainPartnerPopup(doctorID, false, handler);
    }

    public bool CheckCommonItemPopup()
    {
        return GetCommonGUIControl().GetCommonCompletePopupControl() == null;
    }

    public void MoveToWriteAppReivewPage()
    {
        Application.OpenURL(appReviewURL);
    }

    public void GoToLinkFromEvent(int eventNo, string url)
    {
        if (!string.IsNullOrEmpty(url))
            Application.OpenURL(url);
    }

    public void java_InterfaceListener(bool value, int code)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("MainManager.java_InterfaceListener " + value + " " + code);
    }

    public void CheckOneMoreLogout()
    {
        if (Network.Instance.loginResult != LoginResult.SUCCESS)
            LoadFirstStage();
    }

    // ---------------------------------------------------------------------------------------
    // The player's data kept between screens.

    public void BackupUserCharacters()
    {
        Player me = Network.Instance.GetMyInfo();
        backupCharacters = me == null ? null : me.partners;
    }

    public List<int> GetArenaSquad()
    {
        return arenaSquad;
    }

    /// <summary>The arena squad is the partners now in battle slots.</summary>
    public void SetArenaSquad()
    {
        arenaSquad.Clear();
        Player me = Network.Instance.GetMyInfo();
        if (me == null || me.partners == null)
            return;
        foreach (Player partner in me.partners)
            if (partner != null && partner.battleslot != CONSTANTS.PARTNER_BATTLE_SLOT_NONE)
                arenaSquad.Add(partner.uuid);
    }

    public List<int> GetSelectAssissoryEquipPackets()
    {
        return selectedAccessories;
    }

    public void SelectAssissoryEquipPacketsEmpty()
    {
        selectedAccessories.Clear();
    }

    public List<int> GetUserEquipEffectIDs()
    {
        List<int> ids = new List<int>();
        Player me = Network.Instance.GetMyInfo();
        if (me != null && me.items != null)
            foreach (CommonItem item in me.items)
                if (item != null && item.itemid != 0 && item.slot < CONSTANTS.INVENTORY_EQUIPMENT_ITEM_END)
                    ids.Add(item.itemid);
        return ids;
    }

    public NUID GetUserNUID()
    {
        return NUID.MakeNetworkUID(Network.Instance.GetMyInfo().uuid);
    }

    /// <summary>Buffs bought for the next stage; false when the same one is already taken.</summary>
    public bool AddBuff(GameDB.SShopData shopData)
    {
        if (buffs.Contains(shopData))
            return false;
        buffs.Add(shopData);
        return true;
    }

    public void RemoveBuff(GameDB.SShopData shopData)
    {
        buffs.Remove(shopData);
    }

    /// <summary>Currency spent in this session and not yet answered by the server.</summary>
    public int GetBlingIAPCount()
    {
        return pendingCash;
    }

    public int GetBlingCLPCount()
    {
        return pendingPEB;
    }

    public void OnPurchaseByIAP(double price, string itemID)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("MainManager.OnPurchaseByIAP " + itemID + " " + price);
    }

    public void SetMovePartner()
    {
        movePartner = true;
    }

    public void SetMovePartnerPromote()
    {
        movePartner = true;
        movePartnerPromote = true;
    }

    public void UpdateGacha()
    {
        LobbyUIControl lobby = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
        if (lobby != null)
            lobby.gameObject.SendMessage("UpdateGacha", SendMessageOptions.DontRequireReceiver);
    }

    public void LoadGachaInfo(bool show, int kind)
    {
        Player me = Network.Instance.GetMyInfo();
        if (show && me != null)
            GetCommonGUIControl().ShowPartnerGachaUI(true, me.partnerGachaData);
    }

    public void EnterPlasmaEnhanceUI(int doctorID, CommonItem item, bool fromInventory = false)
    {
        enhanceDoctorID = doctorID;
        enhanceItem = item;
        PlasmaFusionUIControl lab = AbstractGlobalInstance<PlasmaFusionUIControl>.GetGlobalInstance();
        if (lab != null)
            lab.gameObject.SendMessage("EnterEnhanceUI", item, SendMessageOptions.DontRequireReceiver);
        else
            LoadLabScene(null, null, true, true);
    }

    public void AddOrResetActiveObject(WebCamObject webCam)
    {
        if (!activeWebCams.Contains(webCam))
            activeWebCams.Add(webCam);
    }

    public void RemoveActiveObject(WebCamObject webCam)
    {
        activeWebCams.Remove(webCam);
    }

    // The screen recorder's object; none here (the Kamcord stand-in records nothing).
    public GameObject kamcord = null;

    // ---------------------------------------------------------------------------------------
    // Models: players, partners, weapons, props and monsters made from the player data and GameDB.

    /// <summary>
    /// The player data of a class, level and experience that no server sent (a test, a preview or
    /// a model); itemIDs_ become its items in slot order.
    /// </summary>
    public static Player GetAnyPlayerInfo(int classID_, int level_, int exp_, int nextExpRate_, bool isReal_, int[] itemIDs_ = null)
    {
        Player info = new Player();
        info.uuid = isReal_ ? classID_ : 0;
        info.byClass = (byte)classID_;
        info.level = level_;
        info.exp = exp_;
        if (itemIDs_ != null)
        {
            info.items = new CommonItem[itemIDs_.Length];
            for (int i = 0; i < itemIDs_.Length; ++i)
            {
                info.items[i] = new CommonItem();
                info.items[i].slot = (byte)i;
                info.items[i].itemid = itemIDs_[i];
                info.items[i].count = 1;
            }
        }
        return info;
    }

    /// <summary>The same, named: the client-only login's made-up player.</summary>
    public static Player GetAnyPlayerInfo(int classID_, string playername_, string userid_, int level_, bool isReal_)
    {
        Player info = GetAnyPlayerInfo(classID_, Mathf.Max(1, level_), 0, 0, isReal_);
        // As a login's player data: no items, partners or skills yet, but their lists.
        info.items = new CommonItem[0];
        info.partners = new Player[0];
        info.skillIDs = new ushort[0];
        info.activeSkillIDs = new ushort[0];
        info.passiveSkillIDs = new ushort[0];
        info.usingSkillIdxs = new int[0];
        info.playername = playername_;
        info.userid = userid_;
        return info;
    }

    /// <summary>A character object of the player data (the player prefab), its logic set up from it.</summary>
    public static GameObject CreateOtherPlayer(Player playerInfo, bool isFemale = false, bool forCreation = false, bool inLobby = false, bool forUI = false)
    {
        GameObject prefab = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_PLAYER, typeof(GameObject)) as GameObject;
        GameObject playerObject = Instantiate(prefab) as GameObject;
        playerObject.name = CONSTANTS.OTHER_PLAYER_NAME;
        playerObject.GetComponent<NetworkObject>().classID = playerInfo.byClass;
        PlayerLogic logic = playerObject.GetComponent<PlayerLogic>();
        logic.SetPlayerData(playerInfo, forUI, true, forCreation);
        return playerObject;
    }

    /// <summary>The local player's character, from the logged-in player data.</summary>
    public static GameObject CreateMyPlayer(bool forUI)
    {
        GameObject playerObject = CreateOtherPlayer(Network.Instance.GetMyInfo(), false, false, false, forUI);
        playerObject.name = CONSTANTS.PLAYER_NAME;
        return playerObject;
    }

    /// <summary>A partner (or any character) model named objectName for the player data.</summary>
    public static GameObject GenerateCharacter(string objectName, Player playerInfo, bool forUI = true, bool use3DResource = true)
    {
        GameObject character = new GameObject(objectName);
        // The parts of a character that its logic reads: its parameters at the partner's level (as
        // its update keeps the player data), look and equipment, and its network object, a
        // partner's of the partner's class, before the partner's logic takes them.
        character.AddComponent<Parameter>().SetLV(playerInfo.level);
        character.AddComponent<AppearanceObject>();
        character.AddComponent<InventoryBox>();
        NetworkObject networkObject = character.AddComponent<NetworkObject>();
        networkObject.classType = ComponentType.PARTNER;
        networkObject.classID = playerInfo.byClass;
        CharacterLogic logic = character.AddComponent<PartnerLogic>();
        logic.SetPlayerData(playerInfo, forUI, use3DResource, false);
        return character;
    }

    /// <summary>A model by its resource name, made from the loaded prefab (an empty object when there is none).</summary>
    public static GameObject LoadPartnerModel(string resourceName, bool forUI, bool use3DResource)
    {
        Object prefab = AbstractSingleton<ResourceManager>.Instance.Load(resourceName, typeof(GameObject));
        GameObject model = prefab != null ? (GameObject)Instantiate(prefab) : new GameObject(resourceName);
        model.name = resourceName;
        return model;
    }

    public static GameObject LoadPrefabObject(object prefab, Player playerInfo, bool forUI, bool use3DResource)
    {
        return GenerateCharacter(prefab.ToString(), playerInfo, forUI, use3DResource);
    }

    /// <summary>A weapon model of an item for a class, under parent on the given layer.</summary>
    public static GameObject CreateWeaponObject(byte classID, CommonItem item, Transform parent, int layer)
    {
        GameDB.Items itemData;
        string resourceName = AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemData) && itemData.ResourceList != null
            && itemData.ResourceList.Length > Definitions.MODEL_TYPE ? itemData.ResourceList[Definitions.MODEL_TYPE] : item.itemid.ToString();
        GameObject weapon = LoadPartnerModel(resourceName, true, true);
        weapon.transform.parent = parent;
        weapon.transform.localPosition = Vector3.zero;
        weapon.transform.localRotation = Quaternion.identity;
        ChangeLayersRecursively2(weapon, parent, layer);
        return weapon;
    }

    public static GameObject CreateWeaponByToBeUsedWeapon(byte classID, CommonItem item, Transform parent, float scale)
    {
        GameObject weapon = CreateWeaponObject(classID, item, parent, parent.gameObject.layer);
        weapon.transform.localScale = Vector3.one * scale;
        return weapon;
    }

    /// <summary>Puts target under parent and sets the layer on it and every child.</summary>
    public static void ChangeLayersRecursively2(GameObject target, Transform parent, int layer)
    {
        if (parent != null && target.transform.parent != parent)
            target.transform.parent = parent;
        target.layer = layer;
        foreach (Transform child in target.transform)
            ChangeLayersRecursively2(child.gameObject, target.transform, layer);
    }

    /// <summary>A prop of the stage from its table row, with its network id.</summary>
    public static GameObject CreateObject(ref GameDB.Props propData, int networkID, bool active)
    {
        GameObject prop = LoadPartnerModel(propData.Resource, false, true);
        prop.name = networkID.ToString();
        prop.AddComponent<PropLogic>();
        prop.SetActive(active);
        return prop;
    }

    /// <summary>A monster of the stage from its table row, with its network id, under parent.</summary>
    public static GameObject SpawnMonster(ref GameDB.Mobs mobData, int networkID, GameObject parent, bool active)
    {
        GameObject monster = LoadPartnerModel(mobData.Resource, false, true);
        monster.name = networkID.ToString();
        if (parent != null)
            monster.transform.parent = parent.transform;
        // The model carries a character's components; its network object is the mob's, under the
        // network id the stage gave it, before the monster's logic reads it.
        NetworkObject networkObject = monster.GetComponent<NetworkObject>();
        networkObject.classType = ComponentType.MONSTER;
        networkObject.classID = mobData.ID;
        networkObject.networkID = NUID.Create(networkID);
        monster.AddComponent<MonsterLogic>();
        monster.SetActive(active);
        // Placed in the stage under its network id, the monster builds its AI (Init).
        networkObject.GetLogic().Init(networkObject.networkID);
        return monster;
    }

    /// <summary>A summoned monster that fights on the players' side.</summary>
    public static GameObject AddSummonPCToStage(ref GameDB.Mobs mobData, int networkID, GameObject parent, bool grouped)
    {
        return SpawnMonster(ref mobData, networkID, parent, true);
    }

    /// <summary>A prisoner of the jail stage, a client-side character (with its AI when useAI).</summary>
    public static NPCLogic CreateClientOtherPlayer(string prefabName, int networkID, JailLogic jail, bool useAI)
    {
        GameObject npc = LoadPartnerModel(string.IsNullOrEmpty(prefabName) ? CONSTANTS.PREFAB_HUMAN_DOCTOR : prefabName, false, true);
        npc.name = networkID.ToString();
        npc.transform.parent = jail.transform;
        NPCLogic logic = npc.AddComponent<NPCLogic>();
        logic.enabled = useAI || logic.enabled;
        return logic;
    }

    public static GameObject CreateMonsterCageRegard()
    {
        return LoadPartnerModel(CONSTANTS.PREFAB_CLOSED_JAILNAME, true, true);
    }

    public static GachaBoxObject GetGachaBoxPrefabObject()
    {
        GameObject box = LoadPartnerModel("GachaBox", true, true);
        GachaBoxObject gachaBox = box.GetComponent<GachaBoxObject>();
        return gachaBox != null ? gachaBox : box.AddComponent<GachaBoxObject>();
    }

    /// <summary>Fills the items of player data that came without item rows: none are made up.</summary>
    public static void SetPlayerLocalItemData(ref Player player)
    {
        if (player.items == null)
            player.items = new CommonItem[0];
    }

    // Build switches read as ints: no game linker (the drop odds show), no payment wait box, the clear result shows.
    public static int GameLinker = 0;
    public static int PAYMENT = 0;
    public static int showClearResult = 1;

    public GameMode GetGameMode()
    {
        return gameMode;
    }

    // Run-time state of the members above.
    private string pendingSceneName = string.Empty;
    private bool stageStartPending = false;
    private string prevSceneName = string.Empty;
    private bool enterLabOnLobby = false;
    private MAIN_UI_GROUP homeUIGroup = MAIN_UI_GROUP.SHOP_UI;
    private bool openHomeUIGroup = false;
    private long friendLobbyUUID = 0;
    private Vector3 friendLobbyCameraPosition = Vector3.zero;
    private byte ingameState = 0;
    private float currentEnemyHpRate = 1f;
    private string currentMenu = string.Empty;
    private string tutorialTag = string.Empty;
    private object guideProgress = null;
    private bool networkBusy = false;
    private readonly List<string> waitNames = new List<string>();
    private readonly string appReviewURL = CONSTANTS.APP_REVIEW_URL;
    private Player[] backupCharacters = null;
    private readonly List<int> arenaSquad = new List<int>();
    private readonly List<int> selectedAccessories = new List<int>();
    private readonly List<GameDB.SShopData> buffs = new List<GameDB.SShopData>();
    private int pendingCash = 0;
    private int pendingPEB = 0;
    private bool movePartner = false;
    private bool movePartnerPromote = false;
    private int enhanceDoctorID = 0;
    private CommonItem enhanceItem = null;
    private readonly List<WebCamObject> activeWebCams = new List<WebCamObject>();

    // What a button's touch depends on (UI_TweenScaleButton.uiType).
    public enum UI_CONDITION_TYPE { NONE }

    // The MP that using a skill costs (AbstractLogic's skill step spends it from the "MP" state variable).
    private int mpForSkillUsing = 0;

    public int UI_MP_type_SkillUsing()
    {
        return mpForSkillUsing;
    }

    /// <summary>The main manager under its base's name (the result screen reaches the scene through it).</summary>
    public static MainManager AbstractMainManager
    {
        get { return Instance; }
    }

    /// <summary>The manager of the scene now shown.</summary>
    public SceneManager currSceneManager = new SceneManager();

    /// <summary>The friend whose lobby GoToFriendLobbyScene went to (the friend lobby asks for the friend's room).</summary>
    public long GetFriendLobbyUUID()
    {
        return friendLobbyUUID;
    }
}
