/*
 * Drives the result screen shown after a stage ends. Awake loads two UI fonts into a lookup keyed
 * by file name, finds the result panel's children, sets their localized captions, moves the fusion
 * info panel to its hidden position and sizes the background sprite. SetResultData then copies the
 * before-and-after level, fusion, experience, partner and ticket values into fields that the rest
 * of this partial class reads. It also fills the fusion panel with the old values, works out newly
 * learned skills and an elite partner, and on a win computes score thresholds, reports achievement
 * counters and asks for the doctor popup.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class InGameResultUIControl : MonoBehaviour
{
	public const string RIGHT_POPUP_CLOSE = "RightPopupClose";
	public const string LEFT_POPUP_CLOSE = "LeftPopupClose";
	public const string ALL_POPUP_CLOSE = "AllPopupClose";
	
	/// <summary>
	/// Set to ResultType.InGameResult by SetResultData, so the screen knows which kind of finish it
	/// is presenting.
	/// </summary>
	private ResultType _resultType;

	private Transform _resultBase;
	private GameObject _resultBg;
	private Transform labelFusionAccumulate;
	private Transform labelMoney;
	private Transform labelBestMoney_1;
	private Transform labelBestMoney_2;
	private Transform labelExpPotion;
	public Transform PopupLayer;//Rewards Panel

	public Transform fusionInfoUI;

	/// <summary>
	/// 현재 사용중인 ui폰트 리소스.
	/// </summary>
	private Dictionary<string, UIFont> uiPreloadFonts = new Dictionary<string, UIFont>();
	private GameObject fontPreloadAnchor; 
	/// <summary>
	/// Raised by SetResultData; the anchor itself is deactivated in Awake and stays off until this
	/// flag is acted on.
	/// </summary>
	private bool _isShowFontPreloadAnchorOnLoaded;

	/// <summary>
	/// Three strings built only when the stage is won, otherwise left unassigned.
	/// </summary>
	private string[] _goldValues;

	private List<CommonItem> _items;


	private Dictionary<long, Transform> _gainItems;
	/// <summary>
	/// Each old/new pair holds the value before and after the stage, so the screen can show the
	/// change between them.
	/// </summary>
	private int _oldLevel;
	private int _level;
	private int _oldFusionID;
	private int _fusionID;
	private int _oldFusionExp;
	private int _fusionExp;
	private int _oldExp;
	private int _exp;
	private int _oldTicketNum;
	private Player[] _oldPartnerInfos;
	private int MonsterKillCount;
	private InGameUIControl.StageFinishResult finishResult;
	private bool IsWin;
	private int PEB;
	private int doctorID;
	
	private bool IsGainDoctor;
	private bool isUseElitePartner;
	/// <summary>
	/// Purification gauge value before it rose, copied from the oldPurification argument.
	/// </summary>
	private int _beforePurification;	// 정제 게이지 상승하기 전 값
	private int accumulateScore;
	private int accumulateScoreBonus;
	private List<GameDB.Skills> _learningSkills;
	private int _learnSkillCount = 0;
	private List<Player> _partnerList = new List<Player>();
	private int _gainDoctorID;
	private int usePartnerID;
	private bool _isPlayedSpecialEvent;
	private DungeonUnlimitedFinishCommand.DungeonUnlimitedFinishCommandResult _dungeonUnlimitedResult;
	private ArenaBattleFinishCommand.ArenaBattleFinishCommandResult _arenaBattleResult;
	private Player _targetPlayer;
	private string _resultMessage;
	private int _popupIndex = 0;
	private bool _isRewardReceived;
	private List<AchievementRewardCommand.AchievementRewardCommandResult> _achievementRewards = new List<AchievementRewardCommand.AchievementRewardCommandResult>();
	private bool _isAchievementPopupShown;
	private bool _isFirstShow = true;
	private GameObject _leftPopup;
	private GameObject _rightPopup;
	private GameObject _commonPopup;
	private bool _isLeftPopupOpen;
	private bool _isRightPopupOpen;
	public string enterMapName;
	public int enterMapID;
	private ArenaBattleReadyUIControl _arenaBattleReadyUI;
	private DungeonUnlimitedReadyUIControl _dungeonUnlimitedReadyUI;
	private StageReadyUIControl _stageReadyUI;
	private Dictionary<int, LobbyAreaStageListCommand.StageScoreData> _stageScores;
	private int _selectedStageID;

	void Awake()
	{
		// Each font is stored under the last segment of its resource path, so a path ending in
		// "/Font3" becomes key "Font3"; Dictionary.Add throws if two paths end in the same name.
		string[] fontRes = new string[]{
			CONSTANTS.PREFAB_FONT3,
			CONSTANTS.PREFAB_FONT4,
		};
		for(int i = 0; i < fontRes.Length; ++i)
		{
			GameObject fontRsrc = ResourceManager.Instance.Load(fontRes[i]) as GameObject;
			string[] splits = fontRes[i].Split('/');
			uiPreloadFonts.Add(splits[splits.Length-1], fontRsrc.GetComponent<UIFont>());
		}
		
		_resultBase = transform.FindChild("Result Base").transform;
		_resultBase.gameObject.SetActive(true);

		_resultBg = transform.FindChild("Result Base/Sprite - Result background (Common)").gameObject;

		_resultBase.FindChild("label Money").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(4378);
		_resultBase.FindChild("label Plasma Fusion").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(4382);
		_resultBase.FindChild("label Exp Potion").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(4386);

		fusionInfoUI = transform.FindChild("Fusion Info");
		// Parks the fusion panel at the shared hidden position until it is needed.
		fusionInfoUI.localPosition = InGameUIControl.UI_HIDE_POS;

		float resolutionX = (float)Screen.width;
		float resolutionY = (float)Screen.height;
		float[] adjustedResolutionX = new float[] { (float)(resolutionX / (640f / 360f)), (float)(resolutionY / (960f / 640f)) };

		var spriteRef = _resultBg.GetComponent<UISprite>();
		if (null != spriteRef)
		{
			spriteRef.height = Mathf.CeilToInt(Screen.height / adjustedResolutionX[1]);
		}

		labelFusionAccumulate = _resultBase.FindChild("Panel/label Plasma Fusion Accumulate");
		labelMoney = _resultBase.FindChild("Panel/label MonetyValueItem");
		labelBestMoney_1 = _resultBase.FindChild("Panel/label BestMoneyValueItem1");
		labelBestMoney_2 = _resultBase.FindChild("Panel/label BestMoneyValueItem2");
		labelExpPotion = _resultBase.FindChild("Panel/Exp Potion");
		// The experience potion label starts hidden.
		labelExpPotion.gameObject.SetActive(false);

		fontPreloadAnchor = transform.Find("fontPreloadAnchor").gameObject;
		fontPreloadAnchor.SetActive(false);
	}

	//인게임 종료 결과 캐릭터가 갱신된 상태여야 한다
    //레벨, 경험치, 스킬,파츠등
	public void SetResultData(
		int level,
		int oldLevel,
		int fusionID,
		int oldFusionID,
		int fusionExp,
		int oldFusionExp,
		int exp,
		int oldExp,
		Player[] oldPartnerInfos, 
		int oldTicketNum, 
		InGameUIControl.StageFinishResult result,
		int monsterKillCount,
		bool withPartner,
		bool resultWin,
		int PEB,
		int doctorID = 0,
		bool showGoLabBtn = false,
		int oldPurification = 0,
		int saveHostageNum = 0)
	{	
		_resultType = ResultType.InGameResult;

		_isShowFontPreloadAnchorOnLoaded = true;

		// Lobby top buttons are hidden while the result is on screen.
		MainManager.Instance.ShowLobbyTopBtns(false);

		_level = level;
		_oldLevel = oldLevel;

		_fusionID = fusionID;
		_oldFusionID = oldFusionID;
		_fusionExp = fusionExp;
		_oldFusionExp = oldFusionExp;

		_exp = exp;
		_oldExp = oldExp;
		_oldPartnerInfos = oldPartnerInfos;
		_oldTicketNum = oldTicketNum;
		finishResult = result;
		_items = result.items;
		MonsterKillCount = monsterKillCount;
		IsWin = resultWin;
		this.PEB = PEB;
		this.doctorID = doctorID;

		// A doctor counts as gained only when the id is neither the EXIST nor the NONE sentinel.
		IsGainDoctor = doctorID != CONSTANTS.EXIST && doctorID != CONSTANTS.NONE ? true : false;

		// Defaults to true and becomes false when a special scene or a doctor gain is still to be
		// shown.
		_isPlayedSpecialEvent = true;
		
		// 특수 장면 출력 체크
		if (	
			SceneDialogue.CanShowSpecialEvent(StageObject.GetGlobalInstance().mapID, 1) ||
			SceneDialogue.CanShowSpecialEvent(StageObject.GetGlobalInstance().mapID, 2) ||
			SceneDialogue.CanShowSpecialEvent(StageObject.GetGlobalInstance().mapID, 3)
		)
		{
			IsGainDoctor			= true;
			_isPlayedSpecialEvent	= false;
		}
		
		if(IsGainDoctor)
		{
			_isPlayedSpecialEvent	= false;
		}

		_gainDoctorID = doctorID;
		_beforePurification = oldPurification;

		///<Learning Skill Data>
		_learningSkills = null;
		// Fills _learningSkills with the class's skills between oldLevel and level; the same list
		// object is then stored on the player info, so both refer to one list.
		var isOpendNewAttackSkill = AbstractSingleton<GameDB>.Instance.GetLearningSkillList(Network.Instance.GetMyInfo().byClass, oldLevel, level, out _learningSkills);
		Network.Instance.GetMyInfo().learningList = _learningSkills;
		
		// Counter restarts at zero for each new result.
		_learnSkillCount = 0;
		///</Learning Skill Data>

		_partnerList = finishResult.partnerList;
		fusionInfoUI.GetComponent<ToggleTweenPosition>().ChangeTo( false, null, string.Empty, false );
		
		fusionInfoUI.FindChild("Label_NextEP").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(1947);
		// The fusion panel shows the pre-stage fusion id, and its bar is filled from the old
		// fusion experience only if that fusion level's data is found; otherwise the bar keeps its
		// previous fill.
		fusionInfoUI.FindChild("Label_FusionPower").GetComponent<UILabel>().text = oldFusionID.ToString();
		
		GameDB.Plasma_Fusion fusionLvData;
		if(AbstractSingleton<GameDB>.Instance.GetData(oldFusionID, out fusionLvData))
			fusionInfoUI.FindChild("SpriteBar_CurrentEP").GetComponent<UISprite>().fillAmount = fusionLvData.GetPercent(oldFusionExp);
		fusionInfoUI.FindChild("Label_CurrentEP").GetComponent<UILabel>().text = string.Empty;

		accumulateScore = result.score;

		// The loop stops after the first partner whose class has status data, so only that partner
		// can mark an elite partner; it does so when the class constant is nonzero and
		// Preference.Lock_PC returns true for it.
		if (finishResult.partnerList != null)
		{
			if (finishResult.partnerList.Count > 0)
			{
				foreach (Player partner in finishResult.partnerList)
				{
					GameDB.PC_Status pcData;
					if (AbstractSingleton<GameDB>.Instance.GetData(partner.byClass, out pcData))
					{
						int lv = AbstractSingleton<GameDB>.Instance.GetConstant(pcData.Class, 0);
						if (lv != 0)
						{
							if (Preference.Lock_PC((int)pcData.Class))
							{
								isUseElitePartner = true;
								usePartnerID = pcData.Class;
							}
						}
						break;
					}
				}
			}
		}

		if (resultWin)
		{		
			Dictionary<string, int> datas = new Dictionary<string, int>();
			bool findResult;
			GameDB.Maps mapData;
			findResult = AbstractSingleton<GameDB>.Instance.GetData(StageObject.GetGlobalInstance().mapID, out mapData);
			// minus runs 2, 1, 0 for index 0, 1, 2, and all divisions are integer; for example
			// ClearTime 300, BestScore 90 and RatioScore 20 give 300-30+10*2 = 290, then 280, then
			// 270.
			_goldValues = new string[3];
			//보상 S 점수 계산
			for (int index = 0; index < _goldValues.Length; index++)
			{
				int minus = Mathf.Abs(index - 2);
				int score = mapData.ClearTime - (mapData.BestScore / 3) + (mapData.RatioScore / 2) * minus;
				_goldValues[index] = string.Format("T4805", score);
			}
			// The grade from the accumulated score decides the standard-clear achievement, which
			// is granted at 3 or higher.
			accumulateScoreBonus = mapData.GetRewardGrade(accumulateScore);

			if (accumulateScoreBonus >= 3)
			{
				datas.Add(AchievementManager.GetKey(AchievementType.CLEAR_STANDARD, mapData.ID), 1);
			}
			// A clearRate of 1 or more counts as a complete clear.
			if (result.clearRate >= 1)
			{
				datas.Add(AchievementManager.GetKey(AchievementType.CLEAR_COMPLETE, mapData.ID), 1);
			}
			if (saveHostageNum > 0)
			{
				datas.Add(AchievementManager.GetKey(AchievementType.HOSTAGE, 0), saveHostageNum);
				datas.Add(AchievementManager.GetKey(AchievementType.HOSTAGE, 1), saveHostageNum);
			}
			if (withPartner)
			{
				datas.Add(AchievementManager.GetKey(AchievementType.WITH_PARTNER, 0), 1);
			}
			datas.Add(AchievementManager.GetKey(AchievementType.PEB, 0), PEB);
			datas.Add(AchievementManager.GetKey(AchievementType.PEB, 1), PEB);
			datas.Add(AchievementManager.GetKey(AchievementType.GOLD, 0), result.gold + result.goldBonus);
			datas.Add(AchievementManager.GetKey(AchievementType.GOLD, 1), result.gold + result.goldBonus);
			datas.Add(AchievementManager.GetKey(AchievementType.MONSTERKILL, 0), monsterKillCount);
			datas.Add(AchievementManager.GetKey(AchievementType.MONSTERKILL, 1), monsterKillCount);

			if (datas.Count > 0)
			{
				// Counters are sent only when an achievement manager exists; otherwise they are
				// dropped.
				if (MainManager.Instance.achievementManager != null)
				{
					MainManager.Instance.achievementManager.GetAchievement(datas, null);
				}
			}
			//업적 처리
			foreach (CommonItem item in _items)
			{
				AchievementManager.GetAchievementByItem(item);
			}

			// The popup receives the doctorID argument as it was passed in; the field
			// this.doctorID keeps the value assigned earlier in this method.
			bool result2 = ShowGainDoctorPopup(doctorID);
			doctorID = CONSTANTS.INPROGRESS;
		}	
	}
}
