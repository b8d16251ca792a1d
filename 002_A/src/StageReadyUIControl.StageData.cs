/*
 * Runs the stage-ready screen. Show clears buff item selections and the item popup, switches the
 * dim layer, resets the labels when opening and slides the reward panel in or out. SetStageData
 * stores the chosen stage and its score record, and fills the screen through SetStageDataBody only
 * while the object is active in the hierarchy. SetStageDataBody reads the stage's map data for the
 * description, hero images, first-clear diamond reward and ticket cost, then shows the player's
 * past score, clear rate, clear time and stars.
 */
using UnityEngine;
using System;

public partial class StageReadyUIControl : AbstractGlobalInstance<StageReadyUIControl> 
{
	// Use this for initialization
	private void Start () 
    {
        const float movePosZ = 12;
        this.transform.FindChild("contents_tr").position = new Vector3(-650, -175, movePosZ);
        childTransform = this.transform.FindChild("child_tr");
        cae203b423cbf2c3947061480ec1f9841 = 0 == Network.Instance.GetMyInfo().GetDoctorID(0);
	}

	public void Show(bool show, bool isPVMode = false, bool isAfterMatching = false) {

		// While this flag is set, a call made after matching returns at once and changes nothing;
		// any other call clears the flag below.
		if (c273fe075b9e49a31d9fcd004a6ac8a66)
		{
			if (isAfterMatching)
			{
				return;
			}
		}

		c273fe075b9e49a31d9fcd004a6ac8a66 = false;
		
		isInPVMode = isPVMode;

		ShowDimLayerForInGame(show);

		foreach (BattleBuffItemUI itemUI in buffItemUIs)
		{
			if (itemUI.IsSelected)
			{
				itemUI.SetSelected(false);
			}
		}

		CloseItemDetailPopup(null);

		if (show)
		{
			// Stars, score and labels are reset before the object is activated, so old stage
			// values never show while new data loads.
			SetSelectItemUI();
			this.gameObject.SetActive(true);
		}
		
		// The tween is set up only on the first call, so the first call's isPVMode fixes the
		// offset and duration for good: PV mode gives Y 530 and an instant move, otherwise Y 566
		// over 0.8 seconds.
		if (null == rewardPanelTweenPosition)
		{
			rewardPanelTweenPosition = rewardPanel.gameObject.GetComponent<ToggleTweenPosition>();
			rewardPanelOffsetY = isPVMode ? 60 : 96;
			rewardPanelTweenPosition.showPos			= new Vector3(470, 470 + rewardPanelOffsetY, 0);
			rewardPanelTweenPosition.hidePos			= new Vector3(800, 470 + rewardPanelOffsetY, 0);
			rewardPanelTweenPosition.startPos			= new Vector3(800, 470 + rewardPanelOffsetY, 0);
			rewardPanelTweenPosition.duration			= isPVMode ? 0.0f : 0.8f;
		}
		
		// "IN" is passed only when showing; hiding passes an empty string.
		rewardPanelTweenPosition.ChangeTo(show, this.gameObject, show ? "IN" : string.Empty, false);
	}

	public void SetStageData(int stageID, LobbyAreaStageListCommand.StageScoreData stageScoreData)
	{
		shownStageID = stageID;
		shownStageScoreData = stageScoreData;

		// While the object is inactive, the stage and score are only stored.
		if (true == this.gameObject.activeInHierarchy)
		{
			SetStageDataBody();
		}
	}
	
	private void SetSelectItemUI()
	{
		if(null != stageInfoStars)
		{
			foreach(Transform s in stageInfoStars)
			{
				// Stars are hidden by zero scale, not by deactivation.
				s.localScale = new Vector3(0f, 0f, 0f);
			}
		}
		scoreLabel.text			= "0";
		clearTimeLabel.text				= string.Empty;
		stageDescLabel.text			= string.Empty;

		SetPVExpectedRewardForUI();

		SetPartnerSlotGrayScale();
	}

	private void SetPartnerSlotGrayScale()
	{
		// The partner indicator is shown only if an item in a partner slot (slot at or above
		// PARTNER1) that is not main-player equipment has a level above the default; the loop
		// stops at the first such item.
		if (null != c258bdc1e101538292a2cb615938c02e1)
		{
			bool enable = false;

			CommonItem[] items = Network.Instance.GetMyInfo().items;
			if (items != null)
			{
				for (int i = 0; i < items.Length; ++i)
				{
					if (items[i].slot >= (int)Defines.Equipment.PARTNER1)
					{
						GameDB.Items itemDB;
						if (true == AbstractSingleton<GameDB>.Instance.GetData(items[i].itemid, out itemDB) && false == itemDB.IsMainPlayerEquipment())
						{
							int dummy;
							if (CommonUIItemSlot.SetItemInfo(ref itemDB, items[i], out dummy) > Defines.ITEM_LEVEL_DEFAULT)
							{
								enable = true;
								break;
							}
						}
					}
				}
			}

			c258bdc1e101538292a2cb615938c02e1.localScale = enable ? Vector3.one : Vector3.zero;
		}
	}

	public void OnEnable()
	{
		CommonUIBottomBtn bottomUIInstance = AbstractGlobalInstance<CommonUIBottomBtn>.GetGlobalInstance();
		if (null != bottomUIInstance)
		{
			// enable starts true and is cleared if the inventory or the partner UI is active; once
			// it is false, the second check is skipped.
			bool enable = true;
			if (enable)
			{
				if (null != inventoryUIControl && true == inventoryUIControl.gameObject.activeSelf)
				{
					enable = false;
				}
			}

			if (enable)
			{
				if (null != partnerUIControl && true == partnerUIControl.gameObject.activeSelf)
				{
					enable = false;
				}
			}

			bottomUIInstance.SetBtnVisibleAll(enable, true, ce4c585b5f72875be0648b513636c5c6e ? true : false, false);
		}

		RefreshReadyUI();
	}

	public void RefreshTicketNum()
	{
		GameDB.Maps mapDB;
		Boolean bNeedTicket = AbstractSingleton<GameDB>.Instance.GetData(shownStageID, out mapDB);

		// 기본값
		string playNumText = Defines.GetTextFromUiTextTable("UI_TICKET_COUNT");
		
		// The start button calls TouchStart on this object unless a custom handler target is set;
		// a ticket shortage below replaces either binding.
		if (null == startHandlerTarget)
		{
			gameStartButton.SetOnClickFunction(this.gameObject, "TouchStart");
		}
		else
		{
			gameStartButton.SetOnClickFunction(startHandlerTarget, startHandlerFunctionName);
		}
		

		// The cost is the map's ticket count times the booster, with the booster floored at 1:
		// Ticket 5 with booster 0 costs 5, with booster 3 it costs 15.
		int needTicket = mapDB.Ticket * Mathf.Max(1, AbstractSingleton<MainManager>.Instance.ticketBooster);

		// 티켓 부족 시 티켓부족 팝업 쿼리.
		if (Network.Instance.GetMyInfo().ticket < needTicket)
		{
			playNumText = Defines.GetTextFromUiTextTable("UI_TICKET_NOT_ENOUGH");
			gameStartButton.SetOnClickFunction(this.gameObject, "CanNotStartShortTicket");
		}

		ticketCountLabel.text = string.Format(playNumText, needTicket); 
	}

	private int GetTicketBoosterValue()
	{
		int idx = 0;
		if (null != sprCurBoosterBtn)
		{
			// The selected booster button's name is parsed as an index into
			// ticketBosterMultipleValue, so the name "2" returns element 2; a null sprite or a
			// non-numeric name gives a multiplier of 1.
			if (true == Int32.TryParse(sprCurBoosterBtn.name, out idx))
			{
				return ticketBosterMultipleValue[idx];
			}
		}
		
		return 1;
	}
	
	private void SetStageDataBody()
	{
        // Stage ID 0 means no stage has been chosen, so nothing is updated.
        if (0 == shownStageID)
            return;

		Player myInfo = Network.Instance.GetMyInfo();
		// If the first stage has not been cleared, a mask rectangle and a guide pointer are placed
		// over the start button.
		if (true == myInfo.IsNoneClearFirstStage())
		{
			MainManager.Instance.GetCommonGUIControl().SetMaskRect(new Rect(-390, 80, 635, 110), UIWidget.Pivot.Bottom);

			GameObject panel = MainManager.Instance.GetCommonGUIControl().ShowGuidePoint(false, gameStartButton.transform, true);
		}
		
		GameDB.Maps mapDB;
		if (true == AbstractSingleton<GameDB>.Instance.GetData(shownStageID, out mapDB))
		{
			int StarCount = Mathf.Max(1, Mathf.Min(stageInfoStars.Length, mapDB.BattleLevel - 1));
			
			if(gameObject.activeInHierarchy == true)
			{
				// Stopping by name first keeps two score animations from running at once;
				// StopCoroutine with a string only stops coroutines that were started by name.
				StopCoroutine("ScoreAnimation");
				Coroutine co = StartCoroutine("ScoreAnimation");
			}

			stageDescLabel.text = AbstractSingleton<GameDB>.Instance.GetText(mapDB.StageDescID);
			int myClass = Network.Instance.GetMyInfo().byClass;
			SetHeroImage(mapDB.GetHeroList(myClass), mapDB.GetMeonList());

			bool isFirstClearMission = false;
			GameDB.PC_Status player;
			if (true == AbstractSingleton<GameDB>.Instance.GetData(Network.Instance.GetMyInfo().byClass, out player, false))
			{
				GameDB.Achievement achieveDB;
				// If the stage's achievement for this class at index 3 pays "DIA", the badge shows
				// its value; otherwise it shows "+0".
				if (true == AbstractSingleton<GameDB>.Instance.GetAchievement(shownStageID, player.Class, 3, out achieveDB))
				{
					if (achieveDB.Reward_Type.Equals("DIA"))
					{
						isFirstClearMission = true;
						// 첫 클리어 미션 다이아 보상
						rewardPanel.FindChild("sprite_p_badge/01_text_normal/number_dia_label").GetComponent<UILabel>().text = string.Format("+{0}", achieveDB.Reward_Value);
					}
				}

				if (false == isFirstClearMission)
				{
					// 첫 클리어 미션 다이아 보상 없음.
					rewardPanel.FindChild("sprite_p_badge/01_text_normal/number_dia_label").GetComponent<UILabel>().text = string.Format("+{0}", 0);
				}
			}

			SetPVExpectedRewardForUI();

			RefreshTicketNum();

			firstRoomClearMissionObject.SetActive(mapDB.ShowFirstRoomClearMission());
		}
		
		int score = 0;
		int clearStar = 0;
		int clearRate = 0;
		string clearTimeText = string.Empty;

		// A score record with stageid 0 means no past play, so the zero and empty defaults are
		// shown.
		if (0 != shownStageScoreData.stageid)
		{
			score = (int)shownStageScoreData.score;
			clearStar = mapDB.GetStar(shownStageScoreData.score);
			clearRate = (int)shownStageScoreData.clearRate;

			// The clear time in seconds is split into minutes and seconds: 135 gives 2 and 15.
			int minute = Mathf.FloorToInt(shownStageScoreData.clearTime / 60);
			int second = (int)shownStageScoreData.clearTime - minute * 60;
			clearTimeText = string.Format(GameDB.GetLocalizedString("UI_TOXIC_ARENA_CLEAR_TIME"), minute, second);
		}

		scoreLabel.text		= score.ToString();
		clearRateLabel.text		= string.Format(Defines.GetTextFromUiTextTable("UI4_NUM"), clearRate);
		
		// The percentage becomes a bar fill from 0 to 1: 75 gives 0.75.
		float f = (float)clearRate / 100;
		
		if (float.IsNaN(f))
			f = 0.0f;
		
		clearRateBarSprite.fillAmount = f;

		string[] clear_str = AbstractSingleton<GameDB>.Instance.GetClearText(shownStageID);
		int second_str = 0;
		// The third part is parsed as an integer, and 0 is used if parsing fails; the three parts
		// are then joined with no separators.
		bool resultParseInt = int.TryParse(clear_str[2], out second_str);
		string total_str = string.Format("{0}{1}{2}", clear_str[0], clear_str[1], second_str);
		clearTextLabel.text	= total_str;
		
		// 다시 도전 클리어 시간 텍스트 표기
		clearTimeLabel.text = clearTimeText;

		// 클리어 횟수 1회 이상일 때.
		for (int i = 0; i < stageInfoStars.Length; ++i)
		{
			// Only the first clearStar stars are shown: with 2 of 3, the first two get scale one
			// and the third gets zero.
			if (i < clearStar)
			{
				stageInfoStars[i].localScale = Vector3.one;
			}
			else 
			{
				stageInfoStars[i].localScale = Vector3.zero;
			}
		}
	}
}
