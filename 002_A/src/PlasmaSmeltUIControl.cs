/*
 * Drives the plasma smelting screen. The player picks a grip or guard part that the current doctor
 * can take and chooses one of its options. A smelt request goes to the server, and the player then
 * picks one of the options it returns. Awake caches the widgets, the touch handlers fill the
 * shared fields selectedItem, selectedOptionIdx and changeOptionIdx, and ChangeState applies each
 * SmeltState to buttons and panels. After TouchSmeltButton sends the request, the result list
 * waits for both the button timer and OPTIONS_RECEIVED, through whichever of MakeActionFinished,
 * SmeltEffectStop or ShowOptionListPopup runs last; SendFinalOption then commits the pick and
 * NetworkSmeltFinalResult returns the screen to NONE.
 */
using System.Collections.Generic;
using System;

public class PlasmaSmeltUIControl : AbstractGlobalInstance<PlasmaSmeltUIControl>
{
	/// <summary>
	/// Shown by ShowForInvoke and hidden by EndMovingBGForHide together with the scroll list; it is
	/// assigned outside this class, so it must be set before either runs.
	/// </summary>
	public UnityEngine.GameObject partScrollBorder;
	/// <summary>
	/// When true, CloseRootUI refuses to close and shows the stop prompt instead, the same as
	/// during SMELTING.
	/// </summary>
	public bool isTutorialPlaying;
	
	// const variables
	private const int PLASMA_USE_PCOIN = 3;
	/// <summary>
	/// Method name scheduled with Invoke; TouchSmeltButton cancels it by this name so a restore
	/// queued by an earlier smelt cannot end the new smelting animation early.
	/// </summary>
	private const string LOCAL_FUNC_RESTORE_DOCTOR_ACTION = "RestoreDoctorAction";
	/// <summary>
	/// Seconds from a smelt click until MakeActionFinished sets actionFinished; the result list is
	/// held back until then even if the server answers sooner.
	/// </summary>
	private const float BUTTON_DOWN_DURATION_TIME = 2.0f;
	/// <summary>
	/// Name of the method EndMovingBGForShow schedules and HideMovingBgForHide cancels.
	/// </summary>
	private const string LOCAL_FUNC_DELEGATE_SHOW = "ShowForInvoke";
	
	#region PUBLIC_ENUM
	/// <summary>
	/// Steps set through SetTutorialState: SMELT guides the player to a part option and the start
	/// button, DECIDE to a result option and the start button.
	/// </summary>
	public enum TutorialState
	{
		NONE,
		SMELT,
		DECIDE,
	}
	
	/// <summary>
	/// The values double as tab numbers: the tab objects named "1" and "2" and the keys of
	/// sortTabButtons and sortTabLabels; Awake builds tabs from GRIP up to but not including Last,
	/// so keys 1 and 2.
	/// </summary>
	public enum PART_SORT_TYPE
	{
		NONE = 0,
		GRIP,
		GUARD,
		
		Last
	}
	#endregion
	
	/// <summary>
	/// Label colors for the active and inactive sort tab, applied by TouchSortPartTab and reset by
	/// EndMovingBGForHide.
	/// </summary>
	private readonly UnityEngine.Color COLOR_SELECTED_TAB = UnityEngine.Color.white;
	private readonly UnityEngine.Color COLOR_NORMAL_TAB = UnityEngine.Color.white;
	
	/// <summary>
	/// Screen state that ChangeState stores in serverState; SMELTING blocks item selection, the
	/// smelt button and closing the screen.
	/// </summary>
	private enum SmeltState
	{
		NONE,							// 대기
		SELECT_PART,					// 장비 선택함
		SELECTED_OPTION,				// 옵션 선택함
		SMELTING,						// 제련중
		SUCCESS_SMELTING,				// 제련 성공
	}
	
	/// <summary>
	/// Progress of the two requests: WAIT_FOR_OPTIONS after SendPartsSmelt, OPTIONS_RECEIVED from
	/// ShowOptionListPopup, WAIT_FOR_FINAL_RESULT after SendPartsSmeltFinal, and NONE again on the
	/// final reply or in ChangeState(NONE). TouchSmeltButton refuses to start unless it is NONE.
	/// </summary>
	private enum OptionState
	{
		NONE,
		WAIT_FOR_OPTIONS,
		OPTIONS_RECEIVED,
		WAIT_FOR_FINAL_RESULT,
	}
	
	/// <summary>
	/// Last state given to ChangeState; ShowForInvoke replays it when the screen comes back, and
	/// EndMovingBGForHide resets it to NONE.
	/// </summary>
	private SmeltState serverState = SmeltState.NONE;
	/// <summary>
	/// Keyed by PART_SORT_TYPE value; only the active tab's button object is kept active.
	/// </summary>
	private Dictionary<int, UnityEngine.GameObject> sortTabButtons = new Dictionary<int, UnityEngine.GameObject>();  // 부품 정렬 버튼들
	private Dictionary<int, UILabel> sortTabLabels = new Dictionary<int, UILabel>();
	
	/// <summary>
	/// Number of the active tab, 0 when none. TouchSortPartTab ignores a touch on the same tab, so
	/// EndMovingBGForHide resets this to make the next ShowUI rebuild the list.
	/// </summary>
	private int beforePartType = 0;
	
	private UnityEngine.Transform topUI;	// top_ui
	
	private UILabel doctorLevelLabel; // 정비구역 레벨
	private UILabel doctorNameLabel; // 정비 구역 유닛 명;	
	private UILabel levelPrefixLabel; 			// for kor: "Lv." / eng: "LevInfo"
	private UILabel divideLabel;			// Set/Trim/Quad
	private UILabel gasLabel;			// 처리비용 숫자
	
	/// <summary>
	/// Sized by PLASMA_SMELT_PART_EFFECT_TYPE.Last and filled in Awake from the
	/// TweenScale_Line_&lt;index&gt; children; ShowSmeltEffectBar starts the tweens and
	/// SmeltEffectStop freezes them.
	/// </summary>
	private TweenScale[] effectBars;		// 제련 이펙트 바
	
	private UI_TweenScaleButton startButton;	// button_start
	private UILabel startButtonLabel;			// button_text
	
	/// <summary>
	/// Help popup for one option, opened by ShowOptionHelp; ChangeState closes it whenever it is
	/// still active.
	/// </summary>
	private ToggleTweenAlpha optionHelpPopup;		// window_orbitItem_popup
	private UILabel[] optionHelpLabels;					// 옵션 설명 팝업 라벨들
	
	private UnityEngine.GameObject movingTop;			// Moving_window_top
	private UILabel itemNameLabel;			// item_name
	private UILabel itemLevelLabel;			// lv_display
	private UILabel itemRarityLabel;			// rarity_display
	/// <summary>
	/// Created on first use by SetSelectedPartData.
	/// </summary>
	private CommonUIItemSlot itemSlot;			// item_icon 
	private UnityEngine.GameObject unknownMark;	// unknown
	
	private UnityEngine.GameObject movingBottom;		// Moving_window_bottom info
	private UILabel infoTitleLabel;			// info_title (정보 / 선택)
	private UnityEngine.GameObject optionShowState;			// option_show_state info
	/// <summary>
	/// After a smelt, slot 0 shows the item's current option and slots 1 onward show the options
	/// the server offered, so slot n maps to optionList[n - 1].
	/// </summary>
	private OptionSlot[] resultOptionSlots;		// option_click_state
	private UnityEngine.GameObject optionSelectState;			// option_select_state info_select
	
	/// <summary>
	/// One slot per item option before smelting; each slot's GameObject name is its index, which
	/// TouchPartOption parses into selectedOptionIdx.
	/// </summary>
	private OptionSlot[] partOptionSlots;		// opion_select_state
	
	/// <summary>
	/// Passed to ToggleTweenPosition.ChangeTo so that EndMovingTop and EndMovingBottom deactivate
	/// the panels once a hide tween ends.
	/// </summary>
	private CallbackHandler movingTopCallback, movingBottomCallback;
	
	private PlasmaSmeltUIScrollPartManager scrollPartManager;
	private CommonItem selectedItem;
	
	/// <summary>
	/// Index into partOptionSlots of the option to smelt; -1 means none is chosen and makes
	/// TouchSmeltButton refuse. It is sent to the server as a byte.
	/// </summary>
	private int selectedOptionIdx = 0;	// 선택 된 옵션
	private int resultOptionIdx = 0;  // 처리 후 결과를 고르는 옵션
	
	/// <summary>
	/// Child of the help popup; the SMELT tutorial step registers it with SetTouchableButton
	/// together with the start button.
	/// </summary>
	private UnityEngine.GameObject downButtonFalse; // 버튼 정지색
	
	/// <summary>
	/// Cached by GetUIControl.
	/// </summary>
	private PlasmaFusionUIControl fusionUIControl;
	
	/// <summary>
	/// Current tutorial step, plus the handler called when the step completes: false once the
	/// result list shows in SMELT, true after a successful final result in DECIDE.
	/// </summary>
	private TutorialState tutorialState = TutorialState.NONE;
	private CallbackHandler tutorialCallback;
	
	/// <summary>
	/// Makes GetSmeltCost return 0; set by ShowUI and cleared by ResetTutorialState.
	/// </summary>
	private bool tutorialMode = false;
	/// <summary>
	/// Id given to ShowUI. It is used to look up doctorInfo, the available items and the smelt
	/// cost, and is sent as a short with both network requests.
	/// </summary>
	private int doctorNo = 0;
	/// <summary>
	/// GameDB row for doctorNo, loaded in ShowUI; its IsCanUseItem decides which items may be
	/// selected and which are flagged usable in the list.
	/// </summary>
	private GameDB.Plasma_Doctor doctorInfo;
	private OptionState optionState =
		OptionState.NONE;
	/// <summary>
	/// False from the smelt click until MakeActionFinished runs BUTTON_DOWN_DURATION_TIME later;
	/// CheckOptionListResult does nothing while it is false.
	/// </summary>
	private bool actionFinished = false;
	/// <summary>
	/// Reply to the first request, holding targetOption and optionList. It is set to null when a
	/// smelt starts, when the reply fails and after a successful final result.
	/// </summary>
	private PlasmaFusionPartsSmeltCommand.PlasmaFusionPartsSmeltCommandResult smeltResult = null;
	
	// 이펙트
	private UnityEngine.GameObject processEffect;		// Sound, 맥놀이 이펙트
	/// <summary>
	/// Both effects are created on first use by ShowProcessEffect and ShowSuccessEffect.
	/// </summary>
	private UnityEngine.GameObject successEffect;		// click, 합성 이펙트
	
	/// <summary>
	/// Index into resultOptionSlots picked after smelting. 0 means nothing is picked, since slot 0
	/// is the current option, so the list index sent is changeOptionIdx - 1.
	/// </summary>
	private int changeOptionIdx = 0;			// change part option을 보여야 하는 상황에서 선택한 옵션
	
	/// <summary>
	/// Joined option names of the selected item, built by SetSelectedPartData before the smelt and
	/// passed to ShowSmeltCompletePopup with the final result.
	/// </summary>
	private string partNameString = string.Empty;			// 변경 된 옵션 목록
	
	/// <summary>
	/// Looks up each widget once by child path and sets the fixed texts; the tab buttons, effect
	/// bars, help popup and scroll list start hidden. Every lookup assumes the prefab's hierarchy:
	/// a missing child makes FindChild return null, and the next call throws.
	/// </summary>
	private void Awake()
	{
		topUI = this.transform.FindChild("TopUI");
		doctorLevelLabel = topUI.FindChild("title/Grade/lv_display").GetComponent<UILabel>();
		doctorNameLabel = topUI.FindChild("title/name_display").GetComponent<UILabel>();
		levelPrefixLabel = topUI.FindChild("title/name_level_area/Lv").GetComponent<UILabel>();
		
		divideLabel =	topUI.FindChild("title/devide").GetComponent<UILabel>();
		divideLabel.text = AbstractSingleton<GameDB>.Instance.GetText( (int)GameDB.Text.PART_01 );
		
		gasLabel = topUI.FindChild("Gas/use_gas_display").GetComponent<UILabel>();

		// Runs for i = 1 and 2 and reads Bn_Window_1 and Bn_Window_2; each label's text id is
		// GameDB.Text.PART_GRIP offset by the type value.
		for (int i = (int)PART_SORT_TYPE.GRIP; i < (int)PART_SORT_TYPE.Last; i++)
		{
			sortTabButtons.Add( i, topUI.FindChild( "Bn_Window_" + i.ToString() + "/Button_suzie" ).gameObject );
			sortTabButtons[ i ].SetActive( false );
			
			sortTabLabels.Add( i, topUI.FindChild( "Bn_Window_" + i.ToString() + "/Button_suzie/Text_window_button" )
				.GetComponent<UILabel>() );
			sortTabLabels[ i ].color = COLOR_NORMAL_TAB;
			sortTabLabels[ i ].text = AbstractSingleton<GameDB>.Instance.GetText( i + ( int )GameDB.Text.PART_GRIP );
		}
		
		effectBars = new TweenScale[( int )PlasmaSmeltPartEffectBar.PLASMA_SMELT_PART_EFFECT_TYPE.Last];
		// Fills only the indices reached from CENTER_LEFT, stepping by the CENTER_RIGHT value
		// while below Max; each bar starts inactive.
		for( int i = (int)PlasmaSmeltPartEffectBar.PLASMA_SMELT_PART_EFFECT_TYPE.CENTER_LEFT; 
			i < (int)PlasmaSmeltPartEffectBar.PLASMA_SMELT_PART_EFFECT_TYPE.Max; 
			i += (int)PlasmaSmeltPartEffectBar.PLASMA_SMELT_PART_EFFECT_TYPE.CENTER_RIGHT )
		{
			effectBars[i] = topUI.FindChild( 
				"TweenScale_Line_" + i.ToString() ).GetComponent<TweenScale>();
			effectBars[i].gameObject.SetActive( false );
		}
		
		UnityEngine.Transform popupRoot = this.transform.FindChild( "WindowOrbitItem_Popup" );
		optionHelpPopup = popupRoot.FindChild("Dim_BackGround").GetComponent<ToggleTweenAlpha>();
		
		optionHelpPopup.transform.FindChild( "old_option_show_state/option_title" ).GetComponent<UILabel>().text
			= AbstractSingleton<GameDB>.Instance.GetText((int)GameDB.Text.PART_02);
		optionHelpPopup.transform.FindChild( "option_close/option_close_text" ).GetComponent<UILabel>().text
			= AbstractSingleton<GameDB>.Instance.GetText((int)GameDB.Text.PART_03);
		this.downButtonFalse = optionHelpPopup.transform.FindChild( "DownButtonFalse" ).gameObject;
		// One label per PLASMA_OPTION_SHOW_COUNT; ShowOptionHelp shows as many as there are help
		// lines and hides the rest.
		optionHelpLabels = new UILabel[CONSTANTS.PLASMA_OPTION_SHOW_COUNT];
		for( int i = 0; i < optionHelpLabels.Length; i++ )
		{
			optionHelpLabels[i] = 
				optionHelpPopup.transform.FindChild( "option_text_" + i.ToString() ).GetComponent<UILabel>();
		}
		optionHelpPopup.gameObject.SetActive( false );
		
		movingTop = popupRoot.FindChild( "Moving_window_top" ).gameObject;
		// The string names the method the handler calls on this GameObject when the tween ends.
		movingTopCallback = new CallbackHandler( this.gameObject, "EndMovingTop", false );
		itemNameLabel = movingTop.transform.FindChild( "item_name" ).GetComponent<UILabel>();
		itemLevelLabel = movingTop.transform.FindChild( "lv_display" ).GetComponent<UILabel>();
		itemRarityLabel = movingTop.transform.FindChild( "rarity_display" ).GetComponent<UILabel>();
		unknownMark = movingTop.transform.FindChild( "unknown" ).gameObject;
		unknownMark.SetActive( false );
		
		movingBottom = popupRoot.FindChild( "Moving_window_bottom" ).gameObject;
		movingBottomCallback = new CallbackHandler( this.gameObject, "EndMovingBottom", false );
		
		infoTitleLabel = movingBottom.transform.FindChild( "info_title" ).GetComponent<UILabel>();
		optionShowState = movingBottom.transform.FindChild( "option_show_state" ).gameObject;
		// Result slots read the option_text_<i> children; OptionSlot leaves its optional fields
		// null where a child is missing.
		resultOptionSlots = new OptionSlot[CONSTANTS.PLASMA_OPTION_SHOW_COUNT];
		for( int i = 0; i < resultOptionSlots.Length; i++ )
		{
			resultOptionSlots[i] = new OptionSlot( 
				optionShowState.transform.FindChild( "option_text_" + i.ToString() ) );
		}
		optionShowState.transform.FindChild( "option_btn_help" ).GetComponent<UILabel>().text = 
			AbstractSingleton<GameDB>.Instance.GetText( (int)GameDB.Text.PART_04 );
		
		// Children are named by index so that TouchPartOption can parse the sender's name back
		// into selectedOptionIdx.
		partOptionSlots = new OptionSlot[CONSTANTS.PLASMA_OPTION_MAX_COUNT];
		optionSelectState = movingBottom.transform.FindChild( "option_select_state" ).gameObject;
		
		for( int i = 0; i < partOptionSlots.Length; i++ )
		{
			partOptionSlots[i] = new OptionSlot( 
				optionSelectState.transform.FindChild( i.ToString() ) );
		}
		
		scrollPartManager = this.transform.FindChild("Plasma_upgrade_Scroll_Panel").GetComponent<PlasmaSmeltUIScrollPartManager>();
		// Touching an item in the scroll list calls SelectPartItem by name.
		scrollPartManager.SetTouchItemCallback(new CallbackHandler(this.gameObject, "SelectPartItem", false));
		scrollPartManager.gameObject.SetActive(false);
		
		startButton = topUI.FindChild("Button_start").GetComponent<UI_TweenScaleButton>();
		startButtonLabel = startButton.transform.FindChild("button_text").GetComponent<UILabel>();
		this.startButtonLabel.text = AbstractSingleton<GameDB>.Instance.GetText( (int)GameDB.Text.SYSTEM_SMELTING );
		
		GetUIControl();
	}
	
	/// <summary>
	/// Looks up the global PlasmaFusionUIControl and caches it. A null result is not cached, so the
	/// next call looks it up again; callers still check fusionUIControl for null.
	/// </summary>
	private PlasmaFusionUIControl GetUIControl()
	{
		if( fusionUIControl == null )
		{
			fusionUIControl = AbstractGlobalInstance<PlasmaFusionUIControl>.GetGlobalInstance();
		}
		return fusionUIControl;
	}
	
	/// <summary>
	/// Applies a screen state. It closes the help popup and restores the smelt button's text and
	/// handler, which CheckOptionListResult swaps out. It then clears the effect bars, runs the
	/// state's case and finally records the state in serverState.
	/// </summary>
	private void ChangeState( SmeltState state )
	{ 
		AbstractSingleton<Logger>.Instance.DE_LOG( "[UI]Change State to " + state );
		if( optionHelpPopup.gameObject.activeInHierarchy )
		{
			CloseOptionHelp();
		}
		
		startButtonLabel.text = AbstractSingleton<GameDB>.Instance.GetText( (int)GameDB.Text.SYSTEM_SMELTING );
		startButton.SetOnClickFunction(this.gameObject, "TouchSmeltButton" );
		SmeltEffectBarReset();
		
		switch( state )
		{
			// 만들었던 곳으로 돌아가기, 제련 할 장비 선택
			case SmeltState.NONE:
			{
				// Back to item selection: the button stops pulsing, option state and index are
				// reset, and the cost shows 0.
				startButton.SetPingPongEffect( false );
				divideLabel.text = AbstractSingleton<GameDB>.Instance.GetText( (int)GameDB.Text.PART_01 );
				optionState = OptionState.NONE;
				selectedOptionIdx = 0;
				SetGasNum( 0 );
			}
			break;
			
			// 제련할 부품 선택
			case SmeltState.SELECT_PART:
			{
				startButton.SetPingPongEffect(true);
				divideLabel.text = AbstractSingleton<GameDB>.Instance.GetText( (int)GameDB.Text.PART_05 );
				selectedOptionIdx = 0;
				
				// With no item there is nothing to show, so the screen falls back to NONE.
				if( selectedItem != null )
				{
					ShowMovingTop( true );
					ShowMovingBottom( true );
					
					// SetSelectedPartData may itself switch to SMELTING when the item already has
					// a smelt pending.
					SetSelectedPartData( selectedItem );
				}
				else
				{
					ChangeState(SmeltState.NONE);
				}
			}
			break;
			
			case SmeltState.SELECTED_OPTION:
			{
				// Index 3 goes straight back to NONE without checking the cost.
				if( selectedOptionIdx == 3 )
				{
					ChangeState(SmeltState.NONE);
				}
				else
				{
					// The button pulses only when CanBuy accepts the PEB cost for this doctor and
					// item.
					int needGas = GetSmeltCost( selectedItem );
										
					if( Network.Instance.CanBuy( Currency.PEB, needGas, true ) )
					{
						startButton.SetPingPongEffect(true);
					}
					else
					{
						startButton.SetPingPongEffect(false);
					}
				}	
			}
			break;
			
			case SmeltState.SMELTING:
			{
				// Shows both panels and switches the info title and the divide label to the
				// smelting texts.
				startButton.SetPingPongEffect(true);
				ShowMovingTop( true );
				ShowMovingBottom( true );
				infoTitleLabel.text = AbstractSingleton<GameDB>.Instance.GetText( (int)GameDB.Text.PART_06 );
				divideLabel.text = AbstractSingleton<GameDB>.Instance.GetText( (int)GameDB.Text.PART_07 );
			}
			break;
			
			case SmeltState.SUCCESS_SMELTING:
			{ }
			break;
		}
		
		serverState = state;		
	}
	/// <summary>
	/// Activates the panel before a show tween so it is visible while moving; on hide it stays
	/// active until movingTopCallback runs EndMovingTop.
	/// </summary>
	private void ShowMovingTop( bool show )
	{
		if( show )
		{
			movingTop.SetActive( true );
		}
		movingTop.GetComponent<ToggleTweenPosition>().ChangeTo( show, movingTopCallback, true );
		movingTop.GetComponent<ToggleTweenAlpha>().ChangeTo( show, true );		
	}
	
	/// <summary>
	/// Called by the tween's callback; it deactivates the panel only after a hide.
	/// </summary>
	public void EndMovingTop( bool isShown )
	{
		if( ! isShown )
		{
			movingTop.SetActive( false );
		}
	}
	
	/// <summary>
	/// Chooses which half of the bottom panel to show: the result list (option_show_state) when
	/// serverState is SMELTING, otherwise the part option list, each with its own show position. It
	/// then tweens the panel the same way as ShowMovingTop.
	/// </summary>
	private void ShowMovingBottom( bool show )
	{
		if( show )
		{
			movingBottom.SetActive( true );
		}
		
		if( serverState == SmeltState.SMELTING )
		{
			optionShowState.SetActive( true );
			optionSelectState.SetActive( false );
			movingBottom.GetComponent<ToggleTweenPosition>().showPos = new UnityEngine.Vector3( -640, -360, 1000 );
		}
		else
		{
			optionShowState.SetActive( false );
			optionSelectState.SetActive( true );
			movingBottom.GetComponent<ToggleTweenPosition>().showPos = new UnityEngine.Vector3( 640, -360, 1000f );
		}
		
		movingBottom.GetComponent<ToggleTweenPosition>().ChangeTo( show, movingBottomCallback, true );
		movingBottom.GetComponent<ToggleTweenAlpha>().ChangeTo( show, true );
	}
	
	public void EndMovingBottom( bool isShown )
	{
		if( ! isShown )
		{
			movingBottom.SetActive( false );
		}
	}
	
	/// <summary>
	/// Opens the tab that matches the item's species, tab 1 for ORBITER and tab 2 for anything
	/// else, then passes the item and handler to scrollPartManager. If the GameDB lookup fails, the
	/// tab is left as it is.
	/// </summary>
	public void SetSelectOnlyItem( CommonItem item, CallbackHandler handler )
	{
		GameDB.Items itemInfo;
		if( AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemInfo ) )
		{
			SetShowPopUpButton( ( itemInfo.I_Type2 == (int)ITEM_SPECIES.ORBITER ) );
		}
		
		scrollPartManager.SetSelectOnlyItem( item, handler);
	}
	
	public void ResetSelectOnlyItem()
	{
		scrollPartManager.ResetSelectOnlyItem();
	}
	
	/// <summary>
	/// Stores the step and callback and clears all touchable buttons through MainManager, then
	/// registers the step's buttons and shows the guide hand.
	/// </summary>
	public void SetTutorialState( TutorialState state, CallbackHandler cb )
	{
		tutorialState = state;
		tutorialCallback = cb;
		
		MainManager.Instance.ResetAllTouchableButtons();
		
		switch( tutorialState )
		{
			case TutorialState.SMELT:
			{	
				UnityEngine.GameObject tutorialHandObj;
				int index = 0;
				// SMELT: every part option slot and its help button are registered, and the guide
				// hand points at the first slot.
				foreach( OptionSlot slot in partOptionSlots )
				{
					MainManager.Instance.SetTouchableButton( slot.rootObj, false );
					MainManager.Instance.SetTouchableButton( slot.msgComp.gameObject, false );
					
					if( index == 0 )
					{
						tutorialHandObj = AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGuidePoint( true,
							slot.rootObj.transform, false );
					}
					index++;
				}
				
				MainManager.Instance.SetTouchableButton( startButton.gameObject, false );
				MainManager.Instance.SetTouchableButton( downButtonFalse, false );
			}
			break;
			
			case TutorialState.DECIDE:
			{
				UnityEngine.GameObject tutorialHandObj;
				int index = 0;
				// DECIDE: the hand points at result slot 1, the first option the server returned,
				// since slot 0 holds the current option.
				foreach( OptionSlot slot in resultOptionSlots )
				{
					MainManager.Instance.SetTouchableButton( slot.rootObj, false );
					
					if( index == 1 )
					{
						tutorialHandObj = AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGuidePoint( true,
							slot.rootObj.transform, false );
					}
					index++;
				}
				
				MainManager.Instance.SetTouchableButton( startButton.gameObject, false );
			}
			break;
		}
	}
	
	/// <summary>
	/// Undoes SetTutorialState and the select-only setting, and turns off tutorialMode so smelt
	/// costs come from GameDB again.
	/// </summary>
	public void ResetTutorialState()
	{
		MainManager.Instance.ResetAllTouchableButtons();
		
		tutorialMode = false;
		
		ResetSelectOnlyItem();
		
		tutorialState = TutorialState.NONE;
		tutorialCallback = null;
	}
	
	/// <summary>
	/// Opens the screen for doctor idx. It fills the doctor title, then opens tab 1 for an ORBITER
	/// or when there is no item, or tab 2 for a WEAPON. Finally it selects the item, which may be
	/// null.
	/// </summary>
	public void ShowUI( int idx, CommonItem item = null, bool tutorialMode = false )
	{
		this.tutorialMode = tutorialMode;
		
		this.doctorNo = idx;
		
		doctorInfo.ID = (int)CONSTANTS.INVALID_CODE;
		if( AbstractSingleton<GameDB>.Instance.GetData( idx, out doctorInfo ) )
		{
			doctorLevelLabel.text = doctorInfo.D_Level.ToString();
			doctorNameLabel.text = doctorInfo.GetName();
			levelPrefixLabel.text = AbstractSingleton<GameDB>.Instance.GetText((int)GameDB.Text.LEVEL);
		}
		
		string selectedPartName = "1";
		if( item != null )
		{
			GameDB.Items info;
			if( AbstractSingleton<GameDB>.Instance.GetData( item.itemid, out info ) )
			{
				if( info.I_Type2 == (int)ITEM_SPECIES.ORBITER )
				{
					selectedPartName = "1";
				}
				else if( info.I_Type2 == (int)ITEM_SPECIES.WEAPON )
				{
					selectedPartName = "2";
				}
			}
		}
		// Tab objects under topUI are named by number; TouchSortPartTab parses the name back.
		UnityEngine.GameObject defaultSelectTabBtn = topUI.FindChild( selectedPartName ).gameObject;
		
		TouchSortPartTab( defaultSelectTabBtn );
		// With a null item, SelectPartItem still runs ChangeState(SELECT_PART), which then falls
		// back to NONE.
		SelectPartItem( item );
	}
	
	/// <summary>
	/// Opens tab 1 when isGrip is true and tab 2 otherwise.
	/// </summary>
	public void SetShowPopUpButton( bool isGrip )
	{
		string addPartName;
		if( isGrip )
		{
			addPartName = "1";
		}
		else
		{
			addPartName = "2";
		}
		
		UnityEngine.GameObject sender = topUI.FindChild(addPartName).gameObject;
		
		TouchSortPartTab( sender );
	}
	
	/// <summary>
	/// sender.name must parse to 1 or 2: other text makes int.Parse throw, and other numbers are
	/// not keys in sortTabButtons. A touch on the active tab returns at once without rebuilding the
	/// list.
	/// </summary>
	public void TouchSortPartTab( UnityEngine.GameObject sender )
	{
		int reqPartTypeNum = int.Parse( sender.name );
		if( beforePartType == reqPartTypeNum )
		{
			return;
		}
		
		ItemPart reqPartType = ItemPart.NONE;
		
		// 0 means no tab was active yet, so there is nothing to switch off.
		if( beforePartType != 0 )
		{
			sortTabButtons[beforePartType].SetActive( false );
			sortTabLabels[beforePartType].color = COLOR_NORMAL_TAB;
		}
		
		beforePartType = reqPartTypeNum;

		sortTabButtons[beforePartType].SetActive(true);
		sortTabLabels[beforePartType].color = COLOR_SELECTED_TAB;

		// Tab 1 lists GRIP parts and tab 2 lists GUARD parts.
		switch( beforePartType )
		{
			case 1:	{ reqPartType = ItemPart.GRIP; // 전신 
			}
			break;
			
			case 2:	{ reqPartType = ItemPart.GUARD; // 장갑
			}
			break;
		}
		
		ShowByPartType( reqPartType );
	}
	
	/// <summary>
	/// Rebuilds the scroll list from the player's items that this doctor can take for reqType,
	/// sorted by the upgrade screen's comparison. An item is flagged usable only when doctorInfo
	/// has a non-zero ID and IsCanUseItem accepts the item's GameDB row. The previous selection is
	/// marked again at the end.
	/// </summary>
	public void ShowByPartType( ItemPart reqType )
	{
		scrollPartManager.Clear();
		Player myPlayer = Network.Instance.GetMyInfo();
		List<CommonItem> itemList = myPlayer.GetAvailableItemsByDoctor( this.doctorNo , reqType);
		
		itemList.Sort(new System.Comparison<CommonItem>(PlasmaItemUpgradeUIContorl.ItemListCompareHandlerByTarget));		// 재련 정렬
		
		foreach (CommonItem dd in itemList)
		{
			bool ableToWash = false;
			
			if( doctorInfo.ID != 0 )
			{
				GameDB.Items info;
				if( AbstractSingleton<GameDB>.Instance.GetData( dd.itemid, out info ) )
				{
					ableToWash = doctorInfo.IsCanUseItem(ref info);
				}
			}
			
			scrollPartManager.SetItem(dd, ableToWash );
		}
		
		// Called after every SetItem so that the count covers the whole list.
		scrollPartManager.SetTotalItemNum();
		
		scrollPartManager.SetSelectedItem(selectedItem);
	}
	
	/// <summary>
	/// Returns false and shows the doctor's limit text when the doctor cannot use the item, and
	/// returns false without a message while SMELTING. Otherwise the item, null included, becomes
	/// selectedItem, the screen moves to SELECT_PART and the touched list entry gets the selection
	/// mark.
	/// </summary>
	public bool SelectPartItem( CommonItem item = null )
	{
		// An item missing from GameDB skips the doctor check and is accepted.
		if( item != null )
		{
			GameDB.Items info;
			if( AbstractSingleton<GameDB>.Instance.GetData( item.itemid, out info ) )
			{
				if( ! doctorInfo.IsCanUseItem(ref info) )
				{
					AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(
						string.Format(AbstractSingleton<GameDB>.Instance.GetText((int)GameDB.Text.OPTION_FIX_ERROR_04), doctorInfo.GetSmeltLimitText()), false );
					
					return false;
				}
			}			
		}
		
		AbstractSingleton<Logger>.Instance.DE_LOG( "[UI]SelectPartItem " );
		
		if( serverState == SmeltState.SMELTING )
		{
			return false;
		}
		
		AbstractSingleton<Logger>.Instance.DE_LOG( "[UI]SelectPartItem try" );
		
		selectedItem = item;
		ChangeState( SmeltState.SELECT_PART );	// 장비 선택
		scrollPartManager.SetSelectionMarkTouchedItem();
		
		return true;
	}
	
	/// <summary>
	/// Fills both panels for the item: icon, name, level and grade, one part option slot per
	/// non-empty option, and the cost. The smelt checks read selectedItem, so callers set
	/// selectedItem to the same item first.
	/// </summary>
	public void SetSelectedPartData( CommonItem item )	// 제련하려는 장비를 누르면 보이는 화면
	{
		// The slot prefab is created once and parented under item_icon; later calls reuse it.
		if( null == itemSlot )
		{
			UnityEngine.GameObject slot =
			AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_ITEM_SLOT,
			 	typeof(UnityEngine.GameObject), CONSTANTS.INCLUDE_EXTENSION ) as UnityEngine.GameObject;
			
			UnityEngine.GameObject newSlot =
					UnityEngine.Object.Instantiate( slot, UnityEngine.Vector3.zero,
  						UnityEngine.Quaternion.identity ) as UnityEngine.GameObject;
			
			newSlot.transform.parent = movingTop.transform.FindChild( "item_icon" );
			newSlot.transform.localScale = UnityEngine.Vector3.one;
			newSlot.transform.localPosition = UnityEngine.Vector3.zero;
			
			itemSlot = newSlot.GetComponent<CommonUIItemSlot>();
		}
		
		itemSlot.SetItemSlot( item, false,
			true, true, true,
			false );

		
		GameDB.Items itemInfo;
		if( AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemInfo ) )
		{
			itemNameLabel.text = AbstractSingleton<GameDB>.Instance.GetText( itemInfo.ItemNameID );
			itemLevelLabel.text = itemInfo.I_Level.ToString();
			// Clamps the grade into ITEM_GRADE_COLOR: grade -1 uses index 0, and a grade past the
			// end uses the last color. The grade text still uses the raw grade.
			int rarity = UnityEngine.Mathf.Min(CONSTANTS.ITEM_GRADE_COLOR.Length - 1, UnityEngine.Mathf.Max(0, itemInfo.I_Grade));
			var color_Name = CONSTANTS.ITEM_GRADE_COLOR[rarity];
			string grade_Name = AbstractSingleton<GameDB>.Instance.GetText( (int)itemInfo.I_Grade + (int)GameDB.Text.ITEM_GRADE_NORMAL );
			
			itemRarityLabel.text = grade_Name;
			itemRarityLabel.color = color_Name;
		}
		
		// Every slot starts hidden, with no check mark and no planned icon; the loop below shows
		// only slots that get an option.
		for( int i = 0; i < partOptionSlots.Length; i++ )
		{
			partOptionSlots[i].rootObj.SetActive( false );
			partOptionSlots[i].checkMark.SetActive( false );
			partOptionSlots[i].optionSelectedIcon.gameObject.SetActive( false );
		}
		
		int optionLabelIdx = (int)PlasmaSmeltOptionLabelSorter.PLASMA_OPTION_SHOW_ID.SHOW_80;
		
		// True when the item cannot be smelted now. It shows the unknown mark, enables the slot
		// colliders and picks the info title instead of the select title.
		bool isSmelted = (!selectedItem.IsSmeltable());
		
		unknownMark.SetActive( isSmelted );
		
		
		// 새로 보여준 장비에 대해 제련 진행중이면 선택못하게
		selectedOptionIdx = selectedItem.GetSelectedSmeltOptionIndex();
		// Any value other than -1 is a pending smelt option, and the screen enters SMELTING.
		if( selectedOptionIdx != -1 )
		{
			// 제련 진행중
			ChangeState( SmeltState.SMELTING );
		}
		
		if( isSmelted )
		{
			infoTitleLabel.text =  AbstractSingleton<GameDB>.Instance.GetText( (int)GameDB.Text.PART_08 ); // 정보
		}
		else
		{
			infoTitleLabel.text =  AbstractSingleton<GameDB>.Instance.GetText( (int)GameDB.Text.PART_09 ); // 선택
		}
		
		
		// Opaque white, each channel being 0xFF/255 = 1; an option that is not selected multiplies
		// it by gray.
		UnityEngine.Color white_000 = new  UnityEngine.Color( 0xFF/255.0f, 0xFF/255.0f, 0xFF/255.0f );
		// optionLabelIdx advances only for non-empty options, so the shown slots stay packed from
		// SHOW_80's index without gaps.
		for( int i = 0; i < (int)PlasmaSmeltOptionLabelSorter.PLASMA_OPTION_SHOW_ID.MAX; i += (int)PlasmaSmeltOptionLabelSorter.PLASMA_OPTION_SHOW_ID.SHOW_NORMAL )
		{
			string optionStr = GetPartNameStringByOptionType( item, 
				i + 1 );	// 옵션 번호 1/2/3
			
			if( !string.IsNullOrEmpty( optionStr ) )
			{
				partOptionSlots[optionLabelIdx].rootObj.SetActive( true );
				partOptionSlots[optionLabelIdx].nameLabel.text = optionStr;
				partOptionSlots[optionLabelIdx].nameLabel.color = white_000;
				// The help button calls TouchOptionHelp0, 1 or 2 by slot index, and each of these
				// passes one PLASMA_OPTION_SHOW_ID value to ShowOptionHelp.
				partOptionSlots[optionLabelIdx].msgComp.SetOnClickFunction( 
					this.gameObject, "TouchOptionHelp" + optionLabelIdx );
				partOptionSlots[optionLabelIdx].rootObj.GetComponent<UnityEngine.BoxCollider>().enabled = isSmelted;
				
				// When the item can be smelted, only the slot at selectedOptionIdx keeps its
				// planned icon and help button; the others are grayed and lose both.
				if( !isSmelted ) 
				{
					partOptionSlots[optionLabelIdx].optionSelectedIcon.gameObject.SetActive(false);
					
					if( optionLabelIdx == selectedOptionIdx )
					{
						// 선택될 거니까 보여준다
						partOptionSlots[optionLabelIdx].optionSelectedIcon.gameObject.SetActive(true);
						partOptionSlots[optionLabelIdx].msgComp.gameObject.SetActive(true);
					}
					else
					{
						// 선택한 옵션은 아니니까 회색으로 표시해준다
						partOptionSlots[optionLabelIdx].nameLabel.color = white_000 * UnityEngine.Color.gray;
						
						// 예정이란 아이콘을 숨겨주고
						partOptionSlots[optionLabelIdx].optionSelectedIcon.gameObject.SetActive(false);
						
						// ? 아이콘도 숨겨준다
						partOptionSlots[optionLabelIdx].msgComp.gameObject.SetActive(false);
					}
				}
				else 
				{
					partOptionSlots[optionLabelIdx].msgComp.gameObject.SetActive(true);
				}
				
				++optionLabelIdx;
			}
		}
		
		SetGasNum( GetSmeltCost( item ) );
		
		// 장비 종류
		partNameString = GetPartNameString( item );
	}
	
	/// <summary>
	/// Recomputes the cost label for the current item, or shows 0 when there is none.
	/// </summary>
	public void OnChangedPlasmaUseMountCount()
	{
		if( selectedItem != null )
		{
			SetGasNum( GetSmeltCost( selectedItem ) );
		}
		else
		{
			SetGasNum( 0 );
		}
	}
	
	// 주어진 조건들에 대해 제련에 걸리는 PEB가 얼마인지 반환
	private int GetSmeltCost( CommonItem item )
	{
		int resultPEB;
		if( tutorialMode )
		{
			resultPEB = 0;
		}
		else
		{
			resultPEB = AbstractSingleton<GameDB>.Instance.GetSmeltingCost(doctorNo, 
				item.itemid );
		}
		return resultPEB;
	}
	
	/// <summary>
	/// The cost turns red when it exceeds the player's PEB: a cost of 50 with 30 PEB is red, while
	/// 30 with 30 stays white.
	/// </summary>
	public void SetGasNum( int gasNum )
	{
		gasLabel.text = gasNum.ToString();
		
		if( gasNum > Network.Instance.GetMyInfo().PEB )
		{
			gasLabel.color = UnityEngine.Color.red;
		}
		else
		{
			gasLabel.color = UnityEngine.Color.white;
		}
	}
	
	
	/// <summary>
	/// Target of the help buttons that SetSelectedPartData wires by slot index 0, 1 and 2.
	/// </summary>
	public void TouchOptionHelp0()
	{
		ShowOptionHelp( (int)PlasmaSmeltOptionLabelSorter.PLASMA_OPTION_SHOW_ID.SHOW_80 );
	}
	
	public void TouchOptionHelp1()
	{
		ShowOptionHelp( (int)PlasmaSmeltOptionLabelSorter.PLASMA_OPTION_SHOW_ID.SHOW_95 );
	}
	
	public void TouchOptionHelp2()
	{
		ShowOptionHelp( (int)PlasmaSmeltOptionLabelSorter.PLASMA_OPTION_SHOW_ID.SHOW_REINFORCE );
	}
	
	/// <summary>
	/// Fills the popup with the help lines GameDB returns for the selected item and option. For
	/// example, 2 lines fill labels 0 and 1, and every later label is hidden.
	/// </summary>
	public void ShowOptionHelp( int optionIdx )
	{
		// 도움말 보여주기
		System.Collections.Generic.List<string> helpStr = 
			AbstractSingleton<GameDB>.Instance.GetSmeltOptionShowHelp( selectedItem, optionIdx );
		
		for( int i = 0; i < optionHelpLabels.Length; i++ )
		{
			if( helpStr.Count > i )
			{
				optionHelpLabels[i].text = helpStr[i];
				optionHelpLabels[i].gameObject.SetActive( true );
			}
			else
			{
				optionHelpLabels[i].gameObject.SetActive( false );
			}
		}
		
		optionHelpPopup.gameObject.SetActive( true );
		optionHelpPopup.ChangeTo( true, true, null, true );
	}
	
	/// <summary>
	/// Tweens the popup out; ChangeState calls this whenever the popup is still active.
	/// </summary>
	public void CloseOptionHelp()
	{
		optionHelpPopup.ChangeTo( false, true, null, false );
	}
	
	/// <summary>
	/// Returns at once when selectedItem.IsSmeltable() is true. Otherwise it moves the check mark
	/// from the previous slot to the one named by sender.name and enters SELECTED_OPTION, and in
	/// the SMELT step it points the hand at the start button.
	/// </summary>
	public void TouchPartOption( UnityEngine.GameObject sender )
	{
		if( selectedItem.IsSmeltable() )
		{
			return;
		}
		
		if( selectedOptionIdx != -1 )
		{
			partOptionSlots[selectedOptionIdx].checkMark.SetActive(false);
		}
		
		selectedOptionIdx = int.Parse( sender.name );
		partOptionSlots[selectedOptionIdx].checkMark.SetActive(true);
		
		ChangeState(SmeltState.SELECTED_OPTION);
		
		if( tutorialState == TutorialState.SMELT )
		{
			UnityEngine.GameObject tutorialHandObj =
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGuidePoint(true,
			 startButton.transform, false);
		}
	}
	
	/// <summary>
	/// Checks in order that an item is selected, an option is chosen, no smelt is running, no
	/// request is pending, and, unless clientOnly, that the cost is affordable. It then starts the
	/// timer, cancels a queued doctor restore, enters SMELTING, sends the request with
	/// NetworkSmeltResult as the reply handler and starts the doctor's smelting animation.
	/// </summary>
	public void TouchSmeltButton( UnityEngine.GameObject sender )
	{
		if( selectedItem == null )
		{
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(
				AbstractSingleton<GameDB>.Instance.GetText((int)GameDB.Text.OPTION_FIX_ERROR_05), true );
			return;
		}
		
		if( selectedOptionIdx == -1 )
		{
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(
				AbstractSingleton<GameDB>.Instance.GetText((int)GameDB.Text.OPTION_FIX_ERROR_06), true );
			return;
		}
		
		if( serverState == SmeltState.SMELTING )
		{
			return;
		}
		
		if( optionState != OptionState.NONE )
		{
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(
				AbstractSingleton<GameDB>.Instance.GetText((int)GameDB.Text.OPTION_FIX_ERROR_01), true );
			return;
		}
		
		int smeltNeedGas = GetSmeltCost( selectedItem );
		if( false == AbstractSingleton<MainManager>.Instance.clientOnly &&
		    Network.Instance.CanBuy( Currency.PEB, smeltNeedGas, true ) == false )
		{
			return;
		}
		
		// 요청 전송
		actionFinished = false;			// 중간에 체크할 수 있도록 하기 위해 사용
		
		// MakeActionFinished fires after BUTTON_DOWN_DURATION_TIME and lets CheckOptionListResult
		// go ahead.
		base.Invoke( "MakeActionFinished", BUTTON_DOWN_DURATION_TIME );
		base.CancelInvoke( LOCAL_FUNC_RESTORE_DOCTOR_ACTION );
		
		ChangeState( SmeltState.SMELTING );	// 제련 시작
		optionState = OptionState.WAIT_FOR_OPTIONS;
		smeltResult = null;
		CallbackHandler cb = new CallbackHandler( this.gameObject,
			"NetworkSmeltResult", false );
				
		// doctorNo is narrowed to short and the option index to byte; the item is identified by
		// its slot.
		Network.Instance.SendPartsSmelt( (short)doctorNo,
			selectedItem.slot, (byte)selectedOptionIdx, cb);

		GetUIControl();
		if( fusionUIControl != null )
		{
			Doctor doctor = fusionUIControl.currentUsingDoctor;
			if( doctor != null )
			{
				doctor.SmeltingItemAction( true );
			}
		}
	}
	
	/// <summary>
	/// Stops the current doctor's smelting animation. It runs by name through Invoke from
	/// CheckOptionListResult, and directly at the end of NetworkSmeltFinalResult.
	/// </summary>
	private void RestoreDoctorAction()
	{
		GetUIControl();
		
		if( fusionUIControl != null )
		{
			Doctor doctor = fusionUIControl.currentUsingDoctor;
			if( doctor != null )
			{
				doctor.SmeltingItemAction( false );
			}
		}
	}
	
	/// <summary>
	/// When the timer ends, marks the wait as done and retries CheckOptionListResult in case the
	/// options have already arrived.
	/// </summary>
	private void MakeActionFinished()
	{
		actionFinished = true;			// 중간에 파트 목록 보셔도 됩니다
		
		CheckOptionListResult();
	}
	
	/// <summary>
	/// Handles the first reply. Code 2 takes the updated item from the reply and starts the effect
	/// bars and the process effect. Any other code returns to NONE and drops the reply. This method
	/// does not set OPTIONS_RECEIVED.
	/// </summary>
	public void NetworkSmeltResult( object data )
	{
		smeltResult = (PlasmaFusionPartsSmeltCommand.PlasmaFusionPartsSmeltCommandResult)data;
		if( smeltResult.result == 2 )
		{
			selectedItem = smeltResult.targetItem;
			AbstractSingleton<Logger>.Instance.DE_LOG( "[UI]NetworkSmeltResult : " + selectedItem.itemid + ", "
				+ smeltResult.targetOption + ", " + smeltResult.optionList.Count );
			
			ShowSmeltEffectBar( true );
			ShowProcessEffect(true);
		}
		else		// 1인 경우 / 그 외의 경우 error
		{
			//제련 관련 처리 하지 못함, 별도의 처리 필요
			AbstractSingleton<Logger>.Instance.DE_LOG("[UI]NetworkSmeltResult : not found. 엥..." + smeltResult.result );
			
			ChangeState(SmeltState.NONE);
			smeltResult = null;
		}
	}
	
	/// <summary>
	/// Shows or hides every bar. When showing, it restarts each tween and schedules SmeltEffectStop
	/// after PLASMA_SMELT_EFFECT_BAR_3_TOP_DELAY, cancelling any earlier schedule so only one stop
	/// is pending.
	/// </summary>
	public void ShowSmeltEffectBar( bool show )
	{
		foreach( TweenScale t in effectBars )
		{
			t.gameObject.SetActive( show );
			
			if( show )
			{
				t.Reset();
				t.Play();
			}
		}
		
		if( show )
		{
			base.CancelInvoke( "SmeltEffectStop" );
			base.Invoke( "SmeltEffectStop", CONSTANTS.PLASMA_SMELT_EFFECT_BAR_3_TOP_DELAY );
		}
	}
	
	/// <summary>
	/// Creates the process effect once under the popup background, then toggles it and starts or
	/// stops the looping refine sound tied to this GameObject.
	/// </summary>
	private void ShowProcessEffect( bool show )
	{
		if( null == processEffect )
		{
			processEffect = UnityEngine.Object.Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_SMELT_PROCESS_EFFECT, typeof(UnityEngine.GameObject),
 				CONSTANTS.INCLUDE_EXTENSION), UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
			processEffect.transform.parent = transform.FindChild( "WindowOrbitItem_Popup/Dim_BackGround" );
			processEffect.transform.localPosition = UnityEngine.Vector3.zero;
		}
		
		if( null != processEffect )
		{
			processEffect.SetActive( show );
		}
		if( show )
		{
			AbstractSingleton<Sound>.Instance.PlayEffectSoundLoop( this.gameObject, 
				CONSTANTS.SOUND_ITEM_REFINE, 0f, 0.2f, 0.5f );
		}
		else
		{
			AbstractSingleton<Sound>.Instance.StopEffectSoundLoop( this.gameObject, CONSTANTS.SOUND_ITEM_REFINE );
		}
	}
	
	/// <summary>
	/// Plays the end sound and creates the success effect with a 5-second BoxEffect, but only while
	/// successEffect is null; once the object exists, later calls do nothing.
	/// </summary>
	private void ShowSuccessEffect()
	{
		if( null == successEffect )
		{
			AbstractSingleton<Sound>.Instance.PlayEffectSound( null, CONSTANTS.SOUND_ITEM_UPGRADE_END, 0f, 0.5f );
			
			successEffect = UnityEngine.Object.Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_SMELT_SUCCESS_EFFECT, typeof(UnityEngine.GameObject),
 				CONSTANTS.INCLUDE_EXTENSION), UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
			successEffect.transform.parent = transform.FindChild("WindowOrbitItem_Popup/Dim_BackGround");
			successEffect.transform.localPosition = UnityEngine.Vector3.zero;
			
			BoxEffect boxEffect = successEffect.AddComponent<BoxEffect>();
			boxEffect.durationTime = 5.0f;
		}
	}
	
	/// <summary>
	/// Re-enables every bar tween and collapses it to zero scale; ChangeState runs this on every
	/// state change.
	/// </summary>
	private void SmeltEffectBarReset()
	{
		foreach( TweenScale t in effectBars )
		{
			t.enabled = true;
			t.scale = new UnityEngine.Vector3( 0, 0.0f, 0.0f );
		}
	}
	
	/// <summary>
	/// Stops all bar tweens, gives three bars fixed x scales relative to their configured widths,
	/// and schedules CheckOptionListResult after PLASMA_SMELT_FINAL_CHECK_DELAY.
	/// </summary>
	private void SmeltEffectStop()
	{
		foreach( TweenScale t in effectBars )
		{
			t.enabled = false;
		}
		
		effectBars[(int)PlasmaSmeltPartEffectBar.PLASMA_SMELT_PART_EFFECT_TYPE.CENTER_LEFT].scale = 
			new UnityEngine.Vector3( (843 / (float)CONSTANTS.PLASMA_SMELT_PART_EFFECT_2_3_WIDTH ), 1.0f, 1.0f );
		
		effectBars[(int)PlasmaSmeltPartEffectBar.PLASMA_SMELT_PART_EFFECT_TYPE.SIDE_LEFT].scale = 
			new UnityEngine.Vector3( (215 / (float)CONSTANTS.PLASMA_SMELT_PART_EFFECT_1_WIDTH ), 1.0f, 1.0f );
		
		effectBars[(int)PlasmaSmeltPartEffectBar.PLASMA_SMELT_PART_EFFECT_TYPE.SIDE_RIGHT].scale = 
			new UnityEngine.Vector3( (215 / (float)CONSTANTS.PLASMA_SMELT_PART_EFFECT_1_WIDTH ), 1.0f, 1.0f );
		base.Invoke( "CheckOptionListResult", CONSTANTS.PLASMA_SMELT_FINAL_CHECK_DELAY );
	}
	
	// 옵션 리스트 팝업보여주기
	public void ShowOptionListPopup()
	{
		// 이펙트는 여기에서 멈춰준다
		ShowProcessEffect(false);
		ShowSuccessEffect();
		
		// Marks the options as received. The list shows now if the button timer has run out, or
		// later from MakeActionFinished; in the SMELT step the tutorial callback then gets false.
		optionState = OptionState.OPTIONS_RECEIVED;
		CheckOptionListResult();
		
		if( TutorialState.SMELT == tutorialState )
		{
			if( tutorialCallback != null )
			{
				tutorialCallback.Callback( false );
			}
		}
	}
	
	/// <summary>
	/// Shows the result list only when actionFinished is set and optionState is OPTIONS_RECEIVED,
	/// the second condition being skipped when clientOnly. MakeActionFinished, SmeltEffectStop
	/// (delayed) and ShowOptionListPopup all call it, so whichever comes last does the work. It
	/// turns the start button into the option-change handler, fills the slots, plays the doctor's
	/// result animation and schedules RestoreDoctorAction.
	/// </summary>
	private void CheckOptionListResult()
	{
		if( false == actionFinished )
			return;
		
		if( OptionState.OPTIONS_RECEIVED != optionState &&
	    	false == AbstractSingleton<MainManager>.Instance.clientOnly )
		{
			
			return;
		}
		
		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().HideMessageBox( CommonGUIControl.MessageBox.TOP_CENTER );
		
		AbstractSingleton<Sound>.Instance.PlayEffectSound( null, CONSTANTS.SOUND_POP, 0f, 0.5f );

		// 초기화
		byte targetOption = smeltResult.targetOption;	// 최종 결과
		System.Collections.Generic.List<short> optionList = smeltResult.optionList;	// 옵션 목록

		// 변경하는 메뉴 초기화
		startButton.SetOnClickFunction(this.gameObject, "TouchChangePartOption" );
		startButtonLabel.text = AbstractSingleton<GameDB>.Instance.GetText( (int)GameDB.Text.PART_10 );

		// 버튼 끈다
		for (int i = 0; i < resultOptionSlots.Length; i++)
		{
			resultOptionSlots[i].checkMark.SetActive(false);
			resultOptionSlots[i].rootObj.SetActive(false);
		}

		// No result is picked yet; TouchOptionSetButton rejects 0.
		changeOptionIdx = 0;

		resultOptionSlots[0].rootObj.SetActive(true);
		
		ShowMovingBottom(true);
		AbstractSingleton<Logger>.Instance.DE_LOG( "[UI]CheckOptionListResult : " + selectedOptionIdx
					    + ", targetOption" + targetOption
					    + "/" + GetPartNameString( selectedItem ) );
		// Passes selectedOptionIdx + 1 because GetPartNameStringByOptionType numbers options from
		// 1.
		resultOptionSlots[0].nameLabel.text = GetPartNameStringByOptionType( selectedItem, selectedOptionIdx + 1 );
		resultOptionSlots[0].stateLabel.text = AbstractSingleton<GameDB>.Instance.GetText( (int)GameDB.Text.PART_11 );
			
		int viewerOrderNum = 1;
		// Slot n shows optionList[n - 1]; the list must be shorter than resultOptionSlots, or the
		// index runs past the array.
		foreach( short ss in optionList )
		{
			resultOptionSlots[viewerOrderNum].rootObj.SetActive(true);
			resultOptionSlots[viewerOrderNum].nameLabel.text = GetOptionNameString(ss);
			resultOptionSlots[viewerOrderNum].stateLabel.text = string.Format(AbstractSingleton<GameDB>.Instance.GetText( (int)GameDB.Text.PART_12 ) , viewerOrderNum);

			viewerOrderNum += 1;
		}
		
		GetUIControl();
		if( fusionUIControl != null )
		{
			Doctor doctor = fusionUIControl.currentUsingDoctor;
			if( doctor != null )
			{
				doctor.MakeItemResultAction(true);
			}
		}
		
		// Ends the result animation after BUTTON_PING_PONG_HELP_SHOW_DURATION_TIME.
		base.Invoke(LOCAL_FUNC_RESTORE_DOCTOR_ACTION, CONSTANTS.BUTTON_PING_PONG_HELP_SHOW_DURATION_TIME);
		
	}

	/// <summary>
	/// Moves the check mark to the result slot named by sender.name and keeps the start button
	/// pulsing; in the DECIDE step the hand moves to the start button.
	/// </summary>
	public void TouchChangePartOption( UnityEngine.GameObject sender )
	{
		if( changeOptionIdx != 0 )
		{
			resultOptionSlots[changeOptionIdx].checkMark.SetActive(false);
		}

		changeOptionIdx = int.Parse( sender.name );
		
		resultOptionSlots[changeOptionIdx].checkMark.SetActive(true);
		
		// 버튼 계속 돌리기
		startButton.SetPingPongEffect(true);
		
		if( tutorialState == TutorialState.DECIDE )
		{
			UnityEngine.GameObject tutorialHandObj =
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGuidePoint(true,
			 startButton.transform, false);
		}
	}
	
	// 선택하겠냐고 물어보기
	public void TouchOptionSetButton( UnityEngine.GameObject sender )
	{
		// With nothing picked it shows an error. Otherwise a confirm popup quotes the chosen
		// slot's label and reports to ChangePartOptionCallback.
		if( changeOptionIdx == 0 )
		{
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(
				AbstractSingleton<GameDB>.Instance.GetText((int)GameDB.Text.OPTION_FIX_ERROR_08), true );
			return;
		}
		
		string finalOption = this.resultOptionSlots[changeOptionIdx].nameLabel.text;
		
		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText( 
			AbstractSingleton<GameDB>.Instance.GetText((int)GameDB.Text.OPTION_FIX_ERROR_09),
			string.Format( AbstractSingleton<GameDB>.Instance.GetText((int)GameDB.Text.PART_13), finalOption ), true, 
			this.gameObject, "ChangePartOptionCallback", UIWidget.Pivot.Left );
		
		if( tutorialState == TutorialState.DECIDE )
		{
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().GetCommonPopupControl().SetTouchable();
		}
	}
	
	/// <summary>
	/// On confirm, turns the result slot into a list index: slot 2 sends optionList[1].
	/// </summary>
	public void ChangePartOptionCallback( bool result )
	{
		if( result )
		{
			SendFinalOption(changeOptionIdx - 1);
		}
	}
	
	/// <summary>
	/// Sends the chosen option value, together with the reply's targetOption, for the selected item
	/// and waits in WAIT_FOR_FINAL_RESULT. With no reply or an index outside optionList, it only
	/// logs an error and leaves the state unchanged.
	/// </summary>
	private void SendFinalOption( int optionIdx )
	{
		if( smeltResult != null &&
			0 <= optionIdx &&
			optionIdx < smeltResult.optionList.Count )
		{
			int optionValue = ( optionIdx >= 0 ) ? smeltResult.optionList[optionIdx] : 0;
			short selectedOption = (short)optionValue;
			
			byte targetOption = smeltResult.targetOption;	// 최종 결과
			
			AbstractSingleton<Logger>.Instance.DE_LOG( "[UI]TouchChangeOptionLabel : " + optionIdx + ", " + selectedOption
			    + ", " + targetOption );
			
			optionState = OptionState.WAIT_FOR_FINAL_RESULT;
			
			//서버에 전송
			CallbackHandler cb = new CallbackHandler( this.gameObject, "NetworkSmeltFinalResult", false );
			Network.Instance.SendPartsSmeltFinal((short)doctorNo,
			                                     selectedItem.slot, targetOption, selectedOption, cb );
			
			return;
		}
		
		AbstractSingleton<Logger>.Instance.LOG_ERROR("[UI]TouchChangeOptionLabel - Error : " + optionIdx );
	}
	
	/// <summary>
	/// Handles the commit reply and clears the pending state first. Code 2 takes the updated item,
	/// shows the completion popup with the pre-smelt partNameString, refreshes the list and panels,
	/// and gives the DECIDE callback true. Every code ends back in NONE with the doctor animation
	/// stopped.
	/// </summary>
	private void NetworkSmeltFinalResult( object data )
	{
		optionState = OptionState.NONE;
		PlasmaFusionPartsSmeltFinalCommand.PlasmaFusionPartsSmeltFinalCommandResult result = (PlasmaFusionPartsSmeltFinalCommand.PlasmaFusionPartsSmeltFinalCommandResult) data;
		if( result.result == 2 )
		{
			selectedItem = result.resultItem;
			AbstractSingleton<Logger>.Instance.DE_LOG( "[UI]NetworkSmeltFinalResult : " + selectedItem.itemid );
			
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().HideMessageBox( CommonGUIControl.MessageBox.TOP_CENTER );
			AbstractSingleton<Sound>.Instance.PlayEffectSound( null, CONSTANTS.SOUND_POP, 0f, 0.5f );

			GetUIControl();
			if( fusionUIControl != null )
			{
				fusionUIControl.ShowSmeltCompletePopup( selectedItem,
					partNameString );
			}
			
			// 파슬 리프레시
			scrollPartManager.RefreshShownItems();
			// Redraws the panels for the new item; selectedItem was set to it above, and
			// SetSelectedPartData relies on that.
			SetSelectedPartData( selectedItem );
			
			smeltResult = null;
			
			// 튜토리얼이면 콜백해줌.
			if( tutorialState == TutorialState.DECIDE )
			{
				if( tutorialCallback != null )
				{
					tutorialCallback.Callback( true );
				}
			}
		}
		else
		{
			//제련 관련 결과 처리 못함, 별도의 처리 필요
			AbstractSingleton<Logger>.Instance.DE_LOG("[UI]NetworkSmeltFinalResult : not found. " + result.result );
		}
		
		ChangeState( SmeltState.NONE );
		RestoreDoctorAction();
	}

	/// <summary>
	/// Close button; the result of CloseRootUI is not used.
	/// </summary>
	public void TouchClose( UnityEngine.GameObject sender )
	{
		bool succ = CloseRootUI();
	}
	
	/// <summary>
	/// Touching the input-blocking layer acts like the close button.
	/// </summary>
	public void TouchBlockInputLayer( UnityEngine.GameObject sender )
	{
		TouchClose( null );
	}
	
	/// <summary>
	/// Confirming the stop prompt from CloseRootUI commits the picked result; with changeOptionIdx
	/// forced to 1, that is optionList[0].
	/// </summary>
	public void SmeltingCloseCallback( bool result )
	{
		if( result )
		{
			SendFinalOption(changeOptionIdx - 1);
		}
	}
	
	/// <summary>
	/// 이 다이얼로그를 닫으려고 시도한다. 닫았다면 true, 아니라면 false를 리턴
	/// </summary>
	/// <returns></returns>
	public bool CloseRootUI( bool isRightNow = false, bool goHome = true, bool resetFusionUI = true )
	{
		// While a tutorial or a smelt is in progress, closing only asks for confirmation and
		// returns false. The first ask sets changeOptionIdx to 1 when nothing was picked, so a
		// confirmed stop sends the first offered option; later asks show the confirm text.
		if( isTutorialPlaying || serverState == SmeltState.SMELTING )
		{
			if( changeOptionIdx == 0 )
			{
				changeOptionIdx = 1;
				AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(
				AbstractSingleton<GameDB>.Instance.GetText((int)GameDB.Text.SYSTEM_INFO),
				AbstractSingleton<GameDB>.Instance.GetText((int)GameDB.Text.PLASMA_REFINE_STOP), true, 
				this.gameObject, "SmeltingCloseCallback", UIWidget.Pivot.Left );
			}
			else
			{
				AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(
				AbstractSingleton<GameDB>.Instance.GetText((int)GameDB.Text.SYSTEM_INFO),
				AbstractSingleton<GameDB>.Instance.GetText((int)GameDB.Text.PLASMA_REFINE_STOP_CONFIRM), true, 
				this.gameObject, "SmeltingCloseCallback", UIWidget.Pivot.Left );
			}
			
			return false;
		}
		
		// Otherwise clears the selection, closes the doctor UI if resetFusionUI is set, and starts
		// hiding.
		selectedItem = null;
		if( resetFusionUI )
		{
			GetUIControl();
			if( fusionUIControl != null )
			{
				fusionUIControl.CloseDoctorUI();
			}
		}
		
		// false sends EndMovingBGForHide, which deactivates this object and resets its state and
		// tabs.
		HideMovingBgForHide(false);
		
		if( isRightNow )
		{
			this.gameObject.SetActive(false);
		}
		
		// If the lobby releases plasma fusion, it shows only the home button and returns early,
		// skipping CloseLobbyForUseFusionDoctor.
		if( goHome )
		{
			LobbyUIControl lobbyUI = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
			if( lobbyUI != null )
			{
				if( lobbyUI.FreeUsingPlasmaFusion() )
				{
					lobbyUI.ShowHomeButtonOnly(true);
					return true;
				}
			}
			
		}
		
		AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance().CloseLobbyForUseFusionDoctor(true);
		
		return true;
	}
	/// <summary>
	/// 이 다이얼로그에 보임 처리가 되지 않았고 곧 보임 처리가 될 예정이라고 알려주는 곳에서 호출해줘야한다.
	/// </summary>
	public void HideUIForTransition()
	{
		// The null checks let this run before Awake has cached the panels.
		if( null != this.movingTop )
		{
			 this.movingTop.SetActive(false);
		}
		if( null != this.scrollPartManager )
		{
			this.scrollPartManager.gameObject.SetActive(false);
		}
		if( null != this.movingBottom )
		{
			this.movingBottom.SetActive(false);
		}
	}
	
	///<param name="isShow">true, if shows show action</param>
	public void HideMovingBgForHide( bool isShow )
	{
		// Cancels a pending ShowForInvoke so that a show queued by EndMovingBGForShow cannot
		// reopen the panels after this hide.
		base.CancelInvoke( "ShowForInvoke" );
		
		HideUIForTransition();
		
		UnityEngine.Vector3 WillChange = new UnityEngine.Vector3(-640.0f,360.0f, 1000.0f);
		UnityEngine.Vector3 WillChange2 = new UnityEngine.Vector3(640.0f,360.0f, 1000.0f);
		topUI.localPosition = WillChange;
		
		// SendMessage calls the named method on every component of this GameObject; with isShow
		// false that is EndMovingBGForHide.
		this.gameObject.SendMessage( ( isShow ) ? "PresentForHideEndMovingBGForHide" : "EndMovingBGForHide" );
	}
	
	/// <summary>
	/// Delays ShowForInvoke by 0.1 s; HideMovingBgForHide cancels it if a hide comes first.
	/// </summary>
	public void EndMovingBGForShow()
	{
		this.Invoke( "ShowForInvoke", 0.1f );
	}
	
	/// <summary>
	/// Shows the scroll list and border, replays serverState through ChangeState to rebuild the
	/// buttons and panels, then marks the selected item again.
	/// </summary>
	private void ShowForInvoke()
	{
		scrollPartManager.gameObject.SetActive(true);
		partScrollBorder.SetActive(true);
		ChangeState(serverState);
		
		// 만약 파슬이 선택되어있던 상태였다면, 다시 목록 보여주기
		scrollPartManager.SetSelectedItem(selectedItem);
	}
	
	/// <summary>
	/// Last hide step: deactivates the screen and resets the selection, state and tabs, so the next
	/// ShowUI starts from NONE with no tab active.
	/// </summary>
	public void EndMovingBGForHide()
	{
		partScrollBorder.SetActive(false);
		base.gameObject.SetActive(false);
		selectedItem = null;
		serverState = SmeltState.NONE;
		beforePartType = 0;
		
		if( sortTabButtons != null )
		{
			foreach( KeyValuePair<int, UnityEngine.GameObject> a in sortTabButtons )
			{ 
				a.Value.SetActive(false);
			}
		}
		
		if( sortTabLabels != null )
		{
			foreach( KeyValuePair<int, UILabel> a in sortTabLabels )
			{ 
				a.Value.color = COLOR_NORMAL_TAB;
			}
		}
	}
	
	/// <summary>
	/// True only when this object and all its parents are active.
	/// </summary>
	public bool IsShown()
	{
		return this.gameObject.activeInHierarchy;
	}
	/// <summary>
	/// Widget handles for one option row, read from fixed child names. CheckMark and text must
	/// exist, while option_msg_button, option_state and selectedIcon are optional and stay null
	/// when absent. Part slots use the button and icon, result slots the state label; the
	/// constructor hides the check mark.
	/// </summary>
	private struct OptionSlot
	{ 
		public UnityEngine.GameObject rootObj;
		public UnityEngine.GameObject checkMark;
		public UILabel nameLabel;
		public UILabel stateLabel;
		public UI_TweenScaleButton msgComp;
		public UISprite optionSelectedIcon;

		public OptionSlot( UnityEngine.Transform tf )
		{
			UnityEngine.GameObject root = tf.gameObject;
			rootObj = root;
			checkMark = tf.FindChild("CheckMark").gameObject;
			checkMark.SetActive(false);
			
			UILabel label = tf.FindChild("text").GetComponent<UILabel>();
			nameLabel = label;
			
			msgComp = null;
			stateLabel = null;
			optionSelectedIcon = null;
			
			UnityEngine.Transform msg = tf.FindChild( "option_msg_button" );
			
			if( null != msg )
			{
				UI_TweenScaleButton button = msg.GetComponent<UI_TweenScaleButton>();
				msgComp = button;
			}
			
			UnityEngine.Transform state = tf.FindChild("option_state");
			
			if( null != state )
			{
				UILabel stateText = state.GetComponent<UILabel>();
				stateLabel = stateText;
			}
			
			
			UnityEngine.Transform selectedIcon = tf.FindChild("selectedIcon");
			
			if( null != selectedIcon )
			{
				UISprite icon = selectedIcon.GetComponent<UISprite>();
				optionSelectedIcon = icon;
			}
		}
	}
	
	#region UTIL_FUNCS
	// 파츠 명 문자열
	public static string GetPartNameString( CommonItem item )
	{
		// Joins option names 1 to 3 with "/", skipping empty ones, then drops the trailing "/".
		// Names A, empty and C give "A/C/" and then "A/C"; with no names Max keeps the length at
		// 0, so the result is empty.
		int optionBegin = 1;
		
		string resultStr = string.Empty;
		
		for (int curtIdx = optionBegin; curtIdx <= 3; curtIdx++ )
		{

			string tempStr = GetPartNameStringByOptionType( item, curtIdx );
			
			if(string.IsNullOrEmpty(tempStr) == false )
			{
				resultStr += tempStr + "/";
			}
		}

		resultStr = resultStr.Substring(0, UnityEngine.Mathf.Max(resultStr.Length - "/".Length, 0));
		
		return resultStr;
	}

	/// <summary>
	/// Maps option number 1, 2 or 3 to the INIT_INDEX entry of the item's matching part_option id
	/// array; any other number returns an empty string.
	/// </summary>
	public static string GetPartNameStringByOptionType(CommonItem item, int optionType)
	{
		string resultStr = string.Empty;
		
		int optionListIdx = (int)CONSTANTS.INIT_INDEX;
		
		switch( optionType )
		{
			case 1:
			{
				resultStr = GetOptionNameString( item.part_option1_id[optionListIdx] );
			}				
			break;
			
			case 2:
			{
				resultStr = GetOptionNameString( item.part_option2_id[optionListIdx] );
			}
			break;
			
			case 3:
			{
				resultStr = GetOptionNameString( item.part_option3_id[optionListIdx] );
			}
			break;
		}

		return resultStr;
	}
	
	// ID로부터 가져온 옵션 종류 문자열
	public static string GetOptionNameString( int optionId )
	{
		// Id 0, or an id missing from Combine_Data, yields an empty string; otherwise the option's
		// text is formatted with its Value, so a text holding {0} with Value 5 shows 5 in that
		// place.
		string resultStr = string.Empty;

		if( 0 != optionId )
		{
			GameDB.Combine_Data combineData;
			if( AbstractSingleton<GameDB>.Instance.GetData(optionId,
				out combineData ))
			{
					resultStr = string.Format(AbstractSingleton<GameDB>.Instance.GetText(combineData.textID), 
						combineData.Value );
			}
		}
		
		return resultStr;
	}
	
	// 옵션 번호
	public static int GetOptionIdxByOptionId( int optionId )
	{
		// Returns the row's Option field, or 8 for id 0 or an id not found in GameDB.
		int cp_option = 8;
		
		if( 0 != optionId )
		{
			GameDB.Combine_Data combineData;
			if( AbstractSingleton<GameDB>.Instance.GetData(optionId,
				out combineData ))
			{
				cp_option = combineData.Option;
			}
		}
		
		return cp_option;
	}
	
	private void Update()
	{
	}
	#endregion

	/// <summary>
	/// Exposes CommonItem.MAX_PARTS under this class's name.
	/// </summary>
	public const int AVAILABLE_PART_OPTION_COUNT = CommonItem.MAX_PARTS;
}
