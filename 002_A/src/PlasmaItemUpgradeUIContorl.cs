/*
 * Drives the item-upgrade screen. The player picks a target item from a scrolling list, fills up
 * to four ingredient slots and sees a preview of the resulting rank and experience. They then pay
 * a currency cost to send an enchant request and watch a progress bar climb to the server's
 * result. Flow is governed by BaseInfoState: ChangeBaseInfoState moves it through target
 * selection, ingredient selection and upgrading, reloading the list and showing or hiding the
 * left, right and bottom panels on each change. Panel moves are tweens whose end callbacks finish
 * each step, and shared fields (currentSelectedItem, additionalItem, selectedItem, the two bar
 * ratios) tie the preview, price and animation methods together.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class PlasmaItemUpgradeUIContorl : AbstractGlobalInstance<PlasmaItemUpgradeUIContorl>
{
	/// <summary>
	/// Which tutorial step is active. PLUS limits touches to the ingredient slots, ENCHANT to the
	/// upgrade button, and NONE adds no restriction.
	/// </summary>
	public enum TutorialState
	{
		NONE,
		PLUS,
		ENCHANT,
	}
	
	/// <summary>
	/// Screen phases. The usual path is NONE, SELECT_TARGET_ITEM, SELECTED_TARGET_ITEM,
	/// SELECT_INGREDIENT_ITEM, UPGRADING, then back to a selection state when the server answers.
	/// </summary>
	private enum BaseInfoState{
		NONE,
		SELECT_TARGET_ITEM,
		SELECTED_TARGET_ITEM,
		SELECT_INGREDIENT_ITEM,
		UPGRADING,
	}
	
	/// <summary>
	/// One ingredient slot. slotParent is fixed at Awake; itemSlot is the UI slot created lazily
	/// under it; listItemComp is the scroll-list entry marked as selected for this ingredient.
	/// </summary>
	private struct SelectedItemList
	{
		public CommonItem		item;
		public CommonUIItemSlot	itemSlot;
		public CommonUIItemSlot	listItemComp;
		public Transform		slotParent;
		
		/// <summary>
		/// Only the parent transform is known at construction, so every other field starts empty
		/// until an ingredient is placed.
		/// </summary>
		public SelectedItemList( Transform parent )
		{
			item = null;
			itemSlot = null;
			listItemComp = null;
			slotParent = parent;
		}
	}
	
	const int 						ITEM_SLOT_FONT_SIZE = 35;
	/// <summary>
	/// Local x offset used by ShowScrollUIForShow to park the base info panel off screen when
	/// hiding.
	/// </summary>
	const int						HIDE_POSITION_X = -360;
	/// <summary>
	/// Must match the number of "Ingredients/0".."Ingredients/3" children under the right panel,
	/// which Awake looks up by index.
	/// </summary>
	const int						INGREDIENT_SLOT_COUNT = 4;
	/// <summary>
	/// Method name shared by Invoke in ShowSuccessEffect and CancelInvoke in TouchUpgradeButton, so
	/// both refer to the same pending call.
	/// </summary>
	const string					RESTORE_DOCTOR_ACTION = "RestoreDoctorAction";
	
	public GameObject				itemScrollBorder;
	
	/// <summary>
	/// Written only at the end of ChangeBaseInfoState (and reset in RefreshBaseInfoState), so code
	/// running inside a transition still sees the previous phase.
	/// </summary>
	private BaseInfoState			baseInfoState = BaseInfoState.NONE;
	private PlasmaItemUpgradeScrollManager		scrollManager;
	
	// base info
	private Transform		baseInfoParent;
	private GameObject		leftPanel;
	private GameObject		rightPanel;
	private GameObject		bottomPanel;
	private UILabel			baseLevel;
	private UILabel			currentCount;
	private UILabel			maxCount;
	
	private GameObject		divineGauge;
	private UILabel			divinePower;
	
	private GameObject		costRoot;
	private UI_TweenScaleButton	buyStoneButton;
	private UILabel			needCostText;
	
	private Rotation rotator;
	
	// detail info
	private Transform		detailInfoParent;
	private UILabel			itemName;
	private UILabel			itemGrade;
	private UILabel			itemStatText;
	private GameObject[] itemOptions;
	private UILabel[] itemOptionLabels;
	private UILabel			currentInfoObteianText;
	
	/// <summary>
	/// Fields are written through selectedItem[i], so each array element is changed in place;
	/// copying an element into a local and editing it would leave the array unchanged.
	/// </summary>
	private SelectedItemList[]			selectedItem;
	
	// current item
	private Transform		selectedItemParent;
	private CommonUIItemSlot	currentItemSlot;
	
	private UILabel			currentItemExpBarText;
	private UILabel			currentItemGrade;
	private UISprite		currentItemExpBarFront;
	private UISprite		currentItemExpBarBack;
	private UILabel			needCostTouchTutorial;
	
	private CallbackHandler 			bottomMovingCallback;
	private CallbackHandler 			leftMovingCallback;
	private CallbackHandler 			rightMovingCallback;
	private CallbackHandler 			closeRootCallback;
	
	/// <summary>
	/// One placeholder item per weapon part id, with slot set to the array index.
	/// </summary>
	private CommonItem[] 			dummyItems;
	private GameObject				prefabItemForLoad;
	
	/// <summary>
	/// Database row of the current target item. MainPlasmaInfoUpdateParam fills it, and
	/// UpdatePriceNeedEnchant passes it by ref to GetMeltExp for each rank it previews.
	/// </summary>
	private GameDB.Items 			additionalItem;
	/// <summary>
	/// Target item whose preview is being built; UpdatePriceNeedEnchant does nothing while it is
	/// null.
	/// </summary>
	private CommonItem 				currentSelectedItem;
	
	private PlasmaFusionUIControl	_PlasmaFusionUIControl = null;
	/// <summary>
	/// Doctor id passed to the item queries and the enchant request; set only by
	/// StartPlasmaItemUpgradeUI.
	/// </summary>
	private	int 					_currentUsingDoctorID;
	private GameDB.Plasma_Doctor	currentUsingDoctorData;
	/// <summary>
	/// Item to open straight into ingredient selection. EndMovingBGForShow consumes it and sets it
	/// back to null.
	/// </summary>
	private	CommonItem				enchantItem;
	
	// for tutorial
	bool 							isForTutorialMode;
	PlasmaItemUpgradeUIContorl.TutorialState tutorialState = TutorialState.NONE;
	CallbackHandler 				tutorialCallback;
	public bool						isTutorialPlaying;
	
	private CommonUIItemSlot		selectedItemSlot;
	private bool					isShowScrollUI;
	/// <summary>
	/// Cleared when an enchant request is sent and set again 0.5 s later by MakeActionFinished.
	/// </summary>
	private bool					isUpgradeButtonReady = true;
	/// <summary>
	/// Rank currently displayed. PlayUpgradeProgressBarEffect advances it one step each time the
	/// bar fills.
	/// </summary>
	private int						currentItemRank;
	/// <summary>
	/// Item returned by a successful enchant, read by the bar animation, the result popup and
	/// FinishedUpgradeEffect.
	/// </summary>
	private CommonItem				enchantResultItem;
	
	private GameObject				successEffect;
	private GameObject				resultEffect;
	private GameObject				processEffect;
	
	// progress bar effect
	private float					frontProgressBarRatio;
	/// <summary>
	/// Target fill for the back bar, which shows the preview and the animation's goal.
	/// </summary>
	private float					backProgressBarRatio;
	
	/// <summary>
	/// Caches every child widget by hierarchy path, so a renamed or moved child makes the lookup
	/// below it fail here rather than later. It also hides the detail panels until a state change
	/// shows them.
	/// </summary>
	void Awake()	// Initialized
	{
		prefabItemForLoad = AbstractSingleton<ResourceManager>.Instance.Load( CONSTANTS.PREFAB_ITEM_SLOT, typeof(GameObject) ) as GameObject;
		
		scrollManager = base.transform.FindChild( "Scroll_Borders/Scroll View" ).GetComponent<PlasmaItemUpgradeScrollManager>();
		
		baseInfoParent	= base.transform.FindChild( "BaseInfo" );
		baseLevel		= baseInfoParent.FindChild( "NotUpLEVEL" ).GetComponent<UILabel>();
		currentCount	= baseInfoParent.FindChild( "NowCount" ).GetComponent<UILabel>();
		maxCount		= baseInfoParent.FindChild( "MaxCount" ).GetComponent<UILabel>();
		maxCount.text	= GameDB.GetLocalizedString( "TXT_QUEST_15" );
		
		divineGauge		= baseInfoParent.FindChild( "TitleDivine" ).gameObject;
		divinePower		= divineGauge.transform.FindChild( "LableTableText" ).GetComponent<UILabel>();
		divineGauge.SetActive( false );
		
		rotator = base.transform.FindChild( "BGPlayMovie" ).GetComponent<Rotation>();
		rotator.angleSpeed = 120f;
		
		costRoot = baseInfoParent.FindChild( "Cost" ).gameObject;
		buyStoneButton = costRoot.transform.FindChild( "ButtonBuyStrinstone" ).GetComponent<UI_TweenScaleButton>();
		costRoot.transform.FindChild( "LabelStrinstone" ).GetComponent<UILabel>().text = GameDB.GetLocalizedString( "TXT_MAKE_ITEM_BUTTON_TOUCH" );
		needCostText = costRoot.transform.FindChild( "PEBCost" ).GetComponent<UILabel>();
		
		detailInfoParent		= base.transform.FindChild( "DetailInfo" );
		
		leftPanel				= detailInfoParent.FindChild( "LeftPosition" ).gameObject;
		leftPanel.SetActive( false );
		
		rightPanel				= detailInfoParent.FindChild( "RightPosition" ).gameObject;
		rightPanel.SetActive( false );
		
		bottomPanel						= detailInfoParent.FindChild( "BottomPosition" ).gameObject;
		currentInfoObteianText			= bottomPanel.transform.FindChild( "Info" ).GetComponent<UILabel>();
		currentInfoObteianText.text		= string.Empty;
		bottomPanel.SetActive( false );
		
		bottomMovingCallback	= new CallbackHandler( base.gameObject, "BottomUIEndMoving", false );
		leftMovingCallback		= new CallbackHandler( base.gameObject, "LeftUIEndMoving", false );
		rightMovingCallback		= new CallbackHandler( base.gameObject, "RightUIEndMoving", false );
		closeRootCallback		= new CallbackHandler( base.gameObject, "CloseRootUICallback", false );
		
		itemName			= leftPanel.transform.FindChild( "StatusTable/StatusTableSpriteBack/Level" ).GetComponent<UILabel>();
		itemGrade			= leftPanel.transform.FindChild( "StatusTable/StatusTableSpriteBack/Grade" ).GetComponent<UILabel>();
		itemStatText		= leftPanel.transform.FindChild( "StatusTable/StatusTableSpriteBack/Exp" ).GetComponent<UILabel>();
		
		// One option row per possible bonus ability; the rows are children named "0", "1", and so
		// on under OptionTable/Parent.
		int cost = CONSTANTS.ITEM_BONUSABILITY_MAXINUM_COUNT;
		itemOptions = new GameObject[ cost ];
		itemOptionLabels = new UILabel[ cost ];
		
		Transform parent = leftPanel.transform.FindChild( "OptionTable/Parent" );
		
		for( int i = 0; i < cost; ++i )
		{
			itemOptions[ i ] = parent.FindChild( i.ToString() ).gameObject;
			itemOptionLabels[ i ] = itemOptions[ i ].transform.FindChild( "LableTableText" ).GetComponent<UILabel>();
			itemOptions[ i ].SetActive( false );
		}
		
		selectedItem = new SelectedItemList[ INGREDIENT_SLOT_COUNT ];
		
		for( int i = 0; i < INGREDIENT_SLOT_COUNT; ++i )
		{
			selectedItem[i] = new SelectedItemList( rightPanel.transform.FindChild( "Ingredients/" + i ) );
		}
		
		needCostTouchTutorial	= bottomPanel.transform.FindChild( "NOW" ).GetComponent<UILabel>();
		
		selectedItemParent		= detailInfoParent.FindChild("RightPosition/SelectItem/ItemSlotLocation");
		
		currentItemExpBarText	= detailInfoParent.FindChild("RightPosition/SelectItem/ItemUpgradeGage/Exp").GetComponent<UILabel>();
		currentItemGrade		= detailInfoParent.FindChild("RightPosition/SelectItem/ItemInformation/ItemGrade").GetComponent<UILabel>();
		currentItemExpBarFront	= detailInfoParent.FindChild("RightPosition/SelectItem/ItemUpgradeGage/StatusTableSpriteFront").GetComponent<UISprite>();
		currentItemExpBarBack	= detailInfoParent.FindChild("RightPosition/SelectItem/ItemUpgradeGage/StatusTableSpriteBG").GetComponent<UISprite>();
		
		int[] dummyItemIds = new int[]{
			CONSTANTS.ITEM_WEAPONS_BODY_ID,
			CONSTANTS.ITEM_WEAPONS_BARREL_ID,
			CONSTANTS.ITEM_WEAPONS_GRIP_ID,
			CONSTANTS.ITEM_WEAPONS_MAGAZINE_ID,
			CONSTANTS.ITEM_WEAPONS_MUZZLE_ID,
			CONSTANTS.ITEM_WEAPONS_OPTIONAL_ID,
			CONSTANTS.ITEM_WEAPONS_SIGHT_ID,
			CONSTANTS.ITEM_WEAPONS_STOCK_ID,
		};
		
		dummyItems = new CommonItem[ dummyItemIds.Length ];
		
		for( int i = 0; i < dummyItemIds.Length; ++i )
		{
			dummyItems[i] = new CommonItem();
			dummyItems[i].itemid = dummyItemIds[i];
			dummyItems[i].slot = (byte)i;
		}
		
		buyStoneButton.SetDimmed( false );
		buyStoneButton.EnableScaling( false, false );
		
		itemScrollBorder.SetActive(false);
		currentItemGrade.text = string.Empty;
		
		// Looked up once here so later calls usually find the cached reference.
		GetPlasmaFusionUIControlInstance();
	}
	
	/// <summary>
	/// Caches the fusion UI instance and retries the global lookup on each call while the cache is
	/// still null.
	/// </summary>
	private PlasmaFusionUIControl GetPlasmaFusionUIControlInstance()
	{
		if( null == _PlasmaFusionUIControl )
		{
			_PlasmaFusionUIControl = AbstractGlobalInstance<PlasmaFusionUIControl>.GetGlobalInstance();
		}
		
		return _PlasmaFusionUIControl;
	}

	/// <summary>
	/// Must run before the screen is shown, because the state changes query items by
	/// _currentUsingDoctorID and the preview uses currentUsingDoctorData.D_Level. If the doctor
	/// lookup fails, currentUsingDoctorData and the level labels keep their previous values.
	/// </summary>
	public void StartPlasmaItemUpgradeUI( int usingDoctorID, CommonItem item = null, bool isForTutorialMode = false )
	{
		AbstractSingleton<Logger>.Instance.DE_LOG( "StartPlasmaItemUpgradeUI " + item );
		
		this.isForTutorialMode = isForTutorialMode;
		enchantItem = item;
		
		_currentUsingDoctorID = usingDoctorID;
		
		GameDB.Plasma_Doctor doctor;
		
		if( AbstractSingleton<GameDB>.Instance.GetData( usingDoctorID, out doctor ) )
		{
			currentUsingDoctorData = doctor;
			
			baseLevel.text = doctor.D_Level.ToString();
			currentCount.text = doctor.GetLocalDoctorUpgradeCountText();
		}
	}
	
	/// <summary>
	/// Raising the bar only activates the panel; lowering it first resets the phase to NONE, which
	/// clears the target and ingredients. The scroll list is switched on in both cases. Without a
	/// caller callback the tween ends in BottomUIEndMoving.
	/// </summary>
	public void SetBottonUIsPosition( bool moveToUp, CallbackHandler callBack = null )
	{
		if( moveToUp )
		{
			bottomPanel.SetActive( true );
		}
		else
		{
			ChangeBaseInfoState( BaseInfoState.NONE );
		}
		
		scrollManager.gameObject.SetActive( true );
		itemScrollBorder.SetActive(true);
		
		ToggleTweenPosition tweenPosition			= bottomPanel.GetComponent<ToggleTweenPosition>();
		tweenPosition.ChangeTo( moveToUp, ( ( callBack == null ) ? bottomMovingCallback : callBack ), false );
		
		bottomPanel.GetComponent<ToggleTweenAlpha>().ChangeTo( moveToUp, true, null, true );
	}
	
	/// <summary>
	/// End of the bottom tween. A hide deactivates the panel and returns before touching the scroll
	/// list. A show from NONE starts target selection; shows from any other phase only re-enable
	/// the list.
	/// </summary>
	public void BottomUIEndMoving( bool isShown )
	{
		if( !isShown )
		{
			bottomPanel.SetActive( false );
			return;
		}
		else if( isShown && baseInfoState == BaseInfoState.NONE )
		{
			ChangeBaseInfoState( BaseInfoState.SELECT_TARGET_ITEM );
		}
		
		scrollManager.gameObject.SetActive( isShown );
		
		itemScrollBorder.SetActive(isShown);
	}
	
	/// <summary>
	/// Sorts the caller's list in place, then rebuilds the scroll view from it. Which sort and
	/// which empty-list message are used depends on baseInfoState at the moment of the call; inside
	/// a ChangeBaseInfoState transition that is still the old phase.
	/// </summary>
	public void SetSmeltableItemData( List<CommonItem> itemList )
	{
		if( itemList.Count <= 0 )
		{
			if( baseInfoState == BaseInfoState.SELECT_TARGET_ITEM )
				currentInfoObteianText.text = GameDB.GetLocalizedString( "TXT_UPGRADE_ILLUST_NM" );
			else
				currentInfoObteianText.text = GameDB.GetLocalizedString( "TXT_MAKE_ILLUST_NM" );
		}
		else
		{
			currentInfoObteianText.text = string.Empty; 
		}
		
		if( baseInfoState == BaseInfoState.SELECT_TARGET_ITEM )
		{
			itemList.Sort( ItemListCompareHandlerByTarget );
		}
		else
		{
			itemList.Sort( ItemListCompareHandlerByIngredient );
		}
		
		scrollManager.clearItem();
		
		foreach( CommonItem item in itemList )
		{
			scrollManager.addItem( item );
		}
		
		// Passes the item count as the total after the items are added.
		scrollManager.SetTotalItemNum( itemList.Count );
	}
	
	public void SetSelectOnlyItem( CommonItem item,  CallbackHandler handler )
	{
		scrollManager.SetSelectOnlyItem( item, handler );
	}
	
	public void ResetSelectOnlyItem()
	{
		scrollManager.ResetSelectOnlyItem();
	}
	
	/// <summary>
	/// Clears every touchable override first, so only the targets chosen below react while the
	/// tutorial runs. NONE leaves no target set.
	/// </summary>
	public void SetTutorialMode( PlasmaItemUpgradeUIContorl.TutorialState tutorial, CallbackHandler callBack )
	{
		this.tutorialState = tutorial;
		this.tutorialCallback	= callBack;
		
		AbstractSingleton<MainManager>.Instance.ResetAllTouchableButtons();
		
		switch( tutorialState )
		{
		case TutorialState.PLUS:
		{
			int cost = selectedItem.Length;
			
			for( int i = 0; i < cost; ++i )
			{
				AbstractSingleton<MainManager>.Instance.SetTouchableButton( selectedItem[i].slotParent.gameObject, true );
			}
			
			// The guide pointer goes on the first ingredient slot only, although all four are made
			// touchable.
			GameObject dummy = AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGuidePoint( true, selectedItem[0].slotParent, true );
			
		} break;
		case TutorialState.ENCHANT :
		{
			AbstractSingleton<MainManager>.Instance.SetTouchableButton( buyStoneButton.gameObject, true );
			GameObject dummy = AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGuidePoint( true, buyStoneButton.transform, true );
		} break;
		}
	}
	
	/// <summary>
	/// Lifts the touch limits and the list's single-item filter, and drops the callback so no later
	/// step reports back to the tutorial.
	/// </summary>
	public void ResetTutorialMode()
	{
		AbstractSingleton<MainManager>.Instance.ResetAllTouchableButtons();
		
		isForTutorialMode = false;
		ResetSelectOnlyItem();
		tutorialState = TutorialState.NONE;
		tutorialCallback = null;
	}
	
	/// <summary>
	/// Comparer for the ingredient list; applies the equipped-slot rule before the database
	/// ordering.
	/// </summary>
	public static int ItemListCompareHandlerByIngredient( CommonItem a, CommonItem b )
	{
		return ItemListCompareBody( a, b, true );
	}
	
	/// <summary>
	/// Comparer for the target list; skips the equipped-slot rule.
	/// </summary>
	public static int ItemListCompareHandlerByTarget( CommonItem a, CommonItem b )
	{
		return ItemListCompareBody( a, b, false );
	}
	
	/// <summary>
	/// Negative puts a first. Order: tutorial items first; then, for ingredients, if either slot is
	/// below DOCTOR_ITEM_TYPE_MAX, the higher slot first (equal slots still give -1). Within the
	/// same Type1 it sorts by descending Type2, grade and level; greaves come before other types,
	/// and the remaining types sort by descending Type1. Example: same types, a grade 3 and b grade
	/// 5 returns 1, so b sorts ahead.
	/// </summary>
	public static int ItemListCompareBody( CommonItem a, CommonItem b, bool checkEquip )
	{
		GameDB.Items aa;
		bool aaCheck = AbstractSingleton<GameDB>.Instance.GetData(a.itemid, out aa );
		GameDB.Items bb;
		bool bbCheck = AbstractSingleton<GameDB>.Instance.GetData(b.itemid, out bb );
		
		if( a.isForTutorial )
		{
			if( !b.isForTutorial )
				return -1;
		}
		if( !a.isForTutorial && b.isForTutorial )
			return 1;
		
		if( checkEquip ){
			if( a.slot < Doctor.DOCTOR_ITEM_TYPE_MAX || b.slot < Doctor.DOCTOR_ITEM_TYPE_MAX )
			{
				return (a.slot < b.slot) ? 1 : -1;
			}
		}
		
		// Same Type1: each tie-break returns 1 when a is smaller, so larger Type2, then grade,
		// then level come first.
		if( aa.I_Type1 == bb.I_Type1)
		{
			if( aa.I_Type2 < bb.I_Type2 )
				return 1;
			else if( aa.I_Type2 > bb.I_Type2 )
				return -1;
			
			if( aa.I_Grade < bb.I_Grade )
				return 1;
			else if( aa.I_Grade > bb.I_Grade )
				return -1;
			
			if( aa.I_Level < bb.I_Level )
				return 1;
			else if( aa.I_Level > bb.I_Level )
				return -1;
			
			return 0;
		}
		
		// Between different types, greaves always win whichever side they are on.
		if( aa.I_Type1 == CONSTANTS.ITEM_TYPE1_GREAVES )
			return -1;
		
		if( bb.I_Type1 == CONSTANTS.ITEM_TYPE1_GREAVES )
			return 1;
		
		if( aa.I_Type1 < bb.I_Type1 )
			return 1;
		else if( aa.I_Type1 > bb.I_Type1 )
			return -1;
		
		return 0;
	}
	
	/// <summary>
	/// Only the slot stored as the current target choice is unmarked; ingredient marks are cleared
	/// through selectedItem instead.
	/// </summary>
	public void AllSelectionReset()
	{
		if( null != selectedItemSlot )
		{
			selectedItemSlot.ShowSelectionMart( false );	
		}
	}
		
	/// <summary>
	/// The panel is activated before the tween so it is visible while sliding in. It is deactivated
	/// only after the hide tween ends, in LeftUIEndMoving.
	/// </summary>
	public void ShowInfomationBar( bool isShown )
	{
		if( isShown )
		{
			leftPanel.SetActive( true );
		}
		
		leftPanel.GetComponent<ToggleTweenPosition>().ChangeTo( isShown, leftMovingCallback, true );
		leftPanel.GetComponent<ToggleTweenAlpha>().ChangeTo( isShown, true, null, true );
	}
	
	public void LeftUIEndMoving( bool isShown )
	{
		if( !isShown )
		{
			leftPanel.SetActive( false );
		}
	}
	
	/// <summary>
	/// Same show and hide pattern as ShowInfomationBar, for the right panel; RightUIEndMoving
	/// finishes the hide.
	/// </summary>
	public void ShowSelectedItemUI( bool isShown )
	{
		if( isShown )
		{
			rightPanel.SetActive( true );
		}
		
		rightPanel.GetComponent<ToggleTweenPosition>().ChangeTo( isShown, rightMovingCallback, true );
		rightPanel.GetComponent<ToggleTweenAlpha>().ChangeTo( isShown, true, null, true );
	}
	
	public void RightUIEndMoving( bool isShown )
	{
		if( !isShown )
		{
			rightPanel.SetActive( false );
		}
	}
		
	public void TouchCloseButton( GameObject sender )
	{
		CloseRootUI( false, true, true );
	}
	
	/// <summary>
	/// Touching the blocking layer behind the screen closes it just like the close button.
	/// </summary>
	public void TouchBlockInputLayer( GameObject sender )
	{
		TouchCloseButton(null);
	}
	
	/// <summary>
	/// Refuses while a tutorial is playing or an upgrade is pending, returning false. Returns true
	/// only when it hands control to a visible lobby; that path skips hiding the fusion camera and
	/// light. With an active phase the panels slide out and the bottom tween's end runs
	/// CloseRootUICallback; otherwise the callback runs at once.
	/// </summary>
	public bool CloseRootUI( bool isRightNow = false, bool goHome = true, bool resetFusionUI = true )
	{
		if( isTutorialPlaying || baseInfoState == BaseInfoState.UPGRADING )
		{
			return false;
		}
		
		if( resetFusionUI )
		{
			PlasmaFusionUIControl fusionUI = GetPlasmaFusionUIControlInstance();
			
			if( null != _PlasmaFusionUIControl )
			{
				_PlasmaFusionUIControl.CloseDoctorUI();
			}
		}
		
		isShowScrollUI = false;
		
		if( isRightNow )
		{
			base.gameObject.SetActive( false );
		}
		
		if( baseInfoState != BaseInfoState.NONE )
		{
			ShowInfomationBar( false );
			ShowSelectedItemUI( false );
			
			// Lowering the bottom bar also resets the phase to NONE inside SetBottonUIsPosition,
			// and closeRootCallback replaces the usual BottomUIEndMoving step.
			SetBottonUIsPosition( false, closeRootCallback );
		}
		else
		{
			CloseRootUICallback();
		}
		
		if( goHome )
		{
			LobbyUIControl lobbyUI = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
			
			if( null != lobbyUI )
			{
				if( lobbyUI.IsShow() )
				{
					lobbyUI.StartLobbyActiveEvent( false );
					return true;
				}
			}
		}
		
		AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance().ShowCameraAndLight( false );
		
		return false;
	}
	
	/// <summary>
	/// activeInHierarchy is false also when a parent object is inactive, not only this one.
	/// </summary>
	public bool IsShown()
	{
		return base.gameObject.activeInHierarchy;
	}
	
	/// <summary>
	/// Ends a close by running the hide branch of ShowScrollUIForShow, which deactivates the
	/// screen.
	/// </summary>
	public void CloseRootUICallback()
	{
		ShowScrollUIForShow( false );
	}
	
	/// <summary>
	/// Places the base info at the show position when showing, otherwise offscreen at HIDE_POSITION_X. The show and hide continuation then
	/// runs synchronously through SendMessage.
	/// </summary>
	public void ShowScrollUIForShow( bool isShown )
	{
		// Activated even when hiding, because EndMovingBGForHide then deactivates the whole root
		// instead.
		detailInfoParent.gameObject.SetActive( true );
		
		Vector3 hidePosition 		= new Vector3( HIDE_POSITION_X, 0, 0 );
		Vector3 showPosition 		= new Vector3( 0, 0, 0 );
		baseInfoParent.localPosition = isShown ? showPosition : hidePosition;
		
		base.gameObject.SendMessage( isShown ? "EndMovingBGForShow" : "EndMovingBGForHide" );
	}
	
	/// <summary>
	/// Without a preset item this raises the bottom bar; its tween end moves NONE to
	/// SELECT_TARGET_ITEM. With a preset item, the item becomes the target (which enters
	/// SELECTED_TARGET_ITEM and reloads the list), then the phase moves straight to ingredient
	/// selection. enchantItem is cleared so the next opening starts from target selection.
	/// </summary>
	public void EndMovingBGForShow()
	{
		detailInfoParent.gameObject.SetActive( true );
		
		if( enchantItem == null )
		{
			SetBottonUIsPosition( true, null );
		}
		else
		{
			rotator.angleSpeed = 120f;
			
			MainPlasmaInfoUpdateParam( enchantItem );
			ChangeBaseInfoState( BaseInfoState.SELECT_INGREDIENT_ITEM );
			enchantItem = null;
		}
	}
	
	public void EndMovingBGForHide()
	{
		ShowProcessEffect( false );
		ShowResultEffect( false );
		base.gameObject.SetActive( false );
	}
	
	/// <summary>
	/// In the selection phases a touch makes the item the new target, and sender must be the list
	/// entry because it is dereferenced. In ingredient selection a touch toggles: a selected
	/// ingredient is removed, otherwise the item goes into the first empty slot. If all four slots
	/// are full nothing is placed, but the warning check and price refresh still run.
	/// </summary>
	public void TouchItemList( CommonItem item, GameObject sender = null )
	{
		if( baseInfoState == BaseInfoState.UPGRADING )
		{
			return;
		}
		
		isShowScrollUI = false;
		
		if( baseInfoState == BaseInfoState.NONE || baseInfoState == BaseInfoState.SELECT_TARGET_ITEM || baseInfoState == BaseInfoState.SELECTED_TARGET_ITEM )
		{
			AllSelectionReset();
			MainPlasmaInfoUpdateParam( item );
			
			selectedItemSlot = sender.GetComponent<CommonUIItemSlot>();
			selectedItemSlot.ShowSelectionMart( true );
		}
		else if( baseInfoState == BaseInfoState.SELECT_INGREDIENT_ITEM )
		{
			if( !RemoveIngredientItem( item ) )
			{
				for( int i = 0; i < selectedItem.Length; ++i )
				{
					if( selectedItem[i].item == null )
					{
						if( null == selectedItem[i].itemSlot )
						{
							// The UI slot is created once per ingredient position and reused; its
							// name is the slot index that TouchIngredientSlot parses back.
							GameObject itemSlot = ( Instantiate( prefabItemForLoad , Vector3.zero, Quaternion.identity ) as GameObject );
							
							itemSlot.transform.parent = selectedItem[i].slotParent;
							itemSlot.transform.localScale = Vector3.one;
							itemSlot.transform.localPosition = Vector3.zero;
							itemSlot.name = i.ToString();
							selectedItem[i].itemSlot = itemSlot.GetComponent<CommonUIItemSlot>();
						}
						
						selectedItem[i].item = item;
						selectedItem[i].itemSlot.SetOnClickFunction( this.gameObject, "TouchIngredientSlot", false );
						selectedItem[i].itemSlot.SetItemSlot( item, false, false, false, true, true );
						
						selectedItem[i].listItemComp = sender.GetComponent<CommonUIItemSlot>();
						selectedItem[i].listItemComp.ShowSelectionMart( true );
						break;
					}
				}
				
				GameDB.Items db;
				bool check = AbstractSingleton<GameDB>.Instance.GetData( item.itemid, out db );
				
				// For a weapon carrying any nonzero part id, a one-time popup is shown per touch,
				// and the loop stops at the first such id.
				if( db.I_Type1 == CONSTANTS.ITEM_TYPE1_WEAPON && item.part_id.Length >= 2 )
				{
					foreach( int id in item.part_id )
					{
						if( id != 0 )
						{
							AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(
											GameDB.GetLocalizedString( "TXT_MAKE_ITEM" ), 
											GameDB.GetLocalizedString( "TXT_MAKE_ITEM2" ), 
											true,
								null, null, UIWidget.Pivot.Center );
							
							break;
						}
					}
				}
				
				UpdatePriceNeedEnchant();
			}
			
			UpdatePlasmaItemPrice();
		}
	}
	
	/// <summary>
	/// Outside ingredient selection the first touch on a slot switches to that phase and, in the
	/// PLUS tutorial, reports the step done. Inside it, the touched slot's name is parsed as its
	/// index and that ingredient is removed. ENCHANT tutorial and a pending upgrade block the
	/// touch.
	/// </summary>
	public void TouchIngredientSlot( GameObject sender )
	{
		if( baseInfoState == BaseInfoState.UPGRADING )
			return;
			
		if( tutorialState == TutorialState.ENCHANT )
			return;
		
		isShowScrollUI = false;
		
		if( baseInfoState != BaseInfoState.SELECT_INGREDIENT_ITEM )
		{
			ChangeBaseInfoState( BaseInfoState.SELECT_INGREDIENT_ITEM );
			if( tutorialState == TutorialState.PLUS && tutorialCallback != null )
			{
				tutorialCallback.Callback( true );
			}
			return;
		}
		
		bool result = RemoveIngredientItem( selectedItem[ int.Parse( sender.name ) ].itemSlot.GetCommonItem() );
		
		UpdatePlasmaItemPrice();
	}
	
	/// <summary>
	/// Matches by uuid and slot, then empties the UI slot, unmarks the list entry and refreshes the
	/// preview. Returns true when the item was removed, and also for a null item, so callers treat
	/// null as nothing left to add. Returns false when the item is not selected.
	/// </summary>
	public bool RemoveIngredientItem( CommonItem item )
	{
		if( item == null )
			return true;
		
		for( int i = 0; i < selectedItem.Length; ++i )
		{
			if( selectedItem[i].item != null && selectedItem[i].item.uuid == item.uuid && selectedItem[i].item.slot == item.slot)
			{
                selectedItem[i].itemSlot.SetEmptyItemSlot(true, false, "");
				selectedItem[i].item = null;
				
				if( null != selectedItem[i].listItemComp )
				{
					selectedItem[i].listItemComp.ShowSelectionMart( false );
				}
				
				UpdatePriceNeedEnchant();
				
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Previews the result of the chosen ingredients. It sums each ingredient's reward (at least 1
	/// each) onto the target's exp, then levels up while the ratio reaches 1 below ITEM_LEVEL_MAX.
	/// Example: rank 2, exp 30, rewards 50 and 40 give exp 120; need 100 gives ratio 1.2, so rank 3
	/// with exp 20. Against a need of 150 that is about 0.13 on the back bar.
	/// </summary>
	public void UpdatePriceNeedEnchant()
	{
		if( null == currentSelectedItem )
		{
			return;
		}
		
		AbstractSingleton<Logger>.Instance.DE_LOG( "UpdatePriceNeedEnchant" );
		
		int cost = 0;
		int i;
		for( i = 0; i < selectedItem.Length; ++i )
		{
			if( selectedItem[i].item != null )
			{
				AbstractSingleton<Logger>.Instance.DE_LOG( "get cost : " + i + " itemInfo " + selectedItem[i].item );
				// Uses the doctor data stored by StartPlasmaItemUpgradeUI; the floor of 1 keeps
				// each chosen ingredient contributing.
				int addCost = Mathf.Max( 1, GameDB.Item_Enchant.CalcIngredientReward( selectedItem[i].item, currentUsingDoctorData.D_Level ) );
				cost += addCost;
			}
		}
		
		int range	= currentSelectedItem.rank;
		int exp		= currentSelectedItem.exp + cost;
		
		int needExp	= GameDB.Item_Enchant.GetMeltExp( ref additionalItem, range );
		
		float ratio = (float)exp / (float)needExp;
		
		currentItemSlot.SetItemSlotLevel( range );
		itemStatText.text = MakeEnchantItemDesc( currentSelectedItem, range );
		currentItemGrade.text = String.Format(GameDB.GetLocalizedString( "TXT_TOUCH_LEVEL_DESC"), range, CONSTANTS.ITEM_LEVEL_MAX );
		
		currentItemExpBarFront.gameObject.SetActive( true );
		
		// The front bar is hidden once any level-up is previewed, so only the back bar shows
		// progress inside the new rank.
		while( ratio >= 1f && range < CONSTANTS.ITEM_LEVEL_MAX )
		{
			currentItemExpBarFront.gameObject.SetActive( false );
			
			range += 1;
			exp -= needExp;
			
			currentItemGrade.text = String.Format(GameDB.GetLocalizedString( "TXT_TOUCH_LEVEL_DESC"), range, CONSTANTS.ITEM_LEVEL_MAX );
			
			currentItemSlot.SetItemSlotLevel( range );
			itemStatText.text = MakeEnchantItemDesc( currentSelectedItem, range );
			
			// At the cap, exp is pinned to the last need so the ratio becomes exactly 1 and the
			// loop ends.
			if( range >= CONSTANTS.ITEM_LEVEL_MAX )
			{
				exp = needExp;
			}
			else
			{
				needExp = GameDB.Item_Enchant.GetMeltExp( ref additionalItem, range );
			}
			
			ratio = (float)exp / (float)needExp;
		}
		
		// 0/0 from an empty need gives NaN; it is shown as an empty bar.
		if( float.IsNaN(ratio) )
		{
			ratio = 0f;
		}
		
		// Stops a running back-bar animation so it cannot overwrite the preview value set next.
		this.StopCoroutine( "SetBackProgressBarRatio" );
		
		backProgressBarRatio = ratio;
		currentItemExpBarBack.fillAmount = backProgressBarRatio;
		
		currentItemExpBarText.text = makeProgressBarText( exp, needExp );
	}
	
	/// <summary>
	/// Sets the target item and redraws its panels. Null clears every bar, label and cost and hides
	/// both side panels without changing the phase. A non-null item draws the slot, rank, exp bar,
	/// name, grade and options, then moves to SELECTED_TARGET_ITEM. That phase change happens even
	/// if the database lookup fails.
	/// </summary>
	public void MainPlasmaInfoUpdateParam( CommonItem item )
	{
		currentSelectedItem	= item;
		
		if( item == null )
		{
			currentItemRank = 0;
			
			currentItemGrade.text			= string.Empty;
			currentItemExpBarText.text		= string.Empty;
			
			this.StopCoroutine( "SetFrontProgressBarRatio" );
			this.StopCoroutine( "SetBackProgressBarRatio" );
			
			frontProgressBarRatio	= 0f;
			backProgressBarRatio	= 0f;			
			
			currentItemExpBarBack.fillAmount		= 0f;
			currentItemExpBarFront.fillAmount		= 0f;
			
			SetCostUI( 0 );
			
			if( null != currentItemSlot )
			{
				currentItemSlot.SetEmptyItemSlot( true, false, "" );
			}
			
			ShowInfomationBar( false );
			ShowSelectedItemUI( false );
		}
		else
		{
			currentItemRank	= item.rank;
			
			int exp	= item.exp;
			
			// The target slot is created once; its click handler lets the player touch the target
			// to go back to target selection.
			if( null == currentItemSlot )
			{
				GameObject itemSlot = ( Instantiate( prefabItemForLoad , Vector3.zero, Quaternion.identity ) as GameObject );
				
				itemSlot.transform.parent = selectedItemParent;
				itemSlot.transform.localScale = Vector3.one;
				itemSlot.transform.localPosition = Vector3.zero;
				currentItemSlot = itemSlot.GetComponent<CommonUIItemSlot>();
				currentItemSlot.SetOnClickFunction( this.gameObject, "TouchSelectedItem", false );
			}
			
			currentItemSlot.SetItemSlot( item,	false, false, false, true, true );
			
			currentItemGrade.text = String.Format( GameDB.GetLocalizedString( "TXT_TOUCH_LEVEL_DESC" ), item.rank, CONSTANTS.ITEM_LEVEL_MAX );
			
			if( AbstractSingleton<GameDB>.Instance.GetData( item.itemid, out additionalItem ) )
			{
				SetCostUI( 0 );
				
				int needExp		= GameDB.Item_Enchant.GetMeltExp( ref additionalItem, item.rank );
				// Example: exp 45 with need 60 gives 0.75; the clamp keeps the animated front bar
				// within 0 to 1.
				float ratio		= ( (float)exp / (float)needExp );
				
				if( float.IsNaN(ratio))
				{
					ratio = 0f;
				}
				
				ratio = Mathf.Min( 1f, Mathf.Max(0f, ratio) );
				
				frontProgressBarRatio	= ratio;
				
				currentItemExpBarText.text = makeProgressBarText( item.exp, needExp );
				
				// Stopping first means only one front-bar animation runs at a time, since both
				// calls use the same coroutine name.
				this.StopCoroutine( "SetFrontProgressBarRatio" );
				this.StartCoroutine( "SetFrontProgressBarRatio" );
				
				itemName.text = AbstractSingleton<GameDB>.Instance.GetText( additionalItem.ItemNameID );
				
				// Clamped so grades outside the color table use the first or last color instead of
				// indexing past it.
				int gradeIndex = Mathf.Min( CONSTANTS.ITEM_GRADE_COLOR.Length - 1, Mathf.Max( 0, additionalItem.I_Grade ) );
				Color gradeColor = CONSTANTS.ITEM_GRADE_COLOR[ gradeIndex ];
				string gradeName = GameDB.GetLocalizedString( "TXT_ITEM_GRADE_" + additionalItem.I_Grade );
				
				itemName.color = gradeColor;
				itemGrade.text = string.Format( "{0} Lv.{1}", gradeName, additionalItem.I_Level );
				itemGrade.color = gradeColor;
				
				if( additionalItem.HasOption() )
				{
					GameDB.ItemOption option;
					
					if( AbstractSingleton<GameDB>.Instance.GetData( additionalItem.I_OptionID, out option ) )
					{
						itemStatText.text = MakeEnchantItemDesc( item, -1 );
						
						foreach( GameObject itemOption in itemOptions )
						{
							itemOption.SetActive( false );
						}
						
						// Rows are filled in a fixed order and stop once every row is used, so
						// later options are dropped when the table is full.
						int index = 0;
						
						if( option.WpnAttackSpd > 0f && itemOptions.Length > index )
						{
							itemOptions[ index ].SetActive( true );
							itemOptionLabels[ index ].text = string.Format( "{0} {1}{2}", GameDB.GetLocalizedString( "TXT_ITEM_ATTACK_SPEED" ), option.WpnAttackSpd, GameDB.GetLocalizedString( "TXT_ITEM_SECOND" ) );
							index += 1;
						}
						
						if( option.Ratiohit > 0f && itemOptions.Length > index )
						{
							itemOptions[ index ].SetActive( true );
							itemOptionLabels[ index ].text = string.Format( "{0} {1}%", GameDB.GetLocalizedString( "TXT_ITEM_HIT" ), (int)option.Ratiohit );
							index += 1;
						}
						
						if( option.RatioCritical > 0f && itemOptions.Length > index )
						{
							itemOptions[ index ].SetActive( true );
							itemOptionLabels[ index ].text = string.Format( "{0} {1}%", GameDB.GetLocalizedString( "TXT_ITEM_CRITICAL" ), (int)option.RatioCritical );
							index += 1;
						}
						
						// HP is not listed for HP-type slots, since MakeEnchantItemDesc already
						// shows it as the main stat.
						if( !GameDB.Item_Enchant.IsSlotTypeHP( ref additionalItem ) && option.AddMaxHP > 0 && itemOptions.Length > index )
						{
							itemOptions[ index ].SetActive( true );
							AbstractSingleton<Logger>.Instance.DE_LOG( "option index : " + index + " AddMaxHP : " + option.AddMaxHP );
							itemOptionLabels[ index ].text = string.Format( "{0} {1}", GameDB.GetLocalizedString( "TXT_ITEM_HP" ), option.AddMaxHP );
							index += 1;
						}
						
						if( option.AddAttackPower > 0f && itemOptions.Length > index )
						{
							itemOptions[ index ].SetActive( true );
							itemOptionLabels[ index ].text = string.Format( "{0} {1}", GameDB.GetLocalizedString( "TXT_ITEM_ATTACK" ), (int)option.AddAttackPower );
							index += 1;
						}
						
						// Only the first id of each part-option array is shown, and a zero id
						// means no option.
						if( itemOptions.Length > index && item.part_option1_id.Length > 0 && item.part_option1_id[0] != 0 )
						{
							itemOptions[ index ].SetActive( true );
							itemOptionLabels[ index ].text = PlasmaSmeltUIControl.GetOptionNameString( item.part_option1_id[0] );
							index += 1;
						}
						
						if( itemOptions.Length > index && item.part_option2_id.Length > 0 && item.part_option2_id[0] != 0 )
						{
							itemOptions[ index ].SetActive( true );
							itemOptionLabels[ index ].text = PlasmaSmeltUIControl.GetOptionNameString( item.part_option2_id[0] );
							index += 1;
						}
						
						if( itemOptions.Length > index && item.part_option3_id.Length > 0 && item.part_option3_id[0] != 0 )
						{
							itemOptions[ index ].SetActive( true );
							itemOptionLabels[ index ].text = PlasmaSmeltUIControl.GetOptionNameString( item.part_option3_id[0] );
							index += 1;
						}
					}
				}
			}
			
			ChangeBaseInfoState( BaseInfoState.SELECTED_TARGET_ITEM );
		}
	}
	
	/// <summary>
	/// The amount is shown in white when the player can afford it, red otherwise; a cost of 0 is
	/// normally white.
	/// </summary>
	private void SetCostUI(int cost)
	{
		needCostText.text = cost.ToString();
		
		if( Network.Instance.CanBuy( CONSTANTS.CURRENCY_TYPE_NORMAL, cost ) )
		{
			needCostText.color = Color.white;	
		}
		else
		{
			needCostText.color = Color.red;	
		}
	}
	
	/// <summary>
	/// Every phase except UPGRADING empties the ingredient slots and disables their touch, so an
	/// upgrade keeps the ingredients it was sent with. Leaving NONE or UPGRADING for NONE or a
	/// target phase reloads the full item list and raises the bottom bar. A request for the current
	/// phase does nothing; RefreshBaseInfoState works around that.
	/// </summary>
	private void ChangeBaseInfoState( BaseInfoState state )
	{
		AbstractSingleton<Logger>.Instance.DE_LOG( "ChangeBaseInfoState To : " + state );
		
		if( state == baseInfoState )
			return;
		
		if( state != BaseInfoState.UPGRADING )
		{
			for( int i = 0; i < selectedItem.Length; ++i )
			{
				if( selectedItem[i].itemSlot != null )
				{
					selectedItem[i].itemSlot.SetEmptyItemSlot(true, false, "");
				}
				
				if( selectedItem[i].listItemComp != null )
				{
					selectedItem[i].listItemComp.ShowSelectionMart( false );
				}
				
				selectedItem[i].item = null;
				selectedItem[i].slotParent.GetComponent<UI_TweenScaleButton>().EnableTouch( false );
				selectedItem[i].slotParent.FindChild( "choice_BG" ).GetComponent<TweenAlpha>().enabled = false;
			}
		
			UpdatePriceNeedEnchant();
			UpdatePlasmaItemPrice();
		}
		
		if( baseInfoState == BaseInfoState.NONE || baseInfoState == BaseInfoState.UPGRADING )
		{
			if( state == BaseInfoState.NONE || state == BaseInfoState.SELECT_TARGET_ITEM || state == BaseInfoState.SELECTED_TARGET_ITEM )
			{
				// Reloaded with ItemPart.LAST; entering SELECT_TARGET_ITEM reloads again below
				// with ItemPart.WEAPON.
				SetSmeltableItemData( Network.Instance.GetMyInfo().GetAvailableItemsByDoctor( _currentUsingDoctorID, ItemPart.LAST, true ) );
				SetBottonUIsPosition( true );
			}
		}
		
		if( state == BaseInfoState.NONE )
		{
			AllSelectionReset();
			ShowInfomationBar( false );
			ShowSelectedItemUI( false );
			
			if( null != currentItemSlot )
			{
				currentItemSlot.SetEmptyItemSlot(true, false, "");
			}
			
			// Passing null clears the preview without a nested phase change, since only a non-null
			// item triggers one.
			MainPlasmaInfoUpdateParam( null );
			
			needCostTouchTutorial.text = string.Empty;
			needCostTouchTutorial.text = GameDB.GetLocalizedString( "TXT_MAKE_ITEM_CHOOSE" );
			
			ShowProcessEffect( false );
			ShowResultEffect( false );
		}
		else if( state == BaseInfoState.SELECT_TARGET_ITEM )
		{
			needCostTouchTutorial.text = string.Empty;
			needCostTouchTutorial.text = GameDB.GetLocalizedString( "TXT_UPGRADE_ITEM_CHOOSE" );
			SetSmeltableItemData( Network.Instance.GetMyInfo().GetAvailableItemsByDoctor( _currentUsingDoctorID, ItemPart.WEAPON, true ) );
		}
		else if( state == BaseInfoState.SELECTED_TARGET_ITEM )
		{
			needCostTouchTutorial.text = string.Empty;
			needCostTouchTutorial.text = GameDB.GetLocalizedString( "TXT_MAKE_ITEM_CHOOSE" );
			
			if( null != currentItemSlot )
			{
				if( currentItemSlot.GetCommonItem() != null )
				{
					ShowInfomationBar( true );
					ShowSelectedItemUI( true );
				}
			}
		}
		else if( state == BaseInfoState.SELECT_INGREDIENT_ITEM )
		{
			needCostTouchTutorial.text = string.Empty;
			needCostTouchTutorial.text = GameDB.GetLocalizedString( "TXT_MAKE_ITEM_BUTTON_TOUCH" );
			AllSelectionReset();
			SetBottonUIsPosition( true, null );
			
			List<CommonItem> ingredientList = Network.Instance.GetMyInfo().GetAvailableItemsByDoctor( _currentUsingDoctorID, ItemPart.WEAPON, false );
			// Removes the target from the candidates so it cannot be chosen as its own ingredient.
			bool removed = ingredientList.Remove( currentItemSlot.GetCommonItem() );
			SetSmeltableItemData( ingredientList );
			
			// Slots become touchable again here, after the loop above disabled them, and their
			// highlight is reset to transparent.
			for( int i = 0; i < selectedItem.Length; ++i )
			{
				selectedItem[i].slotParent.GetComponent<UI_TweenScaleButton>().EnableTouch( true );
				selectedItem[i].slotParent.FindChild( "choice_BG" ).GetComponent<TweenAlpha>().alpha = 0f;
				selectedItem[i].slotParent.FindChild( "choice_BG" ).GetComponent<TweenAlpha>().enabled = false;
			}
		}
		else if( state == BaseInfoState.UPGRADING )
		{
			needCostTouchTutorial.text = string.Empty;
			needCostTouchTutorial.text = GameDB.GetLocalizedString( "TXT_MAKE_ITEM_MAKING" );
			isShowScrollUI	= false;
		}
		
		baseInfoState = state;
	}
	
	/// <summary>
	/// Forces a full re-entry of the current phase: with NONE as the old phase, the same-phase
	/// check passes and the list reload runs.
	/// </summary>
	public void RefreshBaseInfoState()
	{
		BaseInfoState state = baseInfoState;
		baseInfoState = BaseInfoState.NONE;
		ChangeBaseInfoState( state );
	}
	
	/// <summary>
	/// Puts the target back and returns to target selection; ignored while an upgrade is pending.
	/// </summary>
	public void TouchSelectedItem( GameObject sender )
	{
		if( baseInfoState == BaseInfoState.UPGRADING )
		{
			return;
		}
		
		isShowScrollUI				= false;
		
		currentItemSlot.GetComponent<CommonUIItemSlot>().SetEmptyItemSlot(true, false, "");
		ChangeBaseInfoState( BaseInfoState.SELECT_TARGET_ITEM );
	}
	
	// 터치된 슬롯 갯수에 따라 가격 및 버튼의 상태를 업데이트한다.
	public void UpdatePlasmaItemPrice()
	{
		AbstractSingleton<Logger>.Instance.DE_LOG( "UpdatePlasmaItemPrice" );
		
		// True while no ingredient is chosen; it dims the button and disables its scaling and
		// ping-pong effect.
		bool check = true;
		for( int i = 0; i < selectedItem.Length; ++i )
		{
			if( selectedItem[i].item != null )
			{
				check = false;
				break;
			}
		}
		
		if( isShowScrollUI )
		{
			AbstractSingleton<Logger>.Instance.DE_LOG( "isShowScrollUI True" );
			
			buyStoneButton.SetDimmed( false );
			buyStoneButton.EnableScaling( true , false );
			buyStoneButton.transform.FindChild( "LabelText").GetComponent< UILabel >().text = GameDB.GetLocalizedString( "TXT_MAKE_ITEM_BUTTON_TOUCH" );
			buyStoneButton.SetOnClickFunction( this.gameObject, "TouchSelectedItem" );
		}
		else
		{
			buyStoneButton.SetDimmed( check );
			buyStoneButton.EnableScaling( ( ( check == false ) ? true : false ), false );
			buyStoneButton.transform.FindChild( "LabelText").GetComponent< UILabel >().text = GameDB.GetLocalizedString( "TXT_MAKE_ITEM_BUTTON_TOUCH" );
			buyStoneButton.SetOnClickFunction( this.gameObject, "TouchUpgradeButton" );
		}
		
		if( null != buyStoneButton )
		{
			buyStoneButton.SetPingPongEffect( !check );
		}
		
		UpdatePEBPrice();
	}
	
	private void TouchBuyStoneButton( GameObject sender )
	{
		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGuideEffect( true, 0 );
	}

	/// <summary>
	/// Gathers the inventory slots of the chosen ingredients and, if the player can afford the
	/// price, sends the enchant request. With no ingredients a warning box is shown; when the price
	/// is too high nothing happens. After sending, the phase becomes UPGRADING, which blocks most
	/// input and keeps the ingredients until NetworkEnchantResult answers.
	/// </summary>
	public void TouchUpgradeButton( GameObject sender )
	{
		if( baseInfoState == BaseInfoState.UPGRADING )
		{
			return;
		}
		
		if( null == currentItemSlot )
		{
			AlvaTixReporter.AddExceptionNewToOld( "TouchUpgradeButton currentItemSlot is null", this );
			return;
		}
			
		if( currentItemSlot.GetCommonItem() == null )
			return;
		
		if( selectedItem == null )
		{
			AlvaTixReporter.AddExceptionNewToOld( "TouchUpgradeButton selectedItem is null", this );
			return;
		}
		
		List<byte> usedItem = new List<byte>();
		for( int i = 0; i < selectedItem.Length; ++i )
		{
			if( selectedItem[i].item != null )
			{
				usedItem.Add( selectedItem[i].item.slot );
			}
		}
		
		if( usedItem.Count == 0 )
		{
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox( GameDB.GetLocalizedString( "WARRING_MSG_01" ), false, CommonGUIControl.MessageBox.TOP_CENTER );
		}
		else
		{
			CommonItem currItem = currentItemSlot.GetCommonItem();
			
			GameDB.Items dbItem;
			if( AbstractSingleton<GameDB>.Instance.GetData( currItem.itemid, out dbItem ) )
			{			
				int price = GetPEBPriceForEnchant( usedItem.Count );
				
				if( Network.Instance.CanBuy( CONSTANTS.CURRENCY_TYPE_NORMAL, price ) == true )
				{
					isUpgradeButtonReady = false;
					
					Invoke( "MakeActionFinished", 0.5f );
					// Cancels a restore still pending from the previous success, so it cannot
					// switch off the doctor display turned on below.
					CancelInvoke( RESTORE_DOCTOR_ACTION );
					
					if( null != currentItemExpBarText )
					{
						// Puts the bar text, level and grade back to the item's real rank,
						// replacing the preview from UpdatePriceNeedEnchant before the animation
						// starts.
						currentItemExpBarText.text = makeProgressBarText( currItem.exp, GameDB.Item_Enchant.GetMeltExp( ref dbItem, currItem.rank ) );
					}
					
					currentItemSlot.SetItemSlotLevel( currItem.rank );
					
					if( null != itemStatText )
					{
						itemStatText.text = MakeEnchantItemDesc( currentSelectedItem, -1 );
					}
					
					if( null != currentItemGrade )
					{
						currentItemGrade.text = String.Format( GameDB.GetLocalizedString( "TXT_TOUCH_LEVEL_DESC" ), currItem.rank, CONSTANTS.ITEM_LEVEL_MAX );
					}
					
					if( null != currentItemExpBarFront )
					{
						currentItemExpBarFront.gameObject.SetActive( true );
					}
					
					CallbackHandler touchUpgradeHandler = new CallbackHandler( this.gameObject, "NetworkEnchantResult", false );
					
					Network.Instance.SendItemEnchant( (short)_currentUsingDoctorID, currItem.slot, usedItem.ToArray(), touchUpgradeHandler );
					
					ChangeBaseInfoState( BaseInfoState.UPGRADING );
					
					PlasmaFusionUIControl fusionUI = GetPlasmaFusionUIControlInstance();
					if( null != _PlasmaFusionUIControl )
					{
						if( null != _PlasmaFusionUIControl.currentUsingDoctor )
						{
							_PlasmaFusionUIControl.currentUsingDoctor.SetDivineItemDisplay( true );
						}
					}
				}
			}
		}
	}
		
	/// <summary>
	/// Runs 1.5 s after ShowSuccessEffect and turns off the doctor display that TouchUpgradeButton
	/// switched on.
	/// </summary>
	private void RestoreDoctorAction()
	{
		PlasmaFusionUIControl fusionUI = GetPlasmaFusionUIControlInstance();
		
		if( null != _PlasmaFusionUIControl )
		{
			if( null != _PlasmaFusionUIControl.currentUsingDoctor )
			{
				_PlasmaFusionUIControl.currentUsingDoctor.SetDivineItemDisplay( false );

			}
		}
	}
	
	private void MakeActionFinished()
	{
		isUpgradeButtonReady	= true;
	}
	
	public void UpdatePEBPriceRequest()
	{
		UpdatePEBPrice();
	}
	
	/// <summary>
	/// Nothing is priced until a target slot exists. With no ingredients the cost is 0; otherwise
	/// the enchant price for their count is shown.
	/// </summary>
	private void UpdatePEBPrice()
	{
		if( null != currentItemSlot )
		{
			int itemCount = 0;
			
			for( int i = 0; i < selectedItem.Length; ++i )
			{
				if( selectedItem[i].item != null )
				{
					itemCount++;
				}
			}
			
			if( itemCount <= 0 )
			{
				SetCostUI(0);
			}
			else
			{
				SetCostUI( GetPEBPriceForEnchant( itemCount ) );
			}
		}
	}
	
	/// <summary>
	/// Tutorial upgrades are free. Without a target item or its database row the result is -1.
	/// </summary>
	private int GetPEBPriceForEnchant(int itemCount)
	{
		if( isForTutorialMode )
			return 0;
		
		CommonItem mainItem = currentItemSlot.GetCommonItem();
		
		if( mainItem != null )
		{
			GameDB.Items itemDatabase;
			if( AbstractSingleton<GameDB>.Instance.GetData( mainItem.itemid, out itemDatabase ) )
			{
				return GameDB.Item_Enchant.GetRequiredPeb( ref itemDatabase, mainItem.rank, itemCount );
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Request callback. Null data or a nonzero result code returns to SELECTED_TARGET_ITEM, which
	/// also clears the ingredients. Success stores the new item, dims the button, starts the bar
	/// animation and reports the achievement; the animation later calls FinishedUpgradeEffect.
	/// </summary>
	public void NetworkEnchantResult( object data )
	{
		if( data == null )
		{
			ChangeBaseInfoState(BaseInfoState.SELECTED_TARGET_ITEM );
		}
		else
		{
			ItemEnchantCommand.ItemEnchantCommandResult result = (ItemEnchantCommand.ItemEnchantCommandResult)data;
			
			if( result.result == 0 )
			{
				byte bonus = result.bonus;
				enchantResultItem = result.enchantItem;
	
				AbstractSingleton<Logger>.Instance.DE_LOG( "EnchantItem -> itemid : " + result.enchantItem.itemid + " part_data : " + currentItemRank + " enchantSlot : " + result.enchantItem.rank + " bonus : " + bonus.ToString() );				
				
				ShowProcessEffect( true );
				ShowResultEffect( false );
				
				buyStoneButton.SetPingPongEffect( false );
				buyStoneButton.SetDimmed( true );
				buyStoneButton.EnableScaling( false, false );
								
				StopCoroutine( "PlayUpgradeProgressBarEffect" );
				StartCoroutine( "PlayUpgradeProgressBarEffect" );
				
				CheckEnchantAchievement( result.enchantItem );
			}
			else
			{
				rotator.angleSpeed 					= 120f;
				ChangeBaseInfoState(BaseInfoState.SELECTED_TARGET_ITEM );
			}
		}
	}
	
	/// <summary>
	/// Maps the item's type to an enchant achievement. Greaves have their own condition. Weapons
	/// use the Type2 offset from the body type: 0 body, 1 barrel, 3 magazine, 7 stock, 8 other.
	/// Offsets 2, 4, 5 and 6 report nothing.
	/// </summary>
	public void CheckEnchantAchievement( CommonItem item )
	{
		GameDB.Items items;
		
		if( AbstractSingleton<GameDB>.Instance.GetData( item.itemid, out items ) )
		{
			int condition = -1;
			
			if( items.I_Type1 == CONSTANTS.ITEM_TYPE1_GREAVES )
			{
				condition = (int)CHEEVO.Condition.C_ENCHANT_GREAVES;
			}
			else
			{
				switch( items.I_Type2 - CONSTANTS.ITEM_TYPE2_WEAPON_BODY )
				{
				case 8:
					condition = (int)CHEEVO.Condition.C_ENCHANT_WEAPON_ETC;
					break;
				case 7:
					condition = (int)CHEEVO.Condition.C_ENCHANT_WEAPON_STOCK;
					break;
				case 0:
					condition = (int)CHEEVO.Condition.C_ENCHANT_WEAPON_BODY;
					break;
				case 1:
					condition = (int)CHEEVO.Condition.C_ENCHANT_WEAPON_BARREL;
					break;
				case 3:
					condition = (int)CHEEVO.Condition.C_ENCHANT_WEAPON_MAGAZINE;
					break;
				}
			}
			
			if( condition != -1 )
			{
				AbstractSingleton<MainManager>.Instance.achievementManager.GetAchievement( condition, 1, 0 );
			}
		}
	}
	
	/// <summary>
	/// The effect is instantiated on the first show and reused afterwards; a hide before it exists
	/// does nothing.
	/// </summary>
	public void ShowProcessEffect(bool show)
	{
		if( show )
		{
			if( null == processEffect )
			{
				processEffect = ( Instantiate( AbstractSingleton<ResourceManager>.Instance.Load( CONSTANTS.PREFAB_UPGRADE_PROCESS_EFFECT, typeof(GameObject)) as GameObject , Vector3.zero, Quaternion.identity ) as GameObject );
				processEffect.transform.parent = detailInfoParent.FindChild("BG_Middle/Divine_Attack/BackProcess");
				processEffect.transform.localPosition = Vector3.zero;
			}
		}
		
		if( null != processEffect )
		{
			processEffect.SetActive( show );
		}
	}
	
	/// <summary>
	/// Same lazy create-and-reuse pattern as ShowProcessEffect, under the ResultEffect node.
	/// </summary>
	public void ShowResultEffect(bool show)
	{
		if( show )
		{
			if( null == resultEffect )
			{
				resultEffect = ( Instantiate( AbstractSingleton<ResourceManager>.Instance.Load( CONSTANTS.PREFAB_UPGRADE_RESULT_EFFECT, typeof(GameObject)) as GameObject , Vector3.zero, Quaternion.identity ) as GameObject );
				resultEffect.transform.parent = detailInfoParent.FindChild("BG_Middle/Divine_Attack/ResultEffect");
				resultEffect.transform.localPosition = Vector3.zero;
			}
		}
		
		if( null != resultEffect )
		{
			resultEffect.SetActive( show );
		}
	}
	
	/// <summary>
	/// The effect object and its sound are created only on the first call; later calls reuse the
	/// object without replaying the sound. Each call plays the doctor's result action and schedules
	/// RestoreDoctorAction after 1.5 s.
	/// </summary>
	void ShowSuccessEffect()
	{
		if( null == successEffect )
		{
			AbstractSingleton<Sound>.Instance.PlayEffectSound( null, CONSTANTS.SOUND_ITEM_UPGRADE_END, 1f, Sound.NOT_USE_PLAYING_PRIORITY );
			successEffect = ( Instantiate( AbstractSingleton<ResourceManager>.Instance.Load( CONSTANTS.PREFAB_SMELT_SUCCESS_EFFECT, typeof(GameObject)) as GameObject , Vector3.zero, Quaternion.identity ) as GameObject );
			successEffect.transform.parent = base.transform.FindChild("BG_Middle");
			successEffect.transform.localPosition = Vector3.zero;
			
			BoxEffect effect = successEffect.AddComponent<BoxEffect>();
			effect.durationTime = 0.8f;
		}
		
		PlasmaFusionUIControl fusionUI = GetPlasmaFusionUIControlInstance();
		
		if( null != _PlasmaFusionUIControl )
		{
			Doctor sigong = _PlasmaFusionUIControl.currentUsingDoctor;
			
			if( null != sigong )
			{
				sigong.MakeItemResultAction( true );
			}
		}
		
		Invoke( RESTORE_DOCTOR_ACTION, 1.5f );
	}
	
	/// <summary>
	/// Animates the front bar from the displayed rank to the result rank. Intermediate ranks fill
	/// to 1, then reset to 0 and raise currentItemRank; the final rank fills to exp/need. Example:
	/// rank 2 at 0.5 to rank 3 at 0.3 takes 25 steps to full, then 15 steps to 0.3. After a 10 s
	/// limit it stops early and logs the values.
	/// </summary>
	IEnumerator PlayUpgradeProgressBarEffect()
	{
		// Captured before the rank changes so the result popup can compare old and new stats.
		string beforeDesc = MakeEnchantItemDesc( enchantResultItem, currentItemRank );
		bool isFirstStep = true;
		
		StopCoroutine( "SetFrontProgressBarRatio" );
		StopCoroutine( "SetBackProgressBarRatio" );
		
		float ratio			= currentItemExpBarFront.fillAmount;
		float increase		= 0.02f;
		float delay			= 0.01f;
		int startRank		= currentItemRank;
		float startRatio	= ratio;
		float startTime		= AbstractSingleton<MainManager>.Instance.GetTime();
		
		AbstractSingleton<Logger>.Instance.DE_LOG( "PlayUpgradeProgressBarEffect start rank : " + currentItemRank + " resultRank : " + enchantResultItem.rank + " ratio : " + ratio + " targetRatio : " + frontProgressBarRatio );
		
		while( currentItemRank <= enchantResultItem.rank )
		{
			AbstractSingleton<Logger>.Instance.DE_LOG( "PlayUpgradeProgressBarEffect rank : " + currentItemRank + " resultRank : " + enchantResultItem.rank + " ratio : " + ratio + " targetRatio : " + frontProgressBarRatio );
			
			if( currentItemRank < enchantResultItem.rank )
			{
				frontProgressBarRatio	= 1f;
				backProgressBarRatio	= 1f;
			}
			else
			{
				GameDB.Items items;
				
				if( AbstractSingleton<GameDB>.Instance.GetData( enchantResultItem.itemid, out items ) )
				{
					float targetRatio = 0f;
					int needExp = GameDB.Item_Enchant.GetMeltExp( ref items, enchantResultItem.rank );
					
					if( needExp > 0 )
					{
						targetRatio = (float)enchantResultItem.exp / (float)needExp;
						
						if( float.IsNaN( targetRatio ) )
						{
							targetRatio = 0f;
						}
					}
					
					frontProgressBarRatio	= targetRatio;
					backProgressBarRatio	= targetRatio;
					// Bar text is overwritten by the per-step values below while the bar moves.
					currentItemExpBarText.text = makeProgressBarText( enchantResultItem.exp, needExp );
				}
			}
			
			currentItemExpBarBack.fillAmount = backProgressBarRatio;
			
			if( isFirstStep )
			{
				isFirstStep = false;
				AbstractSingleton<Sound>.Instance.PlayEffectSoundLoop( base.gameObject, CONSTANTS.SOUND_ITEM_UPGRADE_LOOP, 1f, 1f, 0f );
				rotator.angleSpeed = 1440f;
				// The first pass starts the loop sound and speeds the rotator, then waits half a
				// second before the bar moves.
				yield return new WaitForSeconds( 0.5f );
			}
			
			while( ratio != frontProgressBarRatio )
			{
				ratio = ratio + increase;
				// Clamping to the target means the bar stops exactly on it, which lets the loop
				// conditions use exact equality.
				ratio = Mathf.Min( frontProgressBarRatio, Mathf.Max( 0f, ratio ) );
				currentItemExpBarFront.fillAmount = ratio;
				
				int perMill = Mathf.Min( 999, Mathf.FloorToInt( ratio * 1000f ) );
				currentItemExpBarText.text = perMill.ToString();
				
				// A full bar means one rank gained: the bar restarts from 0 and the outer loop
				// picks the next target.
				if( ratio == 1f )
				{
					ratio = 0f;
					currentItemExpBarFront.fillAmount = 0f;
					
					currentItemRank += 1;
					currentItemSlot.SetItemSlotLevel( currentItemRank );
					itemStatText.text = MakeEnchantItemDesc( currentSelectedItem, currentItemRank );
					currentItemGrade.text = String.Format( GameDB.GetLocalizedString( "TXT_TOUCH_LEVEL_DESC" ), currentItemRank, CONSTANTS.ITEM_LEVEL_MAX );
					break;
				}
				
				yield return new WaitForSeconds( delay );
			}
			
			if( currentItemRank == enchantResultItem.rank && ratio == frontProgressBarRatio )
			{
				break;
			}
			
			yield return null;
			
			if( AbstractSingleton<MainManager>.Instance.GetTime() - startTime > 10f )
			{
				AbstractSingleton<Logger>.Instance.LOG_WARNING( "PlayUpgradeProgressBarEffect timeout : " + enchantResultItem.itemid + ", " + startRank + ", " + startRatio + ", " + enchantResultItem.rank + ", " + enchantResultItem.exp + ", " + currentItemRank + ", " + ratio + ", " + frontProgressBarRatio );
				break;
			}
		}
		
		// Teardown after the bar settles; FinishedUpgradeEffect runs one second after the popup
		// opens.
		yield return new WaitForSeconds( 0.5f );
		
		AbstractSingleton<Logger>.Instance.DE_LOG( "PlayUpgradeProgressBarEffect end" );
		AbstractSingleton<Sound>.Instance.StopEffectSoundLoop( base.gameObject, CONSTANTS.SOUND_ITEM_UPGRADE_LOOP );
		ShowProcessEffect( false );
		rotator.angleSpeed = 120f;
		ShowResultEffect( true );
		ShowSuccessEffect();
		ShowResultPopup( beforeDesc );
		Invoke( "FinishedUpgradeEffect", 1f );
	}
	
	private void ShowResultPopup( string beforeDesc )
	{
		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowUpgradeResultPopup( enchantResultItem, beforeDesc, true );
	}
	
	/// <summary>
	/// Below the rank cap, the result becomes the new target and the screen returns to ingredient
	/// selection for another round. At the cap the target is cleared and the phase resets to NONE.
	/// The ENCHANT tutorial is told the step is done either way.
	/// </summary>
	public void FinishedUpgradeEffect()
	{
		if( enchantResultItem.rank < CONSTANTS.ITEM_LEVEL_MAX )
		{
			MainPlasmaInfoUpdateParam( enchantResultItem );
			ChangeBaseInfoState( BaseInfoState.SELECT_INGREDIENT_ITEM );
		}
		else
		{
			MainPlasmaInfoUpdateParam( null );
			
			ShowProcessEffect( false );
			ShowResultEffect( false );
			ChangeBaseInfoState(BaseInfoState.NONE);
		}
		
		if( tutorialState == PlasmaItemUpgradeUIContorl.TutorialState.ENCHANT && tutorialCallback != null )
		{
			tutorialCallback.Callback( true );
		}
	}
	
	/// <summary>
	/// Steps the front bar 0.02 every 0.01 s toward frontProgressBarRatio. Upward steps are clamped
	/// to the target; a downward overshoot is pulled back up on the next step, so the loop ends on
	/// the exact value. It finishes by matching the back bar to the front.
	/// </summary>
	IEnumerator SetFrontProgressBarRatio()
	{
		float count = currentItemExpBarFront.fillAmount;
		
		float delta = 0.02f;
		float divide = 0.01f;
		
		while( count != frontProgressBarRatio )
		{
			if( count > frontProgressBarRatio )
			{
				count = count - delta;
				count = Mathf.Min( 1f, Mathf.Max( 0f, count ) );
			}
			else
			{
				count = count + delta;
				count = Mathf.Min( frontProgressBarRatio, Mathf.Max( 0f, count ) );
			}
			
			currentItemExpBarFront.fillAmount = count;
			
			yield return new WaitForSeconds( divide );
		}
		
		currentItemExpBarFront.fillAmount = frontProgressBarRatio;
		backProgressBarRatio = frontProgressBarRatio;
		currentItemExpBarBack.fillAmount = frontProgressBarRatio;
	}
	
	/// <summary>
	/// Same stepping as SetFrontProgressBarRatio, toward backProgressBarRatio, without touching the
	/// front bar.
	/// </summary>
	IEnumerator SetBackProgressBarRatio()
	{
		float count = currentItemExpBarBack.fillAmount;
		
		float delta = 0.02f;
		float divide = 0.01f;
		
		while( count != backProgressBarRatio )
		{
			if( count > backProgressBarRatio )
			{
				count = count - delta;
				count = Mathf.Min( 1f, Mathf.Max( 0f, count ) );
			}
			else
			{
				count = count + delta;
				count = Mathf.Min( backProgressBarRatio, Mathf.Max( 0f, count ) );
			}
			
			currentItemExpBarBack.fillAmount = count;
			
			yield return new WaitForSeconds( divide );
		}
		
		currentItemExpBarBack.fillAmount = backProgressBarRatio;
	}
	
	public void Update()
	{
	}
	
	/// <summary>
	/// Turns a ratio into a per-mille label capped at 999, so a full bar never reads 1000. Example:
	/// 45 and 60 give 0.75, shown as "750"; 60 and 60 give 1000, shown as "999"; 0 and 0 give NaN,
	/// shown as "0".
	/// </summary>
	public string makeProgressBarText( float belowZero, float belowOne )
	{
		float division					= ( belowZero / belowOne );
		
		if( float.IsNaN( division ) )
		{
			division = 0f;
		}
		
		int findResult					= Mathf.Min( 999, ( Mathf.FloorToInt( division * 1000f ) ) );
		
		return findResult.ToString();
	}
	
	/// <summary>
	/// In a selection phase with a target slot, back returns to target selection and consumes the
	/// key. When hidden, in NONE or while upgrading, the key is passed on (false).
	/// </summary>
	public override bool BackKeyFunction()
	{
		if( !IsShown() )
		{
			return false;
		}
		
		AbstractSingleton<Logger>.Instance.DE_LOG( "baseInfoState = " + baseInfoState );
		
		if( baseInfoState != BaseInfoState.NONE && baseInfoState != BaseInfoState.UPGRADING )
		{
			if( currentItemSlot != null )
			{
				TouchSelectedItem( currentItemSlot.gameObject );
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Builds the main-stat line for an item at a rank; -1 means the item's own rank. The bonus
	/// formula is applied to option for that rank, and the first stat found wins: attack, then
	/// defense, then HP. The "(+n)" part appears only when rank &gt; 0. Example: attack 120 with
	/// enchant bonus 15 at rank 3 gives "label 120 (+15)". It returns an empty string if a lookup
	/// fails or no stat applies.
	/// </summary>
	public static string MakeEnchantItemDesc( CommonItem item, int rank = -1 )
	{
		string desc = string.Empty;
		GameDB.Items items;
		
		if( AbstractSingleton<GameDB>.Instance.GetData( item.itemid, out items ) )
		{
			rank = ( rank == -1 ) ? item.rank : rank;
			
			if( items.HasOption() )
			{
				GameDB.ItemOption option;
				
				if( AbstractSingleton<GameDB>.Instance.GetData( items.I_OptionID, out option ) )
				{
					GameDB.ItemOption baseOption = option;
					GameDB.Item_Enchant.ExecuteStatusBonusFormula( rank, ref items, ref option );
					
					if( option.WpnDPS > 0f )
					{
						int attack, attackMin, attackMax, bonusAttack, enchantAttack, attackSpeed;
						ItemDetailPopupUIControl.CalcAttackPower( ref baseOption, ref option, out attack, out attackMin, out attackMax, out bonusAttack, out enchantAttack, out attackSpeed );
						
						string format = "{0} {1}";
						if( rank > 0 )
						{
							format = "{0} {1} (+{2})";
						}
						
						desc = string.Format( format, GameDB.GetLocalizedString( "TXT_ITEM_ATTACK" ), attack, enchantAttack );
					}
					else if( option.AddDefense > 0f )
					{
						int defence, bonusDefence, enchantDefence;
						ItemDetailPopupUIControl.CalcDefence( ref baseOption, ref option, out defence, out bonusDefence, out enchantDefence );
						
						string format = "{0} {1}";
						if( rank > 0 )
						{
							format = "{0} {1} (+{2})";
						}
						
						desc = string.Format( format, GameDB.GetLocalizedString( "TXT_ITEM_DEFENSE" ), defence, enchantDefence );
					}
					else if( option.AddMaxHP > 0 )
					{
						int hp, bonusHp, enchantHp;
						ItemDetailPopupUIControl.CalcMaxHP( ref baseOption, ref option, out hp, out bonusHp, out enchantHp );
						
						string format = "{0} {1}";
						if( rank > 0 )
						{
							format = "{0} {1} (+{2})";
						}
						
						desc = string.Format( format, GameDB.GetLocalizedString( "TXT_ITEM_HP" ), hp, enchantHp );
					}
				}
			}
		}
		
		return desc;
	}
	
	/// <summary>
	/// Matches on itemid and slot, unlike RemoveIngredientItem, which matches on uuid and slot.
	/// </summary>
	public bool IsSelectedIngredient( CommonItem item )
	{
		if( selectedItem != null && selectedItem.Length > 0 )
		{
			foreach( SelectedItemList selected in selectedItem )
			{
				if( selected.item != null && item.itemid == selected.item.itemid && item.slot == selected.item.slot )
				{
					return true;
				}
			}
		}
		
		return false;
	}
}
