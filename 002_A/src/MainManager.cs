using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's central object, made on first use by AbstractSingleton: it owns the platform, the OS
/// functions, the current stage and the game UI, and answers the game clock and the common GUI.
/// </summary>
public class MainManager : AbstractSingleton<MainManager>
{
    public enum CreationSceneType { Create, Select }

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
    private int pendingSceneIndex;

    // Buttons blocked from a second touch until ResetAllTouchableButtons.
    private readonly List<GameObject> untouchableButtons = new List<GameObject>();

    public override void Init()
    {
        // The managers' object lives through every level, as the game's central object must.
        DontDestroyOnLoad(gameObject);
        AbstractSingleton<Logger>.Instance.DE_LOG("MainManager.Init clientOnly=" + clientOnly + " usePatch=" + usePatch);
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
    /// Called right after the login request is sent. In client-only mode no server answers, so the
    /// login made up by Network.Restart is handed to the platform's login callback as a success.
    /// </summary>
    public void HandleLoginResult()
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("MainManager.HandleLoginResult clientOnly=" + clientOnly);
        if (clientOnly && platform != null)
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
            Application.LoadLevel(sceneName);
        }
        else
            Application.LoadLevelAdditive(sceneName);
    }

    /// <summary>Loads a level by its build index; false when there is no such level.</summary>
    public bool ChangeScene(int sceneIndex, object sceneData = null, bool fade = false, bool single = true)
    {
        if (sceneIndex < 0 || sceneIndex >= Application.levelCount)
            return false;
        if (fade)
            FadeChangeScene(sceneIndex);
        else
            Application.LoadLevel(sceneIndex);
        return true;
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

    private void FadeChangeScene(int sceneIndex)
    {
        pendingSceneIndex = sceneIndex;
        GetCommonGUIControl().FadeDimLayer(true, 0.6f, new CallbackHandler(gameObject, "LoadPendingLevel", true));
    }

    private void LoadPendingLevel(object data)
    {
        Application.LoadLevel(pendingSceneIndex);
    }

    private void LoadLobbyLevel(object data)
    {
        ChangeScene(CONSTANTS.SCENE_LOBBY);
    }

    /// <summary>Scene-load hooks of the common GUI (queued message boxes, the dim layer).</summary>
    void OnLevelWasLoaded(int level)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("MainManager.OnLevelWasLoaded " + level + " " + Application.loadedLevelName);
        if (commonGUIControl == null)
            return;
        commonGUIControl.InitCommonUI();
        commonGUIControl.ShowHiddenMessageBox(level);
        if (commonGUIControl.IsShown(CommonGUIControl.FLAG_DIM_LAYER))
            commonGUIControl.FadeDimLayer(false, 0.6f);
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
}
