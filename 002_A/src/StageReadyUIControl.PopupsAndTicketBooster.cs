/*
 * Runs the stage-ready screen's popups and side controls. These are the item detail popup, which
 * is built once and faded in and out, and back-key and dim-layer closing, which shuts the topmost
 * open view in a fixed priority. It also covers a danger warning coroutine, guide markers, ticket
 * booster selection, and a suggested dungeon level drawn from the hero's stats against the current
 * map's requirements. The popup's hide tween ends in EndMovingItemDetailPopup, which deactivates
 * it, and ShowItemDetailPopup reads that active state to choose between showing it again and
 * treating a repeat tap as a toggle. The selected booster button is held in sprCurBoosterBtn and
 * pushed to MainManager.ticketBooster after every touch.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System.Linq;

// 스테이지 준비 UI를 처리한다.
//
public partial class StageReadyUIControl : AbstractGlobalInstance<StageReadyUIControl>
{
	//-------------------------------------------------------------------------------------
	// Item

	// 아이템 상세 정보창을 표시한다.
	//
	public void ShowItemDetailPopup( GameDB.Items itemData )
	{
		// An item with ID 0 neither creates nor shows the popup.
		if( itemData.ID == 0) return;

		// The popup is built on first use and reused on every later call.
		if( null == itemDetailPopup )
		{
			GameObject resource = AbstractSingleton<ResourceManager>.Instance.Load( CONSTANTS.PREFAB_INVEN_ITEM_DETAIL_UI, typeof( GameObject ), CONSTANTS.IS_USE_WWW_RESOURCE ) as GameObject;
			itemDetailPopup = CreatePopup( resource );

			// 이동 처리 방식 변경
			itemDetailPopup.GetComponent< TweenPosition >().enabled = false;
			// The show, start and hide positions set below are the same point, for example (0, 50,
			// -200) when isShowFromLeft is set, so the popup fades in place rather than sliding.
			ToggleTweenAlpha toggleAlpha = itemDetailPopup.AddComponent< ToggleTweenAlpha >();
			toggleAlpha.showAlpha = 1f;
			toggleAlpha.hideAlpha = 0f;
			toggleAlpha.startAlpha = 0f;
			toggleAlpha.duration = 0.2f;

			ToggleTweenPosition toggleMove = itemDetailPopup.AddComponent< ToggleTweenPosition >();
			toggleMove.showPos = new Vector3( 0, isShowFromLeft ? 50 : 10, -200 );
			toggleMove.startPos = new Vector3( 0, isShowFromLeft ? 50 : 10, -200 );
			toggleMove.hidePos = new Vector3( 0, isShowFromLeft ? 50 : 10, -200 );
			toggleMove.duration = 0.2f;

			// A close from inside the popup also ends in EndMovingItemDetailPopup on this object,
			// which deactivates it.
			CallbackHandler closeHandler = new CallbackHandler( gameObject, "EndMovingItemDetailPopup", false );
			itemDetailPopup.GetComponent<ItemDetailPopupUIControl>().SetCloseCallback( closeHandler );

			// The popup starts inactive, so the check below treats the first call as a fresh show.
			itemDetailPopup.SetActive( false );
		}

		if( itemDetailPopup.activeInHierarchy == false )
		{
			itemDetailPopup.SetActive( true );
			// Showing passes false as the first argument, while CloseItemDetailPopup passes true
			// to hide.
			itemDetailPopup.GetComponent< ToggleTweenAlpha >().ChangeTo( false, false );
			itemDetailPopup.GetComponent< ToggleTweenPosition >().ChangeTo( false, gameObject, string.Empty, false );
		}
		else
		{
			// Tapping the item that is already shown closes the popup, while a different item just
			// replaces its contents through SetDataBody below.
			if( itemDetailPopup.GetComponent<ItemDetailPopupUIControl>().GetCurrentItemID() == itemData.ID )
			{
				itemDetailPopup.GetComponent<ItemDetailPopupUIControl>().ResetCurrentItemID();
				CloseItemDetailPopup( null ); // 토글 방식.
				return;
			}
		}

		// Reached on a fresh show or when a different item is tapped while open.
		itemDetailPopup.GetComponent<ItemDetailPopupUIControl>().SetDataBody( itemData );
	}

	// 아이템 상세 정보창을 닫는다.
	//
	public void CloseItemDetailPopup( GameObject sender )
	{
		if( null != itemDetailPopup ) {
			// Only a visible popup is animated out, and the position tween's end callback then
			// deactivates it.
			if( itemDetailPopup.activeInHierarchy )
			{
				itemDetailPopup.GetComponent< ToggleTweenAlpha >().ChangeTo( true, false );
				itemDetailPopup.GetComponent< ToggleTweenPosition >().ChangeTo( true, gameObject, "EndMovingItemDetailPopup", false );
			}
		}
	}

	/// <summary>
	/// 아이템 상세 정보창이 사라질 때 호출된다.
	/// </summary>
	public void EndMovingItemDetailPopup()
	{
		if( null != itemDetailPopup )
		{
			itemDetailPopup.SetActive( false );
		}
	}

	//-------------------------------------------------------------------------------------
	// 공통 View

	/// <summary>
	/// OnKeyBackPress() 에 의해 Callback되는 함수.
	/// </summary>
	public bool CloseTopPopup()
	{
		// 모닥불 입장 조건 팝업은 항상 최상단이다.
		if ( dirInGateUI )
		{
			// While dirInGateUI is set, the back press is consumed and nothing is closed.
			return true;
		}

		// Item Detail Popup이 떠있을 시.
		if( null != itemDetailPopup && itemDetailPopup.activeInHierarchy )
		{
			// Checks run in a fixed order: gate UI, item detail, inventory, partner, then scroll
			// view. The first open one is closed and true is returned, and false means nothing
			// took the press.
			CloseItemDetailPopup( null );
			return true;
		}
		
		if( inventoryUI != null && inventoryUI.gameObject.activeInHierarchy )
		{
			// During a unit animation the inventory stays open, yet the press is still consumed.
			if( !inventoryUI.IsUnitAnim() )
			{
				inventoryUI.SetShow( false );
			}
			
			inventoryUI.IsUnitAnimEnd();
			return true;
		}

		// 파트너 팝업
		if( partnerUI != null && partnerUI.gameObject.activeInHierarchy )
		{
			if( !partnerUI.IsUnitAnim() )
			{
				partnerUI.TouchRootUICloseButton( null );
			}
			return true;
		}

		// CloseScrollView's result decides whether the press counts as handled.
		if( CloseScrollView(null) )
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// 팝업창 닫고 돌아가기.
	/// </summary>
	public void TouchClose(GameObject sender)
	{
		// Without a handler set through SetCloseCallback, the touch does nothing.
		if( onClosedHandler != null )
		{
			onClosedHandler.Callback( this.gameObject );
		}
	}
	
	/// <summary>
	/// StageReady 나갈 때 불림.
	/// </summary>
	public void SetCloseCallback( CallbackHandler handler )
	{
		onClosedHandler = handler;
	}
	
	public void SetStartButtonHandler( GameObject target, string functionName )
	{
		AbstractSingleton<Logger>.Instance.LOG_ERROR("===== SetStartButtonHandler ======");

		// The target and function name are kept in fields as well as wired to the start button.
		startHandlerTarget = target;
		startHandlerFunctionName = functionName;
		
		gameStartButton.SetOnClickFunction( target, functionName );
	}

	/// <summary>
	/// 위험 상황 발동.
	/// </summary>
	private IEnumerator ShowDangerUI()
	{
		uiSprites[MapGui].SetActive(true);

		const float SCALE_VALUES = 2.2f;

		ScaleAnimStep[] scaleAnimTargets = new ScaleAnimStep[2];
		scaleAnimTargets[0] = new ScaleAnimStep( dangerIconObj, 0f, 0f, SCALE_VALUES );
		scaleAnimTargets[1] = new ScaleAnimStep( dangerIconObj, 0.14f, 0.38f, 1f );

		foreach( ScaleAnimStep scaleAnimTarget in scaleAnimTargets )
		{
			scaleAnimTarget.transConcerned.gameObject.SetActive( true );
		}
		
		TweenAlpha[] alphaTweens = new TweenAlpha[2];
		alphaTweens[0] = uiSprites[MapGui].transform.Find("PopupRed").GetComponent<TweenAlpha>();
		alphaTweens[1] = uiSprites[MapGui].transform.Find("TextButton").GetComponent<TweenAlpha>();

		foreach( TweenAlpha alphaTween in alphaTweens )
		{
			// Each fade uses step 1's duration as its length and step 0's duration as its delay,
			// so it runs alongside the second scale step.
			alphaTween.duration = scaleAnimTargets[1].duration;
			alphaTween.from = 0f;
			alphaTween.to = 1f;
			alphaTween.delay = scaleAnimTargets[0].duration;
			alphaTween.style = UITweener.Style.Once;
			alphaTween.enabled = true;

			alphaTween.PlayForward();
		}
		
		int animCount = 0;
		int animTripNum = scaleAnimTargets.Length;

		while( true )
		{
			ScaleAnimStep scaleAnimTarget = scaleAnimTargets[animCount];
			float duration = scaleAnimTarget.duration;
			
			float scaleValX = SCALE_VALUES, scaleValY = SCALE_VALUES;
			
			// A step equal to the default value keeps the 2.2 fallback scale.
			if( Equals( scaleAnimTarget, default( ScaleAnimStep ) ) == false )
			{
				scaleValX = scaleAnimTarget.scaleX;
				scaleValY = scaleAnimTarget.scaleY;
			}

			// The color fades to 0 on the first step and to 1 on later steps.
			DOTween.ToAlpha( () => scaleAnimTarget.color, x => scaleAnimTarget.color = x, animCount == 0 ? 0f : 1f, duration);
			
			scaleAnimTarget.transConcerned.DOScale( new Vector3( scaleValX, scaleValY, 1f ), duration ).SetEase( DG.Tweening.Ease.InCubic );

			// Waiting out each step's duration makes the steps run one after another, and the loop
			// ends after both.
			yield return new WaitForSeconds( duration );

			animCount++;
			
			if( animCount == animTripNum )
			{
				break;
			}
		}

		// Once the sequence finishes, the flag is set and real and game time are slowed.
		isShowDangerUI = true;

		SetTimeScale( Time.deltaTime * 0.7f );
		SetGameTimeScale( 0.4f );

		foreach( TweenAlpha alphaTween in alphaTweens )
		{
			alphaTween.enabled = false;
		}

		foreach( ScaleAnimStep scaleAnimTarget in scaleAnimTargets )
		{
			// The icon is returned to unit scale and hidden so a later run starts from the same
			// state.
			scaleAnimTarget.transConcerned.localScale = Vector3.one;
			scaleAnimTarget.transConcerned.gameObject.SetActive( false );
		}
	}
	
	/// <summary>
	/// Touch the dangerModeUI.
	/// </summary>
	public void TouchDangerUI()
	{
		// A string-based StopCoroutine only stops a ShowDangerUI run that was started by its name.
		StopCoroutine( "ShowDangerUI" );

		// Zero scale hides the danger UI, and its fades are reset to fully transparent.
		dangerModeUI.localScale = Vector3.zero;

		foreach( TweenAlpha alphaTween in dangerAlphaTweens )
		{
			alphaTween.enabled = false;
			alphaTween.Reset();
			alphaTween.alpha = 0f;
		}
	}
	
	//===============================================================================

	/// <summary>
	/// Popup 창 배경 터치해서 창 닫기 (외부 배경)
	/// </summary>
	public void TouchPopupDimLayer( GameObject sender )
	{		
		// A dim-layer touch behaves like a back press, and its result is not acted on.
		bool bResult = CloseTopPopup();
	}

	/// <summary>
	/// 가이드 대상에 '가이드' 표시를 한다.
	/// </summary>
	public void ShowGuideOnTarget()
	{
		if( guideTarget != null )
		{
			// isShowGuide is set only when a guide target exists.
			isShowGuide = true;
			GameObject effGuide = AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGuidePoint( true, guideTarget.transform, false );
		}
	}

	/// <summary>
	/// [게임 시작] 버튼에 '가이드' 표시를 한다.
	/// </summary>
	public void ShowGuideOnStartButton()
	{
		if( gameStartButton != null )
		{
			GameObject effGameReady = AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGuidePoint( true, gameStartButton.transform, false );
		}
	}

	//===============================================================================

	/// <summary>
	/// 비어있는 칸 터치 시.
	/// data : int (Invenslot iidx)
	/// </summary>
	public void TouchEmptyItemAddButton( object data = null )
	{
		// Nothing happens unless a doctor is assigned to the PRODUCE position.
		int doctorId = Network.Instance.GetMyInfo().GetDoctorID((int)DoctorPosition.PRODUCE);
		
		if( doctorId != 0 )
		{
			CloseScrollView(null);

			LobbyUIControl instance = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();

			// The lobby's probability popup is used when a lobby instance exists, otherwise
			// MainManager's.
			if( null != instance )
			{
				instance.ShowProbabilityPopup( false, doctorId, null, false );
			}
			else
			{
				AbstractSingleton<MainManager>.Instance.ShowProbabilityPopup( doctorId, null );
			}
		}
	}

	//===============================================================================

	/// <summary>
	/// 부스터 버튼 터치
	/// </summary>
	public void TouchTicketBooster(GameObject sender)
	{
		if(sprCurBoosterBtn != null)
		{
			// The previous selection is reset visually by hiding its inner component and
			// recoloring its label. Touching the same button again deselects it, and touching
			// another switches to it.
			sprCurBoosterBtn.transform.FindChild(BoosterButtonComponent).transform.localPosition = InGameUIControl.UI_HIDE_POS;
			sprCurBoosterBtn.transform.FindChild(BoosterLabel).GetComponent<UILabel>().color = new Color(0f,0.8039216f,0.9450981f);

			if(sprCurBoosterBtn.Equals(sender))
				sprCurBoosterBtn = null;
			else
			{
				sprCurBoosterBtn = sender;
			}
		}
		else
			sprCurBoosterBtn = sender;

		int index = -1;
		// The button name must parse as an integer index into boosterOpenLv; any other name clears
		// the selection.
		if(sprCurBoosterBtn != null && int.TryParse(sprCurBoosterBtn.name, out index))
		{
			// Below the unlock level, a message with the required level is shown and the selection
			// is cleared.
			if(Network.Instance.GetMyInfo().level >= boosterOpenLv[index])
			{
				sprCurBoosterBtn.transform.FindChild(BoosterButtonComponent).transform.localPosition = Vector3.zero;
				sprCurBoosterBtn.transform.FindChild(BoosterLabel).GetComponent<UILabel>().color = Color.white;
			}
			else
			{
				AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(string.Format(AbstractSingleton<GameDB>.Instance.GetText(83) + "", boosterOpenLv[index]), false, CommonGUIControl.MessageBox.TOP_CENTER);
				sprCurBoosterBtn = null;
			}
		}
		else
			sprCurBoosterBtn = null;

		// The global booster value and the ticket count follow every touch, including a deselect.
		AbstractSingleton<MainManager>.Instance.ticketBooster = GetTicketBoosterValue();

		RefreshTicketNum();
	}

	/// <summary>
	/// Finds the index whose boosterValue matches and touches child "Booster0" plus that index.
	/// Zero or no match does nothing, and because a touch toggles, an already selected button
	/// becomes deselected.
	/// </summary>
	public void SetTicketBooster(int ticketBoosterValue)
	{
		if(ticketBoosterValue != 0)
		{
			for (int i = 0; i < boosterValue.Length; ++i)
			{
				if(boosterValue[i] == ticketBoosterValue)
				{
					TouchTicketBooster(boosterParent.FindChild("Booster0" + i).gameObject);
					break;
				}
			}
		}
	}

	public Parameter GetMainHeroParam()
	{
		// Computed once and cached: a temporary hero object is created, its Parameter is read, and
		// the GameObject is destroyed.
		if( null == mainHeroParam )
		{
			GameObject objectHero = MainManager.CreateOtherPlayer( Network.Instance.GetMyInfo(), false, false, false, true );

			mainHeroParam = objectHero.GetComponent< Parameter >();
			
			Destroy( objectHero );
		}
		
		return mainHeroParam;
	}
	
	// returns suggested dungeon level
	public int GetSuggestedDungeonLevel()
	{
		int nDungeonLevel = 0;
		GameDB.Maps mapCurrent;
		
		// The result stays 0 when no map data is found for mapLevel.
		if( AbstractSingleton<GameDB>.Instance.GetData( mapLevel, out mapCurrent ) )
		{
			float totalReqAbility, ratioReqATK, ratioReqHP, ratioReqDEF;

			totalReqAbility = mapCurrent.ReqATK + mapCurrent.ReqHP + mapCurrent.ReqDEF;
			// Each weight is total divided by that requirement, so smaller requirements weigh
			// more. For example, ATK 100, HP 300 and DEF 100 give a total of 500 and weights 5,
			// 1.67 and 5.
			ratioReqATK = totalReqAbility / mapCurrent.ReqATK;
			ratioReqHP = totalReqAbility / mapCurrent.ReqHP;
			ratioReqDEF = totalReqAbility / mapCurrent.ReqDEF;

			float totalRatioReq = ratioReqATK + ratioReqHP + ratioReqDEF;
			
			Parameter mainHeroParam = GetMainHeroParam();

			// These are the hero's surplus over each requirement, and they go negative when the
			// hero falls short.
			float reqAbilityPointByUser = mainHeroParam.GetATK( true ) - mapCurrent.ReqATK;
			float reqHpByUser = mainHeroParam.GetMaxHP() - mapCurrent.ReqHP;
			float reqDefByUser = mainHeroParam.DEF - mapCurrent.ReqDEF;
			
			float tenRatAbilityPoint = ratioReqATK * reqAbilityPointByUser,
				tenRatHp = ratioReqHP * reqHpByUser,
				tenRatDef = ratioReqDEF * reqDefByUser;
			
			float totalRat = tenRatAbilityPoint + tenRatHp + tenRatDef;

			// The result is the weighted average surplus: surpluses 50, 0 and 50 with weights 5,
			// 1.67 and 5 give 500 / 11.67, about 42.9.
			float autoRecommendDungeonLevel = totalRat / totalRatioReq;
			
			float essenceR12 = mapCurrent.RatioEP * 3.5f,
				  essenceR11 = mapCurrent.RatioEP * 2.5f,
				  essenceR10 = mapCurrent.RatioEP * 1.5f,
				  essenceR9 = mapCurrent.RatioEP * 1.2f,
				  essenceR8 = mapCurrent.RatioEP * 1.0f;

			// Bands are multiples of RatioEP: up to 1.0 gives 1, up to 1.2 gives 2, up to 1.5
			// gives 3, and up to 2.5 gives 4, while above 2.5 the result stays 0. With RatioEP 40,
			// 42.9 is at most 48 and yields 2.
			if ( autoRecommendDungeonLevel <= essenceR8 )
			{
				nDungeonLevel = 1;
			}
			else if ( autoRecommendDungeonLevel > essenceR8 && autoRecommendDungeonLevel <= essenceR9 )
			{
				nDungeonLevel = 2;
			}
			else if ( autoRecommendDungeonLevel > essenceR9 && autoRecommendDungeonLevel <= essenceR10 )
			{
				nDungeonLevel = 3;
			}
			else if ( autoRecommendDungeonLevel > essenceR10 && autoRecommendDungeonLevel <= essenceR11 )
			{
				nDungeonLevel = 4;
			}
		}
		
		return nDungeonLevel;
	}

	//===============================================================================

	/// <summary>
	/// 배경 화면 터치 했을 때.
	/// </summary>
	public void TouchRootBackground()
	{
		// A background touch closes only the item detail popup.
		CloseItemDetailPopup( null );
	}

	/// <summary>
	/// 버프 아이콘을 띄웁니다.
	/// </summary>
	public void TouchBuffIcon( object data )
	{
		BattleBuffItemUI buffIcon = ( BattleBuffItemUI ) data;

		// Only a selected icon shows its description, so deselecting leaves the popup until the
		// timer hides it.
		if( buffIcon.IsSelected )
		{
			// Cancelling the pending hide restarts the 3-second timer on each new touch.
			CancelInvoke( "BuffDescHideForInvoke" );

			descTextBuffIcon.text = buffIcon.GetInfoMsg();

			// The popup width follows the printed text width plus 12 units of padding.
			sprTextBuffPopup.width = ( int ) descTextBuffIcon.printedSize.x + 12;

			Vector3 popupPos = buffIcon.transform.localPosition;
			// The popup sits 60 units below the touched icon.
			popupPos.y -= 60f;
			
			textBuffPopup.localPosition = popupPos;

			Invoke( "BuffDescHideForInvoke", 3f );	
		}
	}

	/// <summary>
	/// 3초 뒤에 설명 팝업을 화면에서 숨깁니다.
	/// </summary>
	public void BuffDescHideForInvoke()
	{
		// The popup is hidden by moving it to UI_HIDE_POS rather than deactivating it.
		textBuffPopup.localPosition = InGameUIControl.UI_HIDE_POS;
	}
}
