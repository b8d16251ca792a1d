/*
 * Drives a popup where the player picks an item from a list filtered by the chosen doctor,
 * previews its name, level, grade and PEB cost, and opens a gacha box for it. Item touches and
 * OpenBox feed SelectItem, which checks the doctor's repair range and moves a three-value state
 * (NONE, SELECTED_TARGET_ITEM, BOX_OPENING) through SetState, which shows or hides the preview
 * panel and box. Opening sends a network command and waits on two separate signals, a half-second
 * animation delay and the server reply; only when both are in does the box open, then an effect
 * and result popup follow on timers. Closing is refused while the box is opening or a tutorial
 * plays, and it hands control back to the lobby or the plasma fusion screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlasmaGachaUIControl : AbstractGlobalInstance<PlasmaGachaUIControl>
{
    #region const field.
    /// <summary>
    /// Method name passed to Invoke and CancelInvoke as a string, so it must stay equal to the
    /// RestoreDoctorAction method name.
    /// </summary>
    const string INVOKE_RESTORE_DOCTOR_ACTION = @"RestoreDoctorAction";
    const string INVOKE_SHOW_FOR_INVOKE = "ShowForInvoke";
    #endregion

    #region SerializeField.
    /// <summary>
    /// Extra border object hidden and shown together with the item list during transitions; each
    /// use checks it for null, so it may be left unassigned.
    /// </summary>
    public GameObject itemScrollBorder = null;
    #endregion // SerializeField.

    #region enum
    enum State
    {
        NONE,
        SELECTED_TARGET_ITEM,
        BOX_OPENING,
    };

    public enum TutorialState
    {
        NONE,
        FINAL,
    }
    #endregion // enum

    #region private field.
    /// <summary>
    /// Written only at the end of SetState, so code inside a SetState case still sees the previous
    /// state.
    /// </summary>
    State stateType;

    Transform rootBG;
    UILabel itemRepairLevelText;
    UILabel itemGradeText;
    UILabel doctorLevelText;
    UILabel doctorGradeText;
    UILabel pebNumText;
    UI_TweenScaleButton buttonOpenBox;
    UILabel buttonOpenBoxText;

    GameObject movingTopUI;
    /// <summary>
    /// Tween-finished callback shared by the preview panel's position tween; it targets
    /// EndMovingTop, which deactivates the panel once a hide tween ends.
    /// </summary>
    CallbackHandler tochEventHandlerForShowMotions;
    UILabel analyzingItemGradeText;
    UILabel analyzingItemLevelText;
    UILabel analyzingItemNameText;

    /// <summary>
    /// Item slot created lazily by WriteItemData on first use and reused for every later item.
    /// </summary>
    CommonUIItemSlot usingAnalyzingItemSlot;

    PlasmaSmeltUIScrollPartManager scrollUIManager;

    /// <summary>
    /// Index of the doctor given to OpenBox; it filters the item list and is sent, cast to short,
    /// with the open command.
    /// </summary>
    int doctorIndex = 0;
    GameDB.Plasma_Doctor plasmaDoctor;
    CommonItem
        selectedItem = null;
    GachaBoxObject gachaBox = null;
    PlasmaFusionUIControl plasmaFusionUI = null;

    TutorialState tutorialState = TutorialState.NONE;
    CallbackHandler tutorialCallbackHandler = null;
    bool isTutorialRequested = false;

    bool isActionFinished;
    /// <summary>
    /// Server reply for the current open; null until NetworkResultAnalyze stores a successful
    /// result, and PlayBoxOpeningAnim waits for it to become non-null.
    /// </summary>
    PlasmaFusionItemAnalyzeCommand.PlasmaFusionItemAnalyzeCommandResult networkData = null;

    /// <summary>
    /// Set once the half-second wait after entering BOX_OPENING has passed; reset by each open
    /// request.
    /// </summary>
    bool isAnimFinished = false;
    /// <summary>
    /// Guards PlayBoxOpeningAnim so the opened animation and its timers start only once per open
    /// request.
    /// </summary>
    bool afterInvokeAnimFinished = false;
    GameObject boxEffectObject = null;
    #endregion // private field.

    /// <summary>
    /// While true, CloseRootUI refuses to close the popup.
    /// </summary>
    public bool isTutorialPlaying = false;


    #region constructor
    public PlasmaGachaUIControl()
    {
        this.isActionFinished = true;
    }

    void Awake()
    {
        // init field.
        this.rootBG = this.transform.FindChild("PopupBG");
        // Every lookup below relies on these exact child names under PopupBG; a missing child
        // makes GetComponent run on null and fail during Awake.
        this.itemRepairLevelText = this.rootBG.FindChild("ItemRepairLevel").GetComponent<UILabel>();
        this.itemRepairLevelText.text = GameDB.GetLocalizedString("PLASMA_SMELT_REPAIR_POS");
        this.itemGradeText = this.rootBG.FindChild("ItemGrade").GetComponent<UILabel>();
        this.doctorLevelText = this.rootBG.FindChild("DoctorLevel").GetComponent<UILabel>();
        // Note the field named for the doctor grade is bound to the child called RemainTime;
        // OpenBox writes the grade string into it.
        this.doctorGradeText = this.rootBG.FindChild("RemainTime").GetComponent<UILabel>();
        this.pebNumText = this.rootBG.FindChild("PebNum").GetComponent<UILabel>();
        this.buttonOpenBox = this.rootBG.FindChild("ButtonOpenBox").GetComponent<UI_TweenScaleButton>();
        this.buttonOpenBoxText = this.buttonOpenBox.transform.FindChild("LabelText").GetComponent<UILabel>();
        this.buttonOpenBoxText.text = GameDB.GetLocalizedString("PLASMA_GACHA_TITLE");

        this.rootBG.FindChild("PebBg").GetComponent<UILabel>().text = GameDB.GetLocalizedString("COMMON_UI_WORD_PEB");

        Transform moveBorderEffect = this.transform.FindChild("ItemMoveBorderAnim");
        this.movingTopUI = moveBorderEffect.FindChild("UI").gameObject;
        this.tochEventHandlerForShowMotions = new CallbackHandler(this.gameObject, "EndMovingTop", false);
        this.analyzingItemNameText = this.movingTopUI.transform.FindChild("ItemName").GetComponent<UILabel>();
        this.analyzingItemLevelText = this.movingTopUI.transform.FindChild("ItemLevel").GetComponent<UILabel>();
        this.analyzingItemGradeText = this.movingTopUI.transform.FindChild("ItemGrade").GetComponent<UILabel>();

        // The box prefab is reparented under AnimRoot and its local transform is reset so it sits
        // at the anchor, scaled 1 and turned 10 degrees about Y.
        this.gachaBox = MainManager.GetGachaBoxPrefabObject();
        this.gachaBox.transform.parent = moveBorderEffect.FindChild("AnimRoot");
        this.gachaBox.transform.localPosition = Vector3.zero;
        this.gachaBox.transform.eulerAngles = new Vector3(0.0f, 10.0f, 0.0f);
        this.gachaBox.transform.localScale = Vector3.one;

        this.scrollUIManager = this.transform.FindChild("ListRoot").GetComponent<PlasmaSmeltUIScrollPartManager>();
        // List touches are routed back to SelectItem on this GameObject, so tapping an entry goes
        // through the same range check as OpenBox.
        this.scrollUIManager.SetTouchItemCallback(new CallbackHandler(this.gameObject, "SelectItem", false));

        // Called for its side effect of caching the fusion UI in plasmaFusionUI.
        PlasmaFusionUIControl control = this.GetPlasmaFusionUIControl();
    }
    #endregion // constructor

    PlasmaFusionUIControl
    GetPlasmaFusionUIControl()
    {
        // Lazy lookup: if the global instance is not found, the field stays null and the lookup is
        // retried on the next call, which is why callers test the field afterwards.
        if (this.plasmaFusionUI == null)
        {
            this.plasmaFusionUI = AbstractGlobalInstance<PlasmaFusionUIControl>.GetGlobalInstance();
        }

        return this.plasmaFusionUI;
    }

    void
    SetState(State changeAfter)
    {
        // Each case sets up the visuals for the state being entered; stateType is updated only
        // after the switch.
        switch (changeAfter)
        {
            case State.NONE:
            {
                // NONE hides the preview panel, box and grade text and rebuilds the item list so
                // recommendation marks and selection match the current doctor.
                this.ShowMovingTop(false);

                // Show frame ui.
                this.gachaBox.gameObject.SetActive(false);
                this.itemGradeText.gameObject.SetActive(false);
                this.SetButtonOpenBoxState();
            }
                break;

            case State.SELECTED_TARGET_ITEM:
            {
                this.ShowMovingTop(true);

                // Anal info write.
                this.WriteItemData(this.selectedItem);

                // Show frame ui.
                this.gachaBox.gameObject.SetActive(true);
                this.gachaBox.PlayAppear();
                this.itemGradeText.gameObject.SetActive(false);
            }
                break;

            case State.BOX_OPENING:
            {
                this.gachaBox.PlayWaitForOpen();
                // Starts the two-signal wait: after 0.5 seconds WaitAnimFinishedForInvoke marks
                // the animation side done and begins polling for the server reply.
                this.Invoke("WaitAnimFinishedForInvoke", 0.5f);
            }
                break;
        }

        this.stateType = changeAfter;
    }
    #region Show & Hide
    void
    ShowMovingTop(bool show)
    {
        // Hiding an already inactive panel is skipped so the hide tween and its end callback do
        // not replay on an invisible object.
        if (false == show && this.movingTopUI.activeInHierarchy == false)
        {
            return;
        }

        if (show)
        {
            // The panel is activated before the tweens start so they can run; on hide it stays
            // active until EndMovingTop receives isShown false at tween end.
            this.movingTopUI.SetActive(true);
        }

        this.movingTopUI.GetComponent<ToggleTweenPosition>().ChangeTo(show, this.tochEventHandlerForShowMotions, false, null);
        this.movingTopUI.GetComponent<ToggleTweenAlpha>().ChangeTo(show, false, null, false);
    }

    public void
    EndMovingTop(bool isShown)
    {
        // Only the hide direction needs work here, because showing already activated the panel in
        // ShowMovingTop.
        if (false == isShown)
        {
            this.movingTopUI.SetActive(false);
        }
    }

    public
    void
    SetSelectOnlyItem(CommonItem item, CallbackHandler handler)
    {
        this.scrollUIManager.SetSelectOnlyItem(item, handler);
    }

    public
    void
    ResetSelectOnlyItem()
    {
        this.scrollUIManager.ResetSelectOnlyItem();
    }
    #endregion // Show & Hide

    #region Tutorial
    public
    void
    SetForTutorial(TutorialState state, CallbackHandler handler)
    {
        // Stores the step and the callback that ShowResultPopup fires when a FINAL-step open
        // completes.
        this.tutorialState = state;
        this.tutorialCallbackHandler = handler;
        // All buttons are made untouchable first; the FINAL step then re-enables only the open-box
        // button and points a guide marker at it.
        MainManager.Instance.ResetAllTouchableButtons();

        if (TutorialState.FINAL == this.tutorialState)
        {
            MainManager.Instance.SetTouchableButton(this.buttonOpenBox.gameObject, true);

            GameObject obj = MainManager.Instance.GetCommonGUIControl().ShowGuidePoint(true, this.buttonOpenBox.transform, false);
        }
    }

    public
    void
    ResetForTutorial()
    {
        // Restores normal touch handling and clears every tutorial setting, including the
        // single-item restriction on the list.
        MainManager.Instance.ResetAllTouchableButtons();

        this.isTutorialRequested = false;
        this.ResetSelectOnlyItem();

        this.tutorialState = TutorialState.NONE;
        this.tutorialCallbackHandler = null;
    }
    #endregion

    public void
    OpenBox(int doctorIndex, CommonItem selectedItem = null, bool isTutorialRequested = false)
    {
        // The doctor must be loaded before SelectItem below, because SelectItem checks the item
        // against this doctor's repair range.
        this.doctorIndex = doctorIndex;

        this.isTutorialRequested = isTutorialRequested;

        // get doctor data from GameDB.
        if (AbstractSingleton<GameDB>.Instance.GetData(doctorIndex, out this.plasmaDoctor))
        {
            string grade = this.plasmaDoctor.GetDoctorGradeString();
            string repairRange = this.plasmaDoctor.GetDoctorRepairRangeString();

            // Init texts
            this.doctorLevelText.text = this.plasmaDoctor.D_Level.ToString();
            this.doctorGradeText.text = grade;
            // The localized range template receives grade, doctor level and repair range as
            // arguments in that order; if the doctor lookup fails these texts keep their earlier
            // values.
            this.itemGradeText.text = string.Format(
                GameDB.GetLocalizedString("PLASMA_SMELT_RANGE"),
                grade,
                this.plasmaDoctor.D_Level,
                repairRange
            );
        }

        // A null item drops to State.NONE, which itself rebuilds the list; the list is then built
        // again below.
        this.SelectItem(selectedItem);

        this.SetButtonOpenBoxState();
    }

    public
    void
    SetButtonOpenBoxState()
    {
        // Get itemlist.
        this.scrollUIManager.Clear();
        // Rebuilds the list from scratch with the items the player owns that the current doctor
        // can take.
        List<CommonItem> slicedItemList = Network.Instance.GetMyInfo().GetAvailableItemsByDoctor(
            this.doctorIndex,
            ItemPart.NONE,
            false
        );

        foreach (CommonItem item in slicedItemList)
        {
            // The do/while(false) block is a breakable sequence: any failed check leaves
            // isRecommand false and still adds the item, just without the mark.
            bool isRecommand = false;
            do
            {
                // A doctor ID of 0 marks every item as not recommended.
                if (0 == this.plasmaDoctor.ID)
                {
                    break;
                }

                GameDB.Items equipItem;
                if (false == AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out equipItem, true))
                {
                    break;
                }

                isRecommand = false != this.plasmaDoctor.IsCanUseItem(ref equipItem);
            }
            while (false);

            this.scrollUIManager.SetItem(item, isRecommand);
        }

        // The selection mark is restored after the rebuild so the current choice stays
        // highlighted.
        this.scrollUIManager.SetTotalItemNum();
        this.scrollUIManager.SetSelectedItem(this.selectedItem);
    }

    public void
    SelectItem(CommonItem item = null)
    {
        if (null != item)
        {
            // Check repair range.
            GameDB.Items equipItem;
            // The range check only runs when the item is found in GameDB; an item with no GameDB
            // entry is accepted without a check.
            if (AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out equipItem, true))
            {
                // An item outside the doctor's range shows a message and returns early, leaving
                // the previous selection and state untouched.
                if (false == this.plasmaDoctor.IsCanUseItem(ref equipItem))
                {
                    string message = string.Format(
                        GameDB.GetLocalizedString("PLASMA_SMELT_RANGE_OVER"),
                        this.plasmaDoctor.GetDoctorRepairRangeString()
                    );
                    MainManager.Instance.GetCommonGUIControl().ShowMessageBox(
                        message,
                        false,
                        CommonGUIControl.MessageBox.TOP_CENTER,
                        null
                    );
                    return;
                }
            }
        }

        this.selectedItem = item;

        // A null item (or no item) clears the selection and returns to NONE; any accepted item
        // enters SELECTED_TARGET_ITEM and refreshes the preview.
        this.scrollUIManager.SetSelectionMarkTouchedItem();
        if (null != item)
        {
            this.SetState(State.SELECTED_TARGET_ITEM);
        }
        else
        {
            this.SetState(State.NONE);
        }
    }

    public
    void
    WriteItemData(CommonItem item)
    {
        // Clearing keeps the slot object for reuse and sets the shown cost to 0 so the PEB label
        // turns white.
        if (null == item)
        {
            // Remove object.
            if (null != this.usingAnalyzingItemSlot)
            {
                this.usingAnalyzingItemSlot.SetEmptyItemSlot(false, false, string.Empty);
            }
            this.analyzingItemNameText.text = string.Empty;
            this.analyzingItemLevelText.text = string.Empty;
            this.analyzingItemGradeText.text = string.Empty;
            this.WritePebCost(0);
        }
        else
        {
            // Assign object.
            if (null == this.usingAnalyzingItemSlot)
            {
                // First use loads the item-slot prefab, creates it under the panel's ItemSlot
                // child and resets scale and position so it fits the slot.
                GameObject itemSlotPrefab = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_ITEM_SLOT, typeof(GameObject), false, null) as GameObject;
                GameObject objectForSlot = GameObject.Instantiate(itemSlotPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                objectForSlot.transform.parent = this.movingTopUI.transform.FindChild("ItemSlot");
                objectForSlot.transform.localScale = Vector3.one;
                objectForSlot.transform.localPosition = Vector3.zero;

                this.usingAnalyzingItemSlot = objectForSlot.GetComponent<CommonUIItemSlot>();
            }
            this.usingAnalyzingItemSlot.SetItemSlot(item, true, true, true, true, true);

            GameDB.Items equipItem;
            // If the item has no GameDB entry, the name, level, grade and cost texts keep whatever
            // they showed before.
            if (AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out equipItem, true))
            {
                this.analyzingItemNameText.text = AbstractSingleton<GameDB>.Instance.GetText(equipItem.ItemNameID);
                this.analyzingItemLevelText.text = equipItem.I_Level.ToString();

                // set grade.
                int gradeColorIndex = Mathf.Min(CONSTANTS.ITEM_GRADE_COLOR.Length - 1, Mathf.Max(0, equipItem.I_Grade));

                Color gradeTextColor = CONSTANTS.ITEM_GRADE_COLOR[gradeColorIndex];
                // The localization key is the raw grade number plus a suffix, for example grade 3
                // looks up 3_GRADE, so the key is not clamped like the color.
                string gradeString = GameDB.GetLocalizedString(equipItem.I_Grade + "_GRADE");
                this.analyzingItemGradeText.text = gradeString;
                this.analyzingItemGradeText.color = gradeTextColor;

                this.WritePebCost(equipItem.Req_PEB);
            }
        }
    }

    public
    int
    GetNeedPebForOpen(CommonItem item)
    {
        int needPeb = 0;

        // Breakable block: a null item or an item missing from GameDB gives a cost of 0.
        do
        {
            if (null == item)
            {
                break;
            }

            GameDB.Items equipItem;
            if (false == AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out equipItem, true))
            {
                break;
            }

            needPeb = equipItem.Req_PEB;
        }
        while (false);

        return needPeb;
    }

    public void
    RefreshNeedPeb()
    {
        // Redraws the cost for the current selection, for example after the player's PEB total
        // changes.
        this.WritePebCost(this.GetNeedPebForOpen(this.selectedItem));
    }

    public
    void
    WritePebCost(int v)
    {
        this.pebNumText.text = v.ToString();

        // Red marks a cost the player cannot cover: 120 against 100 PEB is red, while 100 against
        // 100 stays white.
        if (v > Network.Instance.GetMyInfo().PEB)
        {
            this.pebNumText.color = Color.red;
        }
        else
        {
            this.pebNumText.color = Color.white;
        }
    }

    public
    void
    TouchOpenGachaButton(GameObject sender)
    {
        // Opening is only allowed with an item selected; in NONE or while a box is already opening
        // the error message is shown instead.
        if (State.SELECTED_TARGET_ITEM != this.stateType)
        {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(
                GameDB.GetLocalizedString("COMMON_UI_ERROR_852"),
                false,
                CommonGUIControl.MessageBox.TOP_CENTER,
                null
            );

            return;
        }

        // When CanBuy fails, nothing else in this method runs and the state stays
        // SELECTED_TARGET_ITEM.
        if (Network.Instance.CanBuy(Currency.PEB, this.GetNeedPebForOpen(this.selectedItem), false))
        {
            this.isActionFinished = false;
            // Both wait flags are reset so the polling in PlayBoxOpeningAnim waits for this
            // request's animation delay and reply.
            this.isAnimFinished = false;
            this.afterInvokeAnimFinished = false;
            this.Invoke("MakeActionFinished", 1.0f);
            // Cancels a restore still pending from the previous open, so it cannot reset the
            // doctor status set further down.
            this.CancelInvoke(PlasmaGachaUIControl.INVOKE_RESTORE_DOCTOR_ACTION);
            // Cleared before entering BOX_OPENING and sending, so a reply from an earlier open
            // cannot start this box's animation.
            this.networkData = null;
            this.SetState(State.BOX_OPENING);

            CallbackHandler responseForOpenHandler = new CallbackHandler(this.gameObject, "NetworkResultAnalyze", false);

            // Send network command.
            Network.Instance.SendItemAnalyze(
                (short)this.doctorIndex,
                this.selectedItem.slot,
                responseForOpenHandler
            );

            // Stop doctors ui action.
            PlasmaFusionUIControl control = this.GetPlasmaFusionUIControl();
            if (null != this.plasmaFusionUI)
            {
                Doctor usingDoctor = this.plasmaFusionUI.currentUsingDoctor;
                if (null != usingDoctor)
                {
                    // Puts the current doctor into its busy status for the open;
                    // RestoreDoctorAction sets it back after the result is shown.
                    usingDoctor.SetCurStatus(true);
                }
            }
        }
    }

    /// <summary>
    /// Runs by name 0.25 seconds after the result popup and clears the doctor status set in
    /// TouchOpenGachaButton.
    /// </summary>
    void
    RestoreDoctorAction()
    {
        PlasmaFusionUIControl control = this.GetPlasmaFusionUIControl();
        if (null != this.plasmaFusionUI)
        {
            Doctor usingDoctor = this.plasmaFusionUI.currentUsingDoctor;
            if (null != usingDoctor)
            {
                usingDoctor.SetCurStatus(false);
            }
        }
    }

    void
    MakeActionFinished()
    {
        this.isActionFinished = false;
    }

    public
    void
    NetworkResultAnalyze(object data)
    {
        // Network reply for SendItemAnalyze; the data is cast to the analyze result type, and
        // result 0 means success.
        this.networkData = (PlasmaFusionItemAnalyzeCommand.PlasmaFusionItemAnalyzeCommandResult)data;
        // Check invoke data is valid.
        if (0 == this.networkData.result)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("Succeed to receive items.. item id : " + this.selectedItem.itemid);
        }
        else
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("Fail to receive items.. fail code : " + this.networkData.result);
            // On failure the state returns to NONE and the data is cleared, so PlayBoxOpeningAnim
            // never gets past its null check for this open.
            this.SetState(State.NONE);

            this.networkData = null;
        }
    }

    void
    WaitAnimFinishedForInvoke()
    {
        // Marks the animation side ready and starts checking every 0.01 seconds whether the reply
        // has arrived.
        this.isAnimFinished = true;
        this.InvokeRepeating("PlayBoxOpeningAnim", 0.01f, 0.01f);
    }

    void
    PlayBoxOpeningAnim()
    {
        // Each early return keeps the polling running; it continues until the delay has passed, a
        // reply is stored and the open has not yet started.
        if (false == this.isAnimFinished)
        {
            return;
        }

        if (null == this.networkData)
        {
            return;
        }

        if (true == this.afterInvokeAnimFinished)
        {
            return;
        }

        // Stops the polling and locks out a second run before starting the open sequence.
        this.CancelInvoke("PlayBoxOpeningAnim");

        this.afterInvokeAnimFinished = true;
        this.gachaBox.PlayOpened();
        // Timeline from this point: the open effect appears after 0.65 seconds and the result
        // popup after 3.3 seconds.
        this.Invoke("ShowOpenBoxEffect", 0.65f);
        this.Invoke("ShowResultPopup", 3.3f);
    }

    void
    ShowOpenBoxEffect()
    {
        // The effect is made only when no effect object currently exists; a new one gets a
        // BoxEffect component with a 3.5 second duration, parented under rootEffect.
        if (null == this.boxEffectObject)
        {
            AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_GACHA_OPEN_END, 1.0f, 1.0f);

            this.boxEffectObject = GameObject.Instantiate(
                AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_OPEN_GACHA_EFFECT, typeof(GameObject), false, null),
                Vector3.zero,
                Quaternion.identity
            ) as GameObject;

            this.boxEffectObject.transform.parent = this.transform.FindChild("rootEffect");
            this.boxEffectObject.transform.localPosition = Vector3.zero;

            BoxEffect
            boxEffect
                = this.boxEffectObject.AddComponent<BoxEffect>();
            boxEffect.durationTime = 3.5f;
        }
    }

    public
    void
    ShowResultPopup()
    {
        // The top bar is refreshed so currency totals reflect the reward and the PEB just spent.
        CommonUITopBar commonUITopBar = AbstractGlobalInstance< CommonUITopBar >.GetGlobalInstance();
        if (null != commonUITopBar)
        {
            commonUITopBar.RefreshUI(true);
        }

        // Hide progress & Show result popup.
        MainManager.Instance.GetCommonGUIControl().HideMessageBox(CommonGUIControl.MessageBox.TOP_CENTER, true);

        AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_POP, 1.0f, 1.0f);

        PlasmaFusionUIControl control = this.GetPlasmaFusionUIControl();
        // The result popup is shown only when a reply is stored; a failed reply has already
        // cleared it.
        if (null != this.plasmaFusionUI && null != this.networkData)
        {
            this.plasmaFusionUI.ShowGachaBoxOpenResultPopup(
                this.networkData.rewardType,
                this.networkData.amount,
                this.networkData.itemGot
            );
        }

        // Hide gacha ui.
        this.SetState(State.NONE);

        // In the FINAL tutorial step, finishing an open reports back through the stored tutorial
        // callback.
        if (TutorialState.FINAL == this.tutorialState && null != this.tutorialCallbackHandler)
        {
            this.tutorialCallbackHandler.Callback(false);
        }

        PlasmaFusionUIControl control2 = this.GetPlasmaFusionUIControl();
        if (null != this.plasmaFusionUI)
        {
            Doctor usingDoctor = this.plasmaFusionUI.currentUsingDoctor;
            if (null != usingDoctor)
            {
                usingDoctor.MakeItemResultAction(false);
            }
        }

        // The doctor status is restored a quarter second after the result action starts, through
        // the name constant so TouchOpenGachaButton can cancel it.
        this.Invoke(PlasmaGachaUIControl.INVOKE_RESTORE_DOCTOR_ACTION, 0.25f);
    }

    public void
    TouchClose(GameObject sender)
    {
        // Close button handler: closes with the fade path, returns to the lobby when shown and
        // closes the doctor UI.
        bool isDone = this.CloseRootUI(false, true, true);
    }

    public void
    TouchBlockInputLayer(GameObject sender)
    {
        // Touching the blocking layer behind the popup acts as the close button.
        TouchClose(null);
    }

    public
    bool
    CloseRootUI(bool isRightNow = false, bool goHome = true, 
        bool resetFusionUI = true)
    {
        // Tutorial while playing cannot close.
        if (true == this.isTutorialPlaying || State.BOX_OPENING == this.stateType)
        {
            return false;
        }

        if (resetFusionUI)
        {
            PlasmaFusionUIControl control = this.GetPlasmaFusionUIControl();
            if (null != this.plasmaFusionUI)
            {
                this.plasmaFusionUI.CloseDoctorUI();
            }
        }

        // Runs the hide sequence, which ends by deactivating this object through
        // EndMovingBGForHide.
        this.CloseRootUIPhase1(false);
        if (true == isRightNow)
        {
            this.gameObject.SetActive(false);
        }
        
        // If Lobby is on, Lobby UI make action.
        if (goHome)
        {
            LobbyUIControl control = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
            if (null != control)
            {
                // When the lobby is shown it takes over, and only this path returns true;
                // otherwise control goes to the plasma fusion screen and false is returned.
                if (control.IsShown())
                {
                    control.ShowLobbyUI(true);
                    return true;
                }
            }
        }

        AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance().CloseUIForGacha(true);

        return false;
    }

    ////////////////////////////////////////////////////////////////
    public
    void
    HideUIForTransition()
    {
        // Null checks let this run even when these references are not set.
        if (null != this.movingTopUI)
        {
            this.movingTopUI.SetActive(false);
        }

        if (null != this.scrollUIManager)
        {
            this.scrollUIManager.gameObject.SetActive(false);
        }

        if (null != this.itemScrollBorder)
        {
            this.itemScrollBorder.SetActive(false);
        }
    }

    // Phase 1. 숨김
    public
    void
    CloseRootUIPhase1(bool isToUpgrade)
    {
        // A pending deferred hide is cancelled so it cannot fire after a new transition starts.
        this.CancelInvoke("EndMovingBGForHide");

        this.HideUIForTransition();

        // Phase 1. UI Part 이동.
        Vector3 toShow = new Vector3(0.0f, 0.0f, 0.0f);
        Vector3 toHide = new Vector3(0.0f, 1280.0f * 2.0f, 0.0f);

        // The background is placed at the shown position before the end handler is called.
        this.rootBG.localPosition = toShow;

        string messageName;
        if (isToUpgrade)
        {
            messageName = "EndMovingBGForUpgrade";
        }
        else
        {
            messageName = "EndMovingBGForHide";
        }
        // SendMessage calls the chosen end handler right away on this GameObject's components;
        // isToUpgrade picks which handler name is sent.
        this.gameObject.SendMessage(messageName);
    }

    // Phase 2. 보여짐
    public
    void
    EndMovingBGForShow()
    {
        if (null != this.scrollUIManager)
        {
            this.scrollUIManager.gameObject.SetActive(true);
        }

        if (null != this.itemScrollBorder)
        {
            this.itemScrollBorder.SetActive(true);
        }

        // Reapplying the stored state rebuilds the visuals the hide step turned off, such as the
        // preview panel and box.
        this.SetState(this.stateType);
    }

    public
    void
    EndMovingBGForHide()
    {
        this.gameObject.SetActive(false);
    }
    //////////////////////////////////////////////////////

    public
    bool
    IsShown()
    {
        // Uses activeInHierarchy, so the popup counts as hidden when a parent is inactive even if
        // its own object is active.
        if (this.gameObject.activeInHierarchy)
        {
            return true;
        }

        return false;
    }
    //////////////////////////////////////////////////////

    // Update is called once per frame
    void Update()
    {
            
    }
}
