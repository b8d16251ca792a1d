/// <summary>
/// Owns the combat buttons. The parallel lists filled in Awake describe nine layout slots, and
/// Initialize turns them into buttons. Non-partner slots go into buttons in slot order, so item
/// slots 5 and 6 become buttons[0] and buttons[1] and the skill slots follow from index 2. On a
/// special stage the item slots are skipped and the skill slots become buttons[0] to buttons[2].
/// </summary>
public class InGameSkillManager : UnityEngine.MonoBehaviour {
    private const string ATTACK_ICON_1 = "gui_ingame_btn_attack_01";
    private const string ATTACK_ICON_2 = "gui_ingame_btn_attack_02";
    private const string ATTACK_ICON_3 = "gui_ingame_btn_attack_03";
    /// <summary>
    /// Compared against the loop index in Initialize, so these must match the sixth and seventh
    /// calls to AddButtonPosition in Awake; they are slot indices, not buttons indices.
    /// </summary>
    private const int ITEM_BUTTON_POSITION = 5;
    private const int COSTUME_BUTTON_POSITION = 6;
    /// <summary>
    /// Skill buttons sit at buttons[2] to buttons[4]; ShowSlotButton and AddLockedSkill stop once
    /// the shared counter reaches 2 + 3 = 5.
    /// </summary>
    public const int SKILL_BUTTON_START_INDEX = 2;
    public const int SKILL_BUTTON_NUM = 3;
    public UIAtlas ingameAtlas;
    /// <summary>
    /// Next buttons index for ShowSlotButton and AddLockedSkill. Both advance it even when they
    /// then return early, and Initialize sets it to 2 and uses 2 and 3 at once.
    /// </summary>
    private int nextSkillIndex;
    private int nextPartnerIndex;
    /// <summary>
    /// Stays null until ShowUnlockEffect creates the first effect, so every reader checks for null;
    /// keyed by the buttons index the effect sits on.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, UnityEngine.GameObject> unlockEffects = null;
    /// <summary>
    /// Non-partner buttons in slot order; an index into this list is what actionButtonIndices
    /// stores and what SetSkillLock and ShowUnlockEffect take.
    /// </summary>
    private System.Collections.Generic.List<UnityEngine.GameObject> buttons = new System.Collections.Generic.List<UnityEngine.GameObject>();
    private System.Collections.Generic.List<UnityEngine.GameObject> partnerButtons = new System.Collections.Generic.List<UnityEngine.GameObject>();
    /// <summary>
    /// One entry per partner logic; a later ShowPartnerSkillButton for the same logic replaces the
    /// entry, leaving the earlier button active but no longer reachable here.
    /// </summary>
    private System.Collections.Generic.Dictionary<PartnerLogic, PartnerSkillBtn> partnerSkillBtns = new System.Collections.Generic.Dictionary<PartnerLogic, PartnerSkillBtn>();
    /// <summary>
    /// buttonPositions, buttonSizes, buttonOrders and isPartnerButton are parallel:
    /// AddButtonPosition appends to all four, so index i describes one slot in each.
    /// </summary>
    private System.Collections.Generic.List<UnityEngine.Vector3> buttonPositions = new System.Collections.Generic.List<UnityEngine.Vector3>();
    private System.Collections.Generic.List<UnityEngine.Vector2> buttonSizes = new System.Collections.Generic.List<UnityEngine.Vector2>();
    private System.Collections.Generic.List<bool> isPartnerButton = new System.Collections.Generic.List<bool>();
    /// <summary>
    /// Action to buttons index, filled only by ShowItemButton and ShowSkillButton and cleared by
    /// Initialize; every lookup by action goes through it.
    /// </summary>
    private System.Collections.Generic.Dictionary<ActionIndex, int> actionButtonIndices = new System.Collections.Generic.Dictionary<ActionIndex, int>();
    private System.Collections.Generic.List<int> buttonOrders = new System.Collections.Generic.List<int>();
    /// <summary>
    /// Keyed by each created slot's order value; the orders given in Awake are 1 to 10 with no
    /// repeats, which Dictionary.Add in Initialize needs.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, UnityEngine.GameObject> buttonsByOrder = new System.Collections.Generic.Dictionary<int, UnityEngine.GameObject>();
    private void Awake() {
        // These four are plain ratios, about 13.31, 18.90, 1.13 and 1.37, added to most slot
        // coordinates below.
        float scaledWidth = 59f * 166f / 736f;
        float scaledHeight = 83f * 220f / 966f;
        float marginX = 5f * 166f / 736f;
        float marginY = 6f * 220f / 966f;
        UnityEngine.Vector2 largeSize = new UnityEngine.Vector2(141.8f, 89.2f);
        UnityEngine.Vector2 smallSize = new UnityEngine.Vector2(47.8f, 47f);
        UnityEngine.Vector2 itemSize = new UnityEngine.Vector2(96.8f, 75.3f);
        UnityEngine.Vector2 mainSize = new UnityEngine.Vector2(116f, 86.3f);
        // Positions are top-left based with y growing downward; ToLocalPosition converts them.
        // Slots 0-4 are partner slots, 5 and 6 are the item and costume slots, and 7 to 9 are the
        // SKILL_BUTTON_NUM skill slots (the third takes the character's first skill after the two
        // fixed buttons). The order argument (9 down to 1, then 10) keys buttonsByOrder and sets
        // the intro slide delay.
        AddButtonPosition(new UnityEngine.Vector3(30 + marginX, 18 + marginY, -9), mainSize, 9, true);
        AddButtonPosition(new UnityEngine.Vector3(80 + scaledWidth + marginX, 17 + scaledHeight + marginY, -8), smallSize, 8, true);
        AddButtonPosition(new UnityEngine.Vector3(47 + scaledWidth + marginX, 62 + scaledHeight + marginY, -7), largeSize, 7, true);
        AddButtonPosition(new UnityEngine.Vector3(51 + scaledWidth + marginX, 158 + scaledHeight + marginY, -6), largeSize, 6, true);
        AddButtonPosition(new UnityEngine.Vector3(21 + scaledWidth + marginX, 64 + scaledHeight + marginY, -5), largeSize, 5, true);
        AddButtonPosition(new UnityEngine.Vector3(-31f, 122 + marginY, 4), itemSize, 4, false);
        AddButtonPosition(new UnityEngine.Vector3(-35f, 27 + marginY, 5), itemSize, 3, false);
        AddButtonPosition(new UnityEngine.Vector3(10 + scaledWidth + marginX, -40 + scaledHeight + marginY, 6), largeSize, 2, false);
        AddButtonPosition(new UnityEngine.Vector3(80 + scaledWidth + marginX, 18 + scaledHeight + marginY, 8), largeSize, 1, false);
        AddButtonPosition(new UnityEngine.Vector3(45 + scaledWidth + marginX, -11 + scaledHeight + marginY, 7), largeSize, 10, false);
    }
    private void Update() {
    }
    private void AddButtonPosition(UnityEngine.Vector3 position, UnityEngine.Vector2 size, int order, bool isPartnerButton) {
        // The slot index is the call's place in the sequence, so reordering the calls in Awake
        // changes which slot Initialize treats as partner, item, costume or skill.
        buttonPositions.Add(position);
        buttonSizes.Add(size);
        buttonOrders.Add(order);
        this.isPartnerButton.Add(isPartnerButton);
    }
    private void Start() {
        // Only buttons that already exist when Start runs are refreshed here; buttons made by a
        // later Initialize are not.
        foreach (UnityEngine.GameObject button in buttons) {
            InGameUISkillButton skillButton = button.GetComponent<InGameUISkillButton>();
            if ((bool)skillButton) {
                skillButton.RefreshCollider();
            }
        }
        foreach (UnityEngine.GameObject button in partnerButtons) {
            InGameUISkillButton skillButton = button.GetComponent<InGameUISkillButton>();
            if ((bool)skillButton) {
                skillButton.RefreshCollider();
            }
        }
    }
    private UnityEngine.GameObject CreateButton(UnityEngine.Vector3 position, UnityEngine.Vector2 size, UnityEngine.GameObject prefab) {
        UnityEngine.GameObject instance = UnityEngine.Object.Instantiate(prefab) as UnityEngine.GameObject;
        // The parent is set first so scale and position are read in this manager's space; scale is
        // reset to one, which Initialize then overrides to 1.2 for partner buttons.
        instance.transform.parent = transform;
        instance.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
        instance.transform.localPosition = ToLocalPosition(position, size);
        return instance;
    }
    private UnityEngine.Vector3 ToLocalPosition(UnityEngine.Vector3 position, UnityEngine.Vector2 size) {
        // Shifts from the top-left to the centre and flips y. Example: item slot 5 at (-31,
        // 123.37) with size (96.8, 75.3) gives x = -31 + 48.4 - 26 = -8.6 and y = 26 - (123.37 +
        // 37.65) = -135.02; z is kept.
        position.x += size.x / 2f - 26;
        position.y = 26 - (position.y + size.y / 2f);
        return position;
    }
    public void Initialize() {
        AbstractSingleton<Logger>.Instance.DE_LOG("InGameSkillManager::Initialize");
        // Buttons from an earlier call are destroyed and every list and map is reset, so the
        // layout is rebuilt from the Awake slots each time; unlock effects are children of those
        // buttons and go with them, so only the reference is dropped.
        foreach (UnityEngine.GameObject button in buttons)
            UnityEngine.Object.Destroy(button);
        foreach (UnityEngine.GameObject button in partnerButtons)
            UnityEngine.Object.Destroy(button);
        buttons.Clear();
        actionButtonIndices.Clear();
        partnerButtons.Clear();
        partnerSkillBtns.Clear();
        buttonsByOrder.Clear();
        nextPartnerIndex = 0;
        unlockEffects = null;
        UnityEngine.GameObject skillPrefab = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_SKILL_BUTTON, typeof(UnityEngine.GameObject), false) as UnityEngine.GameObject;
        UnityEngine.GameObject itemPrefab = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_INGAME_ITEM_BUTTON, typeof(UnityEngine.GameObject), false) as UnityEngine.GameObject;
        UnityEngine.GameObject partnerPrefab = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_INGAME_PARTNER_BUTTON, typeof(UnityEngine.GameObject), false) as UnityEngine.GameObject;
        // Decided once for the loop: on a special stage the partner, item and costume slots are
        // skipped, leaving three skill buttons.
        bool isSpecialStage = StageObject.IsSpecialStage();
        for (int i = 0; i < buttonPositions.Count; i++) {
            UnityEngine.GameObject button = null;
            if (i == ITEM_BUTTON_POSITION || i == COSTUME_BUTTON_POSITION) {
                if (!isSpecialStage) {
                    button = CreateButton(buttonPositions[i], buttonSizes[i], itemPrefab);
                    // Item buttons are active from the start; SetButtonsVisible later switches
                    // them only while IsAvailable holds.
                    button.SetActive(true);
                }
            } else if (isPartnerButton[i]) {
                if (!isSpecialStage) {
                    float partnerScale = 1.2f;
                    button = CreateButton(buttonPositions[i], buttonSizes[i], partnerPrefab);
                    // Scale is set after CreateButton reset it to one; the position was computed
                    // from the unscaled size and is not adjusted for the 1.2 scale.
                    button.transform.localScale = new UnityEngine.Vector3(partnerScale, partnerScale, partnerScale);
                }
            } else {
                button = CreateButton(buttonPositions[i], buttonSizes[i], skillPrefab);
                button.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
            }
            if ((bool)button) {
                if (isPartnerButton[i]) {
                    partnerButtons.Add(button);
                    // Partner buttons start hidden until ShowPartnerSkillButton claims them in
                    // order.
                    button.SetActive(false);
                } else {
                    buttons.Add(button);
                }
                buttonsByOrder.Add(buttonOrders[i], button);
            }
        }
        if (Logger.ENABLE_LOG) {
            AbstractSingleton<Logger>.Instance.DE_LOG("InGameSkillManager::Initialize - Position Count = " + buttonPositions.Count + " SkillPositionCount = " + partnerButtons.Count + " ItemPositionCount = " + buttons.Count);
        }
        // The two fixed slot buttons below take positions 2 and 3. On a special stage buttons
        // holds only the three skill entries, so ShowSkillButton logs position 3 and skips it.
        nextSkillIndex = 2;
        Player myInfo = Network.Instance.GetMyInfo();
        string attackIcon = "gui_ingame_btn_attack_01";
        // byClass 1, 2 and 3 pick the first, second and third attack icon; any other value keeps
        // the first from the initializer. Example: byClass 2 gives case 1 and
        // gui_ingame_btn_attack_02.
        switch(myInfo.byClass - 1) {
        case 0:
            attackIcon = "gui_ingame_btn_attack_01";
            break;
        case 1:
            attackIcon = "gui_ingame_btn_attack_02";
            break;
        case 2:
            attackIcon = "gui_ingame_btn_attack_03";
            break;
        }
        GameDB.Skills skill;
        bool found = AbstractSingleton<GameDB>.Instance.GetData(3, out skill);
        // First fixed button, registered under S_1 at buttons[2]; its background and icon are both
        // the skill row's S_Icon. Both fixed buttons are passed disabled as true.
        ShowSlotButton(skill.S_Icon, skill.S_Icon, skill.CoolTime, ActionIndex.S_1, null, true, 0, string.Empty, true, string.Empty);
        // Second fixed button, S_2 at buttons[3], with a one-second cool time; afterwards
        // nextSkillIndex is 4, so the next ShowSlotButton or AddLockedSkill takes the last skill
        // slot.
        ShowSlotButton("npc_partner", attackIcon, 1f, ActionIndex.S_2, "ig_icon_number_blow_small", true, 0, string.Empty, true, string.Empty);
    }
    public void SetButtonsVisible(bool visible) {
        foreach (UnityEngine.GameObject button in buttons) {
            // Only buttons whose state differs are touched. An item button is switched in either
            // direction only while IsAvailable is true, so an unavailable one keeps its current
            // state.
            if (visible != button.activeInHierarchy) {
                InGameUIItemButton itemButton = button.GetComponent<InGameUIItemButton>();
                if (null == itemButton) {
                    button.SetActive(visible);
                } else if (itemButton.IsAvailable()) {
                    button.SetActive(visible);
                }
            }
        }
        // Only partners with an entry are switched; this does not move a button back from
        // UI_HIDE_POS, so one hidden by SetPartnerSkillButtonVisible stays off screen even when
        // activated.
        foreach (var partnerEntry in partnerSkillBtns) {
            partnerEntry.Value.skillBtnComp.gameObject.SetActive(visible);
        }
    }
    public void ShowButton(ActionIndex actionIndex, bool animate = true) {
        // Does nothing for an action with no registered button. The alpha tween is created on
        // first use and shared with FadeButton, BlinkStart and PlayFadeIn, so this call replaces
        // whatever they had set.
        UnityEngine.GameObject button = GetButton(actionIndex);
        if (null == button)
            return;
        button.SetActive(true);
        UI_TweenAlpha tweenAlpha = button.GetComponent<UI_TweenAlpha>();
        if (null == tweenAlpha) {
            tweenAlpha = button.AddComponent<UI_TweenAlpha>();
        }
        tweenAlpha.from = 0f;
        tweenAlpha.to = 1f;
        tweenAlpha.startDelay = 0f;
        tweenAlpha.duration = 0.3f;
        tweenAlpha.playStyle = UITweener.Style.Once;
        tweenAlpha.Restart(true, true);
    }
    public void FadeButton(ActionIndex actionIndex, bool show) {
        UnityEngine.GameObject button = GetButton(actionIndex);
        if (null == button)
            return;
        // Adds or updates the widget's box collider before the fade so the button can take
        // touches.
        UnityEngine.BoxCollider collider = NGUITools.AddWidgetCollider(button);
        // The button is activated in both directions; fading out only takes alpha to zero and
        // leaves the object active.
        if (!button.activeInHierarchy) {
            button.SetActive(true);
        }
        UI_TweenAlpha tweenAlpha = button.GetComponent<UI_TweenAlpha>();
        if (show) {
            if (null == tweenAlpha) {
                tweenAlpha = button.AddComponent<UI_TweenAlpha>();
            }
            // Fade-in waits 0.5 s and then runs 0.3 s, unlike ShowButton which starts at once.
            tweenAlpha.startDelay = 0.5f;
            tweenAlpha.from = 0f;
            tweenAlpha.to = 1f;
            tweenAlpha.duration = 0.3f;
            tweenAlpha.playStyle = UITweener.Style.Once;
            tweenAlpha.Restart(true, true);
        } else {
            // With no tween yet there is nothing to fade out, so the button just stays active at
            // its current alpha.
            if (null == tweenAlpha)
                return;
            tweenAlpha.enabled = true;
            tweenAlpha.from = 1f;
            tweenAlpha.to = 0f;
            tweenAlpha.duration = 0.3f;
            tweenAlpha.playStyle = UITweener.Style.Once;
            tweenAlpha.Restart(true, true);
        }
    }
    public UnityEngine.GameObject GetButton(ActionIndex actionIndex) {
        UnityEngine.GameObject button = null;
        int positionIndex = 0;
        // Returns null when the action was not registered since Initialize or its stored index
        // lies beyond buttons.
        if (actionButtonIndices.TryGetValue(actionIndex, out positionIndex)) {
            if (buttons.Count > positionIndex) {
                button = buttons[positionIndex];
            }
        }
        return button;
    }
    /// <summary>
    /// Takes the next partner slot in call order. nextPartnerIndex only increases until Initialize
    /// resets it, so once it passes partnerButtons.Count every later call returns without showing
    /// anything.
    /// </summary>
    public void ShowPartnerSkillButton(PartnerLogic partnerLogic, GameDB.PC_Status partnerStatus, float coolTime, ActionIndex actionIndex, int count = 0, bool disabled = false) {
        UnityEngine.GameObject receiver = gameObject;
        string frameName = "gui_ingame_btn_skill_frame1";
        int positionIndex = nextPartnerIndex++;
        if (partnerButtons.Count <= positionIndex) {
            return;
        }
        UnityEngine.GameObject button = partnerButtons[positionIndex];
        button.SetActive(true);
        InGameUISkillButton skillButton = button.GetComponent<InGameUISkillButton>();
        if (skillButton == null) {
            skillButton = button.AddComponent<InGameUISkillButton>();
        }
        PartnerSkillBtn btnInfo = new PartnerSkillBtn(partnerLogic, actionIndex, skillButton);
        // Grade minus 2, clamped to 0 and the icon array's last index: grade 1 or 2 gives 0, grade
        // 4 gives 2 when the array has at least three entries. The same index reads
        // PARTNER_SKILL_GRADE_BG, so that array must be at least as long.
        int gradeIndex = UnityEngine.Mathf.Min(UnityEngine.Mathf.Max(partnerStatus.Grade - 2, 0), CONSTANTS.PARTNER_GRADE_ICON.Length - 1);
        string skillBG = CONSTANTS.PARTNER_SKILL_GRADE_BG[gradeIndex];
        string gradeIcon = CONSTANTS.PARTNER_GRADE_ICON[gradeIndex];
        // btnInfo is a struct, so SetSkillInfo receives a copy whose initSkillBtnPos is still
        // zero.
        skillButton.SetSkillInfo(skillBG, partnerStatus.PartnerIconID, coolTime, receiver, frameName, btnInfo, true, count, disabled, gradeIcon, 1.2f);
        // Read after SetSkillInfo, so it records the position the button holds once set up;
        // SetPartnerSkillButtonVisible returns the button here.
        btnInfo.initSkillBtnPos = skillButton.transform.localPosition;
        // Indexer assignment, so a repeat for the same logic replaces the entry instead of
        // throwing.
        partnerSkillBtns[partnerLogic] = btnInfo;
    }
    public void TouchPartnerSkill(object data) {
        InGameUIControl.ButtonData btnData = (InGameUIControl.ButtonData)data;
        // Only logic is taken from the passed copy; the entry held in partnerSkillBtns, with its
        // recorded position, is what OnPartnerSkill receives. A release, or a partner with no
        // entry, does nothing.
        PartnerSkillBtn info = (PartnerSkillBtn)btnData.param;
        if (btnData.pressed) {
            PartnerSkillBtn info2;
            if (partnerSkillBtns.TryGetValue(info.logic, out info2)) {
                AbstractSingleton<MainManager>.Instance.gameUI.OnPartnerSkill(info2);
            }
        }
    }
    public void StartPartnerSkillCoolDown(PartnerLogic partnerLogic) {
        PartnerSkillBtn info;
        // The partner cool-down and state methods all look the partner up by logic and do nothing
        // for a partner without a button.
        if (partnerSkillBtns.TryGetValue(partnerLogic, out info)) {
            info.skillBtnComp.StartCoolDown();
        }
    }
    public void CancelPartnerSkillCoolDown(PartnerLogic partnerLogic) {
        PartnerSkillBtn partnerSkillBtnInfo;
        if (partnerSkillBtns.TryGetValue(partnerLogic, out partnerSkillBtnInfo)) {
            partnerSkillBtnInfo.skillBtnComp.CancelCoolDown();
        }
    }
    public void SetPartnerSkillEnable(PartnerLogic partnerLogic, bool enable) {
        PartnerSkillBtn info;
        if (partnerSkillBtns.TryGetValue(partnerLogic, out info)) {
            info.skillBtnComp.SetEnable(enable);
        }
    }
    public void SetPartnerSkillCoolTime(PartnerLogic partnerLogic, float coolTime) {
        PartnerSkillBtn info;
        if (partnerSkillBtns.TryGetValue(partnerLogic, out info)) {
            info.skillBtnComp.UpdateCoolDown(coolTime);
        }
    }
    public void SetPartnerSkillButtonVisible(PartnerLogic partnerLogic, bool visible) {
        PartnerSkillBtn info;
        if (partnerSkillBtns.TryGetValue(partnerLogic, out info)) {
            // Hides by moving to UI_HIDE_POS rather than deactivating, so the button object stays
            // active; showing puts it back at initSkillBtnPos.
            info.skillBtnComp.transform.localPosition = visible ? info.initSkillBtnPos : InGameUIControl.UI_HIDE_POS;
        }
    }
    public void ShowItemButton(GameDB.Items item, int count, float coolTime, ActionIndex actionIndex, bool disabled = false) {
        // Item buttons report to the game UI object, not to this manager.
        UnityEngine.GameObject receiver = AbstractSingleton<MainManager>.Instance.gameUI.gameObject;
        string frameName = "gui_ingame_btn_skill_frame1";
        int positionIndex = -1;
        // The item action maps to buttons[0] and the costume action to buttons[1].
        if ((int)actionIndex == CONSTANTS.ITEM_SLOT_START_INDEX) {
            positionIndex = 0;
        } else if ((int)actionIndex == CONSTANTS.COSTUME_SLOT_START_INDEX) {
            positionIndex = 1;
        }
        if (positionIndex >= buttons.Count) {
            AbstractSingleton<Logger>.Instance.DE_LOG("InGameSkillManager::ShowSkillButton - Invalid PositionIndex Total = " + buttons.Count + " Target = " + positionIndex);
            return;
        }
        // Registration comes before the button is filled, so GetButton, StartCoolDown and
        // IsCoolingDown find the action from here on.
        actionButtonIndices[actionIndex] = positionIndex;
        if (buttons.Count > positionIndex) {
            UnityEngine.GameObject button = buttons[positionIndex];
            button.SetActive(true);
            InGameUIItemButton itemButton = button.GetComponent<InGameUIItemButton>();
            if (itemButton == null) {
                itemButton = button.AddComponent<InGameUIItemButton>();
            }
            itemButton.SetData(item, count, coolTime, receiver, InGameUIControl.SKILL_HANDLER, actionIndex, disabled);
        }
    }
    public void ShowSkillButton(int positionIndex, string bgIconName, string iconName, float coolTime, ActionIndex actionIndex, string frameName = null, bool useCoolTime = true, int count = 0, string label = "", bool disabled = false, string gradeIconName = "") {
        UnityEngine.GameObject receiver = AbstractSingleton<MainManager>.Instance.gameUI.gameObject;
        if (string.IsNullOrEmpty(frameName)) {
            frameName = "gui_ingame_btn_skill_frame1";
        }
        if (positionIndex >= buttons.Count) {
            AbstractSingleton<Logger>.Instance.DE_LOG("InGameSkillManager::ShowSkillButton - Invalid PositionIndex Total = " + buttons.Count + " Target = " + positionIndex);
            return;
        }
        // An action registered earlier at the same index keeps its entry, so two actions can
        // resolve to one button.
        actionButtonIndices[actionIndex] = positionIndex;
        if (buttons.Count > positionIndex) {
            UnityEngine.GameObject button = buttons[positionIndex];
            button.SetActive(true);
            InGameUISkillButton skillButton = button.GetComponent<InGameUISkillButton>();
            if (skillButton == null) {
                skillButton = button.AddComponent<InGameUISkillButton>();
            }
            // Every skill button reports to the game UI object through SKILL_HANDLER with its
            // action, with an empty grade icon and scale 1.
            skillButton.SetSkillInfo(bgIconName, iconName, coolTime, receiver, InGameUIControl.SKILL_HANDLER, actionIndex, useCoolTime, count, disabled, string.Empty, 1f);
        }
    }
    public void SetSkillLock(int actionIndex, int lockLevel) {
        // The argument is used directly as a buttons index, not looked up through
        // actionButtonIndices; AddLockedSkill passes the next skill index.
        int positionIndex = actionIndex;
        if (buttons.Count > positionIndex) {
            UnityEngine.GameObject button = buttons[positionIndex];
            // The button is activated before locking, so a locked slot is shown.
            button.SetActive(true);
            InGameUISkillButton skillButton = button.GetComponent<InGameUISkillButton>();
            if (skillButton == null) {
                skillButton = button.AddComponent<InGameUISkillButton>();
            }
            skillButton.SetLockLevel(lockLevel);
        }
    }
    /// <summary>
    /// Creates at most one effect per index. Entries are kept until Initialize, so a second call for
    /// the same index reuses the existing effect, even after it has been moved to the hide position.
    /// </summary>
    public void ShowUnlockEffect(int actionIndex) {
        UnityEngine.GameObject unlockEffect = null;
        if (unlockEffects != null)
            unlockEffects.TryGetValue(actionIndex, out unlockEffect);
        if (null == unlockEffect) {
            if (buttons.Count > actionIndex) {
                UnityEngine.GameObject button = buttons[actionIndex];
                UnityEngine.GameObject instance = UnityEngine.Object.Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_SKILL_UNLOCK_EFFECT, typeof(UnityEngine.GameObject), true)) as UnityEngine.GameObject;
                // Parented to the button at local zero with unit scale, so it follows that button
                // and is destroyed with it.
                instance.transform.parent = button.transform;
                instance.transform.localPosition = UnityEngine.Vector3.zero;
                instance.transform.localScale = UnityEngine.Vector3.one;
                if (unlockEffects == null)
                    unlockEffects = new System.Collections.Generic.Dictionary<int, UnityEngine.GameObject>();
                unlockEffects.Add(actionIndex, instance);
            }
        }
    }
    public void CheckUnlockButtonInvoke() {
        if (unlockEffects != null)
            foreach (System.Collections.Generic.KeyValuePair<int, UnityEngine.GameObject> kvp in unlockEffects) {
                TweenAlpha[] tweens = new TweenAlpha[2];
                tweens[0] = kvp.Value.GetComponent<TweenAlpha>();
                // Both the effect root and its child ci_ef_locked must carry a TweenAlpha; a
                // missing one ends this call with an exception.
                tweens[1] = kvp.Value.transform.FindChild("ci_ef_locked").GetComponent<TweenAlpha>();
                // The child is switched on, then both tweens restart, fading from 0 to 1 after 0.2
                // s over 1.5 s.
                kvp.Value.transform.FindChild("ci_ef_locked").gameObject.SetActive(true);
                foreach (TweenAlpha tween in tweens) {
                    tween.from = 0f;
                    tween.to = 1f;
                    tween.delay = 0.2f;
                    tween.duration = 1.5f;
                    tween.Reset();
                    tween.Play();
                }
                // Only the child's tween reports completion, to RemoveUnlockEffectCallback on this
                // object. That callback moves every stored effect, so the first child to finish
                // hides all of them.
                tweens[1].callWhenFinished = "RemoveUnlockEffectCallback";
                tweens[1].eventReceiver = gameObject;
            }
    }
    public void RemoveUnlockEffectCallback() {
        if (unlockEffects != null)
            foreach (System.Collections.Generic.KeyValuePair<int, UnityEngine.GameObject> kvp in unlockEffects) {
                // Effects are moved off screen, not destroyed, and stay in the dictionary.
                kvp.Value.transform.localPosition = InGameUIControl.UI_HIDE_POS;
            }
    }
    public void AddLockedSkill(int lockLevel) {
        int positionIndex = nextSkillIndex++;
        // Stops at index 5 or at the buttons count. Example: after Initialize the counter is 4, so
        // the first call locks buttons[4] and any later call only advances the counter.
        if (positionIndex >= SKILL_BUTTON_START_INDEX + SKILL_BUTTON_NUM || positionIndex >= buttons.Count)
            return;
        SetSkillLock(positionIndex, lockLevel);
    }
    public void ShowSlotButton(string bgIconName, string iconName, float coolTime, ActionIndex actionIndex, string frameName = null, bool useCoolTime = true, int count = 0, string label = "", bool disabled = false, string gradeIconName = "") {
        int positionIndex = 0;
        // Item and costume actions return before the counter moves, so they never use up a skill
        // slot; ShowItemButton handles them.
        if ((int)actionIndex == CONSTANTS.COSTUME_SLOT_START_INDEX || (int)actionIndex == CONSTANTS.ITEM_SLOT_START_INDEX)
            return;
        // The counter advances even when the next check rejects the index.
        positionIndex = nextSkillIndex++;
        if (positionIndex >= SKILL_BUTTON_START_INDEX + SKILL_BUTTON_NUM)
            return;
        ShowSkillButton(positionIndex, bgIconName, iconName, coolTime, actionIndex, frameName, useCoolTime, count, label, disabled, gradeIconName);
    }
    public void StartCoolDown(ActionIndex actionIndex) {
        int positionIndex;
        if (actionButtonIndices.TryGetValue(actionIndex, out positionIndex)) {
            // The component type follows the action: item and costume actions use
            // InGameUIItemButton, all others InGameUISkillButton, which must be on the registered
            // button.
            if ((int)actionIndex == CONSTANTS.ITEM_SLOT_START_INDEX || (int)actionIndex == CONSTANTS.COSTUME_SLOT_START_INDEX) {
                buttons[positionIndex].GetComponent<InGameUIItemButton>().StartCoolDown();
            } else {
                buttons[positionIndex].GetComponent<InGameUISkillButton>().StartCoolDown();
            }
        }
    }
    public bool IsCoolingDown(ActionIndex actionIndex) {
        int positionIndex;
        if (actionButtonIndices.TryGetValue(actionIndex, out positionIndex)) {
            if ((int)actionIndex == CONSTANTS.ITEM_SLOT_START_INDEX || (int)actionIndex == CONSTANTS.COSTUME_SLOT_START_INDEX) {
                return buttons[positionIndex].GetComponent<InGameUIItemButton>().IsCoolingDown();
            }
            return buttons[positionIndex].GetComponent<InGameUISkillButton>().IsCoolingDown();
        }
        // An unregistered action reports false.
        return false;
    }
    public void PlayIngameIntroMotion(float initDelay = 0) {
        // Every created slot takes part, including partner buttons still inactive; each starts 100
        // units right of where it stands and slides back while fading in.
        foreach (var kvp in buttonsByOrder) {
            UnityEngine.GameObject skillBtn = kvp.Value;
            // The target is the current position, so the buttons are expected at their laid-out
            // places; a repeat call before the slides move would take the shifted start as the
            // target.
            UnityEngine.Vector3 finalPos = skillBtn.transform.localPosition;
            UnityEngine.Vector3 pos = new UnityEngine.Vector3(finalPos.x + 100, finalPos.y, finalPos.z);
            float moveDuration = 0.25f;
            float fadeDuration = 0.3f;
            // The delay grows 0.125 s per order step: order 1 starts at initDelay, the first
            // partner slot (order 9) 1.0 s later and the last skill slot (order 10) 1.125 s later.
            float delay = (kvp.Key - 1) * 0.125f + initDelay;
            PlayMove(skillBtn, pos, finalPos, moveDuration, delay);
            PlayFadeIn(skillBtn, fadeDuration, delay);
        }
        // HideMainUI is invoked by name on this component after a fixed 0.5 s, not shifted by
        // initDelay.
        base.Invoke("HideMainUI", 0.5f);
    }
    public void PlayFadeIn(UnityEngine.GameObject target, float duration = 0.5f, float delay = 0f) {
        UI_TweenAlpha tweenAlpha = target.GetComponent<UI_TweenAlpha>();
        if (null == tweenAlpha) {
            tweenAlpha = target.AddComponent<UI_TweenAlpha>();
        }
        // playStyle is not set here, so it keeps whatever an earlier ShowButton, FadeButton or
        // BlinkStart left on the shared tween.
        tweenAlpha.from = 0f;
        tweenAlpha.to = 1f;
        tweenAlpha.duration = duration;
        tweenAlpha.startDelay = delay;
        tweenAlpha.Restart(true, true);
    }
    public void PlayMove(UnityEngine.GameObject target, UnityEngine.Vector3 from, UnityEngine.Vector3 to, float duration = 0.5f, float delay = 0f) {
        TweenPosition tweenPosition = target.GetComponent<TweenPosition>();
        if (null == tweenPosition) {
            tweenPosition = target.AddComponent<TweenPosition>();
        }
        // Reset comes first, then the button jumps to the start point so it is not seen at its
        // final place while the delay runs.
        tweenPosition.Reset();
        target.transform.localPosition = from;
        tweenPosition.from = from;
        tweenPosition.to = to;
        tweenPosition.duration = duration;
        tweenPosition.delay = delay;
    }
    public void CancelAllCoolDowns() {
        foreach (UnityEngine.GameObject button in buttons) {
            // Buttons without an InGameUISkillButton are skipped, so an item button is cancelled
            // only if it also carries one.
            InGameUISkillButton skillButton = button.GetComponent<InGameUISkillButton>();
            if (skillButton != null) {
                skillButton.CancelCoolDown();
            }
        }
        foreach (UnityEngine.GameObject button in partnerButtons) {
            InGameUISkillButton skillButton = button.GetComponent<InGameUISkillButton>();
            if ((bool)skillButton) {
                skillButton.CancelCoolDown();
            }
        }
    }
    /// <summary>
    /// A value type, so copies kept outside the dictionary do not see later changes such as
    /// initSkillBtnPos.
    /// </summary>
    /// <summary>
    /// Whether a button of this manager plays the action.
    /// </summary>
    public bool IsManagingKey(ActionIndex actionIndex) {
        // True from the moment ShowItemButton or ShowSkillButton registers the action until the
        // next Initialize.
        return actionButtonIndices.ContainsKey(actionIndex);
    }
    // A button and its cool-down under the names the callers use.
    public UnityEngine.GameObject GetSkillButton(ActionIndex actionIndex) { return GetButton(actionIndex); }
    public UnityEngine.GameObject GetInterface(ActionIndex actionIndex) { return GetButton(actionIndex); }
    public void RunSlotCoolTime(ActionIndex actionIndex) { StartCoolDown(actionIndex); }
    /// <summary>
    /// A partner that leaves takes its skill button away (close) or brings it back.
    /// </summary>
    public void CloseForPartner(PartnerLogic partnerLogic, bool close) {
        SetPartnerSkillButtonVisible(partnerLogic, !close);
    }
    // The item slot and the partner button under the names the logics use.
    public void AddOtherSkillSlotData(GameDB.Items item, int count, float coolTime, ActionIndex actionIndex, bool disabled = false) {
        ShowItemButton(item, count, coolTime, actionIndex, disabled);
    }
    /// <summary>
    /// A partner's skill button: its icon and grade come from the partner's status row.
    /// </summary>
    public void AddSkillButton(PartnerLogic partnerLogic, int partnerID, float coolTime, ActionIndex actionIndex, int count = 0, bool useCoolTime = true) {
        GameDB.PC_Status partnerStatus;
        // A partner ID without a status row does nothing and leaves nextPartnerIndex unchanged.
        if (AbstractSingleton<GameDB>.Instance.GetData(partnerID, out partnerStatus, false)) {
            ShowPartnerSkillButton(partnerLogic, partnerStatus, coolTime, actionIndex, count);
        }
    }
    public void ApplyActive(bool active) { SetButtonsVisible(active); }
    /// <summary>
    /// The button fades in and out until BlinkStop (a tutorial's hint).
    /// </summary>
    public void BlinkStart(ActionIndex actionIndex, bool animate) {
        UnityEngine.GameObject button = GetButton(actionIndex);
        if (null == button)
            return;
        button.SetActive(true);
        UI_TweenAlpha tweenAlpha = button.GetComponent<UI_TweenAlpha>();
        if (null == tweenAlpha) {
            tweenAlpha = button.AddComponent<UI_TweenAlpha>();
        }
        tweenAlpha.from = 1f;
        // Ping-pongs between full alpha and 0.3 every 0.5 s until BlinkStop or another call
        // reconfigures the shared tween.
        tweenAlpha.to = 0.3f;
        tweenAlpha.startDelay = 0f;
        tweenAlpha.duration = 0.5f;
        tweenAlpha.playStyle = UITweener.Style.PingPong;
        tweenAlpha.Restart(true, true);
    }
    public void BlinkStop(ActionIndex actionIndex, bool animate) {
        UnityEngine.GameObject button = GetButton(actionIndex);
        if (null == button)
            return;
        UI_TweenAlpha tweenAlpha = button.GetComponent<UI_TweenAlpha>();
        if (null == tweenAlpha)
            return;
        // A zero-length tween from 1 to 1 with Once ends the ping-pong and leaves the button fully
        // opaque; a button that never had a tween is left as is.
        tweenAlpha.from = 1f;
        tweenAlpha.to = 1f;
        tweenAlpha.duration = 0f;
        tweenAlpha.playStyle = UITweener.Style.Once;
        tweenAlpha.Restart(true, true);
    }
    /// <summary>
    /// Whether the buttons take touches (a finished stage's screen turns them off).
    /// </summary>
    public void SetKey(bool enable) {
        // Only the non-partner buttons' colliders are switched; partner buttons and the objects'
        // active state are untouched.
        foreach (UnityEngine.GameObject button in buttons) {
            UnityEngine.BoxCollider collider = button.GetComponent<UnityEngine.BoxCollider>();
            if (collider != null) {
                collider.enabled = enable;
            }
        }
    }
    /// <summary>
    /// The skill buttons of the partners linked to the player are all put away, or brought back.
    /// </summary>
    public void HideAllConnect(bool show) {
        // Iterates a copy of the keys. show true returns each button to its recorded position,
        // false sends it to UI_HIDE_POS.
        foreach (PartnerLogic partnerLogic in new System.Collections.Generic.List<PartnerLogic>(partnerSkillBtns.Keys)) {
            SetPartnerSkillButtonVisible(partnerLogic, show);
        }
    }
    /// <summary>
    /// The action the buttons stand at: every other button's blink stops (Idle: all of them).
    /// </summary>
    public void SetActionIndex(ActionIndex actionIndex, bool animate) {
        foreach (ActionIndex managed in new System.Collections.Generic.List<ActionIndex>(actionButtonIndices.Keys)) {
            if (managed != actionIndex) {
                // BlinkStop also snaps any non-blinking button that has a tween to full alpha, for
                // example one faded out by FadeButton.
                BlinkStop(managed, animate);
            }
        }
    }
    public struct PartnerSkillBtn {
        /// <summary>
        /// The key TouchPartnerSkill uses to find the stored entry.
        /// </summary>
        public PartnerLogic logic;
        public ActionIndex actionIndex;
        public InGameUISkillButton skillBtnComp;
        /// <summary>
        /// Zero until ShowPartnerSkillButton records it on the stored copy.
        /// </summary>
        public UnityEngine.Vector3 initSkillBtnPos;
        public PartnerSkillBtn(PartnerLogic logic, ActionIndex actionIndex, InGameUISkillButton skillBtnComp) {
            this.logic = logic;
            this.actionIndex = actionIndex;
            this.skillBtnComp = skillBtnComp;
            initSkillBtnPos = UnityEngine.Vector3.zero;
        }
    }
    /// <summary>
    /// A revived player's item and costume slots are there again: their buttons shown, ready to use.
    /// </summary>
    public void RefreshRevivedPropSlot() {
        foreach (var kvp in actionButtonIndices) {
            if ((int)kvp.Key == CONSTANTS.ITEM_SLOT_START_INDEX || (int)kvp.Key == CONSTANTS.COSTUME_SLOT_START_INDEX) {
                // Only activates the buttons; cool-downs and the IsAvailable check of
                // SetButtonsVisible are not applied here.
                buttons[kvp.Value].SetActive(true);
            }
        }
    }
}
