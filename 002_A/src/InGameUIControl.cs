/*
 * Holds the state of the in-game UI controller: cached widget references, combo and score
 * counters, result-flow flags, tables keyed by the prop, buff and scale-animation enums, and two
 * small nested data classes for scale animations and achievement panels. Its only behaviour is two
 * accessors, one for the monster ability bar transform and one for the mob arrow data array, plus
 * an empty Awake, so every field keeps its initializer value until something assigns it.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class InGameUIControl : AbstractGlobalInstance<InGameUIControl>
{
	public const string SKILL_HANDLER = "OnSkill";
	
	private const float MOB_ARROR_OFFSET_ORI_Y = -102;
	private const float MOB_ARROR_OFFSET_ORI_X = 56;
	private const float MOB_ARROR_OFFSET_TIST = 0.3f;
	
	private const float MOB_ARROR_ANGLE = 45;
	private const float MOB_ARROR_ALPHA_TIST = 0.07f;

	/// <summary>
	/// These strings name methods, but the compiler never checks them against any method, so
	/// renaming a method they match would not be caught at build time.
	/// </summary>
	private const string SET_GAIN_GOLD_BODY_METHOD = "SetGainGoldBody";
	private const string SET_GAIN_PEB_BODY_METHOD = "SetGainPEBBody";
	private const string SET_GAIN_SCORE_BODY_METHOD = "SetGainScoreBody";
	
	/// <summary>
	/// Public and const, so any code that refers to this value gets the string copied in at compile
	/// time.
	/// </summary>
	public const string SET_PLAY_TIME_METHOD = "SetPlayTimeCoroutine";
	
	/// <summary>
	/// Kept private but marked for Unity serialization, so the reference can be set in the
	/// inspector instead of being looked up in code.
	/// </summary>
	[SerializeField] UIPlayerInfo playerInfo;
	
	UILabel HPLabel = null;
	
	/// <summary>
	/// Static readonly means one value shared by every instance and fixed once the type is
	/// initialized; Vector3 is a struct, so anyone reading it gets a copy and cannot change the
	/// stored position.
	/// </summary>
	public static readonly Vector3 UI_HIDE_POS = new Vector3(-990.0f , -150.0f, 100.0f);
	public static readonly int FONT_DEPTH = 4;
	
	Transform cameraPosition = null;
	
	TweenAlpha comboTweenAlpha = null;

	UILabel comboLabel;
	UILabel normalComboLabel;
	UILabel specialComboLabel;
	
	GameObject gainGoldObjA = null;
	GameObject gainGoldObjB = null;
	GameObject gainGoldObjC = null;
	
	UISprite playStateUISprite_a = null;
	UISprite playStateUISprite_b = null;
	UISprite playStateUISprite_c = null;

	UILabel achievement_title = null;

	Transform tooltip_transform = null;
	ToggleTweenAlpha tooltip_toggle = null;
	
	UISprite zoom_sprite = null;

	CommonUIClassIcon class_icon = null;
	UILabel myTeamPlayerCountLabel;
	UILabel otherTeamPlayerCountLabel;

	GameObject breakingCenter_obj = null;
	GameObject breakingCenter_titleobj = null;
	
	Transform monsterAbilityUI_frame = null;
	Transform monsterAbilityUI_on = null;
	Transform monsterAbilityUI_bar = null;
	Transform monsterAbilityUI_count = null;

	InGameArenaBattleUI arenaBattleUI = null;
	
	Transform boss_hp_ui = null;
	
	bool isGaugeUpdate = false;
	
	int nextStagenumber = 0;
	
	#region Prop UI Views

	public InGameSkillManager SkillManager;
	public InGameUIPropMessagePopupManager propMessagePopupManager;
	GameObject missileIcon = null;
	GameObject speedUpIcon = null;
	GameObject reverseIcon = null;
	GameObject itemMagnetIcon = null;
	GameObject itemShieldIcon = null;
	GameObject missleShieldIcon = null;
	GameObject crystalBall = null;

	UILabel speedUpLbl = null;     
	
	AlarmSpriteData bottomAlarmSpriteTopData;
	AlarmSpriteData bottomAlarmSpriteLeftData;
	
	UISprite bottomAlarmSpriteLeft;
	UISprite bottomAlarmSpriteLeft_10;
	
	GameObject propArrowRoot;
	public UISprite[] mobArrows;
	AlarmSpriteData[] mobArrowDatas;
	
	GameObject flipButton = null;
	
	Camera uicam;

	bool isGameResultClicked = false;
	StageFinishResult finishResult;
	
	bool resultClickable = false;

	#endregion
	
	GameObject propTimerRoot;
	GameObject finishRoot;
	GameObject clearRoot;
	GameObject failRoot;
	Vector3 finishRootOriginPos;
	StageObject currentStageObject;

	GameObject bossHpParent = null;	
	GameObject bossHpBar;
	GameObject bossHpBarBack;

	float bossHpBarWidth = 0;
	float bossHpBarWidthTarget = 0;

	// 토탈 점수
	UILabel totalScoreLabel;

	MainGUI mainGUI;
	int currentStageNumber;
	
	// 스테이지 준비 화면
	StageReadyUIControl stageReadyUIControl = null;

	Dictionary<int, LobbyAreaStageListCommand.StageScoreData> stageScoreInfo = null;
	
	#region UI Control
	/// <summary>
	/// Starts at IDLE; the result flags below all start false.
	/// </summary>
	private UI_STATE uiState = UI_STATE.IDLE;
	
	private bool isResultReady = false;
	private bool isResultOpened;
	private bool isResultClosed;
	private bool isGameOver;
	
	/// <summary>
	/// Values count up from zero without gaps except for the alias: ResultPanel is 0, NONE is 5,
	/// COIN 6, PEB 7, GOLD 10, Gold also 10, NUMERIC 11 and PAUSE_POPUP 12, so inserting a member
	/// earlier shifts every later value.
	/// </summary>
	public enum ScaleAnimTarget : int
	{
		ResultPanel,
		GetCoinPopup,
		EarlyArrivalTimeCounter,
		EarlyArrivalTimeTotal,
		WaveBreakTimeCounter,
		// members of the same enum from InGameUIControl.UiEnumsAndScoreBoard
		NONE,
		COIN,
		PEB,
		// members the other pieces use
		COIN_BLUE,
		GAME_OVER_POPUP,
		GOLD,
		/// <summary>
		/// An alias, not a new entry: Gold and GOLD are the same value and compare equal.
		/// </summary>
		Gold = GOLD,
		NUMERIC,
		PAUSE_POPUP,
	}
	
	private float clickTime = 1.0f;
	
	#endregion
	
	private int combo;
	private int combo_x;
	private int combo_xx;
	private int combo_xxx;
	private int comboAddition;
	private int comboMultiple;
	
	List<Player> players = new List<Player>();
	
	private bool isPlayerActive = false;
	
	private int score = 0;
	private int comboShowScore = 0;
	private int lastScore = 0;

	bool isMainLogic = false;
	bool isSwitching;
	TweenRotation switchTweenRotation;
	AbstractLogic mainLogic;
	UISprite switchSprite;
	int switchIndex;
	
	GameObject menu_quit = null;
	
	InGameTimerUIControl timeControl;
	
	bool isRevive = false;

	Transform dim_wave_break_parent;
	MainManager.LastStageResult lastStageResult;
	
	bool bLevelUp = false;
	GameObject indicator;

	ChattingUIControl chattingUIControl;
	int lastNamingIndex = 0;
	GameObject itemsParent;
	bool isItemsVisible;
	/// <summary>
	/// Bundles a panel's GameObject, its title text and the reward result it shows, so one
	/// dictionary entry holds everything about one panel.
	/// </summary>
	class AchievementFloatingPanel
	{
		public UnityEngine.GameObject panelObject;
		public SpriteText titleText;
		public AchievementRewardCommand.AchievementRewardCommandResult rewardResult;
	}
	/// <summary>
	/// Keyed by ScaleAnimTarget, so GOLD and Gold refer to the same entry, and adding one after the
	/// other throws a duplicate-key exception.
	/// </summary>
	Dictionary<InGameUIControl.ScaleAnimTarget , ScaleAnimationData> scaleAnimTargets = new Dictionary<InGameUIControl.ScaleAnimTarget, ScaleAnimationData>();
	
	public enum PROP_TYPE
	{
		SLOW,
		MISSILE,
		SPEEDUP,
		REVERSE,
		ITEM_MAGNET,
		ITEM_SHIELD,
		MISSILE_SHIELD,
		SPECIAL_COIN_TIME,
		// members of the same enum from InGameUIControl.UiEnumsAndScoreBoard
		PROP_TYPE_NONE,
		PROP_TYPE_BOOM,
		PROP_TYPE_BOOM_LV1,
		PROP_TYPE_BOOM_LV2,
		PROP_TYPE_BOOM_LV3,
		PROP_TYPE_BOOM_LV4,
		PROP_TYPE_BOOM_LV5,
		PROP_TYPE_BOOM_LAST,
		PROP_TYPE_KEY,
		PROP_TYPE_KEY_LV1,
		PROP_TYPE_KEY_LV2,
		PROP_TYPE_KEY_LV3,
		PROP_TYPE_KEY_LV4,
		PROP_TYPE_KEY_LV5,
		PROP_TYPE_KEY_LAST,
		PROP_TYPE_TIMEOVER,
		PROP_TYPE_NOTICE,
		PROP_TYPE_ITEM,
		// members the other pieces use
		ALL,
		ATTACK,
		AVOID,
		BUFF,
		BUFF_FAIRY_SPARKLES_REFILL,
		BUFF_FEVER,
		BUFF_FISH_HOOK,
		BUFF_LOLLIPOP_HAMMER,
		BUFF_PINWHEEL,
		BUFF_PINWHEEL_BOMB,
		BUFF_SUGAR_HIGH_FEVER,
		BUFF_SUGAR_HIGH_LOW_FEVER,
		CANNON_ITEM_NEW,
		CANNON_ITEM_RARE,
		COIN,
		CRI,
		DEFENCE,
		DLAY,
		HP,
		Heal,
		IGUI_REGIST_CANNON,
		IGUI_REGIST_SKILL_THREESHOT,
		INTERACTIVE,
		ITEM,
		LUK,
		MAIN_MISSION,
		MB,
		NORMAL,
		OneShot,
		PROP_DIAMOND,
		PROP_FREE_WATCH_AD,
		PROP_PROGRESS,
		PROP_PROGRESS_JACK,
		PROP_UNLIMITLIVES,
		RESIST,
		TAU_ATTACK,
		TAU_HP,
		// members the stages, logics and popups use
		ARENA_RESULT,
		MESSAGE_OK,
		MESSAGE_PATTERN1,
		REBIRTH_POTION,
		REVIVE_POTION,
		MISSION_SLOT_LOCK,
		// the barricade's messages by skill level (0 to 2), plain and with the level-2 buff
		BARRICADE_NORMAL,
		BARRICADE_NORMAL_LV1,
		BARRICADE_NORMAL_LV2,
		BARRICADE_NORMAL_LV2_BUFF,
		BARRICADE_NORMAL_LV2_BUFF_LV1,
		BARRICADE_NORMAL_LV2_BUFF_LV2,
		/// <summary>
		/// NONE is given PROP_TYPE_NONE's value, which is 8 (SLOW is 0 through SPECIAL_COIN_TIME at
		/// 7), so the two names share one value and one key.
		/// </summary>
		NONE = PROP_TYPE_NONE,
	}
	
	/// <summary>
	/// These tables are keyed by PROP_TYPE, so NONE and PROP_TYPE_NONE land on the same entry in
	/// each of them.
	/// </summary>
	Dictionary<PROP_TYPE, GameObject> itemLabels = new Dictionary<PROP_TYPE, GameObject>();
	Dictionary<PROP_TYPE, int> initItemCountTable = new Dictionary<PROP_TYPE, int>();
	Dictionary<PROP_TYPE, string> propNameTable = new Dictionary<PROP_TYPE, string>();
	List<GameObject> propTimers = new List<GameObject>();

	public enum BUFF_TYPE
	{
		CANDY,
		LINK,
		SPEEDUP,
		// members of the same enum from InGameUIControl.UiEnumsAndScoreBoard
		BUFF_TYPE_1,
		BUFF_TYPE_2,
		BUFF_TYPE_3,
	}
	Dictionary<BUFF_TYPE, GameObject> buffTimers = new Dictionary<BUFF_TYPE, GameObject>();

	List<GameObject> mobArrorDataTransforms = new List<GameObject>();

	List<GameObject> mobArrorObjs = new List<GameObject>();

	List<float> mobArrorDis = new List<float>();

	/// <summary>
	/// Holds four slots, all null when the object is created.
	/// </summary>
	GameObject[] players_parent = new GameObject[4];
	Vector3 sizeMin = Vector3.zero;
	
	Vector3 sizeMax = Vector3.zero;
	
	Dictionary<int, Player> players_dic = new Dictionary<int, Player>();
		
    Vector3 diffValue1 = Vector3.zero;
	
    Vector3 diffValue2 = Vector3.zero;
	
	Vector3 diffValue3 = Vector3.zero;

	Vector3 diffValue4 = Vector3.zero;

    /// <summary>
    /// Keyed by a long id, so each id maps to at most one panel.
    /// </summary>
    Dictionary<long , AchievementFloatingPanel> floatingPanel = new Dictionary<long , AchievementFloatingPanel>();
	List< AchievementRewardCommand.AchievementRewardCommandResult > io_achievementReslut
		= new List< AchievementRewardCommand.AchievementRewardCommandResult >();
	
	/// <summary>
	/// Read from the constant once, when the object is constructed, so later changes to this field
	/// affect only this instance.
	/// </summary>
	float floatingStartYPosValue = ConstValue.LOBBY_FLOATING_START_YPOS;
	
	/// <summary>
	/// Defaults describe a stopped animation with no time elapsed, a spring ease and identical
	/// start and end scales of one, so a new entry that is left as is would not change the scale.
	/// </summary>
	class ScaleAnimationData
	{
    	public bool started= false;
    	public float elapsedTime= 0.0f;
    	public float startAnimationTime= 0.0f;
    	public iTween.EaseType easeType = iTween.EaseType.spring;
    	public Vector3 startAnimationScale= Vector3.one;
    	public Vector3 endAnimationScale= Vector3.one;
    	public Transform targetTransform;
	}

	/// <summary>
	/// Returns the stored reference as is, which is null until it has been assigned, so callers
	/// need to check for null.
	/// </summary>
	public UnityEngine.Transform GetMonsterAbilityBar ()
	{
		return monsterAbilityUI_bar;
	}

	/// <summary>
	/// Returns the array itself and not a copy, so a caller that changes its elements changes the
	/// data this class holds.
	/// </summary>
	public AlarmSpriteData[] GetMobArrowDatas ()
	{
		return mobArrowDatas;
	}

	/// <summary>
	/// Unity calls Awake once when the object loads; the body is empty, so no fields are set up at
	/// that point.
	/// </summary>
	void Awake ()
	{
		
	}
}
