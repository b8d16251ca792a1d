/*
 * Slides the result screen's side popups in and out with position tweens, and adds button handlers
 * that open a stage, dungeon or arena ready screen or the map. A popup tween names the method to
 * run when it ends: after a show, both popups' "Mask" children are switched on; after a hide, that
 * popup is destroyed and its closing flag cleared. Every button handler first checks
 * buttonsEnabled and isInputLocked, and most hand the touch to a visible stage ready screen
 * instead of acting. Next stage and replay set enterMapID before ShowStageReadyUI reads it. Next
 * stage may also start a coroutine that animates a guide arrow each frame while isItemGuideActive
 * stays true.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 결과창 제어.
/// </summary>
public partial class InGameResultUIControl : MonoBehaviour {
	
	//================================================================ Tween
			
	
	public void PopupTransition( GameObject target, bool isShow, bool isRightPopup )
	{
		// The start and end x are always mirror values, and the left popup moves the opposite way
		// to the right. A right popup shown goes from x=200 to x=-200; a left popup shown goes
		// from -200 to 200; hiding reverses each path.
		float from = ( isRightPopup ) ? ( (isShow) ? 200f : -200f ) : ( (isShow) ? -200f : 200f );
		float to = ( isRightPopup ) ? ( (isShow) ? -200f : 200f) : ( (isShow) ? 200f : -200f );
		float fY = 40f;
		float duration = 0.25f;


		AbstractSingleton<Logger>.Instance.DE_LOG("[InGameResultUIControl.PopupTransition] From : " + from + " / Y : " + fY );
		
		// Snaps the popup to the start point so it doesn't draw one frame at its old position
		// before the tween begins.
		target.transform.localPosition = new Vector3( from, fY, 0f );			
		
		TweenPosition tween = target.GetComponent<TweenPosition>();
		if( null == tween )
			tween = target.AddComponent<TweenPosition>();
		
		// Rewinds a reused tween before new end points are set, so an earlier run on the same
		// object doesn't carry over.
		tween.Reset();			
		tween.from = new Vector3( from, fY, 0f );
		tween.to = new Vector3( to, fY, 0f );
		tween.duration = duration;
		tween.eventReceiver = this.gameObject;
		// The finish handler is looked up by name on eventReceiver, so these strings must match
		// the End methods below exactly.
		tween.callWhenFinished = ( isShow ) ? "EndMovingPopupForShow" : ( (isRightPopup) ? "EndMovingPopupForHideRight" : "EndMovingPopupForHideLeft" );				
		tween.Play();
		
		PartnerUIControl.OnAllSpriteForStageClear( isShow, target );
	}
	
	
	/// <summary>
	/// 우측 팝업 닫기 완료.
	/// </summary>
	public void EndMovingPopupForHideRight()
	{
		// Runs when the right popup's hide tween ends: destroys the popup, then clears the
		// reference so later null checks see no right popup.
		if( null != rightPopupObject )
			Destroy( rightPopupObject );
		
		isClosingRightPopup = false;
		
		rightPopupObject = null;		
	}
	
	
	/// <summary>
	/// Mirror of the right-side handler for the left popup and its closing flag.
	/// </summary>
	public void EndMovingPopupForHideLeft()
	{			
		if( null != leftPopupObject )
			Destroy( leftPopupObject );
		
		isClosingLeftPopup = false;
		
		leftPopupObject = null;
	}
	
	
	/// <summary>
	/// Runs when a show tween ends and turns on the "Mask" child of each popup that still exists,
	/// so a single call covers both sides.
	/// </summary>
	public void EndMovingPopupForShow()
	{
		if( null != rightPopupObject )
		{
			Transform child = rightPopupObject.transform.FindChild("Mask");
			if( null != child )
				child.gameObject.SetActive(true);
		}
		
		if( null != leftPopupObject )
		{
			Transform child2 = leftPopupObject.transform.FindChild("Mask");
			if( null != child2 )
				child2.gameObject.SetActive(true);
		}
	}
	
	
	/// <summary>
	/// 그냥 에니메이션 
	/// </summary>
	public static TweenPosition AddPositionComp (GameObject target, Vector3 from, Vector3 to, float duration, float delay = 0f)
	{		
		// Reuses the object's TweenPosition or adds one, sets the start position at once so it
		// stays put during the delay, and only then rewinds and plays. The tween is returned so
		// callers can change it further.
		TweenPosition tween = target.GetComponent<TweenPosition>();
		if( null == tween )
			tween = target.AddComponent<TweenPosition>();
		
		target.transform.localPosition = from;
		
		tween.from = from;
		tween.to = to;
		tween.duration = duration;
		tween.delay = delay;
		tween.Reset();			
		tween.Play();		
		
		return tween;
	}
	
	
	/// <summary>
	/// 그냥 에니메이션 
	/// </summary>
	public static TweenScale AddScaleComp (GameObject target, Vector3 from, Vector3 to, float duration, float delay = 0f)
	{
		// Same steps as AddPositionComp, applied to local scale.
		TweenScale tween = target.GetComponent<TweenScale>();
		if( null == tween )
			tween = target.AddComponent<TweenScale>();
		
		target.transform.localScale = from;
		
		tween.from = from;
		tween.to = to;
		tween.duration = duration;
		tween.delay = delay;
		tween.Reset();			
		tween.Play();		
		
		return tween;
	}
		
	
	/// <summary>
	/// 그냥 에니메이션 
	/// </summary>
	public static TweenAlpha AddAlphaComp (GameObject target, float from, float to, float duration, float delay = 0f)
	{
		TweenAlpha tween = target.GetComponent<TweenAlpha>();
		if( null == tween )
			tween = target.AddComponent<TweenAlpha>();
		
		// Sets the starting alpha at once so the object shows it during any delay.
		tween.alpha = from;
		
		tween.from = from;
		tween.to = to;
		tween.duration = duration;
		tween.delay = delay;
		tween.Reset();			
		tween.Play();
		
		return tween;
	}
	
	
	//================================================================ Touch Event	
	
	/// <summary>
	/// 목록보기 버튼
	/// </summary>	
	public void TouchListButton( GameObject sender )
	{
		// The checks run in a fixed order: disabled buttons, then locked input, then a visible
		// stage ready screen. Each early return leaves isInputLocked as it was.
		if( false == buttonsEnabled )		
		{
			return;
		}
		
		if( true == isInputLocked ) 
			return;						
		
		if( null != stageReadyUIControl )
		{
			// While the stage ready screen is showing, the touch only refreshes its reward
			// display.
			if( true == stageReadyUIControl.gameObject.activeInHierarchy )
			{
				stageReadyUIControl.SetClearRewardInformation( false, false, false );
				return;
			}
		}
		
		// Locks input before asking for the map, so further touches are ignored until something
		// unlocks it.
		isInputLocked = true;
				
		MainManager.Instance.java_InterfaceListener(false, CONSTANTS.PE_SHOW_MAP);
	}
	
	
	
	/// <summary>
	/// 다음 스테이지 버튼
	/// </summary>	
	public void TouchNextStage( GameObject sender )
	{ 				
		if( false == buttonsEnabled )		
		{
			return;
		}
	
		AbstractSingleton<Logger>.Instance.DE_LOG("[InGameResultUIControl.TouchNextStage] _isUnusebleInput : " + isInputLocked );
			
		if( true == isInputLocked ) 
			return;		
		
		if( null != stageReadyUIControl )
		{
			if( true == stageReadyUIControl.gameObject.activeInHierarchy )
			{
				stageReadyUIControl.SetClearRewardInformation( true, false, false );
				return;
			}
		}						
		
		// A nextMapID of 0 means there is no next stage. Nothing is opened or locked in that case,
		// but the start-button guide below can still appear.
		if( 0 != nextMapID )
		{										
			enterMapID = nextMapID;
			isInputLocked = true;
			
			ShowStageReadyUI();
			
			AbstractSingleton<Logger>.Instance.DE_LOG("[InGameResultUIControl.TouchNextStage] enterMapName : " + enterMapName + " / gmaeMode : " +  MainManager.Instance.gameMode );
									
			// The first-clear costume check only covers stage IDs up to MAX_STAGE_INDEX.
			if( nextMapID <= (int)CONSTANTS.MAX_STAGE_INDEX )
			{
				// Scans the reward items in order and stops at the first one that counts as a
				// costume for the player's class, so the guide is set up at most once per touch.
				if( true == Preference.GetIsFristClear(nextMapID) && null != finishResult.items )
				{
					if( finishResult.items.Count > 0 )
					{
						GameDB.PC_Status statusData;
						bool isFoundClass = GameDB.Instance.GetData( Network.Instance.GetMyInfo().byClass, out statusData );

						int counter = 0;

						while( counter < finishResult.items.Count )
						{
							GameDB.Items itemData;
							bool isFound = GameDB.Instance.GetData( finishResult.items[counter].itemid, out itemData );
						
							if( true == isFound )
							{
								if( true == itemData.IsItemTypeCostume(ref statusData) )
								{
									// 플래그 설정 및 안내 메시지 출력
									Preference.SetItemListItemInfoGuide(nextMapID);
									isItemGuideActive = true;
									
									// On the first ever visit to the item list, the flag is
									// cleared and the coroutine is restarted. It is started by
									// name because StopCoroutine with a string only stops
									// coroutines that were started by name. Later visits show the
									// inventory guide on the ready screen directly.
									if( true == Preference.GetIsFirstEnterItemList() )
									{
										Preference.SetIsFirstEnterItemList(false);		
										StopCoroutine("InvenGuideInvoke");						
										
										StartCoroutine("InvenGuideInvoke");
									}
									else
									{
										if( null != stageReadyUIControl )
										{
											stageReadyUIControl.ShowInventoryGuide();								
										}
									}																	
									
									break;
								}
							}	
							
							++counter;
						}
					}
				}
			}
		}
			
		// isItemGuideActive is a field and is never reset here, so a value left over from an
		// earlier touch also shows the start-button guide.
		if( true == isItemGuideActive )
		{
			if( null != stageReadyUIControl )
			{
				stageReadyUIControl.ShowGuideOnStartButton();								
			}
		}
	}
	
	
	/// <summary>
	///  퀘스트 만나러가기 버튼 누른후, 인벤으로 안내
	/// </summary>		
	IEnumerator InvenGuideInvoke()
	{		
		AbstractSingleton<Logger>.Instance.DE_LOG("[InGameResultUIControl.InvenGuideInvoke] ");
		
		// Waits one frame, so the rest runs after TouchNextStage and ShowStageReadyUI have
		// returned.
		yield return null;
		
		AbstractSingleton<Logger>.Instance.DE_LOG("[InGameResultUIControl.InvenGuideInvoke] Disable DuringMission !! ");
		MainManager.Instance.DisableDuringMission();

		Vector3 fromPos = new Vector3(0, -30f, 0f);
		Vector3 toPos = new Vector3(0, 30f, 0f);
		
		
		if( null != stageReadyUIControl )
		{
			stageReadyUIControl.InGameNextStageResultSetActive(true);
			stageReadyUIControl.ShowGuideOnStartButton();
			
			// Puts the guide root at y=-353; the loop below moves it up to y=340.
			MainManager.Instance.nextStageGuideRoot.transform.localPosition = new Vector3( MainManager.Instance.nextStageGuideRoot.transform.localPosition.x, -353f, MainManager.Instance.nextStageGuideRoot.transform.localPosition.z);
		}						
		
		// Repeats every frame until isItemGuideActive becomes false. Each pass removes the arrow's
		// old tweens and starts new ones: a bob from y=-30 to 30 over 1 s and a scale pulse from 1
		// to 1.2 over 0.5 s.
		while( true == isItemGuideActive )
		{			
			if ( null != MainManager.Instance.nextStageGuide )
			{								
				MainManager.Instance.isEnterChargerListUIGuide = true;												

				if( MainManager.Instance.nextStageGuide.activeInHierarchy == false )
					MainManager.Instance.nextStageGuide.SetActive(true);
				
				if ( null != MainManager.Instance.nextStageGuide.GetComponent<TweenPosition>() )
					Destroy(MainManager.Instance.nextStageGuide.GetComponent<TweenPosition>());
				
				if ( null != MainManager.Instance.nextStageGuide.GetComponent<TweenScale>() )
					Destroy(MainManager.Instance.nextStageGuide.GetComponent<TweenScale>());
				
				AddPositionComp ( MainManager.Instance.nextStageGuide, fromPos, toPos, 1.0f, 0f);
				AddScaleComp ( MainManager.Instance.nextStageGuide, new Vector3(1f, 1f, 1f), new Vector3(1.2f, 1.2f, 1.2f), 0.5f, 0f);											
			}
			
			// While the root's y is not exactly 340, each frame starts a new 1.2 s tween from its
			// current position toward y=340.
			if( MainManager.Instance.nextStageGuideRoot.transform.localPosition.y != 340f )
				AddPositionComp ( MainManager.Instance.nextStageGuideRoot, MainManager.Instance.nextStageGuideRoot.transform.localPosition, new Vector3( MainManager.Instance.nextStageGuideRoot.transform.localPosition.x, 340f, MainManager.Instance.nextStageGuideRoot.transform.localPosition.z), 1.2f, 0f);												
			
			yield return null;			
		}			
	}
	
	
	/// <summary>
	/// 다시하기 버튼
	/// </summary>	
	public void TouchReplay( GameObject sender )
	{				
		if( false == buttonsEnabled )		
		{
			return;
		}
		
		if( true == isInputLocked ) 
			return;
		
		if( null != stageReadyUIControl )
		{
			if( true == stageReadyUIControl.gameObject.activeInHierarchy )
			{
				stageReadyUIControl.SetClearRewardInformation( false, true, false );
				return;
			}
		}
						
		isInputLocked = true;
				
		// Replays the stage that was just played. Dungeons and arena battles open their own ready
		// screens; every other stage uses the stage ready screen.
		enterMapID = (int)AbstractGlobalInstanceWithMission<StageObject>.GetGlobalInstance().mapID;
		
		if( true == MainManager.Instance.stageObject.IsDungeon() ) 
		{			
			ShowDungeonUnlimitedUI(true);
		}			
		else if( true == MainManager.Instance.stageObject.IsArenaBattleStage() ) 
		{			
			ShowArenaBattleUI(true);
		}
		else
		{			
			ShowStageReadyUI();				
		}	
	}	
	
	
	/// <summary>
	/// 아레나 전투 출격준비 UI 생성	
	/// </summary>
	public void ShowArenaBattleUI( bool show )
	{										
		// The arena ready screen is created from the prefab only once and kept hidden; later calls
		// just show or hide it. Its close callback is named so that ArenaBattleUIClose receives
		// it.
		if( null == arenaBattleReadyUIControl )
		{						
			GameObject obj = Instantiate( AbstractSingleton<ResourceManager>.Instance.Load( CONSTANTS.PREFAB_ARENA_BATTLE_READY_UI, typeof(GameObject), false) as GameObject) as GameObject;	
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3( 0f, 0f, 0f);
			
			obj.SetActive(false);
		
			arenaBattleReadyUIControl = obj.GetComponent<ArenaBattleReadyUIControl>();
			arenaBattleReadyUIControl.SetCloseCallback( new CallbackHandler( this.gameObject, "ArenaBattleUIClose", false) );	
		}
		
		if( null != arenaBattleReadyUIControl )
		{
			arenaBattleReadyUIControl.gameObject.SetActive(show);
			
			// RootUIShown runs only when the screen is being shown.
			if( true == show )
				arenaBattleReadyUIControl.RootUIShown();
		}
	}
	
	
	/// <summary>
	/// 아레나 전투 출격준비 UI 닫기 콜백
	/// </summary>
	public void ArenaBattleUIClose( object data )
	{								
		// While buttons are disabled, closing neither unlocks input nor hides the screen.
		if( false == buttonsEnabled )		
		{
			return;
		}
		
		// Unlocks the input that TouchReplay locked, so the result buttons respond again.
		isInputLocked = false; 		
		
		if( null != arenaBattleReadyUIControl.gameObject )
			arenaBattleReadyUIControl.gameObject.SetActive(false);
	}		
	
	
	/// <summary>
	/// 무한 던전 출격준비 UI 생성	
	/// </summary>
	public void ShowDungeonUnlimitedUI( bool show )
	{										
		// Built and reused the same way as the arena ready screen, with
		// DengeonUnlimitedReadyUIClose as its close callback.
		if( null == m_DungeonUnlimitedReadyUIControl )
		{						
			GameObject obj = Instantiate( AbstractSingleton<ResourceManager>.Instance.Load( CONSTANTS.PREFAB_DUNGEON_UNLIMITED_UI, typeof(GameObject), false) as GameObject) as GameObject;	
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3( 0f, 0f, 0f);
			
			obj.SetActive(false);
		
			m_DungeonUnlimitedReadyUIControl = obj.GetComponent<DungeonUnlimitedReadyUIControl>();
			m_DungeonUnlimitedReadyUIControl.SetCloseCallback( new CallbackHandler( this.gameObject, "DengeonUnlimitedReadyUIClose", false) );	
		}
		
		if( null != m_DungeonUnlimitedReadyUIControl )
		{
			m_DungeonUnlimitedReadyUIControl.gameObject.SetActive(show);
			
			if( true == show )
				m_DungeonUnlimitedReadyUIControl.RootUIShown();
		}
	}
	
	
	/// <summary>
	/// 무한 던전 출격준비 UI 닫기 콜백
	/// </summary>
	public void DengeonUnlimitedReadyUIClose( object data )
	{					
		if( false == buttonsEnabled )		
		{	
			return;
		}
		
		// Unlocks input the same way as the arena close callback.
		isInputLocked = false; 		
		
		if( null != m_DungeonUnlimitedReadyUIControl.gameObject )	
			m_DungeonUnlimitedReadyUIControl.gameObject.SetActive(false);
	}	
	
	
	/// <summary>
	/// 스페이스 전투 준비 UI 생성	
	/// </summary>
	public void ShowStageReadyUI()
	{	
		// Slides both side popups away before the ready screen appears.
		bool _isRightShow = CloseRightPopup();
		bool _isLeftShow = CloseLeftPopup();
		
		// The stage ready screen is created once, wired to ReadyStageUIClose, and kept inactive
		// until it is filled below.
		if( null == stageReadyUIControl )
		{						
			GameObject obj = Instantiate( AbstractSingleton<ResourceManager>.Instance.Load( CONSTANTS.PREFAB_STAGE_READY_UI, typeof(GameObject), false) as GameObject) as GameObject;	
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3( 0f, 0f, 0f);
					
			stageReadyUIControl = obj.GetComponent<StageReadyUIControl>();
			stageReadyUIControl.SetCloseCallback( new CallbackHandler( this.gameObject, "ReadyStageUIClose", false) );
					
			obj.SetActive(false);
		}
		
		// The stage score map is fetched from Network on first use and cached for later calls.
		if( _userStageDataMap == null )
		{
			_userStageDataMap = Network.Instance.GetStageDataMap();
		}
		
		LobbyAreaStageListCommand.StageScoreData clearData;	
		// A stage with no saved score gets a zeroed record with the map ID cast to short. For
		// example, an unplayed enterMapID of 12 becomes StageScoreData(12, 0, 0, 0).
		if( _userStageDataMap.TryGetValue( enterMapID, out clearData ) )
		{
			stageReadyUIControl.SetStageData( enterMapID, clearData );
		}
		else
		{
			stageReadyUIControl.SetStageData( enterMapID, new LobbyAreaStageListCommand.StageScoreData( (short)enterMapID, 0, 0, 0) );
		}
		
		stageReadyUIControl.gameObject.SetActive(true);
		// Uses the same all-false reward call that the buttons make while this screen is visible.
		stageReadyUIControl.SetClearRewardInformation( false, false, false );
	}
	
	
	/// <summary>
	/// (프레임웍으로) 나가기
	/// </summary>
	private void GoToLab( bool result )
	{
		AbstractSingleton<Logger>.Instance.DE_LOG("[InGameResultUIControl.GoToLab] result : " + result );
		
		// Only a true result reinitialises MainManager on the LAB map; a false result just logs.
		if( true == result )
		{			
			MainManager.Instance.InitMainManager(System.Convert.ToInt32(CONSTANTS.MAPID.LAB), null, false );											
		}
	}	
}
