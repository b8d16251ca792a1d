/*
 * Drives the plasma fusion screen. It creates one sub-panel per doctor position from a prefab the
 * first time that position is used, parents it under this object, and keeps the reference for
 * reuse. It also keeps a separate upgrade overview panel. Show, close, back-key, position-reset
 * and refresh requests are routed to whichever of these panels is open, always checked in a fixed
 * order. The panels share the current doctor, the fusionUIShown flag and a "last line" banner.
 * Awake must run first because it finds the banner that toggleLastLine moves.
 */
using UnityEngine;

using LitJson;

public partial class PlasmaFusionUIControl : AbstractGlobalInstance <PlasmaFusionUIControl>
{
	/// <summary>
	/// Active only while the upgrade overview is open. ToggleAllDoctorGUI(true) shows it, and
	/// TouchDoctorIcon, CloseDoctorUI and ToggleAllDoctorGUI(false) hide it.
	/// </summary>
	public GameObject UpgradeButton;
	public UILabel UpgradeButtonLabel;
	
	/// <summary>
	/// Filled in Awake and replaced by Refresh. TouchDoctorIcon reads fusion_id from
	/// Network.Instance directly, not from this field.
	/// </summary>
	Player myUser;
	/// <summary>
	/// Starts inactive after Awake. MainUIShow activates it except in a friend's lobby, and
	/// MainUIHidden and HideAllUI deactivate it.
	/// </summary>
	GameObject thisBackground; // background animation process
	
	/// <summary>
	/// Each panel reference is null until first needed, then created once by TouchDoctorInstantiate
	/// and reused, so every use checks for null first. Position PROMOTION maps to the item upgrade
	/// panel and EXALT to the promotion panel.
	/// </summary>
	PlasmaProduceUIControl cachedProduceUIControl;
	PlasmaSmeltUIControl cachedSmeltUIControl;
	PlasmaUpgradeUIControl cachedUpgradeUIControl;
	PlasmaItemUpgradeUIContorl cachedItemUpgradeUIControl;
	PlasmaPromotionUIControl cachedPromotionUIControl;
	PlasmaGachaUIControl cachedGachaUIControl;
	
	/// <summary>
	/// Banner transform found in Awake. toggleLastLine moves it on or off screen rather than
	/// deactivating it.
	/// </summary>
	Transform lastLine;
	
	/// <summary>
	/// Set by TouchDoctorIcon and cleared by CloseDoctorUI and TouchDoctorUpgradeButton.
	/// TouchDoctorUpgradeButton does nothing while it is null.
	/// </summary>
	public Doctor currentUsingDoctor;
	public bool fusionUIShown;

	void Awake()
	{
		// Calls GetAvailableItemsByDoctor once per doctor id with HELMET and false. Nothing from
		// these calls is stored here, and a null id list skips the loop.
		myUser = Network.Instance.GetMyInfo();

		if( null != myUser.doctor_ids )
		{
			foreach( int doctorId in myUser.doctor_ids )
			{
				myUser.GetAvailableItemsByDoctor( doctorId, ItemPart.HELMET, false );
			}
		}
		
		// init objects
		thisBackground = transform.FindChild( "Background" ).gameObject;
		thisBackground.SetActive( false );

		UpgradeButtonLabel.text = GameDB.Instance.GetText( (int)TEXT.PLASMA_FUSION_GUI_UPGRADE_BUTTON );
		
		lastLine = transform.FindChild( "LastLine" );
		// The label text is set once here; toggleLastLine later overwrites it with the text
		// TouchDoctorIcon chooses.
		lastLine.FindChild( TOUCH_PANEL ).GetComponent<UILabel>().text = GameDB.Instance.GetText( (int)TEXT.PLASMA_DOCTOR_UPGRADE_CAN_UPGRADE );
		
		// Needs lastLine assigned above, since toggleLastLine dereferences it. Passing an empty
		// string hides both the label and the banner.
		toggleLastLine( false, string.Empty );
	}
	
	/// <summary>
	/// The background is forced inactive in a friend's lobby, but the child tweens are still driven
	/// with isShow either way.
	/// </summary>
	public void MainUIShow( bool isShow )
	{
		if( LobbyUIControl.GetGlobalInstance().isFriendLobby)
		{
			thisBackground.SetActive( false );
		}
		else
		{
			thisBackground.SetActive( true );
		}

		ToggleTweenPosition[] toggles = thisBackground.GetComponentsInChildren<ToggleTweenPosition>();
		for( int i = 0; i < toggles.Length; i++ )
		{
			ToggleTweenAlpha alphaTween = toggles[i].gameObject.GetComponent<ToggleTweenAlpha>();
			if( null != alphaTween )
			{
				// For each toggle that has an alpha tween, the alpha tween is changed before its
				// position tween.
				alphaTween.ChangeTo( isShow, false );
			}

			// "Show" is passed as the third argument only when hiding; when showing, an empty
			// string is passed.
			toggles[i].ChangeTo( isShow, gameObject, isShow ? string.Empty : "Show" );
		}
	}
	
	public void MainUIHidden()
	{
		AbstractSingleton<Logger>.Instance.DE_LOG( "MainUIHidden " + thisBackground.activeInHierarchy.ToString() );
		if(thisBackground.activeInHierarchy )
		{
			thisBackground.SetActive( false );	
		}
	}
	
	/// <summary>
	/// Closes every open doctor panel in this order: produce, smelt, item upgrade, promotion,
	/// gacha. If any CloseRootUI returns false, the method returns false at once. Panels already
	/// closed stay closed, and the later panels and this object stay as they are. The upgrade
	/// overview is closed last and its result is ignored. Only when all succeed are the backgrounds
	/// hidden and this object deactivated. Openness here is activeInHierarchy, not IsShown.
	/// </summary>
	public bool HideAllUI()
	{
		AbstractSingleton<Logger>.Instance.DE_LOG( "Hide All" );
		
		if( null != cachedProduceUIControl )
		{
			if( cachedProduceUIControl.gameObject.activeInHierarchy )
			{
				if( !cachedProduceUIControl.CloseRootUI( false, false ) )
				{
					return false;
				}
			}		
		}
		
		if( null != cachedSmeltUIControl )
		{
			if( cachedSmeltUIControl.gameObject.activeInHierarchy )
			{
				if( !cachedSmeltUIControl.CloseRootUI( false, true, false ) )
				{
					return false;
				}
			}
		}
		
		if( null != cachedItemUpgradeUIControl )
		{
			if( cachedItemUpgradeUIControl.gameObject.activeInHierarchy )
			{
				if( !cachedItemUpgradeUIControl.CloseRootUI( false, false, false ) )
				{
					return false;
				}
			}
		}
		
		if( null != cachedPromotionUIControl )
		{
			if( cachedPromotionUIControl.gameObject.activeInHierarchy )
			{
				if( !cachedPromotionUIControl.CloseRootUI( false, false, false ) )
				{
					return false;
				}
			}
		}

		if( null != cachedGachaUIControl )
		{
			if( cachedGachaUIControl.gameObject.activeInHierarchy )
			{
				if( !cachedGachaUIControl.CloseRootUI( false, false, false ) )
				{
					return false;
				}
			}
		}
		
		if( null != cachedUpgradeUIControl )
		{
			if( cachedUpgradeUIControl.gameObject.activeInHierarchy )
			{
				cachedUpgradeUIControl.CloseRootUI( false );
			}
		}
		
		PlasmaFusion.GetGlobalInstance().HideAllBackground();
		
		if( thisBackground.activeInHierarchy )
		{
			thisBackground.SetActive( false );
		}
		
		gameObject.SetActive( false );
		return true;
	}

	public GameObject TouchDoctorInstantiate( string doctorPrefabName )
	{
		// Only the upgrade overview prefab is shifted. For it, -160 is added to both x and y, so
		// the panel sits at (-85, -270, 800); any other prefab sits at (75, -110, 800).
		float additionalPos = 0.0f;
		if( doctorPrefabName == CONSTANTS.PREFAB_PLASMA_UPGRADE_UI )
		{
			additionalPos = - 160.0f;
		}

		GameObject doctorObject = GameObject.Instantiate( AbstractSingleton<ResourceManager>.Instance.Load( doctorPrefabName, typeof( GameObject ), false ) ) as GameObject;
		doctorObject.transform.parent = transform;
		doctorObject.transform.localScale = Vector3.one;
		doctorObject.transform.localPosition = new Vector3( 75.0f + additionalPos, -110.0f + additionalPos, 800 );
		// Created inactive. Callers activate it themselves before feeding it data.
		doctorObject.SetActive( false );
		return doctorObject;
	}
		
	/// <summary>
	/// Creates the panel for a position ahead of use without activating or showing it. It uses the
	/// same position-to-panel mapping as TouchDoctorIcon, and an unknown position only logs an
	/// error.
	/// </summary>
	public void TouchDoctorIconSearch( int positionID ) 
	{
		string doctorPrefabName = Doctor.ResourceName( positionID );
		
		int pos = positionID;
		
		switch( pos )
		{
			case (int)DoctorPosition.PRODUCE:
			if( null == cachedProduceUIControl )
			{
				cachedProduceUIControl = TouchDoctorInstantiate( doctorPrefabName ).GetComponent<PlasmaProduceUIControl>();
			}
			
			break;
			
			case (int)DoctorPosition.PROMOTION:
			if( null == cachedItemUpgradeUIControl )
			{
				cachedItemUpgradeUIControl = TouchDoctorInstantiate( doctorPrefabName ).GetComponent<PlasmaItemUpgradeUIContorl>();
			}
			
			break;
			
			case (int)DoctorPosition.SMELT:
			if( null == cachedSmeltUIControl )
			{
				cachedSmeltUIControl = TouchDoctorInstantiate( doctorPrefabName ).GetComponent<PlasmaSmeltUIControl>();
			}
			
			break;
			
			case (int)DoctorPosition.EXALT:
			if( null == cachedPromotionUIControl )
			{
				cachedPromotionUIControl = TouchDoctorInstantiate( doctorPrefabName ).GetComponent<PlasmaPromotionUIControl>();
			}
			
			break;
			
			case (int)DoctorPosition.GACHA:
			if( null == cachedGachaUIControl )
			{
				cachedGachaUIControl = TouchDoctorInstantiate( doctorPrefabName ).GetComponent<PlasmaGachaUIControl>();
			}
			break;

			default:
			AbstractSingleton<Logger>.Instance.LOG_ERROR( "Invalid doctor position: " + positionID );
			break;
		}
	}
	
	public void TouchDoctorIcon( int useDoctorId, Doctor doctorClass, CommonItem item = null, bool fromConsumption = false )
	{
		if( null != cachedUpgradeUIControl )
		{
			// While the upgrade overview is shown, touching a doctor icon does nothing at all, not
			// even hiding the upgrade button.
			if( cachedUpgradeUIControl.IsShown() )
			{
				return;
			}
		}
		
		PlasmaFusion.GetGlobalInstance().HideAllBackground();
		
		fusionUIShown = true;
		string lastLineText = string.Empty;
		
		currentUsingDoctor = doctorClass;
		
		GameDB.Plasma_Doctor t;
		// An unknown doctor id skips every panel and the banner and only logs an error; the
		// upgrade button is still hidden at the end.
		if( GameDB.Instance.GetData( useDoctorId, out t ) )
		{
			string doctorPrefabName = Doctor.ResourceName( t.Position );
			
			int pos = t.Position;
			
			GameDB.Plasma_Fusion fusionData;
			GameDB.Plasma_Doctor outData;
			switch( pos )
			{
				case (int)DoctorPosition.PRODUCE:
				if( null == cachedProduceUIControl )
				{
					cachedProduceUIControl = TouchDoctorInstantiate( doctorPrefabName ).GetComponent<PlasmaProduceUIControl>();
				}
					
				cachedProduceUIControl.gameObject.SetActive( true );
				
				// Each position case follows the same steps: create the panel if missing, activate
				// it, hand it the doctor id, item and fromConsumption flag, play that position's
				// sound, and pick the banner text.
				cachedProduceUIControl.SetDataByDoctorID( useDoctorId, fromConsumption );
				cachedProduceUIControl.ShowRootUI( true );
				AbstractSingleton<Sound>.Instance.PlayEffectSound( null, CONSTANTS.SOUND_DOCTOR_GUI_SHOW_1, 0.0f, CONSTANTS.SOUND_EFFECT_VOLUME );

				lastLineText = GameDB.Instance.GetText( (int)TEXT.PLASMA_DOCTOR_UPGRADE_CAN_UPGRADE );
				break;
				
				case (int)DoctorPosition.PROMOTION:
				if( null == cachedItemUpgradeUIControl )
				{
					cachedItemUpgradeUIControl = TouchDoctorInstantiate( doctorPrefabName ).GetComponent<PlasmaItemUpgradeUIContorl>();
				}
				
				cachedItemUpgradeUIControl.gameObject.SetActive( true );
				
				cachedItemUpgradeUIControl.StartPlasmaItemUpgradeUI( useDoctorId, item, fromConsumption );
				cachedItemUpgradeUIControl.ShowScrollUIForShow( true );
				AbstractSingleton<Sound>.Instance.PlayEffectSound( null, CONSTANTS.SOUND_DOCTOR_GUI_SHOW_2, 0.0f, CONSTANTS.SOUND_EFFECT_VOLUME );
				lastLineText = GameDB.Instance.GetText( (int)TEXT.PLASMA_DOCTOR_UPGRADE_CAN_UPGRADE );
				break;
				
				case (int)DoctorPosition.SMELT:
				if( null == cachedSmeltUIControl )
				{
					cachedSmeltUIControl = TouchDoctorInstantiate( doctorPrefabName ).GetComponent<PlasmaSmeltUIControl>();
				}
				
				cachedSmeltUIControl.gameObject.SetActive( true );
				
				cachedSmeltUIControl.ShowUI( useDoctorId, item, fromConsumption );
				cachedSmeltUIControl.EndMovingBGForShow();
				AbstractSingleton<Sound>.Instance.PlayEffectSound( null, CONSTANTS.SOUND_DOCTOR_GUI_SHOW_3, 0.0f, CONSTANTS.SOUND_EFFECT_VOLUME );

				lastLineText = GameDB.Instance.GetText( (int)TEXT.PLASMA_DOCTOR_UPGRADE_SMELT_STOP_INFO );
				break;
				
				case (int)DoctorPosition.EXALT:
				if( null == cachedPromotionUIControl )
				{
					cachedPromotionUIControl = TouchDoctorInstantiate( doctorPrefabName ).GetComponent<PlasmaPromotionUIControl>();
				}
				
				cachedPromotionUIControl.gameObject.SetActive( true );
				
				cachedPromotionUIControl.Show( useDoctorId, item, fromConsumption );
				cachedPromotionUIControl.EndMovingBGForShow();
				AbstractSingleton<Sound>.Instance.PlayEffectSound( null, CONSTANTS.SOUND_DOCTOR_GUI_SHOW_4, 0.0f, CONSTANTS.SOUND_EFFECT_VOLUME );
				// EXALT sets no banner text, so if the banner is shown below, it shows the frame
				// with its label hidden.
				break;
				
				case (int)DoctorPosition.GACHA:
				if( null == cachedGachaUIControl )
				{
					cachedGachaUIControl = TouchDoctorInstantiate( doctorPrefabName ).GetComponent<PlasmaGachaUIControl>();
				}
				
				cachedGachaUIControl.gameObject.SetActive( true );
				
				cachedGachaUIControl.OpenBox( useDoctorId, item, fromConsumption );
				cachedGachaUIControl.EndMovingBGForShow();
				AbstractSingleton<Sound>.Instance.PlayEffectSound( null, CONSTANTS.SOUND_DOCTOR_GUI_SHOW_5, 0.0f, CONSTANTS.SOUND_EFFECT_VOLUME );
				
				lastLineText = GameDB.Instance.GetText( (int)TEXT.PLASMA_DOCTOR_UPGRADE_CAN_UPGRADE );
				break;

				default:
				AbstractSingleton<Logger>.Instance.LOG_ERROR( "Invalid doctor position: " + t.Position );
				break;
			}
			
			// The banner is updated only when the player's fusion row, a non-zero NextID and that
			// next row all exist; otherwise it keeps its previous state. It is shown either way,
			// but the text appears only when the next level's P_Level is at most the fusion
			// P_Level. For example, next 3 against fusion 5 shows the text, while 6 against 5
			// shows only the frame.
			if( GameDB.Instance.GetData(Network.Instance.GetMyInfo().fusion_id, out fusionData ) )
			{
				if( t.NextID != 0 )
				{
					if( GameDB.Instance.GetData( t.NextID, out outData ) )
					{
						if( outData.P_Level <= fusionData.P_Level )
						{
							toggleLastLine( true, lastLineText );
						}
						else
						{
							toggleLastLine( true, string.Empty );
						}
					}
				}
			}
		}
		else
		{
			// Error: not found id
			AbstractSingleton<Logger>.Instance.LOG_ERROR( "No Data: " + useDoctorId );
		}
		
		
		UpgradeButton.SetActive( false );
	}
	
	/// <summary>
	/// GUI 닫기 버튼 터치
	/// </summary>
	public void CloseDoctorUI()
	{
		// Only resets the shared state, the banner and the upgrade button, and plays the close
		// sound; it does not close any panel itself.
		toggleLastLine( false, string.Empty );
		
		fusionUIShown = false;
		
		currentUsingDoctor = null;
		UpgradeButton.SetActive( false );
		
		AbstractSingleton<Sound>.Instance.PlayEffectSound( null, CONSTANTS.SOUND_DOCTOR_GUI_CLOSE, 0.0f, CONSTANTS.SOUND_EFFECT_VOLUME );
	}
	
	public void ToggleAllDoctorGUI( bool isShow = true, int upgradedDoctorIndex = 0 )
	{
		// In a friend's lobby this returns before anything changes, including fusionUIShown.
		if( LobbyUIControl.GetGlobalInstance().isFriendLobby)
		{
			return;
		}

		PlasmaFusion.GetGlobalInstance().HideAllBackground();
		fusionUIShown = isShow;
		// The overview is created even when the call is a hide, so the ShowRootUI(false) below
		// always has a target.
		if( null == cachedUpgradeUIControl )
		{
			cachedUpgradeUIControl = TouchDoctorInstantiate( CONSTANTS.PREFAB_PLASMA_UPGRADE_UI ).GetComponent<PlasmaUpgradeUIControl>();
		}
		
		if( isShow )
		{
			UpgradeButton.SetActive( true );
			cachedUpgradeUIControl.gameObject.SetActive( true );
			cachedUpgradeUIControl.ShowRootUI( true, upgradedDoctorIndex );
			PlasmaFusion.GetGlobalInstance().GUIShown( true );
		}
		else
		{
			UpgradeButton.SetActive( false );
			// Hiding leaves the overview's GameObject active and only calls ShowRootUI(false);
			// upgradedDoctorIndex is passed only when showing.
			cachedUpgradeUIControl.ShowRootUI( false );
			PlasmaFusion.GetGlobalInstance().UpgradeEffectShow( false );
		}
	}
	
	///
	/// 공용 인터페이스
	///
	public void ShowProduceCompletePopup( CommonItem item )
	{
		AbstractSingleton<Logger>.Instance.DE_LOG( "DoctorUpgrade : " + item.itemid.ToString() );
		// Each of these popup methods forwards its arguments unchanged to the common GUI control
		// held by MainManager.
		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowProduceCompletePopup( item );
	}
	
	public void ShowSmeltCompletePopup( CommonItem item, string smeltBeforeDesc = "" )
	{
		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowSmeltCompletePopup( item, smeltBeforeDesc );
	}
	
	public void ShowPromotionResultPopup( CommonItem item, string promotionBeforeDesc )
	{
		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowPromotionResultPopup( item, promotionBeforeDesc );
	}
	
	public void ShowUpgradeResultPopup( CommonItem item, string upgradeBeforeDesc, bool isSuccess )
	{
		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowUpgradeResultPopup( item, upgradeBeforeDesc, isSuccess );
	}
	
	public void ShowGachaBoxOpenResultPopup( int rewardType, int amount = 0, CommonItem item = null )
	{
		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGachaBoxOpenResultPopup( rewardType, amount, item );
	}
	
	public void TouchBackButton( GameObject sender)
	{
		// Handled exactly like the hardware back key; the returned flag is not used.
		bool isOnBackPressed = BackKeyFunction();
	}
	
	public void TouchUpgrade( GameObject sender )
	{
		AbstractSingleton<Logger>.Instance.DE_LOG( "TouchUpgrade" );
		
		// An open produce or smelt panel blocks the upgrade overview. The item upgrade, promotion
		// and gacha panels do not block it.
		if( null != cachedProduceUIControl )
		{
			if( cachedProduceUIControl.IsShown() )
			{
				return;
			}
		}
		
		if( null != cachedSmeltUIControl )
		{
			if( cachedSmeltUIControl.IsShown() )
			{
				return;
			}
		}
		
		// Opens the overview only when it is not already shown, using the default index 0.
		if( null == cachedUpgradeUIControl || !cachedUpgradeUIControl.IsShown() )
		{
			ToggleAllDoctorGUI();
		}
	}
	
	/// <summary>
	/// For every panel that is currently shown, finishes its move into the shown position. The
	/// upgrade overview uses its root-UI variant of that call.
	/// </summary>
	public void ResetPosition()
	{
		if( null != cachedItemUpgradeUIControl )
		{
			if( cachedItemUpgradeUIControl.IsShown() )
			{
				cachedItemUpgradeUIControl.EndMovingBGForShow();
			}
		}
		
		if( null != cachedSmeltUIControl )
		{
			if( cachedSmeltUIControl.IsShown() )
			{
				cachedSmeltUIControl.EndMovingBGForShow();
			}
		}
		
		if( null != cachedGachaUIControl )
		{
			if( cachedGachaUIControl.IsShown() )
			{
				cachedGachaUIControl.EndMovingBGForShow();
			}
		}
		
		if( null != cachedPromotionUIControl )
		{
			if( cachedPromotionUIControl.IsShown() )
			{
				cachedPromotionUIControl.EndMovingBGForShow();
			}
		}
		
		if( null != cachedUpgradeUIControl )
		{
			if( cachedUpgradeUIControl.IsShown() )
			{
				cachedUpgradeUIControl.EndMovingRootUIForShow();
			}
		}
		
	}
	
	void Update()
	{
	}
	
	public bool IsAnyGUIShown()
	{
		// True as soon as any of the six panels reports IsShown, checked in declaration order.
		if( null != cachedProduceUIControl )
		{
			if( cachedProduceUIControl.IsShown() )
				return true;
		}
		
		if( null != cachedSmeltUIControl )
		{
			if( cachedSmeltUIControl.IsShown() )
				return true;
		}
		
		if( null != cachedUpgradeUIControl )
		{
			if( cachedUpgradeUIControl.IsShown() )
				return true;
		}
			
		if( null != cachedItemUpgradeUIControl )
		{
			if( cachedItemUpgradeUIControl.IsShown() )
				return true;
		}
		
		if( null != cachedPromotionUIControl )
		{
			if( cachedPromotionUIControl.IsShown() )
				return true;
		}
		
		if( null != cachedGachaUIControl )
		{
			if( cachedGachaUIControl.IsShown() )
				return true;
		}
		
		return false;
	}
	
	public void ClosePopup()
	{
		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().CloseCompletePopup();
	}
	
	public void toggleLastLine( bool isShow, string doctorName = "" )
	{
		// With text, the label is recentred and its tween runs across the printed width. For
		// example, a 200-wide label tweens from -100 to 100, and the background becomes 300 wide.
		// printedSize is read after the text is assigned, so it measures the new text.
		if( !string.IsNullOrEmpty( doctorName ) )
		{
			lastLine.FindChild( TOUCH_PANEL ).localPosition = Vector3.zero;

			UILabel label = lastLine.FindChild( TOUCH_PANEL ).GetComponent<UILabel>();
			label.text = doctorName;
			
			TweenPosition doctorNameTween = lastLine.FindChild( TOUCH_PANEL + "_On" ).GetComponent<TweenPosition>();
			doctorNameTween.from = new Vector3( label.printedSize.x/-2, 0.0f, 0.0f );
			doctorNameTween.to = new Vector3( label.printedSize.x/2, 0.0f, 0.0f );
			doctorNameTween.Reset();
			
			doctorNameTween.Play();
			
			// Set BG width
			UISprite bgSprite = lastLine.FindChild( TOUCH_PANEL ).GetComponent<UISprite>();
			bgSprite.width = 100 + (int)label.printedSize.x;
		}
		else
		{
			// With null or empty text, only the label is moved off screen. The banner itself still
			// follows isShow, so (true, "") shows an empty frame.
			lastLine.FindChild( TOUCH_PANEL ).localPosition = InGameUIControl.UI_HIDE_POS;
		}

		lastLine.localPosition = ( isShow ? new Vector3( 270.0f, 140.0f, 0 ) : InGameUIControl.UI_HIDE_POS );
	}
	
	/// <summary>
	/// Closes only the first shown panel, in the order produce, smelt, item upgrade, promotion,
	/// gacha, and returns that panel's CloseRootUI result. The upgrade overview is not considered,
	/// and the result is false when nothing is shown.
	/// </summary>
	public bool CloseAllDoctorUI()
	{
		if( null != cachedProduceUIControl )
		{
			if( cachedProduceUIControl.IsShown() )
			{
				return cachedProduceUIControl.CloseRootUI( false );
			}
		}
		
		if( null != cachedSmeltUIControl )
		{
			if( cachedSmeltUIControl.IsShown() )
			{
				return cachedSmeltUIControl.CloseRootUI( false, true, false );
			}
		}
		
		if( null != cachedItemUpgradeUIControl )
		{
			if( cachedItemUpgradeUIControl.IsShown() )
			{
				return cachedItemUpgradeUIControl.CloseRootUI( false, false, false );
			}
		}
		
		if( null != cachedPromotionUIControl )
		{
			if( cachedPromotionUIControl.IsShown() )
			{
				return cachedPromotionUIControl.CloseRootUI( false, false, false );
			}
		}
		
		if( null != cachedGachaUIControl )
		{
			if( cachedGachaUIControl.IsShown() )
			{
				return cachedGachaUIControl.CloseRootUI( false, false, false );
			}
		}

		return false;
	}
	
	public void TouchDoctorUpgradeButton( GameObject sender )
	{
		// The overview opens only if a doctor is current and closing its panel succeeded. The
		// short-circuit means no panel is closed when there is no current doctor.
		if( null != currentUsingDoctor && CloseAllDoctorUI() )
		{
			toggleLastLine( false, string.Empty );
			fusionUIShown = false;
			// The upgraded index is read before currentUsingDoctor is cleared on the next line;
			// swapping these two lines would dereference null.
			ToggleAllDoctorGUI( true, currentUsingDoctor.GetUpgradedDoctorIndex() );
			currentUsingDoctor = null;
			
			AbstractSingleton<Sound>.Instance.PlayEffectSound( null, CONSTANTS.SOUND_DOCTOR_GUI_CLOSE, 0.0f, CONSTANTS.SOUND_EFFECT_VOLUME );
		}
	}
	
	public override bool BackKeyFunction()
	{
		// When CheckDontExecFunction is true, the press counts as handled and nothing else runs.
		if( CheckDontExecFunction() )
		{
			return true;
		}
		
		PlasmaFusion.GetGlobalInstance().HideAllBackground();
		
		LobbyUIControl lobbyUI = LobbyUIControl.GetGlobalInstance();
		// The press goes to the first shown panel, in the order produce, smelt, item upgrade,
		// upgrade overview, promotion, gacha. If that panel's own BackKeyFunction returns false,
		// the panel is closed. This order differs from CloseAllDoctorUI, which skips the overview.
		if( null != cachedProduceUIControl )
		{
			if( cachedProduceUIControl.IsShown() )
			{
				if( !cachedProduceUIControl.BackKeyFunction() )
				{
					cachedProduceUIControl.TouchClose( null );
				}
				return true;
			}
		}
		
		if( null != cachedSmeltUIControl )
		{
			if( cachedSmeltUIControl.IsShown() )
			{
				if( !cachedSmeltUIControl.BackKeyFunction() )
				{
					cachedSmeltUIControl.TouchClose( null );
				}
				return true;
			}
		}
		
		if( null != cachedItemUpgradeUIControl )
		{
			if( cachedItemUpgradeUIControl.IsShown() )
			{
				if( !cachedItemUpgradeUIControl.BackKeyFunction() )
				{
					cachedItemUpgradeUIControl.TouchCloseButton( null );
				}
				return true;
			}
		}
		
		if( null != cachedUpgradeUIControl )
		{
			if( cachedUpgradeUIControl.IsShown() )
			{
				// When the overview does not consume the press, it is hidden.
				if( !cachedUpgradeUIControl.BackKeyFunction() )
				{
					ToggleAllDoctorGUI( false );
				}
				return true;
			}
		}
		
		if( null != cachedPromotionUIControl )
		{
			if( cachedPromotionUIControl.IsShown() )
			{
				if( !cachedPromotionUIControl.BackKeyFunction() )
				{
					cachedPromotionUIControl.TouchClose( null );
				}
				return true;
			}
		}
		
		if( null != cachedGachaUIControl )
		{
			if( cachedGachaUIControl.IsShown() )
			{
				if( !cachedGachaUIControl.BackKeyFunction() )
				{
					cachedGachaUIControl.TouchClose( null );
				}
				return true;
			}
		}
		// Reached only when no panel is shown; the lobby then handles the press, and the method
		// reports it handled.
		lobbyUI.ProcessBackButton( false );
		return true;
	}

	// The last line's label child; its position tween sits on TOUCH_PANEL + "_On".
	private const string TOUCH_PANEL = "TouchPanel";

	/// <summary>
	/// Reads the player's info again after a currency changed, and redraws the figures of the open
	/// promotion and item upgrade panels that read it.
	/// </summary>
	public void Refresh()
	{
		// Panels that are not shown are not refreshed here, so they read the player's state again
		// only when they are next opened with new data.
		myUser = Network.Instance.GetMyInfo();

		if( null != cachedPromotionUIControl && cachedPromotionUIControl.IsShown() )
		{
			cachedPromotionUIControl.RefreshPromoteInformation();
		}

		if( null != cachedItemUpgradeUIControl && cachedItemUpgradeUIControl.IsShown() )
		{
			cachedItemUpgradeUIControl.RefreshBaseInfoState();
		}
	}

	public bool IsShown()
	{
		// activeInHierarchy is false when any parent is inactive too, and HideAllUI deactivating
		// this object makes it false.
		return gameObject.activeInHierarchy;
	}
}
