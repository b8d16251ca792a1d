using UnityEngine;
using System.Collections.Generic;

// Members that the other InGameUIControl pieces use and that no piece declared; those marked
// [SerializeField] are the HUD's parts that its view (Resources/Scenes/InGameUI) sets.
public partial class InGameUIControl : AbstractGlobalInstance<InGameUIControl>
{
	Transform _GD;
	// The gold, PEB and score the counters show now (SetGain*Directly set them).
	int actualGainCoins { get { return (int)shownGold; } }
	int actualGainPEB { get { return (int)shownPEB; } }
	int actualGainScore { get { return (int)shownScore; } }
	GameObject adrenalinObject;
	GameObject attackUI;
	Dictionary<PROP_TYPE, string> autoObjs = new Dictionary<PROP_TYPE, string>();
	Transform battleAreaObj;
	List<UILabel> bfuffDebfuffLogObjs;
	UILabel blinkText;
	CommonUIClassIcon[] bossIcons;
	List<CommonUIClassIcon> bossIconsList;
	Transform bossUIObj;
	[SerializeField] Transform btnAuto;
	GameObject btnPotion;
	GameObject buttonLine;
	Vector3 buttonLineOffset;
	[SerializeField] GameObject resultBG;
	[SerializeField] UILabel gainGoldLabel;
	int coinFlyCount;
	// The auto button's toggle state after a tap (NGUI's toggle on the button keeps it).
	bool isAutoToggleOn { get { return btnAuto.GetComponent<UIToggle>().value; } }
	[SerializeField] GameObject mainGUIObject;
	UILabel playTimeLabel;
	float shownScore;
	[SerializeField] GameObject goldCamera;
	GameObject c2dca6396d3ef06be8263ed8e84a3655c;
	UISprite bossTimeBarSprite;
	[SerializeField] UILabel revivalPriceLabel;
	UILabel oneLineChatLabel;
	UISprite bossStarPreviewSprite;
	int _oldLevel;
	Transform stageTitlePanel;
	float shownPEB;
	GameObject c4db7839ff020aa8647a02b493759dc2e;
	GameObject bossGUI;
	UISprite bossOverlapSprite;
	float shownGold;
	[SerializeField] GameObject revivalPopupObj;
	List<Player> _oldPartnerInfos;
	[SerializeField] UILabel gainPEBLabel;
	GameObject c63d3e8234167a69e55b552ea0b212b7a;
	List<GameObject> activeBuffIcons = new List<GameObject>();
	[SerializeField] GameObject clearEffect;
	GameObject mainUIControl;
	GameObject recordingUI;
	[SerializeField] Transform stageUI;
	GameObject clearBoxEffect;
	int animTwisterLock;
	[SerializeField] GameObject missionContainer;
	int skillUISortOrder;
	GameObject aimUI;
	Dictionary<ScaleAnimTarget, ScaleAnimObject> scaleAnimObjects = new Dictionary<ScaleAnimTarget, ScaleAnimObject>();
	List<AchievementRewardCommand.AchievementRewardCommandResult> pendingAchievementRewards = new List<AchievementRewardCommand.AchievementRewardCommandResult>();
	List<GameObject> missionUIs = new List<GameObject>();
	UILabel callbackMsg;
	GameObject callbackMsgBox;
	Transform cardSpriteObj;
	GameObject revivalButton;
	[SerializeField] GameObject resultDim;
	Transform activePotionNode;
	Transform starPreview;
	GameObject backButton;
	Vector3 oneLineChatShowPos;
	UISprite bossHpSprite;
	MainManager.LastStageResult stageResult;
	GameObject arenaStartMessage;
	[SerializeField] UILabel gainScoreLabel;
	GameObject cd6e156ce189f0030fb8cc94452e8f3dd;
	GameObject cautionUI;
	UILabel bossNameLabel;
	GameObject cdb92df3c11ea3843eec724fe8ec9f5be;
	TweenRotation bossGUITweenRotation;
	StageFinishResult receivedResult;
	[SerializeField] UIPlayerInfo playerInfoBoard;
	Transform classIconAtlasObj;
	GameObject clickTargetMaker;
	UILabel comboVALUEhitNumberTxt;
	UISprite currentEnemyHpBar;
	AlarmSpriteData[] cutInDrawObjs;
	GameObject darkenedMaskObj;
	CommonUIClassIcon enemyClassIcon;
	ToggleTweenAlpha enemyOrderBar;
	Vector3 enemyOrderBarColor;
	Transform enemyOrderBarObj;
	Vector3 enemyOrderBarPos;
	GameObject esmObj;
	UILabel fpsTxt;
	Vector3 fpsTxtPos;
	CommonUIClassIcon friendClassIcon;
	Transform friendOrderBarObj;
	Vector3 friendOrderBarPos;
	UILabel fullScreenModeTxt;
	[SerializeField] GameObject helpMeAlarm;
	bool isEndAndShowTutorialEffect;
	UILabel itemAfterTurnObj;
	UILabel itemBeforeTurnObj;
	UISprite itemIconAltasObj;
	GameObject logBaseObj;
	Transform logObj;
	GameObject m_mypageBtns;
	GameObject majinAlarmObj;
	GameObject missionMark;
	GameObject missionMark2;
	GameObject mobAlarmObj;
	[SerializeField] GameObject monsterAlarm;
	TweenScale optionTargetSprite;
	Transform optionTargetUIData;
	GameObject optionTargetUISupervise;
	Transform paperObjBase;
	UILabel recentlyTxt;
	Transform shellSpriteObj;
	GameObject shootUI;
	GameObject showTimeLimit;
	UILabel skillNameLabelObj;
	UILabel skillNameObj;
	UISprite targetClassIcon;
	float targetEnemyHpRate;
	UILabel targetNameObj;
	Transform turnNumObjBase;
	UILabel turnNumTxt;
	UI_STATE tutorialState;
	GameObject uiController;

	// The fly root and the icon object that StartEffectFly moves for one counter (created once in CreateScaleTarget).
	class ScaleAnimObject
	{
		public GameObject topGUI;
		public GameObject scaleObject;

		public ScaleAnimObject(GameObject topGUI, GameObject scaleObject)
		{
			this.topGUI = topGUI;
			this.scaleObject = scaleObject;
		}
	}
	int _oldExp;
	Vector3 touchPadCenter;
	public string currentActiveTribeIcon;
	int adrenalinGauge;
	GameObject autoChainBurstObj;
	TweenAlpha battleEffectAlpha;
	Transform battleTimeObj;
	Transform battleTimeObjBase;
	UIPanel boosHp;
	UILabel bossHpBarLabel;
	TweenAlpha buffAlphaObj;
	Transform buffIconRoot;
	AbstractLogic shownBoss;
	ChattingUIControl plasmaFusionUIControl;
	// The row the prop icons (AddProp) stand in.
	[SerializeField] Transform propIconRow;
	bool isButtonBusy;
	Vector3 touchPadDirOnWorld;
	int _oldFusionExp;
	bool isBossHPGUIShown;
	bool isStageWon;
	int _oldFusionID;
	bool isFirstShowAnimationStarted;
	bool hasTouchedPad;
	int _oldTicketNum;
	float bossHpRatio;
	InGameArenaBattleUI arenaBattlePanel;
	bool isTouchPadActive;
	bool isNewBestScoreShown;
	float lastTouchPadMoveTime;
	float fullScreenWidth;
	// The PEB and gold counters that the coin flies (StartEffectFly) go to.
	[SerializeField] Transform gainPEBTransform;
	Vector3 lastReportedTouchPoint;
	[SerializeField] Transform gainGoldTransform;
	float fullScreenHeight;
	InGameTimerUIControl timerUIControl;
	bool isSkipTouched;
	int touchBackCount;
	int _oldClearRate;
	Transform chainBurstFrameObj;
	Transform classIconParentObj;
	int countFriendBadStatus;
	GameObject cutInBaseObj;
	bool d_arrivalOn;
	Vector3 d_arrivalPos;
	bool d_decisionOn;
	Vector3 d_decisionPos;
	Vector3 d_offset;
	float d_yValue;
	Transform dead;
	TweenAlpha debuffAlphaObj;
	GameObject dlcGetObj;
	Transform effectDrawItemObj;
	bool isAutoOn;
	bool isManualClose;
	GameObject loadingObj;
	UILabel logBackTxt;
	TweenAlpha m_assetCutInBase;
	Camera mainCamera;
	GameObject mainCameraObj;
	Transform partyInfoObj;
	[SerializeField] Transform questName;
	UILabel quickLogTxt;
	GameObject recoveryAlarmObj;
	UISprite recoveryAlarmSprite;
	// The stage's finish result: the one ShowResultGUI keeps (a reply may come before or after the sequence shows it).
	StageFinishResult result { get { return receivedResult; } set { receivedResult = value; } }
	bool resultReady;
	bool setPositionAsCriteria;
	StageObject stageObject;
	bool stageSuccess;
	GameObject testObj;
	GameObject unitSearchObj;
	UILabel unitSearchTxtObj;

	// The stage of the HUD's level (its pieces name it three ways).
	StageObject currentStage { get { return AbstractSingleton<MainManager>.Instance.stageObject; } }
	StageObject stageManager { get { return AbstractSingleton<MainManager>.Instance.stageObject; } }
	UIWidget touchPad;
	UIWidget touchPadRing;
	Dictionary<PROP_TYPE, int> propCounts = new Dictionary<PROP_TYPE, int>();
	[SerializeField] GameObject[] mainGUIs = new GameObject[(int)MainGUI.MAX + 1];
	[SerializeField] TweenAlpha warningScreen;
	Dictionary<PROP_TYPE, GameObject> propIcons = new Dictionary<PROP_TYPE, GameObject>();
	Dictionary<BUFF_TYPE, GameObject> buffIcons = new Dictionary<BUFF_TYPE, GameObject>();
	StageObject _rightResultGui;
	StageReadyUIControl stageReadyPopup;
	enum MOVE_DIR { LEFT, RIGHT }
	GameObject[] barfAlarms = new GameObject[2];
	AlarmSpriteData monsterAlarmData;
	AlarmSpriteData helpMeAlarmData;
	Vector3 virtualBasePointElement;
	Vector2 screenSize;
	float touchPadX;
	float touchPadY;
	UILabel ActualEnemyHpLabel;
	UISprite ActualEnemyHpBar;
	TweenAlpha EnemyHpBarEffect;
	GameObject InGameBtnCheat;
	bool SkipInGameProcess;
	Transform UITable;
	Vector3 UITablePosizionCriteria;
	// Layout values of the HUD's own tweens (positions relative to their anchors, times in seconds).
	const float IN_GAME_UI_X_INIT_VALUE = 0f;
	const float IN_GAME_UI_Y_INIT_VALUE = 0f;
	const float IN_GAME_UI_X_HERE_VALUE = 0f;
	const float IN_GAME_UI_Y_HERE_VALUE = 0f;
	const float IN_GAME_UI_SCALE_MAX = 1f;
	const float IN_GAME_UI_ANI_SCALE_MAX = 1f;
	const float IN_GAME_UI_ANI_TIME = 0.3f;
	const float IN_GAME_UI_ANI_START_DELAY = 0f;
	const float IN_GAME_UI_FADE_ALPHA_INIT_VALUE = 0f;
	const float IN_GAME_UI_FADE_ALPHA_MAX_VALUE = 1f;
	const int IN_GAME_UI_DEPTH_VALUE = 10;
	const float SOURCE_TOUCH_WIDTH = 1280f;
	const float TOUCH_START_DEADZONE = 10f;
	const int HEIGHT_TEXT_CHAT_ONELINE = 30;
	const int WIDTH_TEXT_CHAT_ONELINE = 600;

	Vector3 skillSlotPos;
	bool skillSlotPosRecorded;

	/// <summary>
	/// A prop icon is bright while the player holds at least one of the prop and dimmed when none is left.
	/// </summary>
	public void ActivePropAnimation(PROP_TYPE type, bool active = false, bool fromDB = false)
	{
		GameObject propUnit;
		if (!propIcons.TryGetValue(type, out propUnit))
			return;
		UISprite propSprite = propUnit.GetComponentInChildren<UISprite>();
		if (propSprite != null)
			propSprite.alpha = active ? 1f : 0.5f;
	}

	/// <summary>
	/// The award of a won stage: the clear effect plays as the eye cover opens.
	/// </summary>
	public void AwardForWon()
	{
		if (stageSuccess)
			ShowStageClearEffect();
	}

	/// <summary>
	/// Leaves the finished stage for the lobby, which shows the stage result.
	/// </summary>
	public void CloseStage(bool resultWin)
	{
		AbstractSingleton<MainManager>.Instance.LoadLobbySceneForStageResult(resultWin ? MainManager.LastStageResult.Win : MainManager.LastStageResult.Fail);
	}

	/// <summary>
	/// The point at the given distance from a position along the main camera's flat view direction.
	/// </summary>
	public Vector3 GetCameraPoint(Vector3 position, float distance)
	{
		Vector3 forward = Camera.main.transform.forward;
		forward.y = 0f;
		return position + forward.normalized * distance;
	}

	/// <summary>
	/// The HUD object that the first tutorial stage points its guide at: the special item button.
	/// </summary>
	public Transform getItemSpecial()
	{
		return btnPotion.transform;
	}

	/// <summary>
	/// The lowest depth that in-game UI widgets (HP bars) are drawn at.
	/// </summary>
	public int GetMinInGameUIDrawOrder()
	{
		return IN_GAME_UI_DEPTH_VALUE;
	}

	/// <summary>
	/// Where the touch pad stands when it does not follow the touch (touch-action mode 1).
	/// </summary>
	public Vector3 GetTouchPadPosition()
	{
		return GetVirtual2dPos();
	}

	/// <summary>
	/// The mob arrows, one alarm sprite for each.
	/// </summary>
	public AlarmSpriteData[] GetWidgets()
	{
		return cutInDrawObjs;
	}

	/// <summary>
	/// Writes the "+N" label of a counter's gain effect.
	/// </summary>
	public void initializeIncrementLabel(ScaleAnimTarget target, int powerCoefficient)
	{
		addedLabelTable[target].label.text = "+" + powerCoefficient;
	}

	/// <summary>
	/// Ends the stage's intro cut scene and gives the HUD back.
	/// </summary>
	public void IntroSkipProcess()
	{
		currentStage.NowCutScene(false, true);
	}

	/// <summary>
	/// Puts the touch pad back at its resting position.
	/// </summary>
	public void OnDesTouch()
	{
		touchPad.cachedTransform.localPosition = GetTouchPadPosition();
	}

	/// <summary>
	/// Plays (or stops) the scale pulse of a prop's icon.
	/// </summary>
	public void PlayPropMotion(PROP_TYPE type, bool play)
	{
		GameObject propUnit;
		if (propIcons.TryGetValue(type, out propUnit))
			SetScalingEffect(propUnit, play, true);
	}

	/// <summary>
	/// Puts a counter's scale object back at its normal size.
	/// </summary>
	public void ResetScaleAnimation(ScaleAnimTarget target)
	{
		ScaleAnimObject scaleAnim;
		if (scaleAnimObjects.TryGetValue(target, out scaleAnim))
			scaleAnim.scaleObject.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Starts the scale pulse of a counter (its scale object grows and comes back).
	/// </summary>
	public void ScaleStart(GameObject sender, ScaleAnimTarget target)
	{
		ScaleAnimObject scaleAnim;
		if (scaleAnimObjects.TryGetValue(target, out scaleAnim))
			SetScalingEffect(scaleAnim.scaleObject, true, true);
	}

	/// <summary>
	/// Shows the arena battle panel on an arena stage.
	/// </summary>
	public void SetArenaStage()
	{
		if (arenaBattlePanel != null)
			arenaBattlePanel.gameObject.SetActive(currentStage.isArenaMode());
	}

	/// <summary>
	/// The first-person camera shows the zoom sight over the HUD.
	/// </summary>
	public void SetFPSCameraTemporary(bool on)
	{
		zoom_sprite.gameObject.SetActive(on);
	}

	public void SetHPBarRatio(float ratio)
	{
		playerInfo.SetHpGaugeRatio(ratio);
	}

	public void SetPlayerNameText(string name)
	{
		playerInfo.SetName(name);
	}

	/// <summary>
	/// The mission line (index 0) with its objective and message.
	/// </summary>
	public void SetMissionDescription(string objective, string message)
	{
		SetMissionUIMessageAndBg(0, objective, message);
	}

	public void SetMissionDescriptionVisibility(bool visible)
	{
		missionContainer.SetActive(visible);
	}

	public void SetStageNameAlpha(float alpha)
	{
		questName.GetComponent<UILabel>().alpha = alpha;
	}

	public void SetStageText(string text)
	{
		questName.GetComponent<UILabel>().text = text;
	}

	/// <summary>
	/// The star preview: the stars already earned are lit, and the next one fades as its time runs out.
	/// </summary>
	public void SetStarMutation(int currentStars, int targetScoreIndex, float target)
	{
		Transform stars = transform.FindChild("StarPreview");
		for (int i = 0; i < stars.childCount; i++)
		{
			UISprite star = stars.GetChild(i).GetComponent<UISprite>();
			if (i < currentStars)
				star.alpha = 1f;
			else if (i == targetScoreIndex - 1)
				star.alpha = Mathf.Clamp01(target);
			else
				star.alpha = 0f;
		}
	}

	/// <summary>
	/// Starts the star preview, which follows the play time of a stage that allows it.
	/// </summary>
	public void SettingStarPreView()
	{
		_rightResultGui = currentStage;
		if (_rightResultGui.CanShowStarPreivew())
		{
			StopCoroutine("UpdateResultTime");
			StartCoroutine("UpdateResultTime");
		}
	}

	public void SetViewingMainMatch(bool show, bool isRecording)
	{
		MakeMainGUIVisible(MainGUI.GAME, show);
	}

	/// <summary>
	/// The clear detail view of the result panel.
	/// </summary>
	public void ShowClearDetailPopup(bool show, bool reset)
	{
		GameObject clearDetail = mainGUIObject.transform.FindChild("result/ClearDetail").gameObject;
		if (reset)
			clearDetail.transform.localScale = Vector3.one;
		clearDetail.SetActive(show);
	}

	/// <summary>
	/// A new best score of the unlimited dungeon: the score pulses once, and later scores no longer react.
	/// </summary>
	public void ShowEyeBank()
	{
		isNewBestScoreShown = true;
		ScaleStart(null, ScaleAnimTarget.NUMERIC);
	}

	public void ShowGameOverPopup()
	{
		ScaleAnimObject scaleAnim;
		if (scaleAnimObjects.TryGetValue(ScaleAnimTarget.GAME_OVER_POPUP, out scaleAnim))
		{
			scaleAnim.topGUI.SetActive(true);
			ScaleStart(null, ScaleAnimTarget.GAME_OVER_POPUP);
		}
	}

	/// <summary>
	/// The HP bar of the target the player watches, or the player's own.
	/// </summary>
	public void ShowHPBarOfTarget(bool isMine, float hpRatio)
	{
		if (isMine)
		{
			SetHPBarRatio(hpRatio);
			return;
		}
		targetEnemyHpRate = hpRatio;
		StopCoroutine("updateCurrentEnemyHpCoroutine");
		StartCoroutine("updateCurrentEnemyHpCoroutine");
	}

	public void ShowNameOfTarget(bool isMine, string name)
	{
		if (isMine)
			SetPlayerNameText(name);
		else
			targetNameObj.text = name;
	}

	public void ShowInputPad(bool show, bool immediately)
	{
		if (show)
			InitPad();
		else
			HideTouchPad(immediately);
	}

	/// <summary>
	/// The gauge of the attacker's magic (its ability bar).
	/// </summary>
	public void ShowMagicalGauge(bool show, AbstractLogic attacker)
	{
		monsterAbilityUI_frame.gameObject.SetActive(show);
	}

	/// <summary>
	/// A mission line that stays for the given seconds.
	/// </summary>
	public void ShowMissionNotice(float time, string missionName)
	{
		int index = MakeMissionUIMessageAndBg(missionName);
		StartCoroutine(DismissMissionNotice(missionUIs[index], time));
	}

	System.Collections.IEnumerator DismissMissionNotice(GameObject notice, float time)
	{
		yield return new WaitForSeconds(time);
		DismissMissionUI(missionUIs.IndexOf(notice));
	}

	/// <summary>
	/// The name and tribe icon of the monster shown as the current target (empty clears them).
	/// </summary>
	public void ShowModelCharacterName(string name, string tribeIcon)
	{
		currentActiveTribeIcon = tribeIcon;
		targetNameObj.text = name;
		targetClassIcon.spriteName = tribeIcon;
	}

	public void ShowTutorialCountDownMatchScene(bool show, bool isRecording)
	{
		MakeMainGUIVisible(MainGUI.TutorialCountDownMatch, show);
	}

	/// <summary>
	/// The result timer starts (its play time coroutine) after the delay.
	/// </summary>
	public void StartResultTimer(float delay)
	{
		CancelInvoke("StartSetPlayTime");
		Invoke("StartSetPlayTime", delay);
	}

	/// <summary>
	/// In the first-person view the skill slots move out of sight; back in the normal view they return.
	/// </summary>
	public void WhenToggleToMoveSkillSlots(bool on)
	{
		if (!skillSlotPosRecorded)
		{
			skillSlotPos = SkillManager.transform.localPosition;
			skillSlotPosRecorded = true;
		}
		SkillManager.transform.localPosition = on ? UI_HIDE_POS : skillSlotPos;
	}

	public static bool _IsInputPressed()
	{
		return Input.GetMouseButtonDown(0);
	}

	public static bool IsAndroidBackKeyDown()
	{
		return Input.GetKeyDown(KeyCode.Escape);
	}

	/// <summary>
	/// True while a HUD exists with all its UI hidden (touches go to no HUD control).
	/// </summary>
	public static bool IsDisablingTouch()
	{
		InGameUIControl hud = GetGlobalInstance();
		return hud != null && hud.tutorialState == UI_STATE.HIDE_ALL;
	}

	// The touch pad's report of a touch (up1Down2): none, released, pressed.
	enum TOUCHPAD_TYPE { NONE = 0, UP = 1, DOWN = 2 }

	// The stage finish code sent to the server (a retry sends 0, a loss).
	enum GAME_RESULT { LOSE = 0, WIN = 1 }

	// The tutorial step that a cleared tutorial stage reports.
	enum TUTORIAL_FLAG : byte { COMPLETE = 1 }

	// Map ids count stages within a ground in their last three digits; the mission condition lines
	// write the stage's time limit.
	static class StageHelper
	{
		public const int MULTIPLE_GROUND = 1000;
		public const string CONDITION_COUNT_16 = "{0}";
		public const string CONDITION_COUNT_24 = "{0}";
	}

	// The price line of the continue (revival) purchase.
	static class CONST_STRING
	{
		public const string CONTINUE_SHOP_PRICE_LABEL_FORMAT = "{0}";
	}

	// Seconds between two touch pad moves that are sent on.
	const float FIXED_TIME_UNIT = 0.05f;

	// Where the floating HUD elements start on the y axis.
	static class ConstValue
	{
		public const float LOBBY_FLOATING_START_YPOS = 0f;
	}

	// Child names of the HUD's eye cover and of a mission line.
	static class KEYWORDS
	{
		public const string UI_COVER_UPPER = "EyeCover/Upper";
		public const string UI_COVER_BOTTOM = "EyeCover/Bottom";
		public const string NAV_CONTAINER_ECLIPSE = "Objective";
		public const string NAV_CONTAINER_MOON = "Message";
	}

	// Layout and timing of the HUD's props, counters, mission lines and eye cover.
	static class MPConstants
	{
		public const float PROP_INGAMEUI_INTERVAL = 28f;
		public const float PROP_INGAMEUI_INIT_POSY = 0f;
		public const float PROP_INGAMEUI_INIT_POSZ = 0f;
		public const float PROP_INGAMEUI_TWEEN_DURATION = 0.3f;
		// A counter's count-up (SetGainGoldBody and its kin) covers the whole gap in one frame's
		// step: one frame, the 0.0166 s the HUD's fly times count in.
		public const float PROP_INGAMEUI_GOLD_INTERPOLATE_DURATION = 0.0166f;
		public const float PROP_INGAMEUI_PEB_INTERPOLATE_DURATION = 0.0166f;
		public const float PROP_INGAMEUI_SCORE_INTERPOLATE_DURATION = 0.0166f;
		public const int NEED_LOCK_FOR_ANIM_TWISTER = 1;
		public const int NEED_LOCK_AFTER_ANIM_TWISTER = 0;
		public const float EFFECT_POSITION_X = 0f;
		public const int EFFECT_POSITION_Y = 0;
		public const bool USE_TWEENPOSITION = true;
		public const float MISSION_UI_X = 0f;
		public const float MISSION_UI_Y = 0f;
		public const float MISSION_UI_Z = 0f;
		public const float MISSION_UI_INTERVAL = -40f;
		public const float MISSION_UI_NARATION_RELOCATION_DURATION = 0.15f;
		public const bool MISSION_UI_NARATION_RELOCATION_TWEENPOS = false;
		public const float INGAMEUI_EYE_COVER_DURATION = 0.5f;
		public const float INGAMEUI_EYE_COVER_LEFT_RIGHT_MARGIN = 0f;
		public const float INGAMEUI_EYE_COVER_LEFT_MOVE_DISTANCE = 400f;
	}

	// The gain effect of a counter: its "+N" label and effect object, and how many runs show it.
	class AddedLabelInfo
	{
		public UILabel label;
		public GameObject effectPrefab;
		public int animCount;
	}
	Dictionary<ScaleAnimTarget, AddedLabelInfo> addedLabelTable = new Dictionary<ScaleAnimTarget, AddedLabelInfo>();

	// The one-line chat panel: its toggle tween, its bubble and the sender's class icon.
	ToggleSpringTween oneLineChatTween;
	UISprite oneLineChatBubble;
	CommonUIClassIcon oneLineChatClassIcon;
	// The offset from a counter at which its coin fly starts.
	Vector3 coinFlyOffset;
	// The sprite of each prop's icon: the props the HUD shows as icons (the potions the player
	// carries); the sprites are art, left blank.
	Dictionary<PROP_TYPE, string> propIconSpriteNames = new Dictionary<PROP_TYPE, string>
	{
		{ PROP_TYPE.REVIVE_POTION, string.Empty },
		{ PROP_TYPE.REBIRTH_POTION, string.Empty },
	};
	// The combat partners' level and level-up percent before the battle, by partner id.
	Dictionary<long, PartnerLvExp> _oldPartnerLvExps = new Dictionary<long, PartnerLvExp>();
	// The fades of the boss HP bar's three icons.
	TweenAlpha[] mob_hp_Icon_Obj = new TweenAlpha[3];
	// The tutorial step's coroutine while one runs.
	Coroutine handleTutorialEventCoroutine;
	// The action effects that the result sequence shows, by action index.
	Dictionary<int, ActionData> actions = new Dictionary<int, ActionData>();

	class ActionData
	{
		public GameObject topGUI;
	}

	class PartnerLvExp
	{
		public int level;
		public float exp;

		public PartnerLvExp(int level, float exp)
		{
			this.level = level;
			this.exp = exp;
		}
	}

	// One sampled ray of GetMeshIntersectionPoint: where it ends and how far (or an open run of
	// angles and its width). The widest (farthest) sorts first.
	struct RaySt
	{
		public Vector3 target;
		public float distance;

		public RaySt(Vector3 target, float distance)
		{
			this.target = target;
			this.distance = distance;
		}

		public static int Comparison(RaySt a, RaySt b)
		{
			return b.distance.CompareTo(a.distance);
		}
	}

	// The revival product of the in-game shop: shop category 2 (as NetworkRevival looks it up), any item kind.
	enum ECASH_SHOP_ITEM { TOKEN = 2 }
	enum SHOP_TYPE { INGAME = 0 }

	// Text ids of the result score line.
	enum MMO_STRING { SCORE_5 = 90201 }

	// The stage scenes are named SceneGame_*; the in-game scene itself is SceneGame.
	static class LOADING_SCENE
	{
		public const string _INGAME = "SceneGame";
	}

	// The buff icons stand as far apart as the prop icons.
	static class DEFAULT
	{
		public const float CROSSPROMO_GRID_TO_GRID = MPConstants.PROP_INGAMEUI_INTERVAL;
	}

	// The percent texts of the character info.
	public const string FORMAT_PERCENT = "{0}%";

	/// <summary>
	/// The touch pad shows at the given alpha (0 while a touch holds it or input is off).
	/// </summary>
	public void ShowTouchPad(float alpha = 1f)
	{
		touchPad.alpha = alpha;
	}

	/// <summary>
	/// A prop the player picked up: its icon is there and bright while owned, dimmed when not.
	/// </summary>
	public void SetPropOwned(PROP_TYPE type, bool owned)
	{
		if (owned && !propIcons.ContainsKey(type))
			AddProp(type, true);
		ActivePropAnimation(type, owned);
	}

	/// <summary>
	/// The action buttons (attack, and with skill the skill slots) follow the player's action lock.
	/// </summary>
	public void MakeActionEnabled(bool enabled, bool skill)
	{
		attackUI.SetActive(enabled);
		if (skill)
			SkillManager.gameObject.SetActive(enabled);
	}

	// The keys of the key actions (KeyAction) and their action indexes.
	static readonly KeyCode[] ACTION_KEYS = { KeyCode.K, KeyCode.L, KeyCode.I, KeyCode.J, KeyCode.Q, KeyCode.W, KeyCode.E, KeyCode.A, KeyCode.S };
	static readonly ActionIndex[] ACTION_KEY_INDEXES = { ActionIndex.ACTION_1, ActionIndex.ACTION_2, ActionIndex.ACTION_3, ActionIndex.ACTION_4, ActionIndex.ACTION_5, ActionIndex.ACTION_6, ActionIndex.ACTION_7, ActionIndex.ACTION_8, ActionIndex.ACTION_9 };

	/// <summary>
	/// The action index of the action key held now, or null when no key asks for an action.
	/// </summary>
	public object GetActionIndex()
	{
		for (int i = 0; i < ACTION_KEYS.Length; i++)
		{
			if (Input.GetKey(ACTION_KEYS[i]))
				return ACTION_KEY_INDEXES[i];
		}
		return null;
	}

	/// <summary>
	/// A cut scene hides the HUD (all of it, or only its controls) and gives it back when it ends.
	/// </summary>
	public void PlayCutScene(bool on, bool allGUI)
	{
		if (allGUI)
			MakeMainGUIVisible(MainGUI.GAME, !on);
		else
			SetUIDisable(!on);
	}

	/// <summary>
	/// Opens the help-me alarm (closed by HelpMeGUIOut).
	/// </summary>
	public void OpenMissionGuideWindow()
	{
		helpMeAlarm.SetActive(true);
	}

	/// <summary>
	/// Opens the monster alarm (closed by MonsterAlarmGUIOut).
	/// </summary>
	public void OpenOpinion_ActionMessageWindow()
	{
		monsterAlarm.SetActive(true);
	}
}
