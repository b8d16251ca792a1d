/*
 * Runs the screen where the player picks a Tool item that one doctor can use, spends promote
 * points on it, can add friends' points, and sends the promotion request. Show must run first: it
 * caches the player info and the doctor id, which the list and value methods read. Selecting an
 * item goes through ChangeUIState, which slides in the top and bottom panels and calls
 * RefreshPromoteInformation. That method enables the promotion button only when the player's
 * points plus the friends' points cover the item's remaining value. Friends are fetched over the
 * network, picked in a separate manager and copied back into selectedFriends. While a promotion is
 * pending, the PROMOTIONING state blocks closing and the back key until the server reply and a
 * chain of timed Invoke calls return the screen to SELECTED_TARGET_ITEM.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Global single-instance controller. The fields below are scene references found once in Awake by
/// fixed child paths, so renaming a child in the prefab makes Awake throw.
/// </summary>
public class PlasmaPromotionUIControl : AbstractGlobalInstance<PlasmaPromotionUIControl>
{
	/// <summary>
	/// Only PROMOTION changes behaviour: SetTutorialState guides the promotion button, and
	/// ShowResultPopup fires the tutorial completion callback.
	/// </summary>
	public enum TutorialState
	{
		NONE,
		PROMOTION
	}

	/// <summary>
	/// Screen phase stored by ChangeUIState. PROMOTIONING blocks closing, the back key and new
	/// promotions until ShowResultPopup or a failed reply sets SELECTED_TARGET_ITEM again.
	/// </summary>
	private enum UIState
	{
		NONE,
		SELECTED_TARGET_ITEM,
		SHOWN_GET_PROMOTE,
		PROMOTIONING
	}

	private const string RESTORE_DOCTOR_ACTION_FUNCTION_NAME = "RestoreDoctorAction";

	private const string SHOW_FOR_INVOKE = "ShowForInvoke";

	private const float SHOW_BG_DELAY_TIME = 2f;

	public GameObject itemScrollBorder;

	public GameObject friendListScrollBorder;

	/// <summary>
	/// These two colours tint the after-promotion balance: the red-toned one when the balance is
	/// negative, the green-toned one when it is zero or more.
	/// </summary>
	private readonly Color COLOR_NEED_PROMOTE = new Color(0.6901961f, 0.227451f, 0.227451f, 1f);

	private readonly Color COLOR_BACK_PROMOTE = new Color(0.4156863f, 0.6392157f, 0.2431373f, 1f);

	private UIState uiState;

	private Transform top;

	private UILabel targetName;

	private UILabel targetDoctorLevel;

	private UILabel targetDoctorEnhancedRate;

	private UILabel currentPromoteValue;

	private UI_TweenScaleButton promotionButton;

	private UILabel promotionButtonLabel;

	/// <summary>
	/// Eight bars named EffectBar0 to EffectBar7, hidden in Awake, played on a successful promotion
	/// and frozen by PromotionEffectStop.
	/// </summary>
	private TweenScale[] promotionEffectBars;

	private GameObject bgMovingTop;

	private CallbackHandler topTweenCallbackHandler;

	private UILabel itemName;

	private UILabel itemLevel;

	private UILabel itemGrade;

	private CommonUIItemSlot targetItemSlot;

	private GameObject bgMovingBottom;

	private CallbackHandler bottomTweenCallbackHandler;

	private GameObject promoteGapMessage;

	private UILabel promoteGapValue;

	private UILabel currentPromotionEffect;

	private UILabel addedPromotionEffect;

	private UILabel addedFriendPromoteValue;

	private UILabel afterPromoteValue;

	private GameObject friendListRoot;

	private PlasmaPromotionFriendListManager plasmaFriendListManager;

	private UILabel friendListPromoteValue;

	private PlasmaSmeltUIScrollPartManager scrollList;

	/// <summary>
	/// Doctor id given to Show. It picks which tools the list offers and is sent, cast to short,
	/// with the promotion request.
	/// </summary>
	private int showingDoctorId;

	/// <summary>
	/// Item being promoted. Null means nothing is selected, and ChangeUIState then falls back to
	/// NONE.
	/// </summary>
	private CommonItem targetItem;

	private Player myOwnInfo;

	private PlasmaFusionUIControl plasmaFusionUIController;

	private TutorialState tutorialState;

	private CallbackHandler completeCallbackHandlerInTutorial;

	private bool isBossSelecting;

	/// <summary>
	/// Table row for targetItem, filled by UpdateTargetItem. RefreshPromoteInformation treats an ID
	/// of 0 as not loaded.
	/// </summary>
	private GameDB.Items targetItemBaseData;

	/// <summary>
	/// Name kept from the selection so the result popup can show it after the reply arrives.
	/// </summary>
	private string targetItemBaseDataName;

	/// <summary>
	/// Friends whose points count toward the promotion, keyed by the friend list's long key.
	/// Cleared whenever a new target is selected.
	/// </summary>
	private Dictionary<long, CommonFriend> selectedFriends = new Dictionary<long, CommonFriend>();

	/// <summary>
	/// Remaining value the target still needs, from GetRemainPromotionValue. Stays zero until a
	/// target with loaded data exists.
	/// </summary>
	private int targetItemPromoteValue;

	/// <summary>
	/// Set true when a request is sent, and cleared by MakeActionFinished one second after the
	/// effect stops.
	/// </summary>
	private bool saveCurrentPromotionedValue;

	/// <summary>
	/// Last server reply. It is null while waiting or after a failure, and ShowResultPopup checks
	/// for that before opening the popup.
	/// </summary>
	private PlasmaFusionItemPromoteCommand.PlasmaFusionItemPromoteCommandResult commandResult;

	/// <summary>
	/// Set from outside. While it is true, CloseRootUI and the back key are ignored.
	/// </summary>
	public bool isTutorialPlaying;

	/// <summary>
	/// The two effect objects are created on first use and reused afterwards.
	/// </summary>
	private GameObject promotionEffect;

	private GameObject promotionResultEffect;

	/// <summary>
	/// Resolves every child reference once, and a missing child makes Awake throw. Static labels
	/// take their text from GameDB ids.
	/// </summary>
	private void Awake()
	{
		this.top = base.transform.FindChild("Top");
		this.targetName = this.top.FindChild("Name/Name_Label").GetComponent<UILabel>();
		this.targetDoctorLevel = this.top.FindChild("Level/Level_Label").GetComponent<UILabel>();
		this.targetDoctorEnhancedRate = this.top.FindChild("EnhanceValue/EnhanceValue_Label").GetComponent<UILabel>();
		this.currentPromoteValue = this.top.FindChild("PromoteValue/PromoteValue_Label").GetComponent<UILabel>();
		this.promotionButton = this.top.FindChild("BtnPromote").GetComponent<UI_TweenScaleButton>();
		this.promotionButtonLabel = this.promotionButton.transform.FindChild("System").GetComponent<UILabel>();
		this.promotionButtonLabel.text = AbstractSingleton<GameDB>.Instance.GetText(56);
		this.top.FindChild("CurrentPromoteValue_Label").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(58);
		// Exactly eight bars are expected, so the array size and the loop count must change
		// together.
		this.promotionEffectBars = new TweenScale[8];
		for (int i = 0; i < 8; i++)
		{
			this.promotionEffectBars[i] = this.top.FindChild("EffectBar" + i).GetComponent<TweenScale>();
			this.promotionEffectBars[i].gameObject.SetActive(false);
		}
		Transform transform = base.transform.FindChild("Bg/Moving_Top");
		this.bgMovingTop = transform.FindChild("BtnOff").gameObject;
		// The tween callbacks name EndMovingTop and EndMovingBottom, which deactivate the panels
		// when their hide tweens finish.
		this.topTweenCallbackHandler = new CallbackHandler(base.gameObject, "EndMovingTop", false);
		this.itemName = this.bgMovingTop.transform.FindChild("Name").GetComponent<UILabel>();
		this.itemLevel = this.bgMovingTop.transform.FindChild("Level/Level_Label").GetComponent<UILabel>();
		this.itemGrade = this.bgMovingTop.transform.FindChild("Level/Level_Grade_Label").GetComponent<UILabel>();
		// Moving_Bottom is looked up under the Moving_Top transform, not under BtnOff.
		this.bgMovingBottom = transform.FindChild("Bg/Moving_Bottom").gameObject;
		this.bottomTweenCallbackHandler = new CallbackHandler(base.gameObject, "EndMovingBottom", false);
		this.bgMovingBottom.transform.FindChild("Reference_Label").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(81);
		this.bgMovingBottom.transform.FindChild("Gallery_Label").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(57);
		this.bgMovingBottom.transform.FindChild("Site_Label").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(88);
		this.promoteGapValue = this.bgMovingBottom.transform.FindChild("PEB_Label/Label").GetComponent<UILabel>();
		this.promoteGapValue.text = AbstractSingleton<GameDB>.Instance.GetText(97);
		this.bgMovingBottom.transform.FindChild("Guide_Label").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(124);
		this.promoteGapMessage = this.bgMovingBottom.transform.FindChild("CUI_BG_Gallery/PromoteGapMessage").gameObject;
		this.currentPromotionEffect = this.bgMovingBottom.transform.FindChild("CUI_BG_Gallery/Current").GetComponent<UILabel>();
		this.addedPromotionEffect = this.bgMovingBottom.transform.FindChild("CUI_BG_Gallery/Added").GetComponent<UILabel>();
		this.addedFriendPromoteValue = this.bgMovingBottom.transform.FindChild("CUI_BG_Gallery/Friend").GetComponent<UILabel>();
		this.afterPromoteValue = this.bgMovingBottom.transform.FindChild("CUI_BG_Gallery/Result").GetComponent<UILabel>();
		// The gap message and the friend list start hidden. RefreshPromoteInformation and
		// ShowFriendList turn them on.
		this.promoteGapMessage.SetActive(false);
		this.friendListRoot = base.transform.FindChild("PlasmaPromotionFriendList").gameObject;
		this.plasmaFriendListManager = base.transform.FindChild("PlasmaPromotionFriendListManager").GetComponent<PlasmaPromotionFriendListManager>();
		this.friendListRoot.SetActive(false);
		this.plasmaFriendListManager.gameObject.SetActive(false);
		this.friendListPromoteValue = this.friendListRoot.transform.FindChild("Reference_Label").GetComponent<UILabel>();
		this.friendListRoot.transform.FindChild("Count_Label").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(102);
		this.friendListRoot.transform.FindChild("AllSelect/AllSelect_Label").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(103);
		this.friendListRoot.transform.FindChild("Message/Message_Label").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(104);
		this.friendListRoot.transform.FindChild("Window/Window_Label").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(105);
		this.scrollList = base.transform.FindChild("List").GetComponent<PlasmaSmeltUIScrollPartManager>();
		// Touching a list entry calls SelectItem by name with the touched item.
		this.scrollList.SetTouchItemCallback(new CallbackHandler(base.gameObject, "SelectItem", false));
		// Calling GetPlasmaFusionUI stores the global fusion controller in
		// plasmaFusionUIController for later use.
		PlasmaFusionUIControl plasmaFusionUI = this.GetPlasmaFusionUI();
	}

	/// <summary>
	/// Looks up the global fusion controller on the first call and keeps it. Callers then read
	/// plasmaFusionUIController directly, and it can stay null if no instance exists.
	/// </summary>
	private PlasmaFusionUIControl GetPlasmaFusionUI()
	{
		if (this.plasmaFusionUIController == null)
		{
			this.plasmaFusionUIController = AbstractGlobalInstance<PlasmaFusionUIControl>.GetGlobalInstance();
		}
		return this.plasmaFusionUIController;
	}

	/// <summary>
	/// Every transition first collapses the effect bars. NONE clears the target, rebuilds the list
	/// and shows GameDB text 103 as the name. SELECTED_TARGET_ITEM enables the button before
	/// UpdateTargetItem, so RefreshPromoteInformation can dim it again when points fall short.
	/// PROMOTIONING dims and locks the button.
	/// </summary>
	private void ChangeUIState(PlasmaPromotionUIControl.UIState state)
	{
		this.PromotionEffectBarReset();
		switch (state)
		{
		case PlasmaPromotionUIControl.UIState.NONE:
			this.targetItem = null;
			this.scrollList.SetSelectedItem(null);
			this.RefreshItemList();
			this.promotionButton.EnableTouch(true);
			this.promotionButton.SetDimmed(false);
			this.targetName.text = AbstractSingleton<GameDB>.Instance.GetText(103);
			break;
		case PlasmaPromotionUIControl.UIState.SELECTED_TARGET_ITEM:
			// With no target this recurses into NONE. The outer assignment at the end of this
			// method still runs afterwards, so uiState ends as SELECTED_TARGET_ITEM.
			if (this.targetItem == null)
			{
				this.ChangeUIState(PlasmaPromotionUIControl.UIState.NONE);
			}
			else
			{
				this.promotionButton.EnableTouch(true);
				this.promotionButton.SetDimmed(false);
				this.ShowMovingTop(true);
				this.ShowMovingBottom(true);
				this.UpdateTargetItem(this.targetItem);
			}
			break;
		case PlasmaPromotionUIControl.UIState.PROMOTIONING:
			this.ShowMovingTop(true);
			this.ShowMovingBottom(true);
			this.promotionButton.EnableTouch(false);
			this.promotionButton.SetDimmed(true);
			break;
		}
		this.uiState = state;
	}

	/// <summary>
	/// Activates the panel before tweening in so it is visible during the slide. Hiding leaves it
	/// active until EndMovingTop runs from the tween callback.
	/// </summary>
	private void ShowMovingTop(bool show)
	{
		if (show)
		{
			this.bgMovingTop.SetActive(true);
		}
		this.bgMovingTop.GetComponent<ToggleTweenPosition>().ChangeTo(show, this.topTweenCallbackHandler, true, null);
		this.bgMovingTop.GetComponent<ToggleTweenAlpha>().ChangeTo(show, true, null, true);
	}

	public void EndMovingTop(bool isShown)
	{
		if (!isShown)
		{
			this.bgMovingTop.SetActive(false);
		}
	}

	/// <summary>
	/// Same pattern as ShowMovingTop, for the bottom panel, and ended by EndMovingBottom.
	/// </summary>
	private void ShowMovingBottom(bool show)
	{
		if (show)
		{
			this.bgMovingBottom.SetActive(true);
		}
		this.bgMovingBottom.GetComponent<ToggleTweenPosition>().ChangeTo(show, this.bottomTweenCallbackHandler, true, null);
		this.bgMovingBottom.GetComponent<ToggleTweenAlpha>().ChangeTo(show, true, null, true);
	}

	public void EndMovingBottom(bool isShown)
	{
		if (!isShown)
		{
			this.bgMovingBottom.SetActive(false);
		}
	}

	/// <summary>
	/// Passes a select-only restriction to the list; ReleaseTutorialState removes it.
	/// </summary>
	public void SetSelectOnlyItem(CommonItem item, CallbackHandler handler)
	{
		this.scrollList.SetSelectOnlyItem(item, handler);
	}

	public void ResetSelectOnlyItem()
	{
		this.scrollList.ResetSelectOnlyItem();
	}

	/// <summary>
	/// Resets all touchable buttons first, so in the PROMOTION step only the promotion button is
	/// registered and guided. The callback is kept for ShowResultPopup.
	/// </summary>
	public void SetTutorialState(PlasmaPromotionUIControl.TutorialState state, CallbackHandler completeCallbackHandler)
	{
		this.tutorialState = state;
		this.completeCallbackHandlerInTutorial = completeCallbackHandler;
		AbstractSingleton<MainManager>.Instance.ResetAllTouchableButtons();
		if (this.tutorialState == PlasmaPromotionUIControl.TutorialState.PROMOTION)
		{
			AbstractSingleton<MainManager>.Instance.SetTouchableButton(this.promotionButton.gameObject, false);
			GameObject blockIconSuperimposeRoot = AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGuidePoint(true, this.promotionButton.transform, false);
		}
	}

	/// <summary>
	/// Returns touch handling, boss selection and the list restriction to normal. Dropping the
	/// tutorial callback keeps a later promotion from firing it.
	/// </summary>
	public void ReleaseTutorialState()
	{
		AbstractSingleton<MainManager>.Instance.ResetAllTouchableButtons();
		this.isBossSelecting = false;
		this.ResetSelectOnlyItem();
		this.tutorialState = PlasmaPromotionUIControl.TutorialState.NONE;
		this.completeCallbackHandlerInTutorial = null;
	}

	/// <summary>
	/// Entry point, and the call that must come first: it caches the player info once and sets the
	/// doctor id, both read by RefreshItemList, PromoteValueLabelSetText and
	/// RefreshPromoteInformation. The doctor labels change only when the table row exists.
	/// isBossFirstSelect makes GetPromoteValue report zero.
	/// </summary>
	public void Show(int showingDoctorId, CommonItem reSelectTargetItem = null, bool isBossFirstSelect = false)
	{
		this.isBossSelecting = isBossFirstSelect;
		if (this.myOwnInfo == null)
		{
			this.myOwnInfo = Network.Instance.GetMyInfo();
		}
		this.showingDoctorId = showingDoctorId;
		GameDB.Plasma_Doctor plasma_Doctor;
		if (AbstractSingleton<GameDB>.Instance.GetData(showingDoctorId, out plasma_Doctor))
		{
			this.targetDoctorLevel.text = plasma_Doctor.D_Level.ToString();
			this.targetDoctorEnhancedRate.text = plasma_Doctor.GetDoctorDamagedRateString();
		}
		// SelectItem is skipped while the friend list is open. With a null item it ends in NONE,
		// which already rebuilds the list once before the call below.
		this.SelectItem(reSelectTargetItem);
		this.RefreshItemList();
	}

	/// <summary>
	/// Lists the doctor's available Tool items.
	/// </summary>
	public void RefreshItemList()
	{
		this.scrollList.Clear();
		List<CommonItem> availableItemsByDoctor = this.myOwnInfo.GetAvailableItemsByDoctor(this.showingDoctorId, ItemPart.Tool, false);
		availableItemsByDoctor.Sort(new Comparison<CommonItem>(PlasmaItemUpgradeUIContorl.ItemListCompareHandlerByTarget));
		AbstractSingleton<Logger>.Instance.DE_LOG("item count: " + availableItemsByDoctor.Count);
		foreach (CommonItem information in availableItemsByDoctor)
		{
			this.scrollList.SetItem(information, false);
		}
		// The list is filled first and then sorted by PlasmaItemUpgradeUIContorl.ItemListCompareHandlerByTarget, and the
		// current target is marked again after the rebuild.
		this.scrollList.SetTotalItemNum(0);
		this.scrollList.SetSelectedItem(this.targetItem);
	}

	/// <summary>
	/// Ignored while the friend list is open, so a touch behind it cannot change the target.
	/// Clearing selectedFriends keeps friend points picked for one item from counting toward
	/// another.
	/// </summary>
	public void SelectItem(CommonItem item = null)
	{
		if (this.friendListRoot.activeInHierarchy)
		{
			return;
		}
		this.targetItem = item;
		this.scrollList.SetSelectionMarkTouchedItem();
		this.selectedFriends.Clear();
		this.ChangeUIState(PlasmaPromotionUIControl.UIState.SELECTED_TARGET_ITEM);
	}

	/// <summary>
	/// A null item clears the slot and the labels and falls back to NONE. Otherwise the slot prefab
	/// is built once under ItemSlot and reused. Labels and promote figures update only if the
	/// item's table row is found; otherwise the previous values remain.
	/// </summary>
	public void UpdateTargetItem(CommonItem targetItem = null)
	{
		if (targetItem == null)
		{
			if (null != this.targetItemSlot)
			{
				this.targetItemSlot.SetEmptyItemSlot(false, true, string.Empty);
			}
			this.itemName.text = string.Empty;
			this.itemGrade.text = string.Empty;
			this.itemLevel.text = string.Empty;
			this.targetItemBaseDataName = string.Empty;
			this.PromoteValueLabelSetText(0);
			this.ChangeUIState(PlasmaPromotionUIControl.UIState.NONE);
		}
		else
		{
			if (null == this.targetItemSlot)
			{
				UnityEngine.Object original = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_ITEM_SLOT, typeof(GameObject), false, null) as GameObject;
				GameObject gameObject = UnityEngine.Object.Instantiate(original, Vector3.zero, Quaternion.identity) as GameObject;
				gameObject.transform.parent = this.bgMovingTop.transform.FindChild("ItemSlot");
				gameObject.transform.localScale = Vector3.one;
				gameObject.transform.localPosition = Vector3.zero;
				this.targetItemSlot = gameObject.GetComponent<CommonUIItemSlot>();
			}
			this.targetItemSlot.SetItemSlot(targetItem, false, true, true, true, false);
			if (AbstractSingleton<GameDB>.Instance.GetData(targetItem.itemid, out this.targetItemBaseData, false))
			{
				this.itemName.text = AbstractSingleton<GameDB>.Instance.GetText(this.targetItemBaseData.ItemNameID);
				this.itemLevel.text = this.targetItemBaseData.I_Level.ToString();
				// Clamps the grade into the colour table. With a table of 5 colours, grade 7 uses
				// index 4 and grade -1 uses index 0.
				int num = Mathf.Min(CONSTANTS.ITEM_GRADE_COLOR.Length - 1, Mathf.Max(0, this.targetItemBaseData.I_Grade));
				Color color = CONSTANTS.ITEM_GRADE_COLOR[num];
				// The grade text id is the grade plus a fixed offset.
				string @string = AbstractSingleton<GameDB>.Instance.GetText((int)(this.targetItemBaseData.I_Grade + 70));
				this.itemGrade.text = @string;
				this.itemGrade.color = color;
				this.targetItemBaseDataName = this.targetItemBaseData.GetItemName();
				this.RefreshPromoteInformation();
				this.PromoteValueLabelSetText(this.GetPromoteValue(targetItem));
			}
		}
	}

	/// <summary>
	/// Re-applies the cost label for the current target, or zero when there is none.
	/// </summary>
	public void ResetPromoteInformation()
	{
		if (this.targetItem != null)
		{
			this.PromoteValueLabelSetText(this.GetPromoteValue(this.targetItem));
		}
		else
		{
			this.PromoteValueLabelSetText(0);
		}
	}

	/// <summary>
	/// Cost in promote points shown for an item: zero while boss selection is active, otherwise the
	/// item's current promote point from GameDB.
	/// </summary>
	private int GetPromoteValue(CommonItem item)
	{
		GameDB.Items data;
		AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out data, true);
		int result;
		if (this.isBossSelecting)
		{
			result = 0;
		}
		else
		{
			result = AbstractSingleton<GameDB>.Instance.GetItemCurrentPromotePoint(ref data);
		}
		return result;
	}

	/// <summary>
	/// Computes the balance after promotion: the player's points plus the picked friends' points,
	/// minus the item's remaining value. For example, remaining 500, own 300 and friends worth 100
	/// and 50 give -50, so the balance turns red, the gap message shows and the button is dimmed
	/// and locked. One more friend worth 60 gives 10 and re-enables the button. Without a target,
	/// loaded data or player info every figure is zero, which counts as enough.
	/// </summary>
	public void RefreshPromoteInformation()
	{
		this.targetItemPromoteValue = 0;
		int num2 = 0;
		int num3 = 0;
		int num4 = 0;
		if (this.targetItem != null && this.targetItemBaseData.ID != 0 && this.myOwnInfo != null)
		{
			this.targetItemPromoteValue = AbstractSingleton<GameDB>.Instance.GetRemainPromotionValue(ref this.targetItemBaseData);
			num2 = this.myOwnInfo.promotevalue;
			if (this.selectedFriends != null)
			{
				if (this.selectedFriends.Count > 0)
				{
					foreach (KeyValuePair<long, CommonFriend> current in this.selectedFriends)
					{
						num3 += current.Value.promotevalue;
					}
				}
			}
			num4 = num2 + num3 - this.targetItemPromoteValue;
		}
		this.currentPromotionEffect.text = this.targetItemPromoteValue.ToString();
		this.addedPromotionEffect.text = num2.ToString();
		this.addedFriendPromoteValue.text = num3.ToString();
		this.afterPromoteValue.text = num4.ToString();
		// Zero counts as enough points.
		if (num4 >= 0)
		{
			this.afterPromoteValue.color = COLOR_BACK_PROMOTE;
			this.promoteGapValue.text = AbstractSingleton<GameDB>.Instance.GetText(104);
			this.promoteGapMessage.SetActive(false);
			this.promotionButton.SetDimmed(false);
			this.promotionButton.EnableTouch(true);
		}
		else
		{
			this.afterPromoteValue.color = COLOR_NEED_PROMOTE;
			this.promoteGapValue.text = string.Empty;
			this.promoteGapMessage.SetActive(true);
			this.promotionButton.SetDimmed(true);
			this.promotionButton.EnableTouch(false);
		}
	}

	/// <summary>
	/// Requests the friend list. The reply arrives in ShowFriendList through the callback named
	/// here.
	/// </summary>
	public void TouchGetPromoteButton(GameObject sender)
	{
		CallbackHandler completeCallbackHandler = new CallbackHandler(base.gameObject, "ShowFriendList", false);
		Network.Instance.SendFriendList(false, completeCallbackHandler);
	}

	/// <summary>
	/// Opens the friend picker over the item list.
	/// </summary>
	public void ShowFriendList(Dictionary<long, CommonFriend> friendList)
	{
		// An empty list shows the no-friends message instead of entries.
		if (friendList.Count < 1)
		{
			this.friendListRoot.transform.FindChild("Message/Message_Label").gameObject.SetActive(true);
		}
		else
		{
			this.friendListRoot.transform.FindChild("Message/Message_Label").gameObject.SetActive(false);
		}
		this.friendListPromoteValue.text = string.Format(AbstractSingleton<GameDB>.Instance.GetText(71), this.myOwnInfo.promotevalue);
		this.friendListRoot.SetActive(true);
		this.itemScrollBorder.SetActive(false);
		this.friendListScrollBorder.SetActive(true);
		this.plasmaFriendListManager.gameObject.SetActive(true);
		// Caps friend points at what the player still lacks: remaining 500 and own 300 give 200.
		// The value is zero or negative when the player's own points already cover the cost.
		this.plasmaFriendListManager.SetFriendMaxValue(this.targetItemPromoteValue - this.myOwnInfo.promotevalue);
		// Clears old entries before restoring earlier picks and adding friends, so reopening does
		// not duplicate rows. Null entries are skipped.
		this.plasmaFriendListManager.ClearAllData();
		this.plasmaFriendListManager.SetSelectedList(this.selectedFriends);
		foreach (KeyValuePair<long, CommonFriend> current in friendList)
		{
			if (current.Value != null)
			{
				this.plasmaFriendListManager.AddFriendData(current.Value);
			}
		}
		this.plasmaFriendListManager.SetTotalItemNum(0);
	}

	/// <summary>
	/// Shows how many points are still missing after the player's own points and the picked
	/// friends, never below zero. Remaining 500, own 300 and picks worth 150 show 50.
	/// </summary>
	public void SetAddedFriendPromoteValueLabel(int selectedPromoteValue)
	{
		this.friendListPromoteValue.text = string.Format(AbstractSingleton<GameDB>.Instance.GetText(71), Mathf.Max(0, this.targetItemPromoteValue - (selectedPromoteValue + this.myOwnInfo.promotevalue)));
	}

	/// <summary>
	/// Closes the picker without copying the selection, so selectedFriends keeps its earlier
	/// contents.
	/// </summary>
	public void TouchCloseFriendList(GameObject sender)
	{
		this.friendListRoot.SetActive(false);
		this.itemScrollBorder.SetActive(true);
		this.friendListScrollBorder.SetActive(false);
		this.plasmaFriendListManager.gameObject.SetActive(false);
	}

	/// <summary>
	/// Confirms the picker: replaces selectedFriends with the manager's selection and recomputes
	/// the balance. Clearing first keeps Add from throwing on keys that are already present.
	/// </summary>
	public void TouchGetPromoteFinish(GameObject sender)
	{
		this.TouchCloseFriendList(null);
		this.selectedFriends.Clear();
		Dictionary<long, CommonFriend> selectedFriendList = this.plasmaFriendListManager.GetSelectedFriendList();
		foreach (KeyValuePair<long, CommonFriend> current in selectedFriendList)
		{
			this.selectedFriends.Add(current.Key, current.Value);
		}
		this.RefreshPromoteInformation();
	}

	/// <summary>
	/// Red when the cost exceeds the player's PEB, white otherwise. It needs myOwnInfo, so Show
	/// must have run.
	/// </summary>
	public void PromoteValueLabelSetText(int promoteValue)
	{
		this.currentPromoteValue.text = promoteValue.ToString();
		if (promoteValue > this.myOwnInfo.PEB)
		{
			this.currentPromoteValue.color = Color.red;
		}
		else
		{
			this.currentPromoteValue.color = Color.white;
		}
	}

	/// <summary>
	/// Starts a promotion. Any state other than SELECTED_TARGET_ITEM is rejected with GameDB text
	/// 59. Sending needs clientOnly or enough PEB for the shown cost; otherwise the method returns
	/// without sending.
	/// </summary>
	public void TouchPromotionButton(GameObject sender)
	{
		if (this.targetItem == null || this.uiState != PlasmaPromotionUIControl.UIState.SELECTED_TARGET_ITEM)
		{
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(59), false, CommonGUIControl.MessageBox.TOP_CENTER, null);
			return;
		}
		if (this.uiState == PlasmaPromotionUIControl.UIState.PROMOTIONING)
		{
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(75), false, CommonGUIControl.MessageBox.TOP_CENTER, null);
			return;
		}
		List<long> list = new List<long>();
		int promoteValue = this.GetPromoteValue(this.targetItem);
		if (AbstractSingleton<MainManager>.Instance.clientOnly || Network.Instance.CanBuy(Currency.PEB, promoteValue, false))
		{
			if (this.selectedFriends != null)
			{
				if (this.selectedFriends.Count > 0)
				{
					foreach (KeyValuePair<long, CommonFriend> current in this.selectedFriends)
					{
						list.Add(current.Key);
					}
				}
			}
			// The doctor's idle is stopped below and restored by RestoreDoctorAction four seconds
			// later, whatever the reply. Cancelling MakeActionFinished keeps a pending clear from
			// an earlier promotion from resetting the flag for this one.
			this.saveCurrentPromotionedValue = true;
			base.Invoke("RestoreDoctorAction", 4f);
			base.CancelInvoke("MakeActionFinished");
			this.commandResult = null;
			// PROMOTIONING is set before the request goes out, so repeated touches, closing and
			// the back key are blocked while it is pending.
			this.ChangeUIState(PlasmaPromotionUIControl.UIState.PROMOTIONING);
			CallbackHandler commandCallbackHandler = new CallbackHandler(base.gameObject, "NetworkPromotionResult", false);
			// Friend keys are sent as an array; with no picks an empty array is sent.
			Network.Instance.SendPlasmaFusionItemPromote((short)this.showingDoctorId, this.targetItem.slot, list.ToArray(), commandCallbackHandler);
			PlasmaFusionUIControl plasmaFusionUI = this.GetPlasmaFusionUI();
			if (this.plasmaFusionUIController != null)
			{
				Doctor currentUsingDoctor = this.plasmaFusionUIController.currentUsingDoctor;
				if (currentUsingDoctor != null)
				{
					currentUsingDoctor.StopIdle(true);
				}
			}
		}
	}

	/// <summary>
	/// Lets the fusion screen's current doctor idle again. A missing controller or doctor is
	/// skipped.
	/// </summary>
	private void RestoreDoctorAction()
	{
		PlasmaFusionUIControl plasmaFusionUI = this.GetPlasmaFusionUI();
		if (this.plasmaFusionUIController != null)
		{
			Doctor currentUsingDoctor = this.plasmaFusionUIController.currentUsingDoctor;
			if (currentUsingDoctor != null)
			{
				currentUsingDoctor.StopIdle(false);
			}
		}
	}

	/// <summary>
	/// Ends the window that opened when the request was sent.
	/// </summary>
	private void MakeActionFinished()
	{
		this.saveCurrentPromotionedValue = false;
	}

	/// <summary>
	/// Server reply handler. Result 0 starts the success chain: with the reply at time t,
	/// PromotionEffectStop runs at t+2, ShowResultPopup at t+2.7 and MakeActionFinished at t+3. Any
	/// other result returns to SELECTED_TARGET_ITEM at once, with no popup.
	/// </summary>
	public void NetworkPromotionResult(object data)
	{
		this.commandResult = (PlasmaFusionItemPromoteCommand.PlasmaFusionItemPromoteCommandResult)data;
		if (this.commandResult.result == 0)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("SUCCESS TYPE: " + this.commandResult.item.itemid);
			this.ShowPromotionEffectBar(true);
			this.ShowProcessEffect(true);
			AbstractGlobalInstance<CommonUITopBar>.GetGlobalInstance().RefreshTopBarUI();
			// Achievement progress grows by one for each successful promotion.
			AbstractSingleton<MainManager>.Instance.achievementManager.Progress(AchievementMission.Definition.Plasma_Doctor_Promotion, AchievementMissionActType.Add, 1);
			AchievementManager.GetAchievementByItem(this.commandResult.item);
		}
		else
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("FAIL : " + this.commandResult.result);
			this.ChangeUIState(PlasmaPromotionUIControl.UIState.SELECTED_TARGET_ITEM);
			this.commandResult = null;
		}
	}

	/// <summary>
	/// Public message for a promote value that is too low, GameDB text 74.
	/// </summary>
	public void ShowMessageLowPromoteValue()
	{
		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(74), false, CommonGUIControl.MessageBox.TOP_CENTER, null);
	}

	/// <summary>
	/// Full close: resets the fusion screen and goes home.
	/// </summary>
	public void TouchClose(GameObject sender)
	{
		this.CloseRootUI(false, true, true);
	}

	public void TouchBlockInputLayer(GameObject sender)
	{
		this.TouchClose(null);
	}

	/// <summary>
	/// Returns true when the close is refused because the tutorial is playing or a promotion is
	/// pending; otherwise it hides the panels and returns false. With goHome and a common building
	/// type it goes home and returns early, skipping PlasmaFusion.OnClose. In every other case
	/// OnClose runs.
	/// </summary>
	public bool CloseRootUI(bool isRightNow = false, bool goHome = true, bool resetFusionUI = true)
	{
		if (this.isTutorialPlaying || this.uiState == PlasmaPromotionUIControl.UIState.PROMOTIONING)
		{
			return true;
		}
		if (resetFusionUI)
		{
			PlasmaFusionUIControl plasmaFusionUI = this.GetPlasmaFusionUI();
			if (this.plasmaFusionUIController != null)
			{
				this.plasmaFusionUIController.CloseDoctorUI();
			}
		}
		this.RootUIClose(false);
		// isRightNow deactivates the object at once.
		if (isRightNow)
		{
			base.gameObject.SetActive(false);
		}
		if (goHome)
		{
			LobbyUIControl instance2 = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
			if (instance2 != null)
			{
				if (instance2.IsCommonBuildingType())
				{
					instance2.GotoHomeAsBuildingType(false);
					return false;
				}
			}
		}
		AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance().OnClose(false);
		return false;
	}

	/// <summary>
	/// Hides the panels, the list and the border, and closes an open friend picker. Each reference
	/// is null-checked, so unset ones are skipped.
	/// </summary>
	public void HideUIForTransition()
	{
		if (null != this.bgMovingTop)
		{
			this.bgMovingTop.SetActive(false);
		}
		if (null != this.bgMovingBottom)
		{
			this.bgMovingBottom.SetActive(false);
		}
		if (null != this.scrollList)
		{
			this.scrollList.gameObject.SetActive(false);
		}
		if (null != this.itemScrollBorder)
		{
			this.itemScrollBorder.SetActive(false);
		}
		if (null != this.friendListRoot)
		{
			if (this.friendListRoot.activeInHierarchy)
			{
				this.TouchCloseFriendList(null);
			}
		}
	}

	/// <summary>
	/// Cancels a pending ShowForInvoke and moves Top to local x = 4. SendMessage runs the named
	/// method at once: ShowForInvoke does nothing, while isDestroy true deactivates the object
	/// through EndMovingBGForHide.
	/// </summary>
	public void RootUIClose(bool isDestroy)
	{
		base.CancelInvoke("ShowForInvoke");
		this.HideUIForTransition();
		Vector3 vector = new Vector3(4f, 0f, 0f);
		Vector3 vector2 = new Vector3(0f, 0f, 0f);
		this.top.localPosition = vector;
		base.gameObject.SendMessage((!isDestroy) ? "ShowForInvoke" : "EndMovingBGForHide");
	}

	public void ShowForInvoke()
	{
	}

	/// <summary>
	/// Restores the list and re-applies the current state, which rebuilds the panels for NONE or
	/// SELECTED_TARGET_ITEM.
	/// </summary>
	public void EndMovingBGForShow()
	{
		if (null != this.scrollList)
		{
			this.scrollList.gameObject.SetActive(true);
		}
		if (null != this.itemScrollBorder)
		{
			this.itemScrollBorder.SetActive(true);
		}
		this.ChangeUIState(this.uiState);
	}

	public void EndMovingBGForHide()
	{
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// True only when this object and all its parents are active.
	/// </summary>
	public bool IsShown()
	{
		return base.gameObject.activeInHierarchy;
	}

	/// <summary>
	/// Shows or hides all eight bars. Showing restarts each tween and schedules PromotionEffectStop
	/// in two seconds, cancelling any earlier schedule so repeated calls do not stack.
	/// </summary>
	public void ShowPromotionEffectBar(bool show)
	{
		TweenScale[] array = this.promotionEffectBars;
		for (int i = 0; i < array.Length; i++)
		{
			TweenScale tweenScale = array[i];
			tweenScale.gameObject.SetActive(show);
			if (show)
			{
				tweenScale.Reset();
				tweenScale.Play();
			}
		}
		if (show)
		{
			base.CancelInvoke("PromotionEffectStop");
			base.Invoke("PromotionEffectStop", 2f);
		}
	}

	/// <summary>
	/// Runs on every state change: stops the tweens and sets each bar to zero width with a fixed
	/// height, so no bar keeps its length between promotions.
	/// </summary>
	private void PromotionEffectBarReset()
	{
		TweenScale[] array = this.promotionEffectBars;
		for (int i = 0; i < array.Length; i++)
		{
			TweenScale tweenScale = array[i];
			tweenScale.enabled = false;
			tweenScale.scale = new Vector3(0f, 0.01562512f, 0f);
		}
	}

	/// <summary>
	/// Freezes the bars and sets bars 0, 2 and 4 to fixed widths; the other bars keep the scale
	/// they had reached. It then stops the process effect, shows the success effect, plays the
	/// doctor's result action and schedules the popup and the flag clear.
	/// </summary>
	private void PromotionEffectStop()
	{
		TweenScale[] array = this.promotionEffectBars;
		for (int i = 0; i < array.Length; i++)
		{
			TweenScale tweenScale = array[i];
			tweenScale.enabled = false;
		}
		this.promotionEffectBars[0].scale = new Vector3(0.02874947f, 0.01562512f, 0f);
		this.promotionEffectBars[2].scale = new Vector3(0.05754375f, 0.01562512f, 0f);
		this.promotionEffectBars[4].scale = new Vector3(0.08628595f, 0.01562512f, 0f);
		this.ShowProcessEffect(false);
		this.ShowSuccessEffect();
		base.Invoke("ShowResultPopup", 0.7f);
		PlasmaFusionUIControl plasmaFusionUI = this.GetPlasmaFusionUI();
		if (this.plasmaFusionUIController != null)
		{
			Doctor currentUsingDoctor = this.plasmaFusionUIController.currentUsingDoctor;
			if (currentUsingDoctor != null)
			{
				currentUsingDoctor.MakeItemResultAction(false);
			}
		}
		base.Invoke("MakeActionFinished", 1f);
	}

	/// <summary>
	/// Hides the top-center message box and plays a pop sound. The result popup opens only when a
	/// reply is stored. Returning to SELECTED_TARGET_ITEM redraws the target and the balance. In
	/// the PROMOTION tutorial step it makes the popup touchable and reports completion with true.
	/// </summary>
	private void ShowResultPopup()
	{
		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().HideMessageBox(CommonGUIControl.MessageBox.TOP_CENTER, false);
		AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_POP, 1f, 0f);
		PlasmaFusionUIControl plasmaFusionUI = this.GetPlasmaFusionUI();
		PlasmaFusionUIControl controller = this.plasmaFusionUIController;
		if (controller != null)
		{
			if (this.commandResult != null)
			{
				controller.ShowPromotionResultPopup(this.commandResult.item, this.targetItemBaseDataName);
			}
		}
		this.ChangeUIState(PlasmaPromotionUIControl.UIState.SELECTED_TARGET_ITEM);
		if (this.tutorialState == PlasmaPromotionUIControl.TutorialState.PROMOTION)
		{
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().GetCommonPopupControl().SetTouchable();
			if (this.completeCallbackHandlerInTutorial != null)
			{
				this.completeCallbackHandlerInTutorial.Callback(true);
			}
		}
	}

	/// <summary>
	/// Creates the process effect under BackGround on first use. The looping refine sound starts
	/// and stops on this object together with it.
	/// </summary>
	private void ShowProcessEffect(bool show)
	{
		if (null == this.promotionEffect)
		{
			this.promotionEffect = (UnityEngine.Object.Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_SMELT_PROCESS_EFFECT, typeof(GameObject), true, null), Vector3.zero, Quaternion.identity) as GameObject);
			this.promotionEffect.transform.parent = base.transform.FindChild("BackGround");
			this.promotionEffect.transform.localPosition = Vector3.zero;
		}
		if (null != this.promotionEffect)
		{
			this.promotionEffect.SetActive(show);
		}
		if (show)
		{
			AbstractSingleton<Sound>.Instance.PlayEffectSoundLoop(base.gameObject, CONSTANTS.SOUND_ITEM_REFINE, 1f, 0f, 0.15f);
		}
		else
		{
			AbstractSingleton<Sound>.Instance.StopEffectSoundLoop(base.gameObject, CONSTANTS.SOUND_ITEM_REFINE);
		}
	}

	/// <summary>
	/// Plays the end sound and builds the success effect only while no instance exists, attaching a
	/// BoxEffect with a four-second duration. While that object is still alive, later calls do
	/// nothing.
	/// </summary>
	private void ShowSuccessEffect()
	{
		if (null == this.promotionResultEffect)
		{
			AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_ITEM_UPGRADE_END, 1f, 0f);
			this.promotionResultEffect = (UnityEngine.Object.Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_SMELT_SUCCESS_EFFECT, typeof(GameObject), true, null), Vector3.zero, Quaternion.identity) as GameObject);
			this.promotionResultEffect.transform.parent = base.transform.FindChild("BackGround");
			this.promotionResultEffect.transform.localPosition = Vector3.zero;
			BoxEffect boxEffect = this.promotionResultEffect.AddComponent<BoxEffect>();
			boxEffect.durationTime = 4f;
		}
	}

	/// <summary>
	/// Returns true when the back key is used up: it is swallowed while input is locked, or it
	/// closes an open friend picker. Otherwise false leaves it to the caller.
	/// </summary>
	public override bool BackKeyFunction()
	{
		if (this.IsInputLocked())
		{
			return true;
		}
		if (null != this.friendListRoot)
		{
			if (this.friendListRoot.activeInHierarchy)
			{
				this.TouchCloseFriendList(null);
				return true;
			}
		}
		return false;
	}

	private void Update()
	{
	}

	// Input is held while the tutorial runs or a promotion request is in flight, as in CloseRootUI.
	private bool IsInputLocked()
	{
		return this.isTutorialPlaying || this.uiState == PlasmaPromotionUIControl.UIState.PROMOTIONING;
	}
}
