/*
 * Drives the lobby's move to the earth map and the stage list, and decides when touches and swipes
 * are accepted. GoEarthCallback shows the bottom buttons, builds the earth UI prefab on first use
 * under this object, fades the dim layer, hides the main camera and moves the map to the last
 * stage. Area buttons turn their object name into an area index for the map, while
 * CalculateAreaIndexForEarthMap derives the area and the shared hard level from saved progress
 * before GoToStageListScene changes scene. The input checks read the shared isBannerShowing,
 * nowCutScene and touchState flags, and the swipe ratios measure drag from touchStartPos, which
 * ClearSwipe resets.
 */
using UnityEngine;

public partial class LobbyUIControl : AbstractGlobalInstance<LobbyUIControl> {

	private void GoEarthCallback()
	{
		// The third argument is true when the screen is wider than UI_BORDER_ASPECT_RATIO; a
		// 1920x1080 screen gives about 1.78 for that comparison.
		CommonUIBottomBtn.GetGlobalInstance().ShowUpButton( Network.Instance.IsNowPushNotiChance(),
		                                         Network.Instance.AfterBattleToBeDone,
		                                         (float)Screen.width / (float)Screen.height > PlasmaFusion.UI_BORDER_ASPECT_RATIO,
		                                         nowCutScene ) ;

		// Set before the fade, map and BGM calls, which all read it; while true it also makes
		// IsOnFocus and CheckCanSwipeScene return false.
		isBannerShowing = true ;

		if ( earthUIObject == null )
		{
			// Instantiated only when no earth UI exists yet, so later calls reuse the same object.
			earthUIObject = GameObject.Instantiate( ResourceManager.Instance.Load( CONSTANTS.PREFAB_EARTH_UI, typeof(GameObject), false ) ) as GameObject ;	// Dont need to unload, whatever it is
			earthUIObject.transform.parent = this.transform ;
			earthUIObject.transform.position = new Vector3( 0, 0, -20 ) ;
			earthUIObject.transform.localScale = Vector3.one ;
		}

		// first, fade out
		FadeOutDimLayerForInvoke();

		if ( earthUIObject != null )
			earthUIObject.SetActive( true ) ;

		// The controller and map components are looked up once from the earth UI and cached in
		// fields.
		if ( null == m_earthUIControl )
		{
			m_earthUIControl = earthUIObject.GetComponentInChildren<EarthUIControl>() ;
		}

		if ( earthMap == null )
		{
			earthMap = earthUIObject.GetComponentInChildren<NewEarthMap>() ;
		}
		else
		{
			// On later visits the existing map refreshes its party members instead of being looked
			// up again.
			earthMap.ReflectPartyMembers() ;
		}

		// The main camera stays disabled while the earth map is shown.
		mainCam.gameObject.SetActive( false ) ;

		earthMap.GoToLastStage( CONSTANTS.SHOW_COMPLETED_STAGE_NUM, isBannerShowing ) ;

		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().PlayBGM( isBannerShowing  ) ;
	}


	public void FadeOutDimLayerForInvoke()
	{
		// Passes the current banner flag and 1.0f to the common GUI's dim layer fade.
		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().FadeDimLayer( isBannerShowing, 1.0f ) ;
	}

	public void TouchAreaButton( GameObject sender )
	{
		// Taps are ignored while a banner, cut scene or swipe is active.
		if ( IsOnFocus() == false )
		{
			// 스테이지 리스트에 들어가기 전에 블락당합니다.
			AbstractSingleton<Logger>.Instance.DE_LOG( " >> NO INPUT . TouchAreaBtn failed" ) ;
			return;
		}

		if ( null == earthMap )
		{
			// Relies on earthUIObject already having been created by GoEarthCallback.
			earthMap = earthUIObject.GetComponentInChildren<NewEarthMap>() ;
		}

		AbstractSingleton<Logger>.Instance.DE_LOG( " >> TouchAreaBtn: " + sender.name ) ;
		int showingAreaIndex = 0 ;

		// Any name other than the three fixed areas leaves the index at 0.
		switch ( sender.name )
		{
		case "Area_FIXED1":
			showingAreaIndex = 1 ;
			break ;
		case "Area_FIXED2":
			showingAreaIndex = 2 ;
			break ;
		case "Area_FIXED3":
			showingAreaIndex = 3 ;
			break ;
		}

		bool isSuccess = earthMap.SettingWorld( showingAreaIndex ) ;
	}


	public void GoToStageListScene( int showingAreaIndex )
	{
		// Stored in a field before the scene switch.
		stageListAreaIndex = showingAreaIndex ;
		GoToScene( SceneType.STAGE_SELECT ) ;
	}

	private int CalculateAreaIndexForEarthMap()
	{
		// Hard level resets to 0 and the area defaults to 1 when no map data is found.
		AbstractSingleton<MainManager>.Instance.stageHardLevel = 0 ;
		int showingAreaIndex = 1 ;
		Player p = Network.Instance.GetMyInfo() ;

		if ( Network.Instance.lastBattleStage != 0 )
		{
			GameDB.Maps m ;

			if ( AbstractSingleton<GameDB>.Instance.GetData( Network.Instance.lastBattleStage, out m ) )
			{
					showingAreaIndex = NewEarthMap.ToAreaNumber( ref m ) ;
					AbstractSingleton<MainManager>.Instance.stageHardLevel = m.HardLevel ;
			}
		}
		else
		{
			// 깬 스테이지가 없다면, 얻은 stage 보다 하나 앞쪽 버전부터 보여준다.
			GameDB.Maps currentMapData ;
			
			// With no last battle stage, the map after the player's lastStage is shown; if that
			// next ID has no data, lastStage's own map is used.
			if ( AbstractSingleton<GameDB>.Instance.GetData( p.lastStage, out currentMapData ) )
			{
				GameDB.Maps nextMapData ;
				
				if ( AbstractSingleton<GameDB>.Instance.GetData( currentMapData.NextID, out nextMapData ) )
				{
					showingAreaIndex = NewEarthMap.ToAreaNumber( ref nextMapData ) ;
					AbstractSingleton<MainManager>.Instance.stageHardLevel = nextMapData.HardLevel ;
				}
				else
				{
					showingAreaIndex = NewEarthMap.ToAreaNumber( ref currentMapData ) ;
					AbstractSingleton<MainManager>.Instance.stageHardLevel = currentMapData.HardLevel ;
				}
			}
		}

		return showingAreaIndex ;
	}

	public void GoToStageListSceneAfterLoading( object mapData )
	{
		// The area comes from stored progress, not from the argument.
		int showingAreaIndex = CalculateAreaIndexForEarthMap() ;
		GoToStageListScene( showingAreaIndex ) ;
	}


	private bool CheckCanSwipeScene()
	{
		// banner is showing
		if ( isBannerShowing || nowCutScene ) return false ;

		// ui shown
		if ( AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().IsAnyGUIShown() ) return false ;
		
		// On the title scene nothing else is checked.
		if ( Application.loadedLevelName == "TitleScene" ) return true ;

		PlasmaFusion pm = AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance() ;

		if ( pm != null && pm.currentScene == PlasmaFusion.SceneType.HOME )
		{
			PlasmaFusionUIControl pf = AbstractGlobalInstance<PlasmaFusionUIControl>.GetGlobalInstance() ;

			if ( pf != null )
				return pf.IsAnyGUIShown() == false ;
			else
				return true ;		// Lobby Scene 에 왔지만, UI 가 아직 준비가 안되었을 때
		}
		else if ( pm != null && pm.currentScene == PlasmaFusion.SceneType.BATTLE )
		{
			// In the battle scene type, an open panel or any visible sub-UI or popup blocks
			// swiping.
			if ( isPanelOpen ) return false ;

			// inventory, partner etc
			if ( null != inventoryUIControl )
			{
				if ( inventoryUIControl.gameObject.activeInHierarchy ) return false ;
			}
			if ( null != partnerUIControl )
			{
				if ( partnerUIControl.gameObject.activeInHierarchy ) return false ;
			}
			if ( null != friendListUIControl )
			{
				if ( friendListUIControl.gameObject.activeInHierarchy ) return false ;
			}
			if ( null != mailBoxUIControl )
			{
				if ( mailBoxUIControl.gameObject.activeInHierarchy ) return false ;
			}

			// check by script
			if ( null != settingUI )
			{
				if ( settingUI.activeInHierarchy ) return false ;
			}
			if ( null != achievementUIControl )
			{
				if ( achievementUIControl.gameObject.activeInHierarchy ) return false ;
			}
			if ( null != m_DungeonUnlimitedReadyUIControl )
			{
				if ( m_DungeonUnlimitedReadyUIControl.gameObject.activeInHierarchy ) return false ;
			}

			// maybe other popup
			if ( null != limitedSalePopup )
			{
				if ( limitedSalePopup.IsShown() ) return false ;
			}
			if ( null != packageSalePopup )
			{
				if ( packageSalePopup.IsShown() ) return false ;
			}
			if ( null != eventPopup )
			{
				if ( eventPopup.IsShown() ) return false ;
			}
			if ( null != stageFailGuidePopup )
			{
				if ( stageFailGuidePopup.IsShown() ) return false ;
			}

			return true ;
		}

		// 최소 플니에서 저 안에꺼 들어가면 위에 LOBBY_SCENE 에 걸릴텐데, 로그가 찍히면 잘못 들어온건가.. 체크하자
		if ( pm == null )
			NCrazerReporter.CrazeTest( "Why plasma is empty ? " + Application.loadedLevelName, this ) ;

		// Any other scene, or no PlasmaFusion instance, disallows swiping.
		return false ;
	}

	float CalculateShowingWidthRatio()
	{
		// Example: a width of 1200 gives menuWidth 800, so a 400 px rightward drag yields 0.5;
		// drags past 800 clamp to 1 and leftward drags to 0.
		float menuWidth = Screen.width * ( 2f / 3f ) ;
		float ratio = Mathf.Max( 0f, Mathf.Min( 1f, ( Input.mousePosition.x - touchStartPos.x ) / menuWidth ) ) ;
	
		return ratio ;
	}

	float CalculateShowingWidthRatioForMenu()
	{
		float menuWidth = Screen.width * ( 2f / 3f ) ;
		// Mirror of the previous ratio, measuring leftward drag instead.
		float ratio = Mathf.Max( 0f, Mathf.Min( 1f, ( touchStartPos.x - Input.mousePosition.x ) / menuWidth ) ) ;
		
		return ratio ;
	}


	public bool IsOnFocus()
	{
		// banner is showing
		if ( isBannerShowing || nowCutScene ) return false ;

		// A swipe in progress also blocks taps.
		if ( touchState == ScreenState.SWIPING ) return false ;

		return true ;
	}

	void ClearSwipe()
	{
		touchState = ScreenState.NONE ;
		// Resetting the start to the current pointer makes the next ratio start at 0.
		touchStartPos = Input.mousePosition ;
	}
}
