/*
 * 게임플레이 UI를 컨트롤 함
 * 플레이어 상태 표시
 * */

using UnityEngine;

public partial class InGameUIControl : AbstractGlobalInstance<InGameUIControl> {
	
	void SetRevivalPopupText( string text )
	{
		// Looks up the child named "pText" on each call and replaces its label text, so the popup
		// must keep a child under that exact name.
		revivalPopupObj.transform.FindChild("pText").GetComponent<UILabel>().text = text;
	}
	
	void ResetRevivalPopupText(){
		
		bool targeting = false;
		
		// The stage computes both the price and the targeting flag; the flag picks which of the
		// two price texts below is shown, and the price is used only in the shop lookup of the
		// non-targeting branch.
		int price = currentStage.CalculateRevivalPrice(out targeting);
		
		AbstractSingleton<Logger>.Instance.DE_LOG("==============================reset revival cost, revivalcost : " + price + " targeting : " + targeting);
		
		string priceValue = string.Empty;
		
		
		//turtle gem, full heart
		if(targeting)
		{
			revivalPriceLabel.text = AbstractSingleton<GameDB>.Instance.GetText((int)STRING_INDEX.TURTLE_PRICE_TEXT);
			priceValue = AbstractSingleton<GameDB>.Instance.GetText((int)STRING_INDEX.TURTLE_PRICE_VALUE);
		}
		else
		{
			// The shop entry is found by the token item, the stage's price and the in-game shop
			// type, and its own Price is what gets displayed, so the shown amount comes from shop
			// data rather than directly from the computed price.
			GameDB.SShopData data = AbstractSingleton<GameDB>.Instance.GetShopData((int)ECASH_SHOP_ITEM.TOKEN, price,(int)SHOP_TYPE.INGAME);
			Currency mainCur = (Currency)data.PriceType;
			
			revivalPriceLabel.text = string.Format(CONST_STRING.CONTINUE_SHOP_PRICE_LABEL_FORMAT, data.Price);
			
			priceValue = string.Format(AbstractSingleton<GameDB>.Instance.GetText((int)STRING_INDEX.CONTINUE_PRICE_VALUE), data.Price);
		}
		
		GameDB db = AbstractSingleton<GameDB>.Instance;
		int stringindex;
		// A time-over finish gets its own lead-in text; every other finish reason shares the
		// revival notice.
		if(currentStage.reason == MissionManager.FinishReason.TIME_OVER)
			stringindex = (int)STRING_INDEX.CONTINUE_TIMEOVER;
		else
            stringindex = (int)STRING_INDEX.CONTINUE_REVIVAL_NOTICE;
		
		// The four texts are joined with no separators, so any spacing or line breaks must already
		// be inside the stored strings.
		SetRevivalPopupText( db.GetText( stringindex ) +
		                    AbstractSingleton<GameDB>.Instance.GetText((int)STRING_INDEX.CONTINUE_PRICE_TEXT) +
		                    priceValue +
		                    AbstractSingleton<GameDB>.Instance.GetText((int)STRING_INDEX.CONTINUE_PRICE_TEXT_2)
		                    );
	}
	
	void Start() {

		// Fills the fullScreenWidth and fullScreenHeight fields before any panel is built.
		UI_SpriteFillFullScreen.GetCurrentFullScreenSize(out fullScreenWidth, out fullScreenHeight);

		// Arena mode builds a separate battle panel from a prefab; every other mode reuses
		// playerInfoBoard, so arenaBattlePanel stays null outside the arena.
		if( currentStage.isArenaMode() )
		{
			//transform.parent = Camera GUI
			UnityEngine.GameObject Tmp;
			Tmp = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_INGAME_ARENABATTLE_UI, typeof(GameObject), true)) as UnityEngine.GameObject;
			Tmp.transform.parent = this.transform.FindChild("UI_Position");
			// Position and scale are set after parenting, so the panel sits at the UI_Position
			// origin at its prefab scale whatever the parent's transform is.
			Tmp.transform.localPosition = new Vector3(0.0f,0.0f,1.0f);
			Tmp.transform.localScale = Vector3.one;
				
			arenaBattlePanel = Tmp.GetComponent<InGameArenaBattleUI>();
			
			// With no PvP target the panel is still created, but neither player's name, level,
			// class or HP gauge is filled in.
			if( AbstractSingleton<MainManager>.Instance.PvPTarget != null)
			{
				//set player info
				Player targetInfo = AbstractSingleton<MainManager>.Instance.PvPTarget;
				SetArenaPlayerHpGage(true, 1.0f);
				
                GameDB.PC_Status PCStatus;
                // The same PCStatus variable is filled again for the local player below; the
                // returned success value is not checked on either arena call, unlike the class
                // lookup in the non-arena branch.
                AbstractSingleton<GameDB>.Instance.GetData(targetInfo.byClass, out PCStatus);
				arenaBattlePanel.SetPlayerInfo(false, targetInfo.accountname, targetInfo.level, PCStatus.Class);
				
				Player MyInfo = Network.Instance.GetMyInfo();
				
				
				//set my info
				SetArenaPlayerHpGage(false, 1.0f);
				
                AbstractSingleton<GameDB>.Instance.GetData(MyInfo.byClass, out PCStatus);
                arenaBattlePanel.SetPlayerInfo(true, MyInfo.accountname, MyInfo.level, PCStatus.Class);
			}
		}
		else
		{
			// Full HP also takes the above-threshold branch, which hides the warning screen at
			// start.
			SetInGameRankPlayer1Hp(1.0f);
			
			Player info = Network.Instance.GetMyInfo();

			playerInfoBoard.SetLevel(info.level);
			
	        //경험치에 따른 정보 갱신
	        int curExp = GetPlayerLevelUpNextNeedExp(Definitions.IsAvatar(info.byClass) == true, info.level, info.exp);
	        int nextExp = GetPlayerLevelUpNeedExp(Definitions.IsAvatar(info.byClass) == true, info.level);
	        
			// Shows progress as a fraction of the current level: for example, 30 experience toward
			// a 120-point level gives a gauge of 0.25.
			playerInfoBoard.SetExpGaugeRatio(((float)curExp / (float)nextExp));
			
			//get class name
			GameDB.PC_Status PCStatus;
			
			if( AbstractSingleton<GameDB>.Instance.GetData(info.byClass, out PCStatus, true) )
			{
				playerInfoBoard.SetClass(PCStatus.Class);
			}

			// The board is activated only when the tutorial state is not HIDE_ALL.
			if( tutorialState != UI_STATE.HIDE_ALL )
				playerInfoBoard.gameObject.SetActive(true);
		}

		ResetScaleAnimation(ScaleAnimTarget.PAUSE_POPUP);
		ResetScaleAnimation(ScaleAnimTarget.GAME_OVER_POPUP);
		
		// In an active stage, a TUTORIAL_INVALID packet is routed by method name to
		// OnRelocateTutorialChatting on this object; otherwise the chatting UI is hidden.
		if( currentStage != null && currentStage.IsStageActive() )
		{
			const string CALLBACK_ON_RELOCATE_TUTORIAL_CHATTING = "OnRelocateTutorialChatting";
			CallbackHandler tCallbackHandler = new CallbackHandler(this.gameObject, CALLBACK_ON_RELOCATE_TUTORIAL_CHATTING, true);
			Network.Instance.SetPacketCallback(PROTOCOL.TUTORIAL_INVALID, tCallbackHandler);
		}
		else
		{
			this.transform.FindChild("ChattingUI").gameObject.SetActive(false);
		}
	}
	
	bool IsTutorialChattingPlaying()
	{
		return Network.Instance.IsAlreadyEnteredStage(currentStage.mapID);
	}

	public UnityEngine.GameObject GetGUIObject( MainGUI gui )
	{
		// Indexed by enum value, so mainGUIs must hold one entry per MainGUI value below MAX, in
		// enum order.
		return mainGUIs[(int)gui];
	}

	void MakeMainGUIVisible( MainGUI gui, bool visible )
	{
		if( visible )
		{
			// Showing one GUI hides every other one; hiding affects only the named GUI.
			for( int i = 0; i < (int)MainGUI.MAX; i+=1 )
			{
				mainGUIs[i].SetActive( i == (int)gui );
			}
		}
		else
		{
			mainGUIs[(int)gui].SetActive(false);
		}
	}
	
	public void SetShowDebugMenu( bool isShow )
	{
		AbstractSingleton<Logger>.Instance.DE_LOG(" 여기까지 들어오나 : " +isShow);
	}
	
	public void ShowResult( bool show )
	{	
		this.resultDim.SetActive(show);
		
		resultBG.SetActive(show);
		clearEffect.SetActive(show);
		
		MakeMainGUIVisible(MainGUI.MAIN_RESULT,show);
		
		// The revival text is recomputed only when the result is shown, so it reflects the stage's
		// current price and finish reason.
		if(show)
			ResetRevivalPopupText();
		
		// Both popups are destroyed on each call, whether show is true or false.
		Destroy((this.gameObject.transform.FindChild("UI_Position/Pause Popup")).gameObject);
		Destroy((this.gameObject.transform.FindChild("UI_Position/Game_Over Popup")).gameObject);
		
	}
	public void SetShowMain( bool show )
	{
		MakeMainGUIVisible(MainGUI.MAIN_HUD,show);
		
		if(show)
		{
			// Hiding neither stops the music nor deactivates stageUI; showing turns stageUI on
			// only for non-targeting stages.
			AbstractGlobalInstanceWithMission<StageObject>.GetGlobalInstance().PlayBGM();
		}
        if (show)
        {
            if (!currentStage.c_Is_Targeting_Stage())
            {
                stageUI.gameObject.SetActive(true);
            }
        }
    }

	public void SetShowAIM(bool show)//AIM = Ask Input Method
	{
		aimUI.SetActive(show);
	}

	public void SetArenaTimer(bool isTarget, string value )
	{		
		// Outside arena mode the panel is null, so timer and HP updates are ignored.
		if( null == arenaBattlePanel ) return;
		
		arenaBattlePanel.SetArenaTimer( isTarget, value );
	}
	
	public void SetArenaPlayerHpGage(bool isTarget, float value )
	{		
		if( null == arenaBattlePanel ) return;
		
		// The panel's flag is the inverse of isTarget: true here marks the opponent, and the panel
		// receives false.
		arenaBattlePanel.SetHPRatio(!isTarget, value);
	}

	//Player1
	public void SetInGameRankHp(string Player1Hp)
	{	
		playerInfoBoard.SetHpText(Player1Hp);
	}

	public void SetInGameRankPlayer1Hp(float value)
	{
		playerInfoBoard.SetHpGaugeRatio(value, true);
		
		float WARN_SCREEN_SHOW_HP_THRESHOLD = 0.1f;
		
		if(value < WARN_SCREEN_SHOW_HP_THRESHOLD ) //10% = 0.1
		{
			float LMIT_WARN_SCREEN_EFFECT_ALPHA = 0.6f;
			float MAX_WARN_SCREEN_EFFECT_ALPHA = 1;
			
			// Alpha rises as HP falls: at 0.05 it is 1 - 0.6 * 0.5 = 0.7, at 0 it is 1, and just
			// under 0.1 it is near 0.4; Min keeps negative HP from pushing it past 1.
			float alpha = MAX_WARN_SCREEN_EFFECT_ALPHA - LMIT_WARN_SCREEN_EFFECT_ALPHA * (value /WARN_SCREEN_SHOW_HP_THRESHOLD);
			alpha = Mathf.Min(MAX_WARN_SCREEN_EFFECT_ALPHA, alpha);
			
			SetWarningScreenEffectAlpha(alpha);
		}
		else
		{
			// At or above 10% the warning screen is moved off view, shrunk and disabled rather
			// than having its alpha set to zero.
			warningScreen.transform.localPosition = UI_HIDE_POS;
			warningScreen.transform.localScale = Vector3.one * 0.01f;
			warningScreen.enabled = false;
		}
	}

	public void SetWarningScreenEffectAlpha(float alpha = 0) {	// alpha 0 hide
		
		warningScreen.transform.localPosition = Vector3.zero;
		warningScreen.transform.localScale = Vector3.one;
		
		float DEFALUT_WARN_SCREEN_EFFECT_ALPHA = 1;
		float DEFALUT_WARN_SCREEN_EFFECT_ALPHA_LOOP = 0.8f;
		
		// The effect runs from alpha down to 0.8 of it: for 0.7 that is 0.7 to 0.56; alpha 0 still
		// places and enables the screen, only fully transparent.
		warningScreen.from = DEFALUT_WARN_SCREEN_EFFECT_ALPHA * alpha;
		warningScreen.to = DEFALUT_WARN_SCREEN_EFFECT_ALPHA_LOOP * alpha;
		warningScreen.enabled = true;
	}

	public void SetPlayerLevel(int level)
	{
		playerInfoBoard.SetLevel(level);
	}
	
	//Touch event
	public void TouchPause(UnityEngine.GameObject sender)
	{
        // A back touch closes the first open layer it finds: the fusion panel first, then the
        // result screen's own handling, then the revival and stage-ready popups.
        if (null != plasmaFusionUIControl)
        {
            if (plasmaFusionUIControl.gameObject.activeInHierarchy)
            {
                plasmaFusionUIControl.TouchClose(null);
                return;
            }
        }

        if( GetGUIObject(MainGUI.MAIN_RESULT).activeInHierarchy )
        {
            InGameResultUIControl tRetICPtr = GetGUIObject(MainGUI.MAIN_RESULT).GetComponent<InGameResultUIControl>();
            // False means the result screen did not handle the back; each such touch schedules a
            // quit confirmation one second later, and three unhandled touches in a row without a
            // reset go straight home.
            bool returnvalue = tRetICPtr.ProcessBack();
			
			if( returnvalue==false )
			{
				touchBackCount += 1;
				// Invoke calls by name with no arguments, so a parameterless wrapper is invoked.
				base.Invoke("AskForQuitGameDelayed",1);
			}
			else
			{
				touchBackCount = 0;
			}
			if(touchBackCount >= 3)
				TouchHomeButton(null);
        }
        else
        {
            if (null != revivalPopupObj)
            {
                // A revival popup that exists but is inactive starts the revival cancel check and
                // skips the stage-ready popup.
                if (revivalPopupObj.activeInHierarchy == false)
                {
                    CheckCancelRevival();
                    return;
                }
            }
			if (null != stageReadyPopup)
			{
				if(stageReadyPopup.gameObject.activeInHierarchy == true)
				{
					// The stage-ready popup is closed only if it is open and not already marked
					// closed.
					if(stageReadyPopup.CheckStageReadyClosed() == false)
						stageReadyPopup.TouchClose(null);
				}
			}
        }
	}
	
	public void ResetTouchBackCount()
	{
		touchBackCount = 0;
	}
	
	/// <summary>
	/// The argument is unused; the quit confirmation takes no data.
	/// </summary>
	void AskForQuitGame(object data)
	{
		AbstractSingleton<MainManager>.Instance.QuitApplicationConfirm(true);
	}
	
	private void AskForQuitGameDelayed()
	{
		AskForQuitGame(null);
	}
	
    public void CheckCancelRevival()
    {
        //부활진행.. 
		if( currentStage.check_show_revive_check_popup() )
		{
            // When the stage asks for the check, the revival-check GUI is hidden and a message
            // popup is shown instead; its answer goes to ConfirmAskingGameExit by method name.
            mainGUIs[(int)MainGUI.POPUP_REVIVAL_CHECK].SetActive(false);

			string pMessage = AbstractSingleton<GameDB>.Instance.GetText((int)STRING_INDEX.IDS_TIMEANDCHAR_11);
			
			// Inside the in-game scene both the title and the message text differ from the default
			// pair.
			if(Application.loadedLevelName == LOADING_SCENE._INGAME)
			{
				pMessage = AbstractSingleton<GameDB>.Instance.GetText((int)STRING_INDEX.IDS_TIMEANDCHAR_12);
				AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(AbstractSingleton<GameDB>.Instance.GetText((int)STRING_INDEX.IDS_TIMEANDCHAR_14),
				pMessage, true, this.gameObject, "ConfirmAskingGameExit", UIWidget.Pivot.Center, string.Empty,string.Empty,null,true);
			}
			else
			{
				AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(AbstractSingleton<GameDB>.Instance.GetText((int)STRING_INDEX.IDS_TIMEANDCHAR_13),
				pMessage, true, this.gameObject, "ConfirmAskingGameExit", UIWidget.Pivot.Center, string.Empty,string.Empty,null,true);
			}
			
			// Recording is paused while the exit question is on screen.
			if( null != recordingUI )
				recordingUI.GetComponent<RecordingUIControl>().TouchPause(null);
		}
		else
		{
			mainGUIs[(int)MainGUI.POPUP_REVIVAL_CHECK].SetActive(true);
		}		
    }

	public void ExitStageCallback(bool result)
	{	
		// Both answers run the revival cancel check first; only true goes on to leave the stage.
		if(result) //true - to lobby
		{
			CheckCancelRevival();
			
			// A stage that allows exiting is finished with a quit reason; otherwise the partner
			// list is refreshed and the game goes straight to the lobby.
			if(currentStage != null && currentStage.CanExitStage())
			{
				currentStage.SetForceStageFinished(true, MissionManager.FinishReason.QUIT_STAGE, null);
			}
			else
			{
				Network.Instance.SendPartnerListRefresh();
				AbstractSingleton<MainManager>.Instance.GameOverToLobby(true, 0);
			}
		}
		else
		{
			CheckCancelRevival();
		}
	}
	
	void OnApplicationPause(bool isPause)
	{
		if(isPause)
		{
			// Runs the check only when the stage is not already paused, so returning to a paused
			// game does not raise the popup again.
			if(currentStage != null && !currentStage.isPaused)
				CheckCancelRevival();
		}
	}
	
	public void TouchAutoToggle(UnityEngine.GameObject sender)
    {
        //turtle tutorial will not active auto toggle

        if (SceneDialogue.CheckIsExistDialogue(currentStage.mapID, null))
        {
            return;
        }


        // A null sender is ignored, so calling this from code with null changes nothing.
        if (null == sender)
            return;  
		
		// The current isAutoToggleOn value is stored and applied; this method does not flip it.
		AbstractSingleton<Preference>.Instance.AutoPlayOn(isAutoToggleOn == true);
		
		AbstractSingleton<Logger>.Instance.DE_LOG("isAutoPlay " + (isAutoToggleOn == true));
		
		SetAutoPlay( isAutoToggleOn == true );
    }
}
