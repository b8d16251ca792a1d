/*
 * Shows a detail popup for one item, with its stats, options, robot parts and up to four action
 * buttons. Awake looks up the widgets under fixed child paths and clones an item slot prefab into
 * the main slot and into two part panels. SetData stores the item and display flags, calls
 * SetDataBody (which first calls Reset) for the shared text, then fills the part panels or option
 * labels, and last calls SetButtons. SetButtons wires each button to a handler by method name,
 * based on item type, slot and the player's doctor IDs. The handlers read the stored
 * equipmentItem, currentItemData and doctorID; they send network requests and then close through
 * the inventory UI or redraw through RefreshPopup, which replays SetData with the stored flags.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// Messages from Popup Communicate.
/// </summary>
public class ItemDetailPopupUIControl : MonoBehaviour
{
    /// <summary>
    /// First index in partOptionLabels where SetData writes a non-part item's own option names.
    /// SetDataBody's stat lines start at index 0, so the two groups fill separate runs of labels.
    /// The label at this index and the next two must exist in the PartInfomalUI child list.
    /// </summary>
    private const int FIRST_COMMON_PART_OPTION_INDEX = 25;
    private const int FIRST_RELATED_PART_OPTION_INDEX = 105;

    /// <summary>
    /// SetData and TouchPutOnButton rename this button's GameObject to mark compare mode. Its click
    /// goes to TouchClose on this popup unless SetButtons points it at ItemPopupUIRoot for result
    /// popups.
    /// </summary>
    private UI_TweenScaleButton closeButton;

    /// <summary>
    /// Clone of the item slot prefab, parented under ResultInfoUI/ItemSlotDummy in Awake; SetData
    /// and SetDataBody fill it from the live item or from the table row.
    /// </summary>
    private CommonUIItemSlot itemSlot;

    /// <summary>
    /// Grade icon and grade label colour both use the grade index that SetDataBody clamps to the
    /// bounds of the constant tables.
    /// </summary>
    private UISprite gradeIcon;
    private UILabel gradeLabel;
    /// <summary>
    /// SetDataBody writes the item name here, tinted with the grade colour; EndMovingRootUIForHide
    /// clears it.
    /// </summary>
    private UILabel itemLevelLabel;

    /// <summary>
    /// SetDataBody shows "Lv." plus the table level here only when I_Level is above zero, otherwise
    /// an empty string.
    /// </summary>
    private UILabel itemTypeLabel;
    /// <summary>
    /// Holds the main stat line (attack, defence or HP), or GetMinMaxValue text when the item has
    /// no option row.
    /// </summary>
    private UILabel itemDescLabel;

    /// <summary>
    /// Sized to PlasmaSmeltUIControl.AVAILABLE_PART_OPTION_COUNT and bound to children named "0",
    /// "1" and so on; Reset hides every one before each redraw.
    /// </summary>
    private UILabel[] partOptionLabels;

    /// <summary>
    /// Shows "Lv.rank/max" from the rank that SetDataBody works out.
    /// </summary>
    private UILabel upgradeTimeLabel;

    /// <summary>
    /// Its fillAmount takes the enhance progress fraction that SetDataBody computes.
    /// </summary>
    private UISprite enhanceIcon;
    /// <summary>
    /// Per-type description text: robot option list, equipment hint, duration or misc description;
    /// Reset and EndMovingRootUIForHide clear it.
    /// </summary>
    private UILabel enhanceDescLabel;

    /// <summary>
    /// Four buttons bound to children "0" to "3" under Buttons. SetButtons uses slot 0 for sell, 1
    /// for take-off, 2 for a type-dependent action and 3 for put-on or close.
    /// </summary>
    private UI_TweenScaleButton[] buttons;
    private UILabel[] buttonTitles;

    /// <summary>
    /// Panels for parts whose I_Type2 is EQUIP or RELATED; SetData fills them only for items of
    /// type PART.
    /// </summary>
    private ItemPartInformalUIControl equipPartInform;
    private ItemPartInformalUIControl relatedPartInform;

    /// <summary>
    /// Enabled by TransitionPopupUI before it moves the root.
    /// </summary>
    private TweenPosition tweenPosition;

    /// <summary>
    /// SetDataBody moves the two info roots in opposite directions: one sits on screen while the
    /// other sits at UI_HIDE_POS.
    /// </summary>
    private Transform noEquipInfo;
    private Transform equipInfo;

    /// <summary>
    /// Child of equipInfo that holds the preview character; it is active only while the shop detail
    /// view is shown.
    /// </summary>
    private Transform equipmentRoot;

    /// <summary>
    /// Saved Origin Position - After moving UI
    /// </summary>
    private Vector3 tweenOriginPosition;
    /// <summary>
    /// Hide position given to SetTransitionPos and used by TransitionPopupUI when show is false.
    /// </summary>
    private Vector3 tweenMovePosition;

    /// <summary>
    /// Set on each TransitionPopupUI call and invoked by whichever EndMovingRootUIFor* message
    /// follows.
    /// </summary>
    private CallbackHandler endMovingCallback;

    /// <summary>
    /// The live item passed to SetData. It can be null when only SetDataBody runs with a table row,
    /// and the action handlers and RefreshPopup read it.
    /// </summary>
    private CommonItem equipmentItem;

    /// <summary>
    /// Table row of the item on show. Reset sets its ID to 0, so GetCurrentItemID reports 0 until
    /// SetDataBody assigns a row again.
    /// </summary>
    private GameDB.Items currentItemData;

    /// <summary>
    /// Close callback, replaced on every SetCloseCallback call and invoked at the end of
    /// TouchClose.
    /// </summary>
    private CallbackHandler handler;

    /// <summary>
    /// SetData keeps these flags so RefreshPopup can redraw the same item in the same mode.
    /// </summary>
    private bool isComparePopup;
    private bool isResultPopup;
    private bool hideBtns;

    /// <summary>
    /// When false, TouchPartIconForUnEquip returns early, so the parts of another player's item
    /// cannot be removed from this popup.
    /// </summary>
    private bool isMyItem = true;
    /// <summary>
    /// Preview character built for the shop detail view; the next Reset destroys it.
    /// </summary>
    private GameObject dummyEquipment;

    /// <summary>
    /// SetButtons writes this only when it leaves an action button wired to its Touch* handler, so
    /// the handler reads the doctor chosen on the same pass.
    /// </summary>
    private int doctorID;

    /// <summary>
    /// use Set
    /// </summary>
    private bool isShopDetail;

    /// <summary>
    /// !\param State of This UI - Begin End.
    /// </summary>
    private bool isVisible = false;

#region Original MonoBehaviour Functions
    /// <summary>
    /// Awake()
    /// </summary>
    private void Awake()
    {
        // The TweenPosition must sit on this same GameObject; TransitionPopupUI enables it.
        tweenPosition = gameObject.GetComponent<TweenPosition>();

        //close button setting
        closeButton = transform.FindChild("BackgroundButton").GetComponent<UI_TweenScaleButton>();
        // Resets the name to the non-compare value; SetData renames it only in compare mode.
        closeButton.name = "BackgroundButton";
        // NGUI-style hookup by method name: the click calls TouchClose on this GameObject.
        closeButton.SetOnClickFunction(this.gameObject, "TouchClose");

        // The prefab is loaded once and also passed to both part panels below, so each of the
        // three slots gets its own clone.
        GameObject itemSlotPrefab = ResourceManager.Instance.Load(CONSTANTS.PREFAB_ITEM_SLOT, typeof(GameObject), true) as GameObject;
        GameObject clone = GameObject.Instantiate(itemSlotPrefab, Vector3.zero, Quaternion.identity) as GameObject;

        // Parenting under the dummy, then zeroing the local position and setting unit scale,
        // places the clone exactly on the dummy whatever transform it was instantiated with.
        clone.transform.parent = transform.FindChild("ResultInfoUI/ItemSlotDummy");
        clone.transform.localPosition = Vector3.zero;
        clone.transform.localScale = Vector3.one;

        itemSlot = clone.GetComponent<CommonUIItemSlot>();

        // Every lookup uses a fixed hierarchy path, and FindChild returns null for a missing path,
        // so renaming a child in the prefab makes the GetComponent call throw here.
        gradeIcon = transform.FindChild("InfomalUI/Grade/GraidIcon").GetComponent<UISprite>();
        gradeLabel = transform.FindChild("InfomalUI/Grade/GraidLabel").GetComponent<UILabel>();
        itemLevelLabel = transform.FindChild("InfomalUI/ItemLevel").GetComponent<UILabel>();

        itemTypeLabel = transform.FindChild("InfomalUI/ItemType").GetComponent<UILabel>();
        itemDescLabel = transform.FindChild("InfomalUI/ItemDesc").GetComponent<UILabel>();
        // Label Array
        partOptionLabels = new UILabel[PlasmaSmeltUIControl.AVAILABLE_PART_OPTION_COUNT];
        // Option labels are found by child name equal to their index, so the prefab needs children
        // named "0" up to the array length minus one.
        Transform labelParent = transform.FindChild("PartInfomalUI");
        for (int i = 0; i < partOptionLabels.Length; ++i)
        {
            partOptionLabels[i] = labelParent.FindChild(i.ToString()).GetComponent<UILabel>();
        }

        upgradeTimeLabel = transform.FindChild("ItemInfo/UpgradeTime").GetComponent<UILabel>();
        enhanceIcon = transform.FindChild("ItemInfo/EnhanceIcon").GetComponent<UISprite>();
        enhanceDescLabel = transform.FindChild("ItemInfo/EnhanceInfo").GetComponent<UILabel>();

        // The button count is fixed at four; SetButtons indexes slots 0 to 3 directly.
        buttons = new UI_TweenScaleButton[4];
        buttonTitles = new UILabel[buttons.Length];

        Transform buttonParent = transform.FindChild("Buttons");
        for (int i = 0; i < buttons.Length; ++i)
        {
            buttons[i] = buttonParent.FindChild(i.ToString()).GetComponent<UI_TweenScaleButton>();
            // Each button's caption is a ButtonTitle child under the numbered button.
            buttonTitles[i] = buttonParent.FindChild(i.ToString() +"/ButtonTitle").GetComponent<UILabel>();
        }

        // Each panel gets its own root, the shared slot prefab and a guide text fetched from
        // GameDB that Reset shows when the panel is empty.
        equipPartInform = new ItemPartInformalUIControl(transform.FindChild("ResultInfoUI/PopupBackground"), itemSlotPrefab, AbstractSingleton<GameDB>.Instance.GetText(1220));
        relatedPartInform = new ItemPartInformalUIControl(transform.FindChild("ResultInfoUI/RelatedPartInformUI"), itemSlotPrefab, AbstractSingleton<GameDB>.Instance.GetText(1221));

        // The caption text is set once here and not changed by later redraws.
        transform.FindChild("OptionCaption").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(670);
        
        // The child paths are spelled "EquiptmentInfo" and "NoEquiptmentInfo" in the hierarchy,
        // and Reset and SetDataBody look up the same spelling.
        equipInfo = transform.FindChild("ResultInfoUI/EquiptmentInfo");
        noEquipInfo = transform.FindChild("ResultInfoUI/NoEquiptmentInfo");
        equipmentRoot = equipInfo.FindChild("Equipment");

        // Starts off screen; SetDataBody brings it in only for equipment in the shop detail view.
        equipInfo.localPosition = InGameUIControl.UI_HIDE_POS;
    }

#endregion

    /// <summary>
    /// Sets the close callback.
    /// </summary>
    /// <param name="handler">Handler.</param>
    public void SetCloseCallback(CallbackHandler handler)
    {
        // Only one handler is kept; a new call replaces the previous one.
        this.handler = handler;
    }

    /// <summary>
    /// Touch Close button
    /// </summary>
    /// <param name="sender">GameObject of Sender(param(output))</param>
    public void TouchClose(GameObject sender)
    {
        // Closes in two stages: first the inventory UI is told, if it exists and is active in the
        // hierarchy, then the stored handler runs. Both can fire on a single touch.
        var invenUI = AbstractGlobalInstance<InventoryUIControl>.GetGlobalInstance();
        if (null != invenUI)
        {
            if (invenUI.gameObject.activeInHierarchy)
                invenUI.TouchEquipmentDetailCloseButton(sender);
        }

        if (handler != null)
            handler.Callback(sender);
    }

    public void RefreshPopup()
    {
        // Re-reads the item from the player's data by the slot of the stored item, so
        // equipmentItem must not be null here.
        var equipItem = Network.Instance.GetMyInfo().GetItemBySlot(equipmentItem.slot);

        // An itemid of 0 means the slot is now empty, for example after a sale or unequip, so the
        // popup is closed through the inventory UI instead of redrawn.
        if (equipItem.itemid == 0)
        {
            AbstractGlobalInstance<InventoryUIControl>.GetGlobalInstance().TouchEquipmentDetailCloseButton(closeButton.gameObject);
            return;
        }

        // Replays SetData with the fresh item and the stored flags, so the popup keeps its
        // compare, result, button and shop modes.
        SetData(equipItem, isComparePopup, isResultPopup, hideBtns, isMyItem, isShopDetail);
    }

    /// <summary>
    /// Reset ItemDetailPopUp UI.
    /// </summary>
    private void Reset()
    {
        // Clears everything a previous SetDataBody or SetData call may have turned on, so the next
        // item starts from hidden labels and empty panels.
        foreach (var label in partOptionLabels)
        {
            label.gameObject.SetActive(false);
        }
        equipPartInform.Reset();
        relatedPartInform.Reset();
        
        transform.FindChild("ResultInfoUI/EquiptmentInfo/Parts").gameObject.SetActive(false);

        transform.FindChild("ResultInfoUI/EquiptmentInfo/UpgradeInfo").gameObject.SetActive(false);
        
        enhanceDescLabel.text = string.Empty;

        // The preview character from the shop view is destroyed; the reference itself stays in the
        // field.
        if(dummyEquipment != null)
        {
            GameObject.Destroy(dummyEquipment);
        }

        // Zeroing the ID makes GetCurrentItemID report no item until SetDataBody assigns a new
        // row.
        currentItemData.ID = 0;
    }

    /// <summary>
    /// Sets Parameter Value.
    /// </summary>
    /// <returns>The data.</returns>
    /// <param name="item">Item.</param>
    /// <param name="isComparePopup">is Compare Popup.</param>
    public void SetData(CommonItem item, bool isComparePopup, bool isResultPopup = false, bool hideBtns = false, bool isMyItem = true, bool isShopDetail = false)
    {
        // The arguments are stored first so RefreshPopup and the button handlers see the same item
        // and flags that drew the popup.
        equipmentItem = item;
        this.isComparePopup = isComparePopup;
        this.isResultPopup = isResultPopup;
        this.hideBtns = hideBtns;
        this.isMyItem = isMyItem;
        this.isShopDetail = isShopDetail; 

        // Only compare mode renames the button here; in other modes the name stays at whatever the
        // last rename set.
        if (isComparePopup)
            closeButton.name = "BackgroundButton-ComparePopup";
        itemSlot.SetItemSlot(item, true, false, false, true, false);
        
        if (item != null)
        {
            GameDB.Items itemData;
            // When the table lookup fails, no text or part data is drawn, but SetButtons below
            // still runs.
            if (AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemData, true))
            {   
                currentItemData = itemData;

                // SetDataBody runs before the part and option filling because it calls Reset,
                // which would hide anything written earlier.
                SetDataBody(itemData);

                // 로봇인 경우만 파츠 정보 출력
                if (itemData.I_Type1 == (int)GameDB.ITEM_TYPE_1.PART)
                {
                    // Each equipped part becomes a fresh CommonItem that carries only the part ID
                    // and that part's entry from each option array, written at index 0 of the new
                    // item.
                    for (int i = 0; i < item.part_id.Length; ++ i)
                    {
                        CommonItem ci = new CommonItem();
                        ci.itemid = item.part_id[i];
                        GameDB.Items partData;
                        if(AbstractSingleton<GameDB>.Instance.GetData(item.part_id[i], out partData, true))
                        {
                            // The three option names are packed to the front in the order option1,
                            // option2, option3, and only arrays long enough to hold index i add
                            // one. For example, with option1 length 2, option2 length 1 and
                            // option3 empty, part 1 gets just option1[1], and the other two
                            // entries stay null for the panel to skip.
                            string[] optionString = new string[3];
                            int index = 0;

                            if(item.part_option1_id.Length > i)
                            {
                                optionString[index++] = PlasmaSmeltUIControl.GetOptionNameString(item.part_option1_id[ i ]);
                                ci.part_option1_id[ 0 ] = item.part_option1_id[ i ];
                            }

                            if(item.part_option2_id.Length > i)
                            {
                                optionString[index++] = PlasmaSmeltUIControl.GetOptionNameString(item.part_option2_id[ i ]);
                                ci.part_option2_id[ 0 ] = item.part_option2_id[ i ];
                            }

                            if(item.part_option3_id.Length > i)
                            {
                                optionString[index++] = PlasmaSmeltUIControl.GetOptionNameString(item.part_option3_id[ i ]);
                                ci.part_option3_id[ 0 ] = item.part_option3_id[ i ];
                            }

                            // Parts are routed by their own I_Type2; any other type is not shown,
                            // and a later part of the same type draws over the same panel.
                            switch(partData.I_Type2)
                            {
                                case (int)GameDB.ITEM_TYPE_2.EQUIP:
                                    equipPartInform.SetData(ci, optionString, gameObject);
                                    break;
                                case (int)GameDB.ITEM_TYPE_2.RELATED:
                                    relatedPartInform.SetData(ci, optionString, gameObject);
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    // 옵션 정보 출력 
                    int optionIndex = FIRST_COMMON_PART_OPTION_INDEX;

                    // A non-part item shows the first entry of each option array when it is
                    // nonzero, in consecutive labels from FIRST_COMMON_PART_OPTION_INDEX. For
                    // example, with option IDs 0, 7 and 9, two labels are shown, at the first
                    // index and the one after it.
                    if(item.part_option1_id.Length > 0 && item.part_option1_id[ 0 ] != 0)
                    {
                        partOptionLabels[ optionIndex ].gameObject.SetActive(true);
                        partOptionLabels[ optionIndex ].text = PlasmaSmeltUIControl.GetOptionNameString(item.part_option1_id[ 0 ]);
                        optionIndex ++;
                    }

                    if(item.part_option2_id.Length > 0 && item.part_option2_id[ 0 ] != 0)
                    {
                        partOptionLabels[ optionIndex ].gameObject.SetActive(true);
                        partOptionLabels[ optionIndex ].text = PlasmaSmeltUIControl.GetOptionNameString(item.part_option2_id[ 0 ]);
                        optionIndex ++;
                    }

                    if(item.part_option3_id.Length > 0 && item.part_option3_id[ 0 ] != 0)
                    {
                        partOptionLabels[ optionIndex ].gameObject.SetActive(true);
                        partOptionLabels[ optionIndex ].text = PlasmaSmeltUIControl.GetOptionNameString(item.part_option3_id[ 0 ]);
                        optionIndex ++;
                    }
                }
            }
        }


        // Buttons are set even when the item is null or the lookup failed, using the parameters
        // given to this call.
        SetButtons(item, isComparePopup, isResultPopup, hideBtns);
    }

    /// <summary>
    /// Formats a GameDB text with the value into the next free option label and advances the shared
    /// index, so successive calls fill consecutive labels.
    /// </summary>
    private void SetItemOptionLabel(ref int index, int optionDescID, int value)
    {
        partOptionLabels[ index ].gameObject.SetActive(true);
        partOptionLabels[ index ].text = string.Format(AbstractSingleton<GameDB>.Instance.GetText(optionDescID), value);
        index += 1;
    }

    /// <summary>
    /// Float stats are rounded with Mathf.RoundToInt, which rounds halves to the even integer: 2.5
    /// shows as 2 and 3.5 as 4.
    /// </summary>
    private void SetItemOptionLabel(ref int index, int optionDescID, float value)
    {
        SetItemOptionLabel(ref index, optionDescID, Mathf.RoundToInt(value));
    }

    /// <summary>
    /// Sets the data body.
    /// </summary>
    /// <param name="itemData">Item data.</param>
    public void SetDataBody(GameDB.Items itemData)
    {
        // Reset runs first, so callers that call SetDataBody directly also get a clean popup.
        Reset();

        // Without a live item, the slot is filled from the table row alone.
        if(equipmentItem == null)
        {
            itemSlot.SetItemSlot(itemData, true, 0, false, true, true, true, false);
        }

        currentItemData = itemData;
        // Clamps the grade to a valid index of the colour table: a grade of 9 with six colours
        // gives index 5, and a negative grade gives 0.
        int gradeIndex = Mathf.Min(CONSTANTS.ITEM_GRADE_COLOR.Length - 1, Mathf.Max(0, itemData.I_Grade));

        // The item name goes into itemLevelLabel, coloured by grade.
        itemLevelLabel.text = AbstractSingleton<GameDB>.Instance.GetText(itemData.ItemNameID);
        itemLevelLabel.color = CONSTANTS.ITEM_GRADE_COLOR[ gradeIndex ];

        if(itemData.I_Level > 0)
        {
            itemTypeLabel.text = string.Format("Lv.{0}", itemData.I_Level);
        }
        else
        {
            itemTypeLabel.text = string.Empty;
        }

        // The icon and colour use the clamped index, but the label text ID is the raw I_Grade plus
        // a fixed offset, with no clamping.
        gradeIcon.spriteName = CONSTANTS.ITEM_GRADE_ICON[ gradeIndex ];
        gradeLabel.color = CONSTANTS.ITEM_GRADE_COLOR[ gradeIndex ];
        gradeLabel.text = AbstractSingleton<GameDB>.Instance.GetText(itemData.I_Grade + 1310); // 타입 이름 설정
        
        // Starts from the initial rank and progress; a live item overrides the rank, and only an
        // enhanceable live item overrides the progress.
        int rank = CONSTANTS.ITEM_INIT_RANK;
        float percent = CONSTANTS.ITEM_INIT_PERCENT_TO_NEXT_RANK;

        if(equipmentItem != null)
        {
            rank = equipmentItem.rank;
        }
        else
        {
            itemSlot.SetItemSlot(itemData, true, 0, false, true, true, true, false);
        }
        // Upgrade Time or EnchantRate
        if (itemData.CanEnhanceByMyItemSlot(equipmentItem))
        {
            // Enhance
            if (equipmentItem != null)
            {
                // Progress is exp divided by the melt exp needed at the current rank, clamped
                // between EXP_MIN and EXP_MAX. For example, exp 30 with 120 needed gives 0.25 when
                // that lies inside the bounds.
                percent = Mathf.Min (CONSTANTS.EXP_MAX, Mathf.Max (CONSTANTS.EXP_MIN, (float)equipmentItem.exp / (float)GameDB.Item_Enchant.GetMeltExp (ref itemData, equipmentItem.rank)));
            }

            // UpgradeInfo is hidden while the item can still be enhanced in its slot.
            transform.FindChild("ResultInfoUI/EquiptmentInfo/UpgradeInfo").gameObject.SetActive(false);
        }
        else if (rank >= CONSTANTS.ITEM_ENCHANT_MIN_LEVEL)
        {
            // When the live slot can't enhance but the rank has reached ITEM_ENCHANT_MIN_LEVEL and
            // the table says the item is enhanceable in general, UpgradeInfo is shown and the
            // level display falls back to the initial rank and progress.
            if (itemData.CanEnhanceByMyItemSlot(null))
            {
                transform.FindChild("ResultInfoUI/EquiptmentInfo/UpgradeInfo").gameObject.SetActive(true);
                rank = CONSTANTS.ITEM_INIT_RANK;
                percent = CONSTANTS.ITEM_INIT_PERCENT_TO_NEXT_RANK;
            }
        }

        // For example, rank 3 reads "Lv.3/" followed by ITEM_ENCHANT_MAX_LEVEL.
        upgradeTimeLabel.text = string.Format("Lv.{0}/{1}", rank, CONSTANTS.ITEM_ENCHANT_MAX_LEVEL);

        // The icon fill shows the progress value worked out above.
        enhanceIcon.fillAmount = percent;

        GameDB.ItemOption optionData;
        // Stat lines appear only when the item has an option ID and the option row is found;
        // otherwise the else branch shows the min-max text.
        if (itemData.HasOption() && AbstractSingleton<GameDB>.Instance.GetData(itemData.I_OptionID, out optionData))
        {
            // 무기나 방어구
            // 강화 테이블에 정한 강화 수치로 기초 스탯 데이터에 있는 값을 수정
            GameDB.ItemOption originalOptionData = optionData;

            // The unmodified row is copied aside first because this call rewrites optionData
            // through ref for the given rank (0 without a live item), and the Calc* helpers
            // compare the two rows.
            GameDB.Item_Enchant.ExecuteStatusBonusFormula(
                (equipmentItem == null) ? 0 : equipmentItem.rank,
                ref itemData,
                ref optionData);

            // Set only in the max HP branch, where HP becomes the main line; it stops the same HP
            // value from also appearing as an option label.
            bool isWeapon = false;

            // Only one main stat line is shown, chosen in the order weapon DPS, then defence, then
            // max HP.
            if (optionData.WpnDPS > 0.0f)
            {
                int minValue, maxValue, originalMin, originalMax, enchantDiffMin, enchantDiffMax;
                // Gets the rounded enhanced minimum and maximum and their gain over the base row.
                CalcAttackPower(
                    ref originalOptionData,
                    ref optionData,
                    out minValue, out maxValue,
                    out originalMin, out originalMax,
                    out enchantDiffMin, out enchantDiffMax);

                // Rank 0 uses the top colour code, any higher rank the add colour code.
                string desc = CONSTANTS.UI_TOP_COLOR_CODE + "{0}: {1}";
                if (rank > 0)
                {
                    desc = CONSTANTS.UI_ADD_COLOR_CODE + "{0}: {1}";
                }

                // The format only has {0} and {1}, so the enchant gain passed as the third
                // argument does not appear in the text.
                itemDescLabel.text = string.Format(desc,
                    AbstractSingleton<GameDB>.Instance.GetText(CONSTANTS.TRANSLATION_KEY_ATTACK_POWER),
                    minValue, enchantDiffMin);
            }
            else if (optionData.AddDefense > 0.0f)
            {
                // Defence values are ceiled integers, and the gain is the final value minus the
                // base value.
                int finalDefence, originalDefence, enchantAddDefense;
                CalcDefence(
                    ref originalOptionData,
                    ref optionData,
                    out finalDefence,
                    out originalDefence,
                    out enchantAddDefense
                    );

                string desc = CONSTANTS.UI_TOP_COLOR_CODE + "{0}: {1}"; // 공격력 : 숫자
                if (rank > 0)
                {
                    desc = CONSTANTS.UI_ADD_COLOR_CODE + "{0}: {1}";
                }

                itemDescLabel.text = string.Format(desc,
                    AbstractSingleton<GameDB>.Instance.GetText(2174),
                    finalDefence, enchantAddDefense);
            }
            else if (optionData.AddMaxHP > 0)
            {
                // The flag set here makes the option list below skip the max HP label.
                isWeapon = true;

                // HP values are integers already, so they are used as they are.
                int finalValue, originalValue, enchantAddValue;
                CalcMaxHP(
                    ref originalOptionData,
                    ref optionData,
                    out finalValue,
                    out originalValue,
                    out enchantAddValue
                    );

                string desc = CONSTANTS.UI_TOP_COLOR_CODE + "{0}: {1}"; // HP : 숫자
                if (rank > 0)
                {
                    desc = CONSTANTS.UI_ADD_COLOR_CODE + "{0}: {1}";
                }

                itemDescLabel.text = string.Format(desc,
                    AbstractSingleton<GameDB>.Instance.GetText(2182),
                    finalValue, enchantAddValue);
            }
            else
            {
                // Weapon DPS, defence and max HP are all zero or less, so no main line is shown.
                itemDescLabel.text = string.Empty;
            }

            // Secondary stats take labels from index 0 upward in the fixed order below, and only
            // positive values use a label.
            int optionIndex = 0;

            // Attack speed shows the raw float with a "+" and a suffix text, with no rounding,
            // unlike the labels below.
            if(optionData.WpnAttackSpd > 0.0f)
            {
                partOptionLabels[ optionIndex ].gameObject.SetActive(true);
                partOptionLabels[ optionIndex ].text = string.Format(CONSTANTS.UI_OPTION_COLOR_CODE + "{0}: +{1}{2}",
                    AbstractSingleton<GameDB>.Instance.GetText(1291), optionData.WpnAttackSpd,
                    AbstractSingleton<GameDB>.Instance.GetText(2204));
                optionIndex += 1;
            }

            if (optionData.Ratiohit > 0.0f)
            {
                SetItemOptionLabel(ref optionIndex, 2187, optionData.Ratiohit);
            }

            if (optionData.RatioCritical > 0.0f)
            {
                SetItemOptionLabel(ref optionIndex, 2188, optionData.RatioCritical);
            }

            // Max HP appears here only when it wasn't already used as the main line.
            if (!isWeapon && optionData.AddMaxHP > 0)
            {
                SetItemOptionLabel(ref optionIndex, 2189, optionData.AddMaxHP);
            }

            if (optionData.AddAttackPower > 0.0f)
            {
                SetItemOptionLabel(ref optionIndex, 2174, optionData.AddAttackPower);
            }

            if (optionData.RatioWpnPower > 0.0f)
            {
                SetItemOptionLabel(ref optionIndex, 2190, optionData.RatioWpnPower);
            }

            if (optionData.RatioMaxHP > 0.0f)
            {
                SetItemOptionLabel(ref optionIndex, 2191, optionData.RatioMaxHP);
            }

            if(optionData.RatioResistF > 0.0f)
            {
                SetItemOptionLabel(ref optionIndex, 2192, optionData.RatioResistF);
            }

            if(optionData.RatioResistE > 0.0f)
            {
                SetItemOptionLabel(ref optionIndex, 2193, optionData.RatioResistE);
            }

            if(optionData.RatioResistI > 0.0f)
            {
                SetItemOptionLabel(ref optionIndex, 2194, optionData.RatioResistI);
            }

            if(optionData.RatioResistP > 0.0f)
            {
                SetItemOptionLabel(ref optionIndex, 2195, optionData.RatioResistP);
            }

            if(optionData.RatioResistR > 0.0f)
            {
                SetItemOptionLabel(ref optionIndex, 2196, optionData.RatioResistR);
            }

            if(optionData.RatioResistD > 0.0f)
            {
                SetItemOptionLabel(ref optionIndex, 2197, optionData.RatioResistD);
            }

            if(optionData.IncreaseMSPD > 0.0f)
            {
                SetItemOptionLabel(ref optionIndex, 2198, optionData.IncreaseMSPD);
            }

            // ResistSand is compared as an integer and goes through the int overload without
            // rounding.
            if(optionData.ResistSand > 0)
            {
                SetItemOptionLabel(ref optionIndex, 2199, optionData.ResistSand);
            }
        }
        else
        {
            // With no option data, equipment flagged as undefined shows nothing, and anything else
            // shows its min-max text.
            if (itemData.IsEquipmentUndefined())
            {
                itemDescLabel.text = string.Empty;
            }
            else
            {
                itemDescLabel.text = itemData.GetMinMaxValue();
            }
        }

        // The part description is fetched for a bare item holding only the ID, at
        // ROBOT_PART_MAX_RANK.
        if (itemData.I_Type1 == (int)GameDB.ITEM_TYPE_1.PART)
        {
            CommonItem robotItem = new CommonItem();
            robotItem.itemid = itemData.ID;
            List<string> robotOptionList = AbstractSingleton<GameDB>.Instance.GetRobotPartDescription(robotItem, CONSTANTS.ROBOT_PART_MAX_RANK);

            // The header row is indexed by grade minus 4 and shown only when that index is inside
            // optionCountPerGrade. For example, grade 5 uses entry 1, and grade 3 gives -1, so no
            // header is shown.
            int gradeForOption = itemData.I_Grade - 4;

            string optionString = string.Empty;
            if (robotOptionList != null)
            {
                if (0 <= gradeForOption)
                {
                    if (gradeForOption < AbstractSingleton<GameDB>.Instance.GetOtherData().optionCountPerGrade.Count)
                    {
                        optionString = string.Format(AbstractSingleton<GameDB>.Instance.GetText(2201),
                            AbstractSingleton<GameDB>.Instance.GetOtherData().optionCountPerGrade[ gradeForOption ]) + "\n";
                    }
                }

                // Each description line ends with a newline, and a closing text is always
                // appended, so a null list leaves only that closing text.
                for (int i = 0; i < robotOptionList.Count; ++ i)
                {
                    optionString += robotOptionList[ i ] + "\n";
                }
            }

            optionString += AbstractSingleton<GameDB>.Instance.GetText(2162);
            enhanceDescLabel.text = optionString;
        }
        else if (itemData.I_Type1 == (int)GameDB.ITEM_TYPE_1.WEAPON)
        {
            // Weapons keep the Parts section hidden.
            transform.FindChild("ResultInfoUI/EquiptmentInfo/Parts").gameObject.SetActive(false);
        }
        else if (itemData.I_Type1 == (int)GameDB.ITEM_TYPE_1.EQUIPMENT)
        {
            // Equipment shows one hint text for the ARMOR slot and another for every other slot.
            if (itemData.I_Slot_Type == (int)ItemConstants.PC_EQUIPMENT_POSITION.ARMOR)
            {
                enhanceDescLabel.text = AbstractSingleton<GameDB>.Instance.GetText(2163);
            }
            else
            {
                enhanceDescLabel.text = AbstractSingleton<GameDB>.Instance.GetText(2164);
            }
        }
        else if (itemData.I_Type1 == (int)GameDB.ITEM_TYPE_1.CONSUMABLES)
        {
            // 지속시간 표시
            if(itemData.HasLimitedTime())
            {
                // Consumables with a time limit show GetHourSeconds in a GameDB format text;
                // others show their min-max text.
                enhanceDescLabel.text = string.Format(AbstractSingleton<GameDB>.Instance.GetText(2444), itemData.GetHourSeconds()); // 시간 제한 : 10 h
            }
            else
            {
                enhanceDescLabel.text = itemData.GetMinMaxValue();
            }
        }
        else if (itemData.I_Type1 == (int)GameDB.ITEM_TYPE_1.MISC)
        {
            // Misc items clear the main line and show their table description instead.
            itemDescLabel.text = string.Empty;
            enhanceDescLabel.text = AbstractSingleton<GameDB>.Instance.GetText(itemData.ItemDescID);
        }

        // Clearing the field when abroad purchase is disabled turns off the preview below, and the
        // cleared value is what RefreshPopup replays later.
        if(isShopDetail == true)
        {
            if(!itemData.IsAbroadPurchaseEnabled())
            {
                isShopDetail = false;
            }
        }

        // Without a live item, every button is hidden.
        if (equipmentItem == null)
        {
            foreach (var button in buttons)
            {
                button.gameObject.SetActive(false);
            }
        }

        // Stays false unless the shop view is active for an EQUIPMENT item, so otherwise the
        // no-equipment info stays on screen.
        bool isEquiment = false;

        // The preview root is shown only in the shop detail view.
        equipmentRoot.gameObject.SetActive(isShopDetail);
        if(isShopDetail)
        {
            // This sets the stored field, which a later RefreshPopup replays; SetData's own
            // SetButtons call uses its parameter instead.
            hideBtns = true;

            // The preview character wears only this one item, built on the player's own class,
            // face and hair.
            List<int> itemIDs = new List<int>();
            itemIDs.Add( itemData.ID );

            isEquiment = itemData.I_Type1 == (int)GameDB.ITEM_TYPE_1.EQUIPMENT;

            Player myInfo = Network.Instance.GetMyInfo();
            // The returned GameObject is kept so the next Reset can destroy it.
            dummyEquipment = MainManager.CreateOtherPlayer(
                MainManager.GetAnyPlayerInfo(myInfo.byClass, myInfo.face, myInfo.hair, 0, true, itemIDs.ToArray()),
                false,
                true,
                true,
                true);

            // Parenting, then unit scale and a zero local position, anchors the character to the
            // root; the fixed yaw angles set its facing.
            dummyEquipment.transform.parent = equipmentRoot;
            dummyEquipment.transform.localScale = Vector3.one;
            dummyEquipment.transform.localPosition = Vector3.zero;
            dummyEquipment.transform.localEulerAngles = new Vector3(0.0f, 130.0f, 0.0f);

            equipmentRoot.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);

            // The camera is found by the object name "MainCamera". It is given to the rotate
            // component only when both the camera and the component exist; otherwise nothing is
            // assigned.
            GameObject mainCameraObj = GameObject.Find("MainCamera");
            InventoryCharRotate invenCharRotate = equipmentRoot.GetComponent<InventoryCharRotate>();

            if( null != mainCameraObj )
            {
                if(null != invenCharRotate)
                {
                    invenCharRotate.mainCamera = mainCameraObj.GetComponent<Camera>();
                }
            }
        }

        // Equipment in shop view moves equipInfo to x = 400 and hides noEquipInfo; in every other
        // case the positions are swapped.
        equipInfo.localPosition = isEquiment ? new Vector3(400.0f, 0.0f, 0.0f) : InGameUIControl.UI_HIDE_POS;
        noEquipInfo.localPosition = isEquiment ? InGameUIControl.UI_HIDE_POS : Vector3.zero;
    }

    /// <summary>
    /// Gets the current item I.
    /// </summary>
    /// <returns>The current item I.</returns>
    public int GetCurrentItemID()
    {
        // Returns 0 after Reset or ResetCurrentItemID, until SetDataBody assigns a row.
        return currentItemData.ID;
    }

    /// <summary>
    /// Resets the current item I.
    /// </summary>
    public void ResetCurrentItemID()
    {
        currentItemData.ID = 0;
    }

    /// <summary>
    /// Sets the buttons.
    /// </summary>
    /// <param name="item">Item.</param>
    /// <param name="isComparePopup">Is compare popup.</param>
    public void SetButtons(CommonItem item, bool isComparePopup, bool isResultPopup, bool hideBtns = false)
    {
        // Result popups route the close button to TouchClose on the object named ItemPopupUIRoot
        // and hide all four buttons.
        if (isResultPopup)
        {
            closeButton.SetOnClickFunction(GameObject.Find("ItemPopupUIRoot"), "TouchClose");

            foreach (var button in buttons)
            {
                button.gameObject.SetActive(false);
            }
            return;
        }

        // When hidden, the buttons keep the dimmed and scaling state from the previous item,
        // because the reset loop below is skipped.
        if (hideBtns)
        {
            foreach (var button in buttons)
            {
                button.gameObject.SetActive(false);
            }
            return;
        }

        // Clears dimming and turns scaling back on for every button first, so state from a
        // previous item doesn't carry over.
        foreach (var button in buttons)
        {
            button.SetDimmed(false);
            button.EnableScaling(true, true);
        }

        GameDB.Items itemForButtonSet;
        // The item's table row decides which action button 2 offers.
        bool isEquipment = AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemForButtonSet, true);

        // Button 0 is always a sell button wired to TouchSellButton.
        buttonTitles[ 0 ].text = AbstractSingleton<GameDB>.Instance.GetText(1379);
        buttons[ 0 ].SetOnClickFunction(this.gameObject, "TouchSellButton");
        buttons[ 0 ].EnableScaling(true, true);

        // An item whose slot value is below INVENTORY.EQUIPMENT gets a working take-off button;
        // any other slot gets a dimmed button that shows a message instead.
        if (item.slot < (byte)INVENTORY.EQUIPMENT)
        {
            buttons[ 1 ].SetOnClickFunction(this.gameObject, "TouchTakeOffButton");
            buttons[ 1 ].EnableScaling(true, true);
            buttons[ 1 ].SetDimmed(false);
        }
        else
        {
            buttons[ 1 ].SetOnClickFunction(this.gameObject, "ShowMessageCanNotTakeOff");
            buttons[ 1 ].EnableScaling(true, true);
            buttons[ 1 ].SetDimmed(true);
        }

        // A doctor ID of 0 is treated below as having no doctor of that type.
        Player myInfo = Network.Instance.GetMyInfo();
        int itemUpgradeDoctorID = myInfo.GetDoctorID((int)Player.DOCTOR_TYPE.UPGRADE);
        int itemEnhanceDoctorID = myInfo.GetDoctorID((int)Player.DOCTOR_TYPE.ENHANCE);
        int itemExchangeDoctorID = myInfo.GetDoctorID((int)Player.DOCTOR_TYPE.EXCHANGE);
        int itemPromotionDoctorID = myInfo.GetDoctorID((int)Player.DOCTOR_TYPE.PROMOTION);

        bool moveItemTapButton = false;

        // Parts and weapons hide buttons 2 and 3, and the flag stops the later code from
        // activating button 3 again.
        if (itemForButtonSet.I_Type1 == (int)GameDB.ITEM_TYPE_1.PART || itemForButtonSet.I_Type1 == ( int )GameDB.ITEM_TYPE_1.WEAPON)
        {
            buttons[ 2 ].gameObject.SetActive(false);
            buttons[ 3 ].gameObject.SetActive(false);
            moveItemTapButton = true;
        }
        else if (itemForButtonSet.I_Type1 == (int)GameDB.ITEM_TYPE_1.MISC)
        {
            // Misc items get a smelt action on button 2 that needs an ENHANCE doctor able to use
            // the item; without one, the button is dimmed and points at a message.
            if (!buttons[ 2 ].gameObject.activeSelf)
            {
                buttons[ 2 ].gameObject.SetActive(true);
            }

            buttonTitles[ 2 ].text = AbstractSingleton<GameDB>.Instance.GetText(1920);
            buttons[ 2 ].SetOnClickFunction(this.gameObject, "TouchSmelt");
            buttons[ 2 ].EnableScaling(true, true);

            if(itemEnhanceDoctorID == 0)
            {
                buttons[ 2 ].SetOnClickFunction(this.gameObject, "ShowMessageNoSmeltDoctor");
                buttons[ 2 ].EnableScaling(true, true);
                buttons[ 2 ].SetDimmed(true);
            }
            else
            {
                GameDB.Plasma_Doctor smeltDoctorInfo;
                // The doctor row decides through IsCanUseItem; only an accepted item stores this
                // doctor's ID for TouchSmelt.
                bool isSmeltDoctorInfo = AbstractSingleton<GameDB>.Instance.GetData(itemEnhanceDoctorID, out smeltDoctorInfo);

                if(smeltDoctorInfo.IsCanUseItem(ref itemForButtonSet))
                {
                    doctorID = itemEnhanceDoctorID;
                }
                else
                {
                    buttons[ 2 ].SetOnClickFunction(this.gameObject, "ShowMessageCanNotSmelt");
                    buttons[ 2 ].EnableScaling(true, true);
                    buttons[ 2 ].SetDimmed(true);
                }
            }
        }
        else if (itemForButtonSet.I_Type1 == (int)GameDB.ITEM_TYPE_1.CONSUMABLES)
        {
            // Consumables get an exchange action on button 2, with the same doctor check but using
            // the EXCHANGE doctor.
            if (!buttons[ 2 ].gameObject.activeSelf)
            {
                buttons[ 2 ].gameObject.SetActive(true);
            }

            buttonTitles[ 2 ].text = AbstractSingleton<GameDB>.Instance.GetText(1920);
            buttons[ 2 ].SetOnClickFunction(this.gameObject, "TouchGacha");
            buttons[ 2 ].EnableScaling(true, true);

            if (itemExchangeDoctorID == 0)
            {
                buttons[ 2 ].SetOnClickFunction(this.gameObject, "ShowMessageNoGachaDoctor");
                buttons[ 2 ].EnableScaling(true, true);
                buttons[ 2 ].SetDimmed(true);
            }
            else
            {
                GameDB.Plasma_Doctor gachaDoctorInfo;
                bool isGachaDoctorInfo = AbstractSingleton<GameDB>.Instance.GetData(itemExchangeDoctorID, out gachaDoctorInfo);

                if (gachaDoctorInfo.IsCanUseItem(ref itemForButtonSet))
                {
                    doctorID = itemExchangeDoctorID;
                }
                else
                {
                    buttons[ 2 ].SetOnClickFunction(this.gameObject, "ShowMessageCanNotGacha");
                    buttons[ 2 ].EnableScaling(true, true);
                    buttons[ 2 ].SetDimmed(true);
                }
            }
        }
        else if ((item.rank < CONSTANTS.ITEM_ENCHANT_MAX_LEVEL))
        {
            // Other item types below ITEM_ENCHANT_MAX_LEVEL get upgrade on button 2, gated first
            // by having an UPGRADE doctor and then by CanEnhanceByMyItemSlot.
            if (!buttons[ 2 ].gameObject.activeSelf)
            {
                buttons[ 2 ].gameObject.SetActive(true);
            }
            buttons[ 2 ].SetOnClickFunction(this.gameObject, "TouchUpgrade");
            buttons[ 2 ].EnableScaling(true, true);
            buttonTitles[ 2 ].text = AbstractSingleton<GameDB>.Instance.GetText(1431);

            if (itemUpgradeDoctorID == 0)
            {
                buttons[ 2 ].SetOnClickFunction(this.gameObject, "ShowMessageNoUpgradeDoctor");
                // Unlike most dimmed cases, the second scaling flag is false here.
                buttons[ 2 ].EnableScaling(true, false);
                buttons[ 2 ].SetDimmed(true);
            }
            else if (itemForButtonSet.CanEnhanceByMyItemSlot(item))
            {
                doctorID = itemUpgradeDoctorID;
            }
            else
            {
                buttons[ 2 ].SetOnClickFunction(this.gameObject, "ShowMessageCanNotUpgrade");
                buttons[ 2 ].EnableScaling(true, true);
                buttons[ 2 ].SetDimmed(true);
            }
        }
        else
        {
            // Items at or above the max rank get promotion on button 2, gated by a PROMOTION
            // doctor and CanPromotionByMyItemSlot.
            if (!buttons[ 2 ].gameObject.activeSelf)
            {
                buttons[ 2 ].gameObject.SetActive(true);
            }
            buttons[ 2 ].SetOnClickFunction(this.gameObject, "TouchPromotion");
            buttons[ 2 ].EnableScaling(true, true);
            buttonTitles[ 2 ].text = AbstractSingleton<GameDB>.Instance.GetText(1432);

            if (itemPromotionDoctorID == 0)
            {
                buttons[ 2 ].SetOnClickFunction(this.gameObject, "ShowMessageNoPromotionDoctor");
                buttons[ 2 ].EnableScaling(true, false);
                buttons[ 2 ].SetDimmed(true);
            }
            else if (itemForButtonSet.CanPromotionByMyItemSlot(item))
            {
                doctorID = itemPromotionDoctorID;
            }
            else
            {
                // A grade above 5 picks the max-grade message; grade 5 or below picks the
                // cannot-promote message.
                if (itemForButtonSet.I_Grade > 5)
                {
                    buttons[ 2 ].SetOnClickFunction(this.gameObject, "ShowMessageMaxGrade");
                }
                else
                {
                    buttons[ 2 ].SetOnClickFunction(this.gameObject, "ShowMessageCanNotPromotion");
                }
                buttons[ 2 ].EnableScaling(true, true);
                buttons[ 2 ].SetDimmed(true);
            }
        }

        // In compare mode, button 3 equips the item, and it is dimmed with a level message when
        // the player's class status row rejects the item.
        if (isComparePopup)
        {
            GameDB.PC_Status playerStatusData;
            AbstractSingleton<GameDB>.Instance.GetData(myInfo.byClass, out playerStatusData, true);

            if (!moveItemTapButton)
            {
                if (!buttons[ 3 ].gameObject.activeSelf)
                    buttons[ 3 ].gameObject.SetActive(true);
            }

            // Button 3 is wired through its target and onClickFunction fields directly; this still
            // runs while the button is hidden, which only takes effect if it is shown again.
            buttons[ 3 ].target = this.gameObject;
            buttons[ 3 ].EnableScaling(true, true);
            buttons[ 3 ].onClickFunction = "TouchPutOnButton";
            buttonTitles[ 3 ].text = AbstractSingleton<GameDB>.Instance.GetText(1300);

            if (!itemForButtonSet.IsAvailableByPlayerStatus(ref playerStatusData))
            {
                buttons[ 3 ].target = this.gameObject;
                buttons[ 3 ].onClickFunction = "ShowMessageLowUserLevel";
                buttons[ 3 ].EnableScaling(true, true);
                buttons[ 3 ].SetDimmed(true);
            }
        }
        else
        {
            // Outside compare mode, button 3 closes the popup, except for parts, where it is
            // dimmed and shows a not-available message.
            if (!moveItemTapButton)
            {
                if (!buttons[ 3 ].gameObject.activeSelf)
                    buttons[ 3 ].gameObject.SetActive(true);
            }

            buttons[ 3 ].target = this.gameObject;
            buttons[ 3 ].EnableScaling(true, true);
            buttons[ 3 ].onClickFunction = "TouchClose";
            buttonTitles[ 3 ].text = AbstractSingleton<GameDB>.Instance.GetText(1376);

            if (itemForButtonSet.I_Type1 == (int)GameDB.ITEM_TYPE_1.PART)
            {
                buttons[ 3 ].target = this.gameObject;
                buttons[ 3 ].onClickFunction = "ShowMessageNotAvailable";
                buttons[ 3 ].EnableScaling(true, true);
                buttons[ 3 ].SetDimmed(true);
            }
        }
    }
    
    /// <summary>
    /// Each ShowMessage* handler below is a click target given by name in SetButtons; it shows one
    /// GameDB text in a message box at TOP_CENTER.
    /// </summary>
    public void ShowMessageLowPartLevel(GameObject sender)
    {
        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(554), false, CommonGUIControl.MessageBox.TOP_CENTER, null);
    }

    public void ShowMessageLowUserLevel(GameObject sender)
    {
        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(555), false, CommonGUIControl.MessageBox.TOP_CENTER, null);
    }

    public void ShowMessageNotAvailable(GameObject sender)
    {
        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(1258), false, CommonGUIControl.MessageBox.TOP_CENTER, null);
    }

    public void ShowMessageNoUpgradeDoctor(GameObject sender)
    {
        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(1948), false, CommonGUIControl.MessageBox.TOP_CENTER, null);
    }

    public void ShowMessageCanNotUpgrade(GameObject sender)
    {
        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(2229), false, CommonGUIControl.MessageBox.TOP_CENTER, null);
    }

    public void ShowMessageNoPromotionDoctor(GameObject sender)
    {
        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(1903), false, CommonGUIControl.MessageBox.TOP_CENTER, null);
    }

    public void ShowMessageMaxGrade(GameObject sender)
    {
        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(1810), false, CommonGUIControl.MessageBox.TOP_CENTER, null);
    }

    public void ShowMessageCanNotPromotion(GameObject sender)
    {
        // The number 5 formatted into this text is the same grade threshold SetButtons uses to
        // choose between this message and ShowMessageMaxGrade.
        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(string.Format(AbstractSingleton<GameDB>.Instance.GetText(1578), 5), false, CommonGUIControl.MessageBox.TOP_CENTER, null);
    }

    public void ShowMessageNoSmeltDoctor(GameObject sender)
    {
        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(1947), false, CommonGUIControl.MessageBox.TOP_CENTER, null);
    }

    public void ShowMessageNoGachaDoctor(GameObject sender)
    {
        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(1946), false, CommonGUIControl.MessageBox.TOP_CENTER, null);
    }

    public void ShowMessageCanNotSell(GameObject sender)
    {
        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(2288), false, CommonGUIControl.MessageBox.TOP_CENTER, null);
    }

    public void ShowMessageCanNotTakeOff(GameObject sender)
    {
        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(2231), false, CommonGUIControl.MessageBox.TOP_CENTER, null);
    }
    
    public void ShowMessageCanNotSmelt(GameObject sender)
    {
        // Looks up the ENHANCE doctor again, through a local that hides the field of the same
        // name, to report the highest grade it accepts for the current item's grade.
        Player myInfo = Network.Instance.GetMyInfo();
        int doctorID = myInfo.GetDoctorID((int)Player.DOCTOR_TYPE.ENHANCE);

        GameDB.Plasma_Doctor plasmaDoctorInfo;
        bool isDoctorInfo = AbstractSingleton<GameDB>.Instance.GetData(doctorID, out plasmaDoctorInfo);

        int gradeOfEquipableItem = plasmaDoctorInfo.GetGradeAvailableUpTo(currentItemData.I_Grade);
        string message = string.Format(AbstractSingleton<GameDB>.Instance.GetText(2289), gradeOfEquipableItem);

        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(message, false, CommonGUIControl.MessageBox.TOP_CENTER, null);
    }

    public void ShowMessageCanNotGacha(GameObject sender)
    {
        // Same as the smelt message, but for the EXCHANGE doctor and its own text.
        Player myInfo = Network.Instance.GetMyInfo();
        int doctorID = myInfo.GetDoctorID((int)Player.DOCTOR_TYPE.EXCHANGE);

        GameDB.Plasma_Doctor plasmaDoctorInfo;
        bool isDoctorInfo = AbstractSingleton<GameDB>.Instance.GetData(doctorID, out plasmaDoctorInfo);

        int gradeOfEquipableItem = plasmaDoctorInfo.GetGradeAvailableUpTo(currentItemData.I_Grade);
        string message = string.Format(AbstractSingleton<GameDB>.Instance.GetText(3163), gradeOfEquipableItem);

        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(message, false, CommonGUIControl.MessageBox.TOP_CENTER, null);
    }

    /// <summary>
    /// Opens the plasma enhance UI through the lobby when one exists, otherwise through
    /// MainManager, passing the doctorID chosen by SetButtons and the live item.
    /// </summary>
    public void TouchSmelt(GameObject sender)
    {
        LobbyUIControl lobbyUI = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
        if (null != lobbyUI)
        {
            lobbyUI.EnterPlasmaEnhanceUI(true, doctorID, equipmentItem);
        }
        else
        {
            AbstractSingleton<MainManager>.Instance.EnterPlasmaEnhanceUI(doctorID, equipmentItem);
        }
    }

    public void TouchGacha(GameObject sender)
    {
        LobbyUIControl lobbyUI = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
        if (null != lobbyUI)
        {
            // The first flag is true for smelt and exchange and false for upgrade and promotion;
            // the trailing true marks exchange here and promotion below.
            lobbyUI.EnterPlasmaEnhanceUI(true, doctorID, equipmentItem, true);
        }
        else
        {
            // The MainManager fallback for exchange and upgrade passes no trailing flag; only
            // promotion passes one.
            AbstractSingleton<MainManager>.Instance.EnterPlasmaEnhanceUI(doctorID, equipmentItem);
        }
    }

    public void TouchUpgrade(GameObject sender)
    {
        LobbyUIControl lobbyUI = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
        if (null != lobbyUI)
        {
            lobbyUI.EnterPlasmaEnhanceUI(false, doctorID, equipmentItem);
        }
        else
        {
            AbstractSingleton<MainManager>.Instance.EnterPlasmaEnhanceUI(doctorID, equipmentItem);
        }
    }

    public void TouchPromotion(GameObject sender)
    {
        LobbyUIControl lobbyUI = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
        if (null != lobbyUI)
        {
            lobbyUI.EnterPlasmaEnhanceUI(false, doctorID, equipmentItem, true);
        }
        else
        {
            AbstractSingleton<MainManager>.Instance.EnterPlasmaEnhanceUI(doctorID, equipmentItem, true);
        }
    }

    public void TouchTakeOffButton(GameObject sender)
    {
        // Take-off sends the same equip request used for putting items on, then plays the unequip
        // sound and closes through the inventory UI.
        Network.Instance.SendItemEquip(equipmentItem); // to take off

        AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_UNEQUIP, 1.0f, Sound.CROSS_FADE_TIME_FOR_EFFECT);

        AbstractGlobalInstance<InventoryUIControl>.GetGlobalInstance().TouchEquipmentDetailCloseButton(closeButton.gameObject);
    }

    public void TouchPutOnButton(GameObject sender)
    {
        // Parts of type EQUIP or RELATED are fitted into the item in the armor slot, using I_Type2
        // minus one as the part position, and the popup stays open in compare mode.
        if(currentItemData.I_Type2 == (int)GameDB.ITEM_TYPE_2.EQUIP || currentItemData.I_Type2 == ( int )GameDB.ITEM_TYPE_2.RELATED)
        {
            Player myInfo = Network.Instance.GetMyInfo();
            CommonItem armorItem = AbstractGlobalInstance<InventoryUIControl>.GetGlobalInstance().equipmentItemSlot[ ( int )ItemConstants.PC_EQUIPMENT_POSITION.ARMOR ].GetCommonItem();

            byte robotWeaponSlot = armorItem.slot;

            Network.Instance.SendWeaponParts(robotWeaponSlot, equipmentItem.slot, (byte)(currentItemData.I_Type2-1));

            closeButton.name = "BackgroundButton-ComparePopup";
        }
        else
        {
            // Any other item is equipped directly, and the popup closes after the button name is
            // set back to the non-compare value.
            Network.Instance.SendItemEquip(equipmentItem);

            closeButton.name = "BackgroundButton";
            AbstractGlobalInstance<InventoryUIControl>.GetGlobalInstance().TouchEquipmentDetailCloseButton(closeButton.gameObject);
        }
        
        // Both paths play the equip sound and ask the inventory UI to refresh its item popup.
        AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_EQUIP, 1.0f, Sound.CROSS_FADE_TIME_FOR_EFFECT);
        AbstractGlobalInstance<InventoryUIControl>.GetGlobalInstance().ItemPopupRefresh();
    }

    public void TouchSellButton(GameObject sender)
    {
        // The sale price is the unit price times the count, with a count of at least 1. For
        // example, price 50 gives 50 for count 0 or 1 and 150 for count 3.
        string colorCodedItemName = currentItemData.GetItemNameColor(true);
        string colorCodedMoney = CONSTANTS.ITEM_SELL_COLOR_CODE + string.Format(AbstractSingleton<GameDB>.Instance.GetText(2432), currentItemData.I_Price * Mathf.Max(1, (int)equipmentItem.count)) + CONSTANTS.COLOR_CODE_END;

        string popupMessage = AbstractSingleton<GameDB>.Instance.GetText(2644);

        // The confirm popup calls ItemSellConfirm on this GameObject by name, passing the user's
        // choice.
        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(AbstractSingleton<GameDB>.Instance.GetText(2287), string.Format(popupMessage, colorCodedItemName, colorCodedMoney), true, this.gameObject, "ItemSellConfirm", UIWidget.Pivot.Left, string.Empty, string.Empty, null, false);
    }

    /// <summary>
    /// Only a confirmed sale sends a one-item list and closes the popup; a cancel does nothing.
    /// </summary>
    public void ItemSellConfirm(bool result)
    {
        if(result)
        {
            List<CommonItem> sellingList = new List<CommonItem>();
            sellingList.Add(equipmentItem);

            Network.Instance.SendItemSell(sellingList);

            AbstractGlobalInstance<InventoryUIControl>.GetGlobalInstance().TouchEquipmentDetailCloseButton(closeButton.gameObject);
        }
    }

    /// <summary>
    /// Forwards a background touch to the close button as if it had been pressed.
    /// </summary>
    public void TouchBackground(GameObject sender)
    {
        closeButton.SendTouched();
    }

    /// <summary>
    /// Turns base and enhanced DPS into rounded min and max attack values through the same
    /// Parameter helpers, then orders the two gains. For example, gains of 5 on the minimum and 3
    /// on the maximum return diffMin 3 and diffMax 5.
    /// </summary>
    public static void CalcAttackPower(
        ref GameDB.ItemOption originalOptionData,
        ref GameDB.ItemOption optionData,
        out int min, out int max,
        out int minO, out int maxO,
        out int diffMin, out int diffMax
        )
    {
        minO = Mathf.RoundToInt(Parameter.ItemDPSOrDefenceMinValue(CONSTANTS.ITEM_PARAMETER_ONE, originalOptionData.WpnDPS, CONSTANTS.ITEM_PARAMETER_ONE));
        maxO = Mathf.RoundToInt(Parameter.ItemDPSOrDefenceMaxValue(CONSTANTS.ITEM_PARAMETER_ONE, originalOptionData.WpnDPS, CONSTANTS.ITEM_PARAMETER_ONE));

        min = Mathf.RoundToInt(Parameter.ItemDPSOrDefenceMinValue(CONSTANTS.ITEM_PARAMETER_ONE, optionData.WpnDPS, CONSTANTS.ITEM_PARAMETER_ONE));
        max = Mathf.RoundToInt(Parameter.ItemDPSOrDefenceMaxValue(CONSTANTS.ITEM_PARAMETER_ONE, optionData.WpnDPS, CONSTANTS.ITEM_PARAMETER_ONE));

        int diffMinResult = min - minO;
        int diffMaxResult = max - maxO;

        diffMin = Mathf.Min(diffMinResult, diffMaxResult);
        diffMax = Mathf.Max(diffMinResult, diffMaxResult);
    }

    /// <summary>
    /// Both values are rounded up before subtracting. For example, 10.2 final and 9.5 base give 11
    /// and 10, so the gain is 1.
    /// </summary>
    public static void CalcDefence(
        ref GameDB.ItemOption originalOptionData,
        ref GameDB.ItemOption optionData,
        out int finalDefence,
        out int originalDefence,
        out int enchantAddDefense
        )
    {
        finalDefence = Mathf.CeilToInt(optionData.AddDefense );
        originalDefence = Mathf.CeilToInt(originalOptionData.AddDefense );
        enchantAddDefense = finalDefence - originalDefence;
    }

    /// <summary>
    /// Max HP is an integer field, so the gain is the plain difference of the two rows.
    /// </summary>
    public static void CalcMaxHP(
        ref GameDB.ItemOption originalOptionData,
        ref GameDB.ItemOption optionData,
        out int finalValue,
        out int originalValue,
        out int enchantAddValue
        )
    {
        finalValue = optionData.AddMaxHP;
        originalValue = originalOptionData.AddMaxHP;
        enchantAddValue = finalValue - originalValue;
    }

    /// <summary>
    /// A part with ID 0 is ignored, so an empty slot does nothing.
    /// </summary>
    public void UnEquipPart(GameDB.Items itemData)
    {
        if (itemData.ID == 0)
        {
            return;
        }

        // The part is moved out of the stored item's slot back to INVENTORY.INVENTORY at position
        // I_Type2 minus one, and the popup is redrawn at once through RefreshPopup.
        byte robotWeaponSlot = equipmentItem.slot;
        Network.Instance.SendWeaponParts(robotWeaponSlot, ( byte )INVENTORY.INVENTORY, ( byte )(itemData.I_Type2 - 1 ));

        // 창 다시 고침
        RefreshPopup();

        AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_UNEQUIP, 1.0f, Sound.CROSS_FADE_TIME_FOR_EFFECT);
    }

    /// <summary>
    /// Touches the part icon for un equip.
    /// Event Receiver
    /// </summary>
    /// <param name="sender">Sender.</param>
    public void TouchPartIconForUnEquip(GameObject sender)
    {
        // Parts of items that aren't the player's own can't be removed here.
        if( isMyItem == false )
        {
            return;
        }

        // The sender is a part panel's item slot, whose table row names the part to remove.
        GameDB.Items partItemData = sender.GetComponent<CommonUIItemSlot>().GetItemTable();
        UnEquipPart(partItemData);
    }

    /// <summary>
    /// The remove button's GameObject name holds the part ID that the panel's SetData wrote; a name
    /// that doesn't parse, or an unknown ID, does nothing.
    /// </summary>
    public void TouchRemovePartBtn(GameObject sender)
    {
        int itemID;
        if(int.TryParse(sender.name, out itemID))
        {
            GameDB.Items itemData;
            if(AbstractSingleton<GameDB>.Instance.GetData(itemID, out itemData, true))
            {
                UnEquipPart(itemData);
            }
        }
    }

    /// <summary>
    /// These two positions must be set before TransitionPopupUI is used, or the root moves to the
    /// zero vector.
    /// </summary>
    public void SetTransitionPos(Vector3 showPos, Vector3 hidePos)
    {
        tweenOriginPosition = showPos;
        tweenMovePosition = hidePos;
    }

    /// <summary>
    /// Transition Popup UI
    /// </summary>
    /// <param name="show">Show of Hide</param>
    /// <param name="endMovingCallback">Callback after end moving.</param>
    public void TransitionPopupUI(bool show, CallbackHandler endMovingCallback = null)
    {
        // Places the root directly at the target position and then sends the matching end message
        // to this GameObject. SendMessage calls it on the spot, so the callback fires before this
        // method returns.
        this.tweenPosition.enabled = true;
        this.endMovingCallback = endMovingCallback;

        isVisible = show;

        this.transform.localPosition = show ? tweenOriginPosition : tweenMovePosition;
        this.gameObject.SendMessage(( show ) ? "EndMovingRootUIForShow" : "EndMovingRootUIForHide");
    }

    /// <summary>
    /// Ends the moving root UI for show.
    /// </summary>
    public void EndMovingRootUIForShow()
    {
        if (endMovingCallback != null)
            endMovingCallback.Callback(this.gameObject);
    }

    /// <summary>
    /// Ends the moving root UI for hide.
    /// </summary>
    public void EndMovingRootUIForHide()
    {
        // Hiding clears the description and name labels, runs the callback, then parks the root at
        // UI_HIDE_POS.
        enhanceDescLabel.text = string.Empty;
        itemLevelLabel.text = string.Empty;

        if (endMovingCallback != null)
            endMovingCallback.Callback(this.gameObject);

        RightHidePopupUI();
    }

    /// <summary>
    /// Is Shown ...
    /// </summary>
    /// <returns><c>true</c> Shown is <c>false</c> Hided.</returns>
    public bool IsShown()
    {
        // Reflects the last TransitionPopupUI call, not the actual on-screen position.
        return isVisible;
    }

    /// <summary>
    /// Only Set Position.
    /// </summary>
    public void RightHidePopupUI()
    {
        // Always UI_HIDE_POS, no matter what hide position SetTransitionPos stored.
        transform.localPosition = InGameUIControl.UI_HIDE_POS;
    }

    /// <summary>
    /// One part panel made of an info block, a guide label, option labels, its own item slot and a
    /// remove button. It is a struct whose fields hold references to scene objects, and the popup
    /// calls it through its fields.
    /// </summary>
    private struct ItemPartInformalUIControl
    {
        public GameObject itemInfo;
        public UISprite gradeIcon;
        public UILabel nameLabel;
        public UILabel positionLabel;
        public UILabel[] partOptionLabels;

        public CommonUIItemSlot itemSlot;

        public UILabel guideLabel;

        public GameObject removePartBtn;

        /// <summary>
        /// Every widget is found under the panel's ItemInfo child, except the guide label, which
        /// sits directly under the given parent.
        /// </summary>
        public ItemPartInformalUIControl(Transform parent, GameObject itemSlotPrefab, string guideLabelText)
        {
            Transform informListRoot = parent.FindChild("ItemInfo");
            itemInfo = informListRoot.gameObject;
            gradeIcon = informListRoot.FindChild("GraidIcon").GetComponent<UISprite>();
            nameLabel = informListRoot.FindChild("GraidLabel").GetComponent<UILabel>();
            positionLabel = informListRoot.FindChild("PositionDesc").GetComponent<UILabel>();
            guideLabel = parent.FindChild("InformalLabel").GetComponent<UILabel>();
            guideLabel.text = guideLabelText;
            partOptionLabels = new UILabel[PlasmaSmeltUIControl.AVAILABLE_PART_OPTION_COUNT];
            Transform labelParent = informListRoot.FindChild("PartInformalUI");
            for (int i = 0; i < partOptionLabels.Length; ++ i)
            {
                partOptionLabels[ i ] = labelParent.FindChild(i.ToString()).GetComponent<UILabel>();
            }

            GameObject clone = GameObject.Instantiate(itemSlotPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            clone.transform.parent = informListRoot.FindChild("ItemSlotDummy");
            clone.transform.localPosition = Vector3.zero;
            clone.transform.localScale = Vector3.one;

            itemSlot = clone.GetComponent<CommonUIItemSlot>();

            GameObject removeBtn = informListRoot.FindChild("RemovePartBtn").gameObject;
            removePartBtn = removeBtn;
        }

        /// <summary>
        /// Returns the panel to its empty state: option labels hidden, slot emptied, info hidden,
        /// guide shown and remove button hidden. The activeSelf checks skip SetActive calls that
        /// would change nothing.
        /// </summary>
        public void Reset()
        {
            foreach (var label in partOptionLabels)
            {
                if (label.gameObject.activeSelf)
                    label.gameObject.SetActive(false);
            }

            itemSlot.SetEmptyItemSlot(false, false, string.Empty);

            if (itemInfo.activeSelf)
                itemInfo.SetActive(false);

            if (!guideLabel.gameObject.activeSelf)
                guideLabel.gameObject.SetActive(true);

            if (removePartBtn.activeSelf)
                removePartBtn.SetActive(false);
        }

        /// <summary>
        /// Showing a part swaps the guide label for the info block. If the table lookup fails, the
        /// name and grade widgets keep their previous values.
        /// </summary>
        public void SetData(CommonItem item, string[] optionString, GameObject eventReceiver)
        {
            itemInfo.SetActive(true);
            guideLabel.gameObject.SetActive(false);

            GameDB.Items partItemData;
            if(AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out partItemData, true))
            {
                int gradeIndex = Mathf.Min(CONSTANTS.ITEM_GRADE_COLOR.Length - 1, Mathf.Max(0, partItemData.I_Grade));

                positionLabel.text = string.Empty;
                nameLabel.text = AbstractSingleton<GameDB>.Instance.GetText(partItemData.ItemNameID);
                nameLabel.color = CONSTANTS.ITEM_GRADE_COLOR[ gradeIndex ];
                gradeIcon.spriteName = CONSTANTS.ITEM_GRADE_ICON[ gradeIndex ];
            }

            int partOptionIndex = 0;
            // Null or empty option strings are skipped and the rest are packed from label 0. For
            // example, ["A", null, null] fills only label 0.
            foreach(string option in optionString)
            {
                if(string.IsNullOrEmpty(option) == false)
                {
                    partOptionLabels[ partOptionIndex ].gameObject.SetActive(true);
                    partOptionLabels[ partOptionIndex ].text = option;
                    partOptionIndex ++;
                }
            }

            itemSlot.SetItemSlot(item, 
                true, 
                false,
                true, 
                true, 
                false
                );

            // A click on the part icon calls TouchPartIconForUnEquip on the popup that was passed
            // in as the receiver.
            itemSlot.SetOnClickFunction(eventReceiver, "TouchPartIconForUnEquip", true); // 파츠 장비 해제

            removePartBtn.SetActive(true);
            // The part ID is stored in the button's name for TouchRemovePartBtn to parse.
            removePartBtn.name = partItemData.ID.ToString();
        }
    }
}
