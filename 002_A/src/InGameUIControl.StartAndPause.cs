/*
 * 게임플레이 UI를 컨트롤 함
 * 플레이어 상태 표시
 * */

using UnityEngine;

public partial class InGameUIControl : AbstractGlobalInstance<InGameUIControl> {
	
	void SetRevivalPopupText( string text )
	{
		c57a61768cc2b1ae1d81f91a16b703303.transform.FindChild("pText").GetComponent<UILabel>().text = text;
	}
	
	void ResetRevivalPopupText(){
		
		bool targeting = false;
		
		// Targeting is an out parameter; when true the price comes from fixed strings rather than
		// shop data.
		int price = cc65088133ed4b2a85ec60f38e3984f1d.CalculateRevivalPrice(out targeting);
		
		AbstractSingleton<Logger>.Instance.DE_LOG("==============================reset revival cost, revivalcost : " + price + " targeting : " + targeting);
		
		string priceValue = string.Empty;
		
		
		//turtle gem, full heart
		if(targeting)
		{
			c363f376c1775fbbf66924f38b138c304.text = AbstractSingleton<GameDB>.Instance.GetText((int)STRING_INDEX.TURTLE_PRICE_TEXT);
			priceValue = AbstractSingleton<GameDB>.Instance.GetText((int)STRING_INDEX.TURTLE_PRICE_VALUE);
		}
		else
		{
			// The revival price from the mission manager selects the token shop entry for the
			// in-game shop.
			GameDB.SShopData data = AbstractSingleton<GameDB>.Instance.GetShopData((int)ECASH_SHOP_ITEM.TOKEN, price,(int)SHOP_TYPE.INGAME);
			Currency mainCur = (Currency)data.PriceType;
			
			c363f376c1775fbbf66924f38b138c304.text = string.Format(CONST_STRING.CONTINUE_SHOP_PRICE_LABEL_FORMAT, data.Price);
			
			priceValue = string.Format(AbstractSingleton<GameDB>.Instance.GetText((int)STRING_INDEX.CONTINUE_PRICE_VALUE), data.Price);
		}
		
		GameDB db = AbstractSingleton<GameDB>.Instance;
		int stringindex;
		// A time-over finish uses its own notice; every other reason uses the revival notice.
		if(cc65088133ed4b2a85ec60f38e3984f1d.reason == MissionManager.FinishReason.TIME_OVER)
			stringindex = (int)STRING_INDEX.CONTINUE_TIMEOVER;
		else
            stringindex = (int)STRING_INDEX.CONTINUE_REVIVAL_NOTICE;
		
		// The message is built from the notice, the price text, the price value and the closing
		// text, in that order.
		SetRevivalPopupText( db.GetText( stringindex ) +
		                    AbstractSingleton<GameDB>.Instance.GetText((int)STRING_INDEX.CONTINUE_PRICE_TEXT) +
		                    priceValue +
		                    AbstractSingleton<GameDB>.Instance.GetText((int)STRING_INDEX.CONTINUE_PRICE_TEXT_2)
		                    );
	}
	
	void Start() {

		// Stores the current full-screen size into the two fields before any UI is built.
		UI_SpriteFillFullScreen.GetCurrentFullScreenSize(out cbaef289bccd9885d87b4b1cec264692f, out cdf247072659403a6d91176742e939b71);

		if( cc65088133ed4b2a85ec60f38e3984f1d.isArenaMode() )
		{
			//transform.parent = Camera GUI
			UnityEngine.GameObject Tmp;
			// In arena mode the battle UI is created under UI_Position, pushed one unit forward on
			// z, at unit scale.
			Tmp = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_INGAME_ARENABATTLE_UI, typeof(GameObject), true)) as UnityEngine.GameObject;
			Tmp.transform.parent = this.transform.FindChild("UI_Position");
			Tmp.transform.localPosition = new Vector3(0.0f,0.0f,1.0f);
			Tmp.transform.localScale = Vector3.one;
				
			c960081273863f260b1c408ab452df061 = Tmp.GetComponent<InGameArenaBattleUI>();
			
			// Player info is filled only when a PvP target exists; both HP gauges start full.
			if( AbstractSingleton<MainManager>.Instance.PvPTarget != null)
			{
				//set player info
				Player targetInfo = AbstractSingleton<MainManager>.Instance.PvPTarget;
				SetArenaPlayerHpGage(true, 1.0f);
				
                GameDB.PC_Status PCStatus;
                AbstractSingleton<GameDB>.Instance.GetData(targetInfo.byClass, out PCStatus);
				c960081273863f260b1c408ab452df061.SetPlayerInfo(false, targetInfo.accountname, targetInfo.level, PCStatus.Class);
				
				Player MyInfo = Network.Instance.GetMyInfo();
				
				
				//set my info
				SetArenaPlayerHpGage(false, 1.0f);
				
                AbstractSingleton<GameDB>.Instance.GetData(MyInfo.byClass, out PCStatus);
                c960081273863f260b1c408ab452df061.SetPlayerInfo(true, MyInfo.accountname, MyInfo.level, PCStatus.Class);
			}
		}
		else
		{
			SetInGameRankPlayer1Hp(1.0f);
			
			Player info = Network.Instance.GetMyInfo();

			cea656e8160e8b287346ae6eeb11bbda5.SetLevel(info.level);
			
	        //경험치에 따른 정보 갱신
	        int curExp = GetPlayerLevelUpNextNeedExp(Definitions.IsAvatar(info.byClass) == true, info.level, info.exp);
	        int nextExp = GetPlayerLevelUpNeedExp(Definitions.IsAvatar(info.byClass) == true, info.level);
	        
			cea656e8160e8b287346ae6eeb11bbda5.SetExpGaugeRatio(((float)curExp / (float)nextExp));
			
			//get class name
			GameDB.PC_Status PCStatus;
			
			// The class name is set only if the status lookup succeeds.
			if( AbstractSingleton<GameDB>.Instance.GetData(info.byClass, out PCStatus, true) )
			{
				cea656e8160e8b287346ae6eeb11bbda5.SetClass(PCStatus.Class);
			}

			// The HUD panel stays hidden when the UI state is HIDE_ALL.
			if( tutorialState != UI_STATE.HIDE_ALL )
				cea656e8160e8b287346ae6eeb11bbda5.gameObject.SetActive(true);
		}

		ResetScaleAnimation(ScaleAnimTarget.PAUSE_POPUP);
		ResetScaleAnimation(ScaleAnimTarget.GAME_OVER_POPUP);
		
		if( cc65088133ed4b2a85ec60f38e3984f1d != null && cc65088133ed4b2a85ec60f38e3984f1d.IsStageActive() )
		{
			// In an active stage a TUTORIAL_INVALID packet calls OnRelocateTutorialChatting on
			// this object; otherwise the chat UI is turned off.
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
		return Network.Instance.IsAlreadyEnteredStage(cc65088133ed4b2a85ec60f38e3984f1d.mapID);
	}

	public UnityEngine.GameObject GetGUIObject( MainGUI gui )
	{
		return c215b1f09b19459e0a9adafbd9624095a[(int)gui];
	}

	void MakeMainGUIVisible( MainGUI gui, bool visible )
	{
		if( visible )
		{
			// Showing one main GUI hides all the others; hiding affects only that one.
			for( int i = 0; i < (int)MainGUI.MAX; i+=1 )
			{
				c215b1f09b19459e0a9adafbd9624095a[i].SetActive( i == (int)gui );
			}
		}
		else
		{
			c215b1f09b19459e0a9adafbd9624095a[(int)gui].SetActive(false);
		}
	}
	
	public void SetShowDebugMenu( bool isShow )
	{
		AbstractSingleton<Logger>.Instance.DE_LOG(" 여기까지 들어오나 : " +isShow);
	}
	
	public void ShowResult( bool show )
	{	
		this.cb9b7374b62312705cfc1230886ad8fab.SetActive(show);
		
		c022d19b062a4f57aaf24f91358cf478b.SetActive(show);
		c663373ea94a902fbfe0cac772879de11.SetActive(show);
		
		MakeMainGUIVisible(MainGUI.MAIN_RESULT,show);
		
		if(show)
			ResetRevivalPopupText();
		
		// Showing or hiding the result destroys the pause and game-over popups, so this may run
		// only once per scene, or FindChild returns null.
		Destroy((this.gameObject.transform.FindChild("UI_Position/Pause Popup")).gameObject);
		Destroy((this.gameObject.transform.FindChild("UI_Position/Game_Over Popup")).gameObject);
		
	}
	public void SetShowMain( bool show )
	{
		MakeMainGUIVisible(MainGUI.MAIN_HUD,show);
		
		if(show)
		{
			AbstractGlobalInstanceWithMission<StageObject>.GetGlobalInstance().PlayBGM();
		}
        if (show)
        {
            // The extra HUD element is shown only on non-targeting stages and is never hidden
            // here.
            if (!cc65088133ed4b2a85ec60f38e3984f1d.c_Is_Targeting_Stage())
            {
                c76fa2c04ff5b8d9ec52a39e00b7d96f4.gameObject.SetActive(true);
            }
        }
    }

	public void SetShowAIM(bool show)//AIM = Ask Input Method
	{
		ca18365c4b6d64795f4f5df525684b8e6.SetActive(show);
	}

	public void SetArenaTimer(bool isTarget, string value )
	{		
		// Arena calls do nothing outside arena mode, where the battle UI was never created.
		if( null == c960081273863f260b1c408ab452df061 ) return;
		
		c960081273863f260b1c408ab452df061.SetArenaTimer( isTarget, value );
	}
	
	public void SetArenaPlayerHpGage(bool isTarget, float value )
	{		
		if( null == c960081273863f260b1c408ab452df061 ) return;
		
		c960081273863f260b1c408ab452df061.SetHPRatio(!isTarget, value);
	}

	//Player1
	public void SetInGameRankHp(string Player1Hp)
	{	
		cea656e8160e8b287346ae6eeb11bbda5.SetHpText(Player1Hp);
	}

	public void SetInGameRankPlayer1Hp(float value)
	{
		cea656e8160e8b287346ae6eeb11bbda5.SetHpGaugeRatio(value, true);
		
		float WARN_SCREEN_SHOW_HP_THRESHOLD = 0.1f;
		
		// Below 10% HP the warning overlay fades in; at exactly 10% it is hidden by the else
		// branch.
		if(value < WARN_SCREEN_SHOW_HP_THRESHOLD ) //10% = 0.1
		{
			float LMIT_WARN_SCREEN_EFFECT_ALPHA = 0.6f;
			float MAX_WARN_SCREEN_EFFECT_ALPHA = 1;
			
			// Alpha scales from 1.0 at 0 HP down to 0.4 just under the threshold, e.g. value 0.05
			// gives 1 - 0.6 * 0.5 = 0.7.
			float alpha = MAX_WARN_SCREEN_EFFECT_ALPHA - LMIT_WARN_SCREEN_EFFECT_ALPHA * (value /WARN_SCREEN_SHOW_HP_THRESHOLD);
			// Clamps to 1 so a negative HP ratio cannot push the overlay above full opacity.
			alpha = Mathf.Min(MAX_WARN_SCREEN_EFFECT_ALPHA, alpha);
			
			SetWarningScreenEffectAlpha(alpha);
		}
		else
		{
			// Hiding moves the overlay off screen and shrinks it as well as disabling the tween,
			// so it cannot stay visible at its last alpha.
			c22fad95aa0a679e5e475c3b311aa8a8b.transform.localPosition = UI_HIDE_POS;
			c22fad95aa0a679e5e475c3b311aa8a8b.transform.localScale = Vector3.one * 0.01f;
			c22fad95aa0a679e5e475c3b311aa8a8b.enabled = false;
		}
	}

	public void SetWarningScreenEffectAlpha(float alpha = 0) {	// alpha 0 hide
		
		c22fad95aa0a679e5e475c3b311aa8a8b.transform.localPosition = Vector3.zero;
		c22fad95aa0a679e5e475c3b311aa8a8b.transform.localScale = Vector3.one;
		
		float DEFALUT_WARN_SCREEN_EFFECT_ALPHA = 1;
		float DEFALUT_WARN_SCREEN_EFFECT_ALPHA_LOOP = 0.8f;
		
		// The tween loops between the full alpha and 80% of it, e.g. alpha 0.7 gives from 0.7 to
		// 0.56; alpha 0 hides the overlay.
		c22fad95aa0a679e5e475c3b311aa8a8b.from = DEFALUT_WARN_SCREEN_EFFECT_ALPHA * alpha;
		c22fad95aa0a679e5e475c3b311aa8a8b.to = DEFALUT_WARN_SCREEN_EFFECT_ALPHA_LOOP * alpha;
		c22fad95aa0a679e5e475c3b311aa8a8b.enabled = true;
	}

	public void SetPlayerLevel(int level)
	{
		cea656e8160e8b287346ae6eeb11bbda5.SetLevel(level);
	}
	
	//Touch event
	public void TouchPause(UnityEngine.GameObject sender)
	{
        // An open popup takes the back press first and swallows it.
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
            bool returnvalue = tRetICPtr.ProcessBack();
			
			// A back press the result screen does not handle counts toward quitting and asks for
			// quit confirmation after one second.
			if( returnvalue==false )
			{
				cf7e830619a9bd3cb6ebd659e5b031cb7 += 1;
				// Invoke calls by name with no arguments, so a parameterless wrapper is invoked.
				base.Invoke("AskForQuitGameDelayed",1);
			}
			else
			{
				// Any back press the result screen handles resets the count, so only three
				// unhandled presses in a row go home.
				cf7e830619a9bd3cb6ebd659e5b031cb7 = 0;
			}
			// Going home also depends on the count being cleared elsewhere via
			// ResetTouchBackCount.
			if(cf7e830619a9bd3cb6ebd659e5b031cb7 >= 3)
				TouchHomeButton(null);
        }
        else
        {
            if (null != c57a61768cc2b1ae1d81f91a16b703303)
            {
                // Back is routed to the revival check while the revival popup object exists but is
                // inactive; no other handler runs after it.
                if (c57a61768cc2b1ae1d81f91a16b703303.activeInHierarchy == false)
                {
                    CheckCancelRevival();
                    return;
                }
            }
			if (null != ca2ed02dd376799c86bebec6b918c9016)
			{
				if(ca2ed02dd376799c86bebec6b918c9016.gameObject.activeInHierarchy == true)
				{
					// The stage ready popup is closed only if it has not already started closing.
					if(ca2ed02dd376799c86bebec6b918c9016.CheckStageReadyClosed() == false)
						ca2ed02dd376799c86bebec6b918c9016.TouchClose(null);
				}
			}
        }
	}
	
	public void ResetTouchBackCount()
	{
		cf7e830619a9bd3cb6ebd659e5b031cb7 = 0;
	}
	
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
		if( cc65088133ed4b2a85ec60f38e3984f1d.check_show_revive_check_popup() )
		{
            // The revival check popup is hidden before the exit message box is shown, so the two
            // never overlap.
            c215b1f09b19459e0a9adafbd9624095a[(int)MainGUI.POPUP_REVIVAL_CHECK].SetActive(false);

			string pMessage = AbstractSingleton<GameDB>.Instance.GetText((int)STRING_INDEX.IDS_TIMEANDCHAR_11);
			
			// The title differs when the current scene is the in-game scene; the body text is
			// replaced with another string as well.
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
			
			// Recording is paused while the exit confirmation is on screen.
			if( null != c73f0c50eec48fd98a24be67c6a4f4ea8 )
				c73f0c50eec48fd98a24be67c6a4f4ea8.GetComponent<RecordingUIControl>().TouchPause(null);
		}
		else
		{
			// When no revival check is due, the back press reopens the revival check popup.
			c215b1f09b19459e0a9adafbd9624095a[(int)MainGUI.POPUP_REVIVAL_CHECK].SetActive(true);
		}		
    }

	public void ExitStageCallback(bool result)
	{	
		// Both answers run CheckCancelRevival first; only the lobby choice then leaves the stage.
		if(result) //true - to lobby
		{
			CheckCancelRevival();
			
			if(cc65088133ed4b2a85ec60f38e3984f1d != null && cc65088133ed4b2a85ec60f38e3984f1d.CanExitStage())
			{
				// When the stage allows exiting, it finishes through the mission flow with
				// QUIT_STAGE; otherwise the partner list is refreshed and the game goes straight
				// to the lobby.
				cc65088133ed4b2a85ec60f38e3984f1d.SetForceStageFinished(true, MissionManager.FinishReason.QUIT_STAGE, null);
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
			// Going to the background during unpaused play brings up the revival or exit check, so
			// play does not continue unattended.
			if(cc65088133ed4b2a85ec60f38e3984f1d != null && !cc65088133ed4b2a85ec60f38e3984f1d.isPaused)
				CheckCancelRevival();
		}
	}
	
	public void TouchAutoToggle(UnityEngine.GameObject sender)
    {
        //turtle tutorial will not active auto toggle

        if (SceneDialogue.CheckIsExistDialogue(cc65088133ed4b2a85ec60f38e3984f1d.mapID, null))
        {
            return;
        }


        if (null == sender)
            return;  
		
		// The saved preference and the live auto-play state are both set from the same toggle
		// value.
		AbstractSingleton<Preference>.Instance.AutoPlayOn(c190126772efd92b1141d87b9c97ebeec == true);
		
		AbstractSingleton<Logger>.Instance.DE_LOG("isAutoPlay " + (c190126772efd92b1141d87b9c97ebeec == true));
		
		SetAutoPlay( c190126772efd92b1141d87b9c97ebeec == true );
    }
}
