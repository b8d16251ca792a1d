/*
 * A skill settings panel that lists the player's learned skills, shows details for the selected
 * one, and sends level-up and slot-change requests to the server. Skills that pass
 * IsChosenListSkill go into the top list and can be equipped; all others go into the bottom list
 * and cannot. Both refresh methods rebuild the view from the player data returned by
 * Network.Instance.GetMyInfo(). Every selection goes through SetSelectedSkillID, which redraws the
 * detail pane and the list selection marks. Server callbacks re-enter through ShowSelf, so the
 * panel redraws after each confirmed change.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 技能设置界面控制
/// </summary>
public class SkillSettingUIControl : AbstractGlobalInstance<SkillSettingUIControl>
{
    private const float COOL_TIME_RATE = 5f;
    private GameDB.Skills mSkillData;      //缓存技能数据

    //界面元素
    private SkillSettingUIScrollSkillIconManager mSkillListTopManager;
    private SkillSettingUIScrollSkillIconManager mSkillListBottomManager;

    private UILabel mLabelMessageReplacePopup;
    private UI_TweenScaleButton mButtonEquip;

    private GameObject[] mEquipedSlotItems;
    private UISprite[] mEquipedSlotItemIcons;
    private UISprite[] mEquipedSlotItemFrames;

    private Transform mSelectorMark;    //点击框
    private UILabel mLabelLevelUPText;
    private UILabel mLabelSkillName;
    private Transform mContent;         //展现描述
    private Vector3 mContentPos;        //描述原始位置
    private UILabel mLabelSkillInfo;
    private UILabel mLabelSkillNextInfo;
    private Transform mDescContainer;
    private UISprite mSkillIcon;
    private UISprite mSkillIconFrame;
    private UILabel mLabelLevelUPCostValue;     //升级需要的金钱数量
    private UILabel mLabelLevelUPTextValue;
    private UI_TweenScaleButton mButtonLevelUP;
    /// <summary>
    /// The current selection survives refreshes, and RefreshSkillListView selects it again unless a
    /// just-upgraded skill takes priority.
    /// </summary>
    private int mSelectedSkillID;

    /// <summary>
    /// Set to the NextID of the skill being upgraded; RefreshSkillListView selects it once that ID
    /// appears in the player's list, then clears it to 0.
    /// </summary>
    private int mLevelUpSkillIDPostCache = 0;       //此skillID代表向服务器请求升级此技能（需要知道请求后的技能ID升级，为了设置选中的技能Icon）

    /// <summary>
    /// True while the user has pressed Equip and the next touch on a slot should move the selected
    /// skill there; mSelectorMark is visible only in this mode.
    /// </summary>
    private bool mIsSlotSelecting;

    /// <summary>
    /// The preview character is created on the first PlaySkillAnimation call and reused after that.
    /// </summary>
    private GameObject mOtherHero;

#region Interface

    /// <summary>
    /// Looks up every widget once, using fixed child paths under "BackGround" and "Container". Slot
    /// widgets are found by index as "Selecteds/o{i}" for each of the
    /// Player.AVAILABLE_SKILL_SLOT_NUM slots.
    /// </summary>
    private new void Awake()
    {
        Transform t = transform.FindChild("BackGround");

        mEquipedSlotItems = new GameObject[Player.AVAILABLE_SKILL_SLOT_NUM];
        mEquipedSlotItemIcons = new UISprite[Player.AVAILABLE_SKILL_SLOT_NUM];
        mEquipedSlotItemFrames = new UISprite[Player.AVAILABLE_SKILL_SLOT_NUM];
        for (int i = 0; i < Player.AVAILABLE_SKILL_SLOT_NUM; ++i)
        {
            mEquipedSlotItemIcons[i] = t.FindChild("Selecteds/o" + i + "/Icon").GetComponent<UISprite>();
            mEquipedSlotItemFrames[i] = t.FindChild("Selecteds/o" + i + "/Frame").GetComponent<UISprite>();
            mEquipedSlotItems[i] = t.FindChild("Selecteds/o" + i).gameObject;
        }

        mSelectorMark = t.FindChild("limitmark");
        // The selector mark is hidden by scaling it to zero, not by deactivating it;
        // SetSlotSelecting toggles it the same way.
        mSelectorMark.localScale = Vector3.zero;

        mLabelLevelUPText = t.FindChild("LvupButton/Label").GetComponent<UILabel>();
        mLabelSkillName = t.FindChild("NameLabel").GetComponent<UILabel>();

        mContent = transform.FindChild("Container/Content");
        // The content's starting position is cached so ResetSelectionView can scroll the
        // description back to the top each time the selection changes.
        mContentPos = mContent.localPosition;
        mLabelSkillInfo = transform.FindChild("Container/Content/Info").GetComponent<UILabel>();
        mLabelSkillNextInfo = transform.FindChild("Container/Content/NextInfo").GetComponent<UILabel>();
        mDescContainer = transform.FindChild("Container/DescContainer");

        mSkillIcon = t.FindChild("SkillIcon").GetComponent<UISprite>();
        mSkillIconFrame = t.FindChild("SkillFrame").GetComponent<UISprite>();

        mLabelLevelUPCostValue = t.FindChild("LvupButton/SkillExpLabel").GetComponent<UILabel>();
        // This points at the label of slot o1, and ResetSelectionView recolors it whenever the
        // player has too little currency.
        mLabelLevelUPTextValue = t.FindChild("Selecteds/o1/LabelEquiped").GetComponent<UILabel>();
        mButtonLevelUP = t.FindChild("LvupButton").GetComponent<UI_TweenScaleButton>();

        mLabelMessageReplacePopup = t.FindChild("EquipButton/Label").GetComponent<UILabel>();
        mButtonEquip = t.FindChild("EquipButton").GetComponent<UI_TweenScaleButton>();
        t.FindChild("Selecteds/o0/LabelUsing").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(1000048);
        t.FindChild("Selecteds/o1/LabelEquiped").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(1000049);
        t.FindChild("Selecteds/o2/LabelEquiped").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(1000049);
        t.FindChild("Selecteds/o3/LabelEquiped").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(1000049);

        mSkillListTopManager = transform.FindChild("SkillListGridsTop").GetComponent<SkillSettingUIScrollSkillIconManager>();
        mSkillListBottomManager = transform.FindChild("SkillListGridsBottom").GetComponent<SkillSettingUIScrollSkillIconManager>();

        // The top list is registered with receiver value 0 and the bottom list with 1.
        mSkillListTopManager.SetCallBackReceiver(0);
        mSkillListBottomManager.SetCallBackReceiver(1);
    }

    /// <summary>
    /// Rebuilds slot icons and both lists each time the panel becomes active, so the data is
    /// current when TouchClose later hides it and it is shown again.
    /// </summary>
    private void OnEnable ()
    {
        RefreshSkillList();
        RefreshSkillListView();
    }

#region Utility

    public bool IsShown()
    {
        // Returns false when a parent is inactive, even if this object itself is active.
        return gameObject.activeInHierarchy;
    }

#endregion

#region Touch

    public void TouchClose(GameObject sender)
    {
        gameObject.SetActive(false);
    }

    public void TouchDimLayer(GameObject sender)
    {
        TouchClose(null);
    }

#endregion

#endregion

#region Logic

    /// <summary>
    /// The parameter is ignored so this method can serve as a network callback target (see
    /// TouchLevelUP) whatever data the callback passes.
    /// </summary>
    public void ShowSelf(object _ignored = null)
    {
        RefreshSkillList();
        RefreshSkillListView();

        InventoryUIControl.GetGlobalInstance().RefreshInventory(false);
    }

    /// <summary>
    /// Refills both lists from the player's skills, then picks the selection in this order: the
    /// just-upgraded skill, the existing selection, the first top skill for which
    /// CheckNextSkillNotLearn is true, the first such bottom skill, and finally the first top
    /// skill. For example, with top skills 101 and 102 where only 102 passes the check, no cache
    /// and no prior selection, 102 is selected. If the list is empty, 0 is selected and the detail
    /// pane is blanked.
    /// </summary>
    private void RefreshSkillListView()
    {
        int firstLearned = 0;
        int firstLearnableBottom = 0;
        int firstLearnedAll = 0;
        int forceTarget = 0;

        mSkillListTopManager.RemoveAllItem();
        mSkillListBottomManager.RemoveAllItem();

        Player player = Network.Instance.GetMyInfo();
        ushort[] skillsID = player.GetSkillList(false);
        foreach (ushort skillID in skillsID)
        {
            GameDB.Skills skill;
            // Skills with no GameDB entry are skipped, so they appear in neither list and cannot
            // be selected.
            if (!AbstractSingleton<GameDB>.Instance.GetData(skillID, out skill))
            {
                continue;
            }

            if (mLevelUpSkillIDPostCache != 0 && skillID == mLevelUpSkillIDPostCache)
            {
                forceTarget = mLevelUpSkillIDPostCache;
                mLevelUpSkillIDPostCache = 0;
            }

            if (skill.IsChosenListSkill())
            {
                mSkillListTopManager.AddOneItem(skillID);

                if (firstLearned == 0)
                {
                    if (player.CheckNextSkillNotLearn(skillID))
                    {
                        firstLearned = skillID;
                    }
                }

                if (firstLearnedAll == 0)
                {
                    firstLearnedAll = skillID;
                }
            }
            else
            {
                if (firstLearnableBottom == 0)
                {
                    if (player.CheckNextSkillNotLearn(skillID))
                    {
                        firstLearnableBottom = skillID;
                    }
                }

                mSkillListBottomManager.AddOneItem(skillID);
            }
        }

        if (forceTarget != 0)
        {
            SetSelectedSkillID(forceTarget);
        }
        else if (mSelectedSkillID != 0)
        {
            SetSelectedSkillID(mSelectedSkillID);
        }
        else if (firstLearned != 0)
        {
            SetSelectedSkillID(firstLearned);
        }
        else if (firstLearnableBottom != 0)
        {
            SetSelectedSkillID(firstLearnableBottom);
        }
        else
        {
            SetSelectedSkillID(firstLearnedAll);   
        }

        // Called once after all AddOneItem calls, so each manager sizes itself for the final item
        // count.
        mSkillListTopManager.SetTotalItemNum();
        mSkillListBottomManager.SetTotalItemNum();
    }

    /// <summary>
    /// Updates the equipped-slot strip. A slot shows its skill only when the ID is non-zero, GameDB
    /// has data for it and the player's level meets Req_Level. Otherwise the icon is cleared and
    /// the frame switches to "alwaysgrayframe".
    /// </summary>
    private void RefreshSkillList()
    {
        Player player = Network.Instance.GetMyInfo();

        //技能栏刷选 
        for (int i = 0; i < mEquipedSlotItemIcons.Length; ++i)
        {
            int skillID = player.GetSkillIDFromSlotIndex(i, false);

            GameDB.Skills skill;

            if (skillID != 0)
            {
                if (AbstractSingleton<GameDB>.Instance.GetData(skillID, out skill) && skill.Req_Level <= player.level)
                {
                    mEquipedSlotItemIcons[i].spriteName = skill.S_Icon;
                    mEquipedSlotItemFrames[i].spriteName = skill.S_Icon_Back;
                    continue;
                }
            }

            mEquipedSlotItemIcons[i].spriteName = string.Empty;
            mEquipedSlotItemFrames[i].spriteName = "alwaysgrayframe";
        }
    }

    /// <summary>
    /// Fills the detail pane for skillID and rewires the level-up and equip buttons to the handler
    /// that fits the skill's state. With 0 or an unknown ID, only the name label, icon and frame
    /// are cleared, and the buttons keep their previous handlers.
    /// </summary>
    private void ResetSelectionView(int skillID)
    {
        GameDB.Skills data;
        GameDB.Skills nextData = default(GameDB.Skills);

        string description = string.Empty;
        string nextDescription = string.Empty;
        if (skillID != 0
            && AbstractSingleton<GameDB>.Instance.GetData(skillID, out data))
        {
            mLabelSkillName.text = AbstractSingleton<GameDB>.Instance.GetText(data.NameID);
            mSkillIcon.spriteName = data.S_Icon;
            mSkillIconFrame.spriteName = data.S_Icon_Back;

            if (data.IsChosenListSkill())
            {
                mLabelLevelUPText.text = AbstractSingleton<GameDB>.Instance.GetText(1000022);
            }
            else
            {
                mLabelLevelUPText.text = AbstractSingleton<GameDB>.Instance.GetText(1000023);
            }

            // Cooldown text appears only for top-list skills, because showCoolTime receives the
            // result of IsChosenListSkill. The next-level text uses the current skill's list type
            // for the same reason.
            description = CreatedInfoDescriptionString(data, false, data.IsChosenListSkill());
            if (data.NextID != 0)
            {
                if (AbstractSingleton<GameDB>.Instance.GetData(data.NextID, out nextData))
                {
                    nextDescription = CreatedInfoDescriptionString(nextData, false, data.IsChosenListSkill());
                }
            }

            UIDraggableCamera draggable = mContent.GetComponent<UIDraggableCamera>();
            SpringPosition springPosition = mContent.GetComponent<SpringPosition>();

            // Both scroll components are switched off while the text changes and the content snaps
            // back to mContentPos, then switched on again, so neither one is running during the
            // reset.
            if (null != draggable)
            {
                draggable.enabled = false;
            }

            if (null != springPosition)
            {
                springPosition.enabled = false;
            }

            mLabelSkillInfo.text = description;
            mLabelSkillNextInfo.text = nextDescription;
            // Places the next-level text 30 units below the current text's printed height. For
            // example, a printed height of 120 puts NextInfo at y = -150.
            mLabelSkillNextInfo.transform.localPosition = new Vector3(mLabelSkillInfo.transform.localPosition.x,
                                                            -(mLabelSkillInfo.printedSize.y + 30.0f),
                                                            mLabelSkillInfo.transform.localPosition.z);

            //如果有描述
            mDescContainer.localScale = string.IsNullOrEmpty(nextDescription) ? Vector3.zero : Vector3.one;

            mContent.localPosition = mContentPos;

            if (null != draggable)
            {
                draggable.enabled = true;
            }

            if (null != springPosition)
            {
                springPosition.enabled = true;
            }

            Player player = Network.Instance.GetMyInfo();
            // At maximum level the button is dimmed and only shows a message through TouchNoTip;
            // the cost label shows CONSTANTS.XML_NO_CONTENT.
            if (data.MaxLevel == data.S_Level)  //满级
            {
                mButtonLevelUP.SetDimmed(true);
                mButtonLevelUP.EnableScaling(false, true);

                mLabelLevelUPCostValue.text = CONSTANTS.XML_NO_CONTENT;
                mButtonLevelUP.SetOnClickFunction(gameObject, "TouchNoTip");
            }
            else
            {
                mLabelLevelUPCostValue.text = data.Price.ToString();

                // The button is dimmed when the player has not reached the next level's required
                // level; tapping it then only shows the level-limit message.
                bool isDim = nextData.Req_Level > player.level;

                mButtonLevelUP.SetDimmed(isDim);
                mButtonLevelUP.EnableScaling(!isDim, true);

                if(isDim)
                {
                    mButtonLevelUP.SetOnClickFunction(gameObject, "TouchLevelLimit");
                }
                else if (player.PEB < data.Price)
                {
                    mLabelLevelUPTextValue.color = Color.red;
                    mLabelLevelUPCostValue.color = Color.red;
                    mButtonLevelUP.SetOnClickFunction(gameObject, "TouchLevelUP");
                }
                else
                {
                    mLabelLevelUPTextValue.color = Color.white;
                    // Normal cost color, with RGB components 224, 206 and 152 scaled into the 0–1
                    // range.
                    mLabelLevelUPCostValue.color = new Color(224 / 255.0f, 206 / 255.0f, 152 / 255.0f);

                    mButtonLevelUP.SetOnClickFunction(gameObject, "TouchLevelUP");
                }
            }

            if (data.IsChosenListSkill())
            {
                mButtonEquip.SetDimmed(false);
                mButtonEquip.EnableTouch(true);
                // The equip button toggles between unequip and equip, depending on whether the
                // skill currently occupies a slot.
                if (player.GetSkillSlotIndexFromSkillID(skillID, false) != Player.INVALID_EQUIPED_SKILL_INDEX)
                {
                    mButtonEquip.SetOnClickFunction(gameObject, "TouchUnEquip");
                    mLabelMessageReplacePopup.text = AbstractSingleton<GameDB>.Instance.GetText(1000050);
                }
                else
                {
                    mButtonEquip.SetOnClickFunction(gameObject, "TouchEquip");
                    mLabelMessageReplacePopup.text = AbstractSingleton<GameDB>.Instance.GetText(1000051);
                }

                // StopCoroutine by name stops only coroutines started by name, which is why the
                // preview is also started with the string overload. Stopping first keeps only one
                // preview loop running per selection.
                this.StopCoroutine("PlaySkillAnimation");
                var hand = this.StartCoroutine("PlaySkillAnimation", skillID);

            }
            else
            {
                // Bottom-list skills cannot be equipped: the button is dimmed, touch is disabled,
                // and its handler does nothing. Any running preview is stopped.
                mButtonEquip.SetOnClickFunction(gameObject, "TouchMessageBoxCallBack");
                mLabelMessageReplacePopup.text = AbstractSingleton<GameDB>.Instance.GetText(1000052);

                mButtonEquip.SetDimmed(true);
                mButtonEquip.EnableTouch(false);

                this.StopCoroutine("PlaySkillAnimation");
            }
        }
        else
        {
            mLabelLevelUPText.text = string.Empty;
            mSkillIcon.spriteName = string.Empty;
            mSkillIconFrame.spriteName = string.Empty;
        }
    }

    /// <summary>
    /// Builds NGUI markup as "level/max", an optional cooldown in color CC9D00, an optional
    /// required level (cyan if reached, red if not), then a newline and the effect text. For
    /// example, level 3 of 10 with cooldown 5 gives "3/10[CC9D00]5…[-]\n" followed by the effect.
    /// The calls shown all pass needLevel as false.
    /// </summary>
    private string CreatedInfoDescriptionString(GameDB.Skills skillData, bool needLevel = false, bool showCoolTime = true)
    {
        string levelString = "{0}/{1}";
        string coolTimeString = "[CC9D00]{0}" + AbstractSingleton<GameDB>.Instance.GetText(1000053) + "[-]";
        string effectString = "\n{0}";

        string result = string.Format(levelString, skillData.S_Level, skillData.MaxLevel);

        if (showCoolTime)
        {
            result += string.Format(coolTimeString, skillData.CoolTime);
        }

        if (needLevel)
        {
            string availableString = Network.Instance.GetMyInfo().level >= skillData.Req_Level ? "[00FFFF]" : "[FF0000]";
            result = result + availableString + " (" + AbstractSingleton<GameDB>.Instance.GetText(1000010) + skillData.Req_Level + "[-])";
        }

        result += string.Format(effectString, skillData.GetEffect());

        return result;
    }

    /// <summary>
    /// The single entry point for changing the selection: it stores the ID, then redraws the detail
    /// pane and the list marks.
    /// </summary>
    private void SetSelectedSkillID(int skillID)
    {
        mSelectedSkillID = skillID;

		ResetSelectionView(skillID);
        UpdateSkillListSelectorMark(skillID);
    }

    /// <summary>
    /// On first use, creates a copy of the player's character under "Container/TargetContainer"
    /// with a zeroed local transform.
    /// </summary>
    private System.Collections.IEnumerator PlaySkillAnimation(int skillID)
    {
        if (null == mOtherHero)
        {
            mOtherHero = MainManager.CreateOtherPlayer(Network.Instance.GetMyInfo(), false, false, false, false);
            mOtherHero.transform.parent = transform.FindChild("Container/TargetContainer");
            mOtherHero.transform.localPosition = Vector3.zero;
            mOtherHero.transform.localScale = Vector3.one;
            mOtherHero.transform.localEulerAngles = Vector3.zero;
        }

        // Collision actions are turned off, and then EnableAction is called once per frame with
        // the skill's action index. The loop ends when mOtherHero becomes null or when the
        // coroutine is stopped by ResetSelectionView.
        if (null != mOtherHero && mOtherHero.activeInHierarchy)
        {
            mOtherHero.GetComponent<AbstractLogic>().EnableCollisionAction(false);
            ActionIndex actionIndex = mOtherHero.GetComponent<ActionObject>().GetActionIndex(skillID);

            while (true)
            {
                if (mOtherHero != null)
                {
                    mOtherHero.GetComponent<AbstractLogic>().EnableAction(actionIndex, false);
                }
                else
                {
                    break;
                }

                // A zero-second wait yields for roughly one frame before the next call.
                yield return new WaitForSeconds(0.0f);
            }
        }
    }
    

#endregion

#region Touch

    /// <summary>
    /// 击中已装备的技能槽
    /// </summary>
    /// <param name="sender"></param>
    public void TouchSkillSlot(GameObject sender)
    {
        int slotIndex;
        // The slot index comes from the sender GameObject's name. A name that is not a number is
        // ignored.
        if (int.TryParse(sender.name, out slotIndex))
        {
            Player player = Network.Instance.GetMyInfo();

            //如果选中技能，再选具体技能槽从新设置技能位置
            if (mIsSlotSelecting)
            {
                //如果技能已装备，需要从装备栏取下
                int prevEquippedSkillIndex = player.GetSkillIndexFromSkillID(mSelectedSkillID, false);
                if (prevEquippedSkillIndex != Player.INVALID_EQUIPED_SKILL_INDEX)       //表示已经装备了，需要从别处取下来
                {
                    // Slot indices are sent 1-based. For example, touching slot 2 while the skill
                    // sits in index 0 sends 3 and 1.
                    Network.Instance.SendSkillSlotChange(Player.SLOT_CHANGE_MODE_SWITCH,
                                            (byte)(slotIndex + 1),
                                            (byte)(prevEquippedSkillIndex + 1), new CallbackHandler(gameObject, "NetworkSkillSlotChangeResult", false));
                }

                // Selecting mode ends after any slot touch, whether or not a request was sent.
                SetSlotSelecting(false);
            }
            else
            {
                // Outside selecting mode, touching an occupied slot selects its skill; touching an
                // empty slot (ID 0) does nothing.
                int skillID = player.GetSkillIDFromSlotIndex(slotIndex, false);
                if (skillID != 0)
                {
                    SetSelectedSkillID(skillID);
                }
            }
        }
    }

    public void SetSlotSelecting(bool set)
    {
        mIsSlotSelecting = set;
        mSelectorMark.localScale = mIsSlotSelecting ? Vector3.one : Vector3.zero;
    }

    /// <summary>
    /// A result of 0 redraws the whole panel through ShowSelf. Any other value shows message
    /// 1000055 and leaves the view unchanged.
    /// </summary>
    public void NetworkSkillSlotChangeResult(object data)
    {
        if ((int)data == 0)
        {
            ShowSelf(null);
        }
        else
        {
            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(1000055),
                true, CommonGUIControl.MessageBox.TOP_CENTER, null);
        }
    }

    /// <summary>
    /// List items with skill ID 0 are ignored; any other ID becomes the selection.
    /// </summary>
    public void TouchBottomSkillSlot(SkillSettingUIScrollSkillIcon sender)
    {
        if (sender.skillID == 0)
        {
            return;
        }

        SetSelectedSkillID(sender.skillID);
    }

    /// <summary>
    /// The mark is shown in the list that holds the skill, and the other list receives
    /// Player.INVALID_SKILL_ID. This leaves at most one visible mark across both lists.
    /// </summary>
    private void UpdateSkillListSelectorMark(int skillID)
    {
        if (skillID == 0)
        {
            return;
        }

        GameDB.Skills skill;
        if (AbstractSingleton<GameDB>.Instance.GetData(skillID, out skill))
        {
            if (skill.IsChosenListSkill())
            {
                mSkillListTopManager.ShowSelectedMark(skillID);
                mSkillListBottomManager.ShowSelectedMark(Player.INVALID_SKILL_ID);
            }
            else
            {
                mSkillListTopManager.ShowSelectedMark(Player.INVALID_SKILL_ID);
                mSkillListBottomManager.ShowSelectedMark(skillID);
            }
        }
    }

    public void TouchLevelUP(GameObject sender)
    {
        GameDB.Skills skill;
        if (AbstractSingleton<GameDB>.Instance.GetData(mSelectedSkillID, out skill))
        {
			// The level-up request is sent only when Network.Instance.CanBuy approves the price.
			if(Network.Instance.CanBuy(Currency.PEB,skill.Price,true))
            {
                // ShowSelf runs after the server reply. Caching NextID beforehand makes
                // RefreshSkillListView select the upgraded skill, whose ID differs from the old
                // one.
                CallbackHandler callback = new CallbackHandler(gameObject, "ShowSelf", true);
                Network.Instance.SendSkillUpgrade((ushort)skill.ID, callback);
                mLevelUpSkillIDPostCache = skill.NextID;

                AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_SKILL_LEVEL_UP);
            }
        }
    }

    private void InvokeRefreshUI()
    {
        ShowSelf();
    }

    public void ShowMessageLackGold()
    {
        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(
                            AbstractSingleton<GameDB>.Instance.GetText(1000057),
                            true,
                            CommonGUIControl.MessageBox.TOP_CENTER,
                            null);
    }

#region Equip / UnEquip

    /// <summary>
    /// Each press toggles slot-selecting mode; the next slot touch then completes the move in
    /// TouchSkillSlot.
    /// </summary>
    public void TouchEquip(GameObject sender)
    {
        if (mIsSlotSelecting)
        {
            SetSlotSelecting(false);
        }
        else
        {
            SetSlotSelecting(true);
        }
    }

    public void TouchUnEquip(GameObject sender)
    {
        Player player = Network.Instance.GetMyInfo();
        // Only an equipped skill sends a request: its 1-based slot, UNEQUIP mode and a fixed
        // second index of 1.
        int currentSlotIndex = player.GetSkillSlotIndexFromSkillID(mSelectedSkillID, false);
        if (currentSlotIndex != Player.INVALID_EQUIPED_SKILL_INDEX)
        {
            Network.Instance.SendSkillSlotChange(Player.SLOT_CHANGE_MODE_UNEQUIP,
                                    (byte)(currentSlotIndex + 1),
                                    (byte)(0 + 1), new CallbackHandler(gameObject, "NetworkSkillSlotChangeResult", false));
        }
    }

#endregion

    /// <summary>
    /// Assigned as the equip button's handler for bottom-list skills.
    /// </summary>
    public void TouchMessageBoxCallBack(GameObject sender)
    {
        //do nothing
    }

    public void TouchNoTip(GameObject sender)
    {
        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(1000151),
            true, CommonGUIControl.MessageBox.TOP_CENTER, null);
    }

    public void TouchLevelLimit(GameObject sender)
    {
        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(1000152),
            true, CommonGUIControl.MessageBox.TOP_CENTER, null);
    }

#endregion

    private void Update()
    {
    }
}
