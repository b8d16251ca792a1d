/*
 * A Unity NGUI slot widget that shows one entry in an item grid: a game item, a partner, a
 * currency amount, or an empty or "add" slot. Awake finds the child objects by path and caches
 * them, and most setters begin with ClearSlot, which blanks those children before new sprites,
 * labels and markers are filled in. SetItemSlot for a CommonItem looks up its table row in GameDB
 * and hands it to the table overload for background, icon, count and comparison text. It then adds
 * rank, count, an option or lock marker, and part icons. The static GetCompareItemAttackValue and
 * GetItemValue_Atk rate a table item's combat value against what the player has equipped in the
 * same slot.
 */
using UnityEngine;
using System;
using System.Linq;

public class CommonUIItemSlot : MonoBehaviour
{
    private const string PARTNER_SLOT_BG = "gui_partner_btn_slot";
    private const string ITEM_BG_DEFAULT = "gui_common_item_bg_00";
    private const string ITEM_BG_EMPTY = "gui_common_item_bg_00";
    private const string PARTNER_SLOT_EMPTY = "gui_partner_btn_slot";
    private const string EQUIP_ICON_EQUIP = "gui_item_icon_equip";
    private const string EQUIP_ICON_HIGH = "gui_item_icon_high";
    private const string EQUIP_ICON_LOW = "gui_item_icon_low";
    private const string EQUIP_ICON_SAME = "gui_item_icon_same";
    private const string EQUIP_ICON_FIRE = "gui_item_icon_fire";
    private const string EQUIP_ICON_ICE = "gui_item_icon_ice";
    private const string EQUIP_ICON_POISON = "gui_item_icon_poison";
    private const string EQUIP_ICON_ELECTRIC = "gui_item_icon_electric";
    private const string EQUIP_ICON_DARK = "gui_item_icon_dark";
    private const string LOOT_ICON_GOLD = "Item_Icon_gold";
    private const string LOOT_ICON_PLASMA = "Item_Icon_plasma";
    private const string LOOT_ICON_TICKET = "Item_Icon_ticket";
    private const string LOOT_ICON_GEM = "Item_Icon_gem";
    private const string LOOT_ICON_HEART = "Item_Icon_heart";
    private const string AMOUNT_FORMAT = "[ffffff]x[-][FBC400]{0}[-]";
    /// <summary>
    /// Three-section numeric pattern: positives get grouped thousands (12345 becomes "12,345"),
    /// while negatives and zero print "0"; SetSprite uses the same literal.
    /// </summary>
    private const string COUNT_FORMAT = "###,###;0;0";

    /// <summary>
    /// Indexed by the clamped grade rank in the table SetItemSlot, only when _isJobiconView is
    /// true, to set next_icon.
    /// </summary>
    public readonly string[] CHARACTER_BACKGROUND = new string[]
    {
        "gui_partner_btn_slot",
        "gui_common_item_bg_00",
        "gui_common_item_bg_01",
        "gui_common_item_bg_02",
        "gui_common_item_bg_03"
    };

    /// <summary>
    /// Indexed by a part item's I_Grade in the CommonItem SetItemSlot to pick the ticket_spr or
    /// skill_spr sprite; it has five entries, for indexes 0 to 4.
    /// </summary>
    public readonly string[] EQUIP_TYPE_ICON = new string[]
    {
        "gui_item_icon_equip",
        "gui_item_icon_high",
        "gui_item_icon_low",
        "gui_item_icon_same",
        "gui_item_icon_fire"
    };

    GameObject bg_grp;
    /// <summary>
    /// The "lock_sprite" child, shown or hidden only through ShowSelectionMart and hidden by
    /// ClearSlot.
    /// </summary>
    GameObject select_mark;
    /// <summary>
    /// The "equip_lock_sprite" child; SetBGtext and SetSprite show it whenever they put text on the
    /// slot and hide it when the text is cleared.
    /// </summary>
    GameObject lock_mart;
    UISprite bg_spr;
    UISprite etc_spr;
    UILabel partner_level;
    UISprite job_spr;
    UILabel slot_level;
    /// <summary>
    /// Label for the item rank; it lives under amount_grp, so SetItemSlotLevel activates both for
    /// the number to appear.
    /// </summary>
    UILabel grade_spr;
    UILabel only_amount;
    GameObject amount_grp;
    UISprite ticket_spr;
    UISprite skill_spr;
    UILabel skill_level;
    UILabel level;
    UISprite next_icon;
    /// <summary>
    /// Set true only by SetEmptyItemSlot when asked for an add slot; ClearSlot resets it to false.
    /// </summary>
    public bool isAddSlot;
    /// <summary>
    /// Written by the table SetItemSlot and read afterwards by the CommonItem overload when it
    /// calls SetBGtext a second time, so the two must run in that order.
    /// </summary>
    Color desireTextColor = Color.white;
    string levelString = string.Empty;
    /// <summary>
    /// Cached in Awake if present on the object; otherwise SetOnClickFunction adds it on first use.
    /// </summary>
    UI_TweenScaleButton tween_btn = null;

    /// <summary>
    /// Stored by the CommonItem SetItemSlot before the table overload runs, so that overload's
    /// comparison uses this item's rank. Only SetEmptyItemSlot resets it; ClearSlot leaves it as it
    /// is.
    /// </summary>
    private CommonItem item = null;
    GameDB.Items item_table;

    UISprite bg_sprite;
    /// <summary>
    /// Set by SetPartnerInfo and zeroed by ClearSlot.
    /// </summary>
    public int partnerID;


    /// <summary>
    /// Every path below must exist in the slot prefab: a missing child makes FindChild return null,
    /// and the chained .gameObject or GetComponent call then throws.
    /// </summary>
    void Awake()
    {
        bg_grp = transform.FindChild("bg_none").gameObject;
        bg_sprite = bg_grp.GetComponent<UISprite>();
        select_mark = transform.FindChild("lock_sprite").gameObject;
        lock_mart = transform.FindChild("equip_lock_sprite").gameObject;
        bg_spr = transform.FindChild("item_bg_sprite").GetComponent<UISprite>();
        etc_spr = transform.FindChild("item_icon_sprite").GetComponent<UISprite>();
        partner_level = transform.FindChild("slot_icon_spr/text_slot_level1_label").GetComponent<UILabel>();
        job_spr = transform.FindChild("text_level_spr").GetComponent<UISprite>();
        slot_level = transform.FindChild("text_slot_level_label").GetComponent<UILabel>();
        grade_spr = transform.FindChild("grade_sprite/num1_label").GetComponent<UILabel>();
        only_amount = transform.FindChild("amount_label").GetComponent<UILabel>();
        amount_grp = transform.FindChild("grade_sprite").gameObject;
        ticket_spr = transform.FindChild("ticket_type_sprite").GetComponent<UISprite>();
        skill_spr = transform.FindChild("skill_icon_sprite").GetComponent<UISprite>();
        skill_level = transform.FindChild("text_skill_level_label").GetComponent<UILabel>();

        level = transform.FindChild("lv_bg/text_level").GetComponent<UILabel>();

        tween_btn = gameObject.GetComponent<UI_TweenScaleButton>();

        next_icon = transform.FindChild("next_icon_sprite").GetComponent<UISprite>();
    }

    /// <summary>
    /// Routes clicks to receiver's method through a UI_TweenScaleButton; isScalingBtn decides
    /// whether the tap scale animation plays.
    /// </summary>
    public void SetOnClickFunction(GameObject receiver, string functionName, bool isScalingBtn = true)
    {
        // A slot whose prefab has no button gets one here, so click handling works on any slot.
        if (null == tween_btn)
        {
            tween_btn = base.gameObject.AddComponent<UI_TweenScaleButton>();
        }

        // The button may have been disabled elsewhere; it is re-enabled so the new handler fires.
        if (!tween_btn.enabled)
        {
            tween_btn.enabled = true;
        }

        tween_btn.SetOnClickFunction(receiver, functionName);
        tween_btn.EnableScaling(isScalingBtn);
    }

    // 빈 슬롯 설정 (가방에 추가만 가능한 슬롯이면 isAddSlot을 true로)
    public void SetEmptyItemSlot(bool isSelected = false, bool isAddSlot = false, string text = "")
    {
        this.item = null;

        // An ID of -1 marks the stored table row as empty for callers of GetItemTable.
        item_table.ID = -1;

        // 초기화 먼저 시행
        ClearSlot(isSelected);

        // Without isAddSlot the slot stays cleared, with bg_grp shown only if isSelected.
        if (isAddSlot)
        {
            // Assigned after ClearSlot because ClearSlot resets isAddSlot to false.
            this.isAddSlot = isAddSlot;
            bg_grp.SetActive(true);
            bg_sprite.spriteName = "gui_common_btn_add";

            // An empty or null text falls back to GameDB text 203.
            skill_level.text = (String.IsNullOrEmpty(text)) ? GameDB.Instance.GetText(203) : text;
        }
    }

    /// <summary>
    /// Puts every cached child back to a blank state, with each access null-checked; the activeSelf
    /// and text checks skip SetActive or assignments that would change nothing. It does not touch
    /// ticket_spr, skill_spr, the sprite colors, item or item_table, so those carry over between
    /// setters unless a caller resets them.
    /// </summary>
    void ClearSlot(bool isSelected = false)
    {
        // 하단 클리어
        {
            if (null != bg_grp)
            {
                if (bg_grp.activeSelf != isSelected)
                {
                    bg_grp.SetActive(isSelected);
                }
            }
            if (null != bg_sprite)
            {
                if (bg_sprite.spriteName != "gui_common_btn_slot")
                {
                    // Undoes the "gui_common_btn_add" sprite that an add slot or _isAddSlotBg puts
                    // on bg_sprite.
                    bg_sprite.spriteName = "gui_common_btn_slot";
                }
            }
            if (null != skill_level)
            {
                skill_level.text = string.Empty;
            }
            if (null != bg_spr)
            {
                bg_spr.spriteName = string.Empty;
            }
            if (null != etc_spr)
            {
                etc_spr.spriteName = string.Empty;
            }
            if (null != select_mark)
            {
                if (select_mark.activeSelf)
                {
                    select_mark.SetActive(false);
                }
            }
            if (null != lock_mart)
            {
                if (lock_mart.activeSelf)
                {
                    lock_mart.SetActive(false);
                }
            }
            if (null != partner_level)
            {
                if (partner_level.text != string.Empty)
                {
                    partner_level.text = string.Empty;
                }
            }
            if (null != grade_spr)
            {
                if (grade_spr.gameObject.activeSelf)
                {
                    grade_spr.gameObject.SetActive(false);
                }
            }
            if (null != slot_level)
            {
                if (slot_level.gameObject.activeSelf)
                {
                    slot_level.gameObject.SetActive(false);
                }
            }
            if (null != job_spr)
            {
                job_spr.spriteName = string.Empty;
            }
            if (null != amount_grp)
            {
                if (amount_grp.activeSelf)
                {
                    amount_grp.SetActive(false);
                }
            }
            if (null != only_amount)
            {
                if (only_amount.text != string.Empty)
                {
                    only_amount.text = string.Empty;
                }
            }
            isAddSlot = false;
            if (null != level)
            {
                if (level.gameObject.activeSelf)
                {
                    level.gameObject.SetActive(false);
                }
            }
            if (null != next_icon)
            {
                next_icon.spriteName = string.Empty;
            }
        }

        partnerID = 0;
    }    

    /// <summary>
    /// Shows bgText in one of two labels and uses LevelText as the sprite name for job_spr. With no
    /// LevelText the text goes to only_amount in textcolor; with one it goes to partner_level
    /// instead. An empty bgText hides everything, the sprite included.
    /// </summary>
    public void SetBGtext(string bgText, Color textcolor, string LevelText)
    {
        if (string.IsNullOrEmpty(bgText))
        {
            this.lock_mart.SetActive(false);
            this.only_amount.text = string.Empty;
            this.partner_level.text = string.Empty;
            this.job_spr.spriteName = string.Empty;
            return;
        }

        this.lock_mart.SetActive(true);
        // Set before the branch so an empty LevelText also clears any earlier sprite.
        this.job_spr.spriteName = LevelText;

        if (string.IsNullOrEmpty(LevelText))
        {
            this.only_amount.text = bgText;
            this.only_amount.color = textcolor;
            this.partner_level.text = string.Empty;
        }
        else
        {
            this.only_amount.text = string.Empty;
            this.partner_level.text = bgText;
            this.partner_level.color = textcolor;
        }
    }   

    // 아이템 정보 설정
    public void SetItemSlot(CommonItem _item, bool isSelected = false, bool isEquipItem = false, bool isLock = true, bool isViewZeroCount = false, bool isAddSlotBg = false)
    {
        // A null item or an id missing from GameDB both end as a plain empty slot;
        // SetEmptyItemSlot also sets item back to null.
        if (_item == null)
        {
            SetEmptyItemSlot(isSelected, false, string.Empty);
            return;
        }

        this.item = _item;
        
        GameDB.Items itemTable;
        if (!GameDB.Instance.GetData(item.itemid, out itemTable))
        {
            SetEmptyItemSlot(isSelected, false, string.Empty);
            return;
        }

        // 아이템 세팅
        SetItemSlot(itemTable, isSelected, _item.count, isEquipItem, isLock, isViewZeroCount, isAddSlotBg, false);

        // 레벨 있을때 > 아이템 레벨
        SetItemSlotLevel(_item.rank);

        //수량 있을 때 > 아이템 수량
        SetItemSlotCount(_item.count);

        // 하단 텍스트 UI 표시
        string itemOptionString = string.Empty;

        // For option-bearing items, the first entry of option arrays 1, 2 and 3 is checked in that
        // order. The first nonzero option id whose option index maps to a known loot tag sets the
        // marker; an unmapped one returns empty, and the next array is tried.
        if (itemTable.I_Type1 == GameDB.Item.TYPE1_ITEM && itemTable.I_OptionID != 0)
        {
            if (string.IsNullOrEmpty(itemOptionString) && _item.part_option1_id.Length > 0 && _item.part_option1_id[0] != 0)
            {
                itemOptionString = GetTypeIconName(PlasmaSmeltUIControl.GetOptionIdxByOptionId(_item.part_option1_id[0]));
            }

            if (string.IsNullOrEmpty(itemOptionString) && _item.part_option2_id.Length > 0 && _item.part_option2_id[0] != 0)
            {
                itemOptionString = GetTypeIconName(PlasmaSmeltUIControl.GetOptionIdxByOptionId(_item.part_option2_id[0]));
            }

            if (string.IsNullOrEmpty(itemOptionString) && _item.part_option3_id.Length > 0 && _item.part_option3_id[0] != 0)
            {
                itemOptionString = GetTypeIconName(PlasmaSmeltUIControl.GetOptionIdxByOptionId(_item.part_option3_id[0]));
            }
        }
        else
        {
            // Other types get the lock marker only when isLock is true and the item sits in a real
            // equipment slot: below SLOT_MAX and not SLOT_NON_EQUIPMENT.
            if (isLock && _item.slot < ItemDataManager.SLOT_MAX && _item.slot != ItemDataManager.SLOT_NON_EQUIPMENT)
            {
                itemOptionString = CONSTANTS.LOCK_CN;
            }
            else
            {
                itemOptionString = string.Empty;
            }
        }
        // SetBGtext runs again only when there is a marker, with the levelString and color left by
        // the table overload. The marker becomes job_spr's sprite, so the text moves to
        // partner_level. If levelString is empty, SetBGtext hides everything, marker included.
        if (!string.IsNullOrEmpty(itemOptionString))
        {
            SetBGtext(levelString, desireTextColor, itemOptionString);
        }

        // 장비/보석일 경우 
        if (_item.part_id != null && _item.part_id.Length > 0)
        {
            // Each part id found in GameDB (failed lookups are skipped) sets a grade icon:
            // left-type parts set ticket_spr and right-type parts set skill_spr. A later part on
            // the same side overwrites an earlier one.
            for (int i = 0; i < _item.part_id.Length; ++i)
            {
                GameDB.Items itemdata;
                if (!GameDB.Instance.GetData(_item.part_id[i], out itemdata, false))
                {
                    continue;
                }

                string text = string.Empty;

                if (_item.part_option1_id.Length > i)
                    text = PlasmaSmeltUIControl.GetOptionNameString(_item.part_option1_id[i]);

                if (_item.part_option2_id.Length > i)
                    text = PlasmaSmeltUIControl.GetOptionNameString(_item.part_option2_id[i]);

                if (_item.part_option3_id.Length > i)
                    text = PlasmaSmeltUIControl.GetOptionNameString(_item.part_option3_id[i]);

                if (itemdata.I_Type2 == GameDB.Item.TYPE2_LEFT)
                {
                    ticket_spr.spriteName = EQUIP_TYPE_ICON[itemdata.I_Grade];
                }
                else if (itemdata.I_Type2 == GameDB.Item.TYPE2_RIGHT)
                {
                    skill_spr.spriteName = EQUIP_TYPE_ICON[itemdata.I_Grade];
                }
            }
        }
    }

    /// <summary>
    /// Maps a loot tag to its icon sprite; any other value returns an empty string, which
    /// SetItemSlot takes as "no marker".
    /// </summary>
    public string GetTypeIconName(int _lootParameter)
    {
        string str = string.Empty;
        switch (_lootParameter)
        {
            case HaveItemControl.TAG_LOOT_ATTACK_GOLD:
                {
                    str = "gui_icon_etc_loot_gold";
                }
                break;
            case HaveItemControl.TAG_LOOT_ATTACK_PLASMA:
                {
                    str = "gui_icon_etc_loot_plasma";
                }
                break;
            case HaveItemControl.TAG_LOOT_ATTACK_TICKET:
                {
                    str = "gui_icon_etc_loot_ticket";
                }
                break;
            case HaveItemControl.TAG_LOOT_ATTACK_GEM:
                {
                    str = "gui_icon_etc_loot_gem";
                }
                break;
            case HaveItemControl.TAG_LOOT_ATTACK_HEART:
                {
                    str = "gui_icon_etc_loot_heart";
                }
                break;
        }
        return str;
    }

    // 아이템 정보 설정
    public void SetItemSlot(
        GameDB.Items _Item,
        bool _isSelected = false,
        int _count = 0,
        bool _islock = true,
        bool _viewPower = true,
        bool _viewZeroCount = false,
        bool _isAddSlotBg = false,
        bool _isJobiconView = false)
    {
        BoxCollider boxCollider = GetComponent<BoxCollider>();
        // A missing or zero-sized BoxCollider is replaced by NGUI's widget collider, sized to the
        // widgets, so the slot can be clicked.
        if (null == boxCollider || boxCollider.size.Equals(Vector3.zero))
        {
            UnityEngine.BoxCollider collider = NGUITools.AddWidgetCollider(this.gameObject);
        }

        // Clearing hides bg_grp, and it is shown again below from _isSelected.
        ClearSlot(false);

        item_table = _Item;

        Player player = Network.Instance.GetMyInfo();

        // 추가버튼
        {
            this.bg_grp.SetActive(_isSelected);
            if (_isAddSlotBg)
            {
                this.bg_sprite.spriteName = "gui_common_btn_add";
            }

            // 배경 테두리
            int rank = Mathf.Min(CONSTANTS.ITEM_BACKGROUND.Length - 1, Mathf.Max(0, _Item.I_Grade));
            // The grade is clamped into CONSTANTS.ITEM_BACKGROUND: a grade of -1 uses index 0, and
            // a grade past the end uses the last entry.
            bg_spr.spriteName = CONSTANTS.ITEM_BACKGROUND[rank];
            
            // 아이콘
            etc_spr.spriteName = _Item.I_Icon;
            if (_isJobiconView)
            {
                next_icon.spriteName = CHARACTER_BACKGROUND[rank];
            }

            // _viewZeroCount decides whether a count of zero or less still shows its label.
            SetItemSlotCount(_count, _viewZeroCount);

            // 색깔 초기화
            desireTextColor = Color.white;

            // Level 텍스트
            levelString = (_Item.I_Level > 0) ? String.Format("[3F3E3E]Lv[-]{0}", _Item.I_Level.ToString()) : string.Empty;

            // 타입 텍스트
            if (_Item.I_Type1 == GameDB.Item.TYPE1_SCROLL)
            {
                // Scrolls replace the level text with their scroll type string.
                levelString = _Item.GetScrollTypeString();
                desireTextColor = Color.white;
            }
            else if (_Item.I_Type1 == GameDB.Item.TYPE1_ITEM)
            {
                // Non-equipment items show no text; equipment shows its stat range string.
                if (_Item.I_Slot_Type == ItemDataManager.SLOT_NON_EQUIPMENT)
                {
                    levelString = string.Empty;
                }
                else
                {
                    levelString = _Item.GetStatPercrntRangeString();
                }
                desireTextColor = Color.white;
            }

            // Power Up 텍스트
            string upText = string.Empty;
            // Skill types never get a comparison marker, and the comparison runs only when
            // _viewPower is true.
            if (_viewPower &&
                _Item.I_Type1 != GameDB.Item.TYPE1_SP_SKILL &&
                _Item.I_Type1 != GameDB.Item.TYPE1_ACTIVE_SKILL &&
                _Item.I_Type1 != GameDB.Item.TYPE1_PASSIVE_SKILL)
            {
                int mode = 0;
                // diff is this item's value at the stored item's rank minus the value of the
                // player's equipped item in the same slot type. For example, 120 against 100 gives
                // 20, so UP_TEXT is shown.
                int diff = GetCompareItemAttackValue(ref _Item, item, out mode);
                if (diff > 0)
                {
                    upText = CONSTANTS.UP_TEXT;
                }
                else if (diff < 0)
                {
                    upText = CONSTANTS.DOWN_TEXT;
                }
                else
                {
                    upText = CONSTANTS.EQUAL_TEXT;
                }
            }
            // upText goes in as the sprite name, so with a comparison the text lands in
            // partner_level; an empty levelString hides the marker too.
            this.SetBGtext(levelString, desireTextColor, upText);

            // amount_grp is hidden on both branches. Items also blank ticket_spr and skill_spr,
            // which ClearSlot leaves set; the CommonItem overload may then fill them from part
            // ids.
            if (_Item.I_Type1 == GameDB.Item.TYPE1_ITEM)
            {
                if (null != amount_grp)
                {
                    amount_grp.SetActive(false);
                }
                ticket_spr.spriteName = String.Empty;
                skill_spr.spriteName = String.Empty;
            }
            else
            {
                if (null != amount_grp)
                {
                    amount_grp.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Returns the target's value minus the value of whatever the player has equipped in the
    /// target's I_Slot_Type slot; _nMode receives the target's own value. A null _myItem means rank
    /// 0.
    /// </summary>
    public static int GetCompareItemAttackValue(ref GameDB.Items _targetItem, CommonItem _myItem, out int _nMode)
    {
        Player player = Network.Instance.GetMyInfo();

        int _myrank = 0;
        if (_myItem != null)
        {
            _myrank = _myItem.rank;
        }
        _nMode = GetItemValue_Atk(ref _targetItem, _myrank);

        int myValue = 0;

        GameDB.Items tItem_mine;
        CommonItem equip_item = player.GetItemBySlot((byte)_targetItem.I_Slot_Type);
        // With nothing equipped, an item id of 0, or a failed lookup, myValue stays 0 and the
        // result equals the target's own value.
        if (equip_item != null && equip_item.itemid != 0)
        {
            if (GameDB.Instance.GetData(equip_item.itemid, out tItem_mine))
            {
                myValue = GetItemValue_Atk(ref tItem_mine, equip_item.rank);
            }
        }

        return (_nMode - myValue);
    }

    /// <summary>
    /// Combat value of an item at a rank, or 0 when it is not an equip type or its option row is
    /// missing.
    /// </summary>
    public static int GetItemValue_Atk(
        ref GameDB.Items _item,
        int _rank = 0)
    {
        int nValue = 0;

        if (_item.IsEquipType()) // 전투력에 영향을 주는 아이템 타입일때만
        {
            GameDB.ItemOption option;
            if (GameDB.Instance.GetData(_item.I_OptionID, out option))
            {
                GameDB.ItemOption originOption = option;
                // originOption is taken before the rank bonus is applied to option, and the calc
                // helpers receive both.
                GameDB.Item_Enchant.ExecuteStatusBonusFormula(_rank, ref _item, ref option);

                // Weapon DPS takes priority and yields the max attack; after that, defense yields
                // the min defense, then max HP yields the min HP.
                if (option.WpnDPS > 0)
                {
                    int min;
                    int max;
                    int critical;
                    int criticalMin;
                    int criticalMax;
                    int definedAttack;

                    ItemDetailPopupUIControl.CalcAttackPower(ref originOption, ref option,
                        out min,
                        out max,
                        out critical,
                        out criticalMin,
                        out criticalMax,
                        out definedAttack);

                    nValue = max;
                }
                else if (option.AddDefense > 0)
                {
                    int min = 0;
                    int max = 0;
                    int definedAttack = 0;

                    ItemDetailPopupUIControl.CalcDefence(ref originOption, ref option,
                        out min,
                        out max,
                        out definedAttack);

                    nValue = min;
                }
                else if (option.AddMaxHP > 0)
                {
                    int min = 0;
                    int max = 0;
                    int definedAttack = 0;

                    ItemDetailPopupUIControl.CalcMaxHP(ref originOption, ref option,
                        out min,
                        out max,
                        out definedAttack);

                    nValue = min;
                }
            }
        }

        return nValue;
    }

    /// <summary>
    /// A rank of zero or less hides the label but leaves amount_grp as it is; a positive rank shows
    /// the group and the number.
    /// </summary>
    public void SetItemSlotLevel(int level)
    {
        if (level <= 0)
        {
            grade_spr.gameObject.SetActive(false);
        }
        else
        {
            if (null != amount_grp)
            {
                amount_grp.SetActive(true);
            }
            grade_spr.gameObject.SetActive(true);
            grade_spr.text = String.Format("{0}", level);
        }
    }

    /// <summary>
    /// A count of 5 shows "5"; a count of 0 shows "0" only when showZero is true and is otherwise
    /// hidden.
    /// </summary>
    public void SetItemSlotCount(int itemcount, bool showZero = false)
    {
        if (itemcount <= 0 && !showZero)
        {
            slot_level.gameObject.SetActive(false);
        }
        else
        {
            slot_level.gameObject.SetActive(true);
            slot_level.text = itemcount.ToString();
        }
    }

    public void SetPlasmaText(int _count = 0, bool _bBackSlot = false)
    {
        SetSprite("gui_item_item_bg", "gui_icon_lv_item_plasma", _count, _bBackSlot);
    }

    public void SetGoldText(int _count = 0, bool _bBackSlot = false)
    {
        SetSprite("gui_item_item_bg", "gui_icon_lv_item_goldh", _count, _bBackSlot);
    }

    public void SetTicket(int amount = 0, bool showBackSlot = false)
    {
        SetSprite("gui_item_item_bg", "gui_common_cash_ticket", amount, showBackSlot);
    }

    /// <summary>
    /// Shared by the currency setters. It clears the slot, sets the background and icon, and shows
    /// the amount only for positive counts: 1500 becomes "1,500" inside CONSTANTS.AMOUNT_TEXT.
    /// </summary>
    public void SetSprite(string _bg, string _icon, int _count, bool _bBackSlot = false)
    {
        ClearSlot(false);
        bg_grp.SetActive(_bBackSlot);

        bg_spr.spriteName = _bg;
        etc_spr.spriteName = _icon;

        if (_count > 0)
        {
            lock_mart.SetActive(true);
            only_amount.text = String.Format(CONSTANTS.AMOUNT_TEXT, _count.ToString("###,###;0;0"));
        }
    }

    public void SetRubyText(int _count = 0, bool _bBackSlot = false)
    {
        SetSprite("gui_item_item_bg", "gui_icon_lv_item_raby", _count, _bBackSlot);
    }

    public void SetHeartText(int _count = 0, bool _bBackSlot = false)
    {
        SetSprite("gui_item_item_bg", "gui_icon_lv_item_heart", _count, _bBackSlot);
    }

    /// <summary>
    /// partnerID is kept even when the lookup fails; bg_grp is only re-shown for a found partner,
    /// since ClearSlot already hid it.
    /// </summary>
    public void SetPartnerInfo(int partnerId, bool _bBackSlot = false)
    {
        ClearSlot(false);
        partnerID = partnerId;

        GameDB.PC_Status partner;
        if (GameDB.Instance.GetData(partnerId, out partner))
        {
            etc_spr.spriteName = partner.PartnerIconID;
            // Same clamp as the item background, on the partner's grade.
            int rank = Mathf.Min(CONSTANTS.ITEM_BACKGROUND.Length - 1, Mathf.Max(0, partner.Grade));
            bg_spr.spriteName = CONSTANTS.ITEM_BACKGROUND[rank];
            bg_grp.SetActive(_bBackSlot);
        }
    }

    /// <summary>
    /// Does not call ClearSlot. It hides the text, shows the level label with GameDB text 197, and
    /// grays the icons.
    /// </summary>
    public void SetLockAndAddSlot()
    {
        this.lock_mart.SetActive(false);
        this.only_amount.text = string.Empty;
        this.partner_level.text = string.Empty;
        this.level.gameObject.SetActive(true);
        this.level.text = GameDB.Instance.GetText(197);
        this.SetFromToItemPopup(true);
    }

    public void SetFromToItemPopup(bool isSelected)
    {
        // ClearSlot never resets these colors, so a grayed slot stays gray until this is called
        // with false.
        this.bg_spr.color = (isSelected ? Color.gray : Color.white);
        this.etc_spr.color = (isSelected ? Color.gray : Color.white);
    }

    public void ShowSelectionMart(bool show)
    {
        if (null != select_mark)
        {
            select_mark.SetActive(show);
        }
    }

    /// <summary>
    /// Does not call ClearSlot; _tag is used directly as the background index.
    /// </summary>
    public void LootEtcSetItemSlot(string _text, int _tag, int _loot,
        bool _bSelected)
    {
        etc_spr.spriteName = _text;
        bg_spr.spriteName = CONSTANTS.ITEM_BACKGROUND[_tag];

        string upText;
        // Only a positive _loot gets a "Lv" text; an empty LevelText sends it to only_amount in
        // white.
        if (_loot > 0)
        {
            upText = String.Format("[3F3E3E]Lv[-]{0}", _loot);
        }
        else
        {
            upText = string.Empty;
        }

        string itemOptionString = upText;
        this.SetBGtext(itemOptionString, Color.white, string.Empty);

        if (bg_grp.activeSelf != _bSelected)
        {
            bg_grp.SetActive(_bSelected);
        }
    }

    public CommonItem GetCommonItem()
    {
        return this.item;
    }
    public GameDB.Items GetItemTable()
    {
        return this.item_table;
    }


    // 강화/제조 슬롯 토대
    public void SetItem(bool isSelected = false)
    {
        // Redraws the stored item; if none is stored, the slot is shown empty.
        SetItemSlot(item, isSelected, false, false, false, false);
    }

    // The tap scaling of the slot's button, switched for every slot of a list at once.
    public void SetEnableAnimal(bool enable)
    {
        // Does nothing until a button exists, either from the prefab or from SetOnClickFunction.
        if (null != tween_btn)
        {
            tween_btn.EnableScaling(enable);
        }
    }

    public void SetExpPotion(int amount = 0, bool showBackSlot = false)
    {
        SetSprite("gui_item_item_bg", "gui_icon_lv_item_exp", amount, showBackSlot);
    }

    // The buff ticket, beside the crystal ticket of SetTicket.
    public void SetTicketB(int amount = 0, bool showBackSlot = false)
    {
        SetSprite("gui_item_item_bg", "gui_common_buff_ticket", amount, showBackSlot);
    }

    public void SetFame(int amount = 0, bool showBackSlot = false)
    {
        SetSprite("gui_item_item_bg", "gui_icon_lv_item_fame", amount, showBackSlot);
    }

    public void SetStar(int amount = 0, bool showBackSlot = false)
    {
        SetSprite("gui_item_item_bg", "gui_icon_lv_item_star", amount, showBackSlot);
    }

    // The cash mark on a slot bought with cash or on sale; two GameDB.NO hide it. A given name
    // replaces the mark's sprite.
    public void SetActiveCashImage(int isCash, int isSale, string spriteName)
    {
        ticket_spr.gameObject.SetActive(GameDB.NO != isCash || GameDB.NO != isSale);
        if (!string.IsNullOrEmpty(spriteName))
        {
            ticket_spr.spriteName = spriteName;
        }
    }

    /// <summary>
    /// An item's level as its slot shows it (its rank); value receives its combat value at that rank.
    /// </summary>
    public static int SetItemInfo(ref GameDB.Items itemData, CommonItem item, out int value)
    {
        // item must not be null, because its rank is read without a check.
        value = GetItemValue_Atk(ref itemData, item.rank);
        return item.rank;
    }
}
