/*
 * Handles the back key for the lobby and opens or closes its main panels (inventory, chatting,
 * partner, friend list), creating each panel from its prefab under this transform on first use.
 * BackKeyFunction checks popups and panels in a fixed order and closes only the first open one it
 * finds. The Show* methods share currentlyMainGUIShown: while one main panel is marked open,
 * requests to open another return without changes. Every Show* call ends in ChangeAllUIState, so
 * the HUD and the webcam progress icon follow the same show flag.
 */
using UnityEngine;

public partial class LobbyUIControl : AbstractGlobalInstance<LobbyUIControl>
{
    #region BACKKEY_OVERRIDE

    /// <summary>
    /// Returns true when the key was consumed and false only through the base call at the end.
    /// Because each branch returns, the order below decides which UI a single press closes.
    /// </summary>
    public override bool BackKeyFunction()
    {
        // In FRIEND, ARENA and DUNGEON lobbies the key only clears the click block and is
        // consumed, so none of the checks below run in those scenes.
        if( SceneType.FRIEND == lobbyType )
        {
            SetClickBlock( false , false , false );
            return true;
        }
        else if( SceneType.ARENA == lobbyType )
        {
            SetClickBlock( false , false , false );
            return true;
        }
        else if( SceneType.DUNGEON == lobbyType )
        {
            SetClickBlock( false , false , false );
            return true;
        }

		// Sale, attendance and event popups are checked before any panel, so a popup shown over a
		// panel closes first.
		if( null != this.limitedSalePopup )
		{
			if( this.limitedSalePopup.IsShown() )
			{
				this.limitedSalePopup.TouchCloseButton();
                return true;
			}
		}

		if( null != this.packageSalePopup )
		{
			if( this.packageSalePopup.IsShown() )
			{
				this.packageSalePopup.TouchCloseButton();
                return true;
			}
		}

		if( null != this.attendancePopup )
		{
			if( this.attendancePopup.IsShown() )
			{
				this.attendancePopup.TouchClose(null);
                return true;
			}
		}

		if( null != this.eventPopup )
		{
			if( this.eventPopup.IsShown() )
			{
				this.eventPopup.TouchClose();
                return true;
			}
		}

		// While plasma fusion is on its HOME scene, its UI gets the key and the press is consumed
		// whatever that call returns, even when the UI instance is null.
		PlasmaFusion plasmaFusion = PlasmaFusion.GetGlobalInstance();
		if( null != plasmaFusion &&
			PlasmaFusion.SceneType.HOME == plasmaFusion.currentScene )
		{
			PlasmaFusionUIControl ui = PlasmaFusionUIControl.GetGlobalInstance();
			if( null != ui )
			{
                bool retvalue = ui.BackKeyFunction();
			}

			return true;
		}

		// During the tutorial the key is swallowed and nothing closes.
		if( OnTutorialScene() )
        {
			return true;
		}

		// Each panel may handle the key itself first, for example to close an inner view. The
		// whole panel is closed only when its own BackKeyFunction returns false.
		if( null != this.inventoryUIControl )
		{
			if( this.inventoryUIControl.gameObject.activeInHierarchy )
			{
				AbstractSingleton<Logger>.Instance.DE_LOG( "BACKKEY_OVERRIDE" );

				if( !this.inventoryUIControl.BackKeyFunction() )
				{
					this.inventoryUIControl.SetShow( false );
				}

				return true;
			}
		}

		if( null != this.partnerUIControl )
		{
			if( this.partnerUIControl.gameObject.activeInHierarchy )
			{
				AbstractSingleton<Logger>.Instance.DE_LOG( "BACKKEY_OVERRIDE" );
				if( !this.partnerUIControl.BackKeyFunction() )
				{
					this.partnerUIControl.TouchRootUICloseButton(null);
				}

				return true;
			}
		}

		if( null != this.friendListUIControl )
		{
			if( this.friendListUIControl.gameObject.activeInHierarchy )
			{
				AbstractSingleton<Logger>.Instance.DE_LOG( "BACKKEY_OVERRIDE" );
				if( !this.friendListUIControl.BackKeyFunction() )
				{
					this.friendListUIControl.TouchCloseButton(null);
				}

				return true;
			}
		}

		if( null != this.mailBoxUIControl )
		{
			if( this.mailBoxUIControl.gameObject.activeInHierarchy )
			{
				AbstractSingleton<Logger>.Instance.DE_LOG( "BACKKEY_OVERRIDE" );
				if( !this.mailBoxUIControl.BackKeyFunction() )
				{
					this.mailBoxUIControl.TouchCloseButton(null);
				}

				return true;
			}
		}

		if( null != this.earthUIObject )
		{
			if( this.earthUIObject.activeInHierarchy )
			{
				// The EarthUIControl is looked up among the children once and cached for later
				// presses.
				if( null == this.m_earthUIControl )
				{
					this.m_earthUIControl = this.earthUIObject.GetComponentInChildren<EarthUIControl>();
				}

				if( !this.m_earthUIControl.BackKeyFunction() )
				{
					this.ShowEarth( false );
				}

				return true;
			}
		}

		if( null != this.friendInfoUIControl )
		{
			if( this.friendInfoUIControl.gameObject.activeInHierarchy )
			{
				this.friendInfoUIControl.TouchClose(null);
				return true;
			}
		}

		if( null != this.chattingUIControl )
		{
			if( this.chattingUIControl.gameObject.activeInHierarchy )
			{
				this.chattingUIControl.TouchClose(null);
				return true;
			}
		}

		if( null != this.settingUI )
		{
			if( this.settingUI.activeInHierarchy )
			{
				// ClosePopup returning false means no inner popup was open, so cancel closes the
				// settings UI itself.
				if( !this.settingUI.GetComponent<SettingUIControl>().ClosePopup() )
				{
					this.settingUI.GetComponent<SettingUIControl>().TouchCancel(null);
				}

				return true;
			}
		}

		if( null != this.achievementUIControl )
		{
			if( this.achievementUIControl.gameObject.activeInHierarchy )
			{
				this.achievementUIControl.TouchCloseButton(null);
				return true;
			}
		}

		if( null != this.m_DungeonUnlimitedReadyUIControl )
		{
			if( this.m_DungeonUnlimitedReadyUIControl.gameObject.activeInHierarchy )
			{
				this.m_DungeonUnlimitedReadyUIControl.TouchCloseButton(null);
				return true;	
			}
		}

		if( null != this.arenaBattleReadyUIControl )
		{
			if( this.arenaBattleReadyUIControl.gameObject.activeInHierarchy )
			{
				this.arenaBattleReadyUIControl.TouchCloseButton(null);
				return true;
			}
		}
			
        if( null != stageFailGuidePopup )
        {
            if(stageFailGuidePopup.IsShown())
            {
                stageFailGuidePopup.CloseUI();
                return true;
            }
            
        }
		// Nothing open was found, so the base class decides.
		AbstractSingleton<Logger>.Instance.DE_LOG( "BACKKEY_OVERRIDE IGNORE" );
		return base.BackKeyFunction();
	}

    #endregion

	//-*************************************************************************
	//-Note
	//- LobbyUIControl 클래스 내부에 있는 모든 UI 의 열림 상태를 조정하는
	//- 함수는 이 함수를 사용해서 상태를 변경하도록 함.
	//- LobbyUIControl 클래스 내부에서 setActive() 를 call 해서 열린
	//- 일이 없는 UI 는 이 함수를 사용하지 않고 상태를 변경하도록 한다.
	//- 이유는 웹캡 을 호출하고 해제할 때 사용되는 함수가 이곳 하나만 설정
	//-해주어 관리가 원활하기 위함이다.
	void ChangeAllUIState( bool show )
	{
		// The HOME and LOBBY HUD calls receive the same flag the caller passed. In other lobby
		// types only the icon and the message box are affected.
		if( SceneType.HOME == lobbyType )
		{
			SetHomeLobbyInfoUI( show , DataMerge.IsOpen() );
			homeUIControl.ShowPlayerInfoUI( show );
		}
		else if( SceneType.LOBBY == lobbyType )
		{
			SetCrystalUI( show );
		}

		if( webCamProgressIcon != null )
		{
			// The webcam progress icon plays while the flag is true and stops when it is false.
			if( show )
			{
				webCamProgressIcon.Play();
			}
			else
			{
				webCamProgressIcon.Stop();
			}
		}

		// The top-center message box is hidden on every call, whichever way the flag goes.
		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().HideMessageBox(CommonGUIControl.MessageBox.TOP_CENTER); 
	}

	public bool AnyGUIShown()
	{
		// Reflects the flag written by the Show* methods. Opening sets it and closing clears it.
		return this.currentlyMainGUIShown;
	}

	//-Inventory
	private void InventoryLoadedCallback( Object resource )
	{
		if( null != resource )
		{
			if( null == this.inventoryUIControl )
			{
				GameObject obj = Instantiate( resource ) as GameObject;
				obj.transform.parent = this.transform;
				obj.transform.localScale = Vector3.one;
				// Every panel in this class is placed at the same local offset of -540 on y.
				obj.transform.localPosition = new Vector3( 0.0f , -540.0f , 0.0f );
				this.inventoryUIControl = obj.GetComponent<InventoryUIControl>();
				this.ShowInventoryBody( true );
			}
		}

		return;
	}

	private void ShowInventoryBody( bool show )
	{
		if( this.inventoryUIControl )
		{
			this.inventoryUIControl.gameObject.SetActive( show );

			if( show )
			{
				this.inventoryUIControl.SetShow( show );
				this.inventoryUIControl.InventoryShown();

				// showSkillPopup is a one-shot request. It opens the skill view once and is then
				// cleared, so later reopenings show the plain inventory.
				if( this.showSkillPopup )
				{
					this.inventoryUIControl.TouchSkillButton();
					this.showSkillPopup = false;
				}

				// The panel's close action calls CloseInventory by name, which routes back through
				// ShowInventory(false) and clears currentlyMainGUIShown.
				this.inventoryUIControl.SetCloseCallbackHandler( new CallbackHandler( this.gameObject , "CloseInventory" , false ) );
			}
		}
		// The sound plays on both opening and closing.
		AbstractSingleton<Sound>.Instance.PlayEffectSound( null , CONSTANTS.SOUND_DOCTOR_GUI_CLOSE , 0.5f );
		this.ChangeAllUIState( show == true );
	}

	public void CloseInventory( object data )
	{
		ShowInventory( false , false );
	}

	public void ShowInventory( bool show , bool showSkillPopup = false )
	{	
		// Only opening is blocked. For example, with the friend list open the flag is true, so
		// ShowInventory(true) returns without changes, while ShowInventory(false) still proceeds.
		if( true == this.currentlyMainGUIShown && show )
		{
			return;
		}

		if( SceneType.HOME != lobbyType )
		{
			return;
		}

		// Both flags are stored before any loading, so the skill request is still pending when the
		// callback shows the panel.
		this.showSkillPopup = showSkillPopup;
		this.currentlyMainGUIShown = show;

		if( null == this.inventoryUIControl )
		{
			// If the panel was never created, a close request has nothing further to do.
			if( show )
			{
				UnityEngine.Object inventoryUI = AbstractSingleton<ResourceManager>.Instance.Load( 
					CONSTANTS.PREFAB_INVENTORY_UI , 
					typeof(GameObject) , 
					true , 
					new CallbackHandler( gameObject , "InventoryLoadedCallback" , false ) );

				if( null != inventoryUI )
				{
					InventoryLoadedCallback( inventoryUI );
				}
			}
		}
		else
		{
			ShowInventoryBody( show );
		}
	}

	//-Chatting
	public void ShowChatting( bool show )
	{
		if( true == this.currentlyMainGUIShown && show )
		{
			return;
		}

		if( SceneType.HOME != lobbyType )
		{
			return;
		}

		this.currentlyMainGUIShown = show;

		if( null == this.chattingUIControl )
		{
			// This synchronous load creates the panel on the first call even when show is false.
			// In that case it is created and then deactivated.
			GameObject obj = Instantiate( AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_CHATTING_UI,typeof(GameObject), false , null) ) as GameObject;
			obj.transform.parent = this.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3( 0.0f , -540.0f , 0.0f );
			this.chattingUIControl = obj.GetComponent<ChattingUIControl>();
		}
		
		if( null != this.chattingUIControl )
		{
			this.chattingUIControl.gameObject.SetActive( show );
		}

		this.ChangeAllUIState( show );
	}

	public void InitServerListHandler()
	{
		// Only resets the server list state to INIT.
		this.serverListState = ServerListState.INIT;
	}

	//-USER PARTNER
	public void ShowUserPartner( bool show )
	{
		if( true == this.currentlyMainGUIShown && show )
		{
			return;
		}

		if( SceneType.HOME != lobbyType )
		{
			return;
		}

		this.currentlyMainGUIShown = show;

		if( null == this.partnerUIControl )
		{
			GameObject obj = Instantiate( AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_PARTNER_UI,typeof(GameObject), false , null) ) as GameObject;
			obj.transform.parent = this.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3( 0.0f , -540.0f , 0.0f );

			this.partnerUIControl = obj.GetComponent<PartnerUIControl>();
			// The new panel gets the lobby's player as its owner and starts inactive, so the
			// SetActive(show) call below alone controls its visibility.
			this.partnerUIControl.SetOwnerPlayer( this.playerInfo );
			obj.SetActive( false );
		}

		if( null != this.partnerUIControl )
		{
			// In the player's own lobby, opening first adjusts the partner battle slots. When that
			// reports a change, the power rank is refreshed before the panel appears.
			if( show && false == this.isFriendLobby )
			{
				if( Network.Instance.GetMyInfo().AdjustPartnerBattleSlot() )
				{
					OnUpdatedPowerRank();
				}
			}

			this.partnerUIControl.gameObject.SetActive( show );

			if( show )
			{
				this.partnerUIControl.RootUIShown();
            }

			if( false == this.isFriendLobby )
			{
				bool dialogue = SceneDialogue.CheckNotice( );
			}
		}

		AbstractSingleton<Sound>.Instance.PlayEffectSound( null , CONSTANTS.SOUND_DOCTOR_GUI_CLOSE , 0.5f );
		this.ChangeAllUIState( show == true );
	}

	public void SetFirstPopupWindow( INIT_WINDOW initWindowFlag , object initWindowParam = null )
	{
		// Only stores which window to open first and its optional argument. Nothing is opened
		// here.
		this.initWindowFlag = initWindowFlag;
		this.initWindowParam = initWindowParam;
	}

	//-USER FRIEND
	public void ShowFriendList( bool show , object initCamPos = null )
	{
		if( true == this.currentlyMainGUIShown && show )
		{
			return;
		}

		if( SceneType.HOME != lobbyType )
		{
			return;
		}

		this.currentlyMainGUIShown = show;
		AbstractSingleton<Logger>.Instance.DE_LOG( "FriendList :" + show );

		if( null == this.friendListUIControl )
		{
			GameObject obj = Instantiate( AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_FRIEND_LIST_UI,typeof(GameObject), false , null) ) as GameObject;
			obj.transform.parent = this.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3( 0.0f , -540.0f , 0.0f );
			this.friendListUIControl = obj.GetComponent<FriendListUIControl>();
		}

		if( null != this.friendListUIControl )
		{
			this.friendListUIControl.gameObject.SetActive( show );
			if( show )
			{
				// The optional camera position is passed to the friend list only when it is being
				// shown.
				this.friendListUIControl.FriendListShown( initCamPos );
			}
		}

		AbstractSingleton<Sound>.Instance.PlayEffectSound( null , CONSTANTS.SOUND_DOCTOR_GUI_CLOSE , 0.5f );
		this.ChangeAllUIState( show == true );
	}
};
