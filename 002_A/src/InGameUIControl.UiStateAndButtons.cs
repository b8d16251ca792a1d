/*
 * Drives the in-game HUD's mode switches: auto-play toggling, the stage-ready popup used for
 * retries, tutorial UI states, and hiding or restoring the control groups. ChangeUIState stores
 * its argument in tutorialState. SetUIDisable does nothing while that state is anything but NONE
 * or while the tutorial coroutine is running, so tutorial steps keep the HUD as they set it.
 * Hiding works one of two ways: until RecordUIPosition has run, panels are deactivated; after that
 * they stay active and are moved to UI_HIDE_POS with their anchors off. IsTargetObjectShown uses
 * that same hide position to tell whether an alarm is visible.
 */
using System;
using System.Linq;
using UnityEngine;

public partial class InGameUIControl : AbstractGlobalInstance<InGameUIControl> {
    /// <summary>
    /// The flag is stored even outside a stage. The button tween, the player's auto-attack and the
    /// sprite change only when MainManager reports in-game, while the nav indicator follows the
    /// flag in both cases.
    /// </summary>
    public void SetAutoPlay(bool isOn) {
        isAutoOn = isOn;
        if (MainManager.Instance.CheckIfIngame()) {
            MainManager.Instance.isAutoAttack = isAutoOn;
            // The TweenScale is reused if present and otherwise added once, so repeated toggles
            // don't stack tweeners.
            TweenScale tween = btnAuto.GetComponent<TweenScale>();
            if (null == tween) {
                tween = btnAuto.gameObject.AddComponent<TweenScale>();
            }
            // Starting from the current scale lets a toggle made mid-animation continue from where
            // the button is. Turning on grows the button to 1.3 once; turning off returns it to 1
            // with a bounce.
            tween.from = tween.scale;
            tween.to = isAutoOn ? new Vector3(1.3f, 1.3f, 1.3f) : Vector3.one;
            tween.delay = 0;
            tween.duration = 0.2f;
            tween.style = isAutoOn ? UITweener.Style.Once : UITweener.Style.BounceOnce;
            // Reset before Play restarts the tween from its start even if it has already finished.
            tween.Reset();
            tween.Play();
            MainManager.Instance.stageObject.GetMyPlayer().SetAutoAttack(isAutoOn);
            UISprite spr = btnAuto.FindChild("Label").GetComponent<UISprite>();
            spr.spriteName = isAutoOn ? CONSTANTS.ATLAS_INGAME_BTN_AUTO_ON : CONSTANTS.ATLAS_INGAME_BTN_AUTO_OFF;
        }
        
        if (MainManager.Instance.navIndicator != null) {
            MainManager.Instance.navIndicator.SetActive(isOn);
            // 3초 간격으로 NavIndicate를 확인함.
            CancelInvoke("NavIndicatorUpdate");
            // Cancelling first leaves only one pending NavIndicatorUpdate, so rapid toggles don't
            // queue several calls.
            Invoke("NavIndicatorUpdate", 3.0f);
        }
    }

    public void UpdateLabelText(string text) {
        blinkText.text = text;
    }

    /// <summary>
    /// ShowStageReadyUI wires this method to the popup's start button, so a retry re-enters the
    /// stage in the current game mode.
    /// </summary>
    public void TouchResultRetry(GameObject sender) {
        Logger.Instance.LOG_WARNING("OnClick in Final UI: " + sender.name);
        MainManager.Instance.EnterStage(MainManager.Instance.gameMode);
    }

    /// <summary>
    /// The popup is built on first use and kept in stageReadyUIControl for later calls. It is
    /// created inactive so it isn't seen before its data is set.
    /// </summary>
    public void ShowStageReadyUI() {
        int mapID = MainManager.Instance.mapID;
        if (null == stageReadyUIControl) {
            GameObject go = UnityEngine.Object.Instantiate(ResourceManager.Instance.Load(CONSTANTS.PREFAB_STAGE_READY_UI, typeof(UnityEngine.GameObject), false)) as GameObject;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3(0, 0, 950);
            stageReadyUIControl = go.GetComponent<StageReadyUIControl>();
            go.SetActive(false);
        }

        // The score map is fetched from Network only when missing, then cached on LobbyInfo.
        if (null == Network.Instance.LobbyInfo.StageScoreMap) {
            Network.Instance.LobbyInfo.StageScoreMap = Network.Instance.GetStageDataMap();
        }

        LobbyAreaStageListCommand.StageScoreData scoreData;
        // A stage without a score record gets a zeroed entry. For example, mapID 12 yields
        // StageScoreData(12, 0, 0, 0), so the popup always has data.
        if (false == Network.Instance.LobbyInfo.StageScoreMap.TryGetValue(mapID, out scoreData)) {
            scoreData = new LobbyAreaStageListCommand.StageScoreData((short)mapID, 0, 0, 0);
        }
        stageReadyUIControl.SetStageData(mapID, scoreData);
        
        // Activated only after SetStageData, so the popup never appears with stale data.
        stageReadyUIControl.gameObject.SetActive(true);
        stageReadyUIControl.SetEntranceTicketFeatureType(Network.Instance.LobbyInfo.UserData.EntranceFeature);

        // Closing routes back to StageReadyUIClose on this object, which marks the close as manual
        // and refreshes the ticket type.
        stageReadyUIControl.SetCloseCallback(new CallbackHandler(gameObject, "StageReadyUIClose", true));
        stageReadyUIControl.SetStartButtonHandler(gameObject, "TouchResultRetry");
    }

    /// <summary>
    /// A failed stage retries through the same popup rather than entering the stage directly.
    /// </summary>
    public void FailStageRetry() {
        ShowStageReadyUI();
    }

    public void StageReadyUIClose(GameObject sender) {
        isManualClose = true;
        if (null != stageReadyUIControl) {
            stageReadyUIControl.SetEntranceTicketFeatureType(Network.Instance.LobbyInfo.UserData.EntranceFeature);
        }
    }

    public void TouchResultOK(GameObject sender) {
        Logger.Instance.LOG_WARNING("OnClick in Final UI: " + sender.name);
        MainManager.Instance.ResolveFinalSuccess();
    }

    /// <summary>
    /// Maps the touch pad's pixel position into the virtual base point's space by negating it,
    /// dividing by screen size and adding the base point, keeping its z. With touchPadX 200,
    /// screenSize.x 800 and base x 0.5, x is -0.25 + 0.5 = 0.25.
    /// </summary>
    private Vector3 GetVirtual2dPos() {
        return new Vector3(-touchPadX / screenSize.x + virtualBasePointElement.x,
                           -touchPadY / screenSize.y + virtualBasePointElement.y, 
                           virtualBasePointElement.z);
    }

    // 스킬값 0 - 왼손가락에 1~3 - 왼쪽 엄지, 중지, 검지 , 4~5 - 오른쪽 검지 , 중지 
    // 스킬값 6 - 물결 7 - 갈고리 토큰 * 단, 4 : 갈고리가 아닌 3번 스킬이 생기기 전까지는 기본 공격
    // 스킬값 8 - 번개 9- 일제치기 
    // 스킬값 10 - 포션 11 - 예비
    public void ChangeUIState(UI_STATE newState)
    {
        // Every case, including NONE and any value with no case, ends by storing newState in
        // tutorialState, which gates SetUIDisable.
        switch (newState)
        {
            case UI_STATE.NONE:
                break;
            case UI_STATE.ALL_UI_HIDE:
                btnPotion.SetActive(false);
                attackUI.SetActive(false);
                InGameBtnCheat.SetActive(false);
                shootUI.gameObject.SetActive(false);
                break;
            // Same as ALL_UI_HIDE, except the cheat button is left as it is.
            case UI_STATE.ALL_UI_HIDE_BUT_HP:
                btnPotion.SetActive(false);
                attackUI.SetActive(false);
                shootUI.gameObject.SetActive(false);
                break;
            case UI_STATE.TOUCH_PAD_BLINK_ON:
                {
                    // The d_ fields go back to their starting values each time the blink begins.
                    d_arrivalPos = Vector3.zero;
                    d_arrivalOn = false;
                    d_decisionPos = Vector3.zero;
                    d_decisionOn = false;
                    d_yValue = 1f;
                    d_offset = Vector3.zero;

                    // Both marks are placed at the touch pad's position, and the second mark's
                    // rotation is cleared.
                    Vector3 pos = GetVirtual2dPos();
                    missionMark.transform.localPosition = pos;
                    missionMark2.transform.localPosition = pos;
                    missionMark2.transform.localRotation = Quaternion.identity;


                    // 알파블링크
                    TweenAlpha alphaTween = missionMark.GetComponent<TweenAlpha>();
                    if (null == alphaTween)
                    {
                        alphaTween = missionMark.gameObject.AddComponent<TweenAlpha>();
                    }
                    // Alpha ping-pongs between 0.2 and 1.0. The marks use 0.8 s and 0.7 s, so
                    // their blinks drift out of step.
                    alphaTween.alpha = 0.5f;
                    alphaTween.from = 0.2f;
                    alphaTween.to = 1.0f;
                    alphaTween.style = UITweener.Style.PingPong;
                    alphaTween.duration = 0.8f;
                    alphaTween.Reset();
                    alphaTween.Play();

                    alphaTween = missionMark2.GetComponent<TweenAlpha>();
                    if (null == alphaTween)
                    {
                        alphaTween = missionMark2.gameObject.AddComponent<TweenAlpha>();
                        // For this mark, the starting alpha of 0.5 is set only when the tweener is
                        // newly added.
                        alphaTween.alpha = 0.5f;
                    }
                    alphaTween.from = 0.2f;
                    alphaTween.to = 1.0f;
                    alphaTween.style = UITweener.Style.PingPong;
                    alphaTween.duration = 0.7f;
                    alphaTween.Reset();
                    alphaTween.Play();

                    // Effect Printing
                    GameObject kit = MainManager.Instance.GetComponent<FxKitCreator>()._ShowEffect(false, missionMark.transform, true);
                }
                break;
            case UI_STATE.TOUCH_PAD_BLINK_OFF:
                {
                    GameObject kit = MainManager.Instance.GetComponent<FxKitCreator>()._ShowEffect(false, missionMark.transform);
                    // Setting the style to Once ends the endless ping-pong. BLINK_ON must have run
                    // first so that both TweenAlpha components exist.
                    missionMark.GetComponent<TweenAlpha>().style = UITweener.Style.Once;
                    missionMark2.GetComponent<TweenAlpha>().style = UITweener.Style.Once;
                }
                break;
            case UI_STATE.SHOW_ATTACK_BTN:
                {
                    btnPotion.SetActive(false);
                    SkillManager.HideAllConnect(false);
                    // Hides the skill connections and stops the blink on action index 10.
                    SkillManager.BlinkStop((ActionIndex)10, false);
                }
                break;
            case UI_STATE.ATTACK_BTN_BLINK_ON:
                btnPotion.SetActive(false);
                // Action index 6 blinks and gets an effect on its interface. The OFF state stops
                // that blink and shows the effect on the same transform again.
                SkillManager.BlinkStart((ActionIndex)(6), false);
                GameObject kit2 = MainManager.Instance.GetComponent<FxKitCreator>()._ShowEffect(false, SkillManager.GetInterface((ActionIndex)(6)).transform);
                break;
            case UI_STATE.ATTACK_BTN_BLINK_OFF:
                SkillManager.BlinkStop((ActionIndex)(6), false);
                GameObject kit3 = MainManager.Instance.GetComponent<FxKitCreator>()._ShowEffect(false, SkillManager.GetInterface((ActionIndex)(6)).transform);
                break;

            case UI_STATE.SHOW_SKIP_BTN:
                {
                    // Activates the InGameTutorialCriteria child of this object.
                    GameObject InGameTutorialCriteria = transform.FindChild("InGameTutorialCriteria").gameObject;
                    if (null == InGameTutorialCriteria)
                    {
                        break;
                    }
                    InGameTutorialCriteria.SetActive(true);
                }
                break;
        }
        tutorialState = newState;
    }

    public void SetUIDisable(bool bActive, bool skill = true)
    {
        // bActive true shows and false hides. With skill false, attackUI and the cheat button are
        // left untouched.
        if (tutorialState == UI_STATE.NONE && handleTutorialEventCoroutine == null)
        {
            // The UITable is shown or hidden only when tutorial mode is available.
            if (BribeRio.Tutorial.TutorialManager.Instance.IsAvailableTutorialMode())
            {
                if (setPositionAsCriteria)
                {
                    UITable.localPosition = ((bActive == true) ? UITablePosizionCriteria : UI_HIDE_POS);
                }
                else
                {
                    UITable.gameObject.SetActive(bActive);
                }
            }

            // Once a position is recorded, panels stay active and are moved instead. Anchors are
            // switched off while hidden so they don't pull a panel back from UI_HIDE_POS. On show,
            // Update is called at once to snap the panel back to its anchored place.
            if (setPositionAsCriteria)
            {
                UIAnchor uiAnchor = uiController.GetComponent<UIAnchor>();
                if (null != uiAnchor)
                {
                    uiAnchor.enabled = bActive;
                    if (true == bActive)
                    {
                        uiAnchor.Update();
                    }
                }

                uiAnchor = btnPotion.GetComponent<UIAnchor>();
                if (null != uiAnchor)
                {
                    uiAnchor.enabled = bActive;
                    if (true == bActive)
                    {
                        uiAnchor.Update();
                    }
                }

                if (false == bActive)
                {
                    uiController.transform.localPosition = UI_HIDE_POS;
                    btnPotion.transform.localPosition = UI_HIDE_POS;
                }
            }
            else
            {
                // Before any position is recorded, hiding just deactivates the objects.
                uiController.SetActive(bActive);
                btnPotion.SetActive(bActive);
            }

            if (skill)
            {
                if (setPositionAsCriteria)
                {
                    UIAnchor uiAnchor = attackUI.GetComponent<UIAnchor>();
                    if (null != uiAnchor)
                    {
                        uiAnchor.enabled = bActive;
                        if (true == bActive)
                        {
                            uiAnchor.Update();
                        }
                    }
                    uiAnchor = InGameBtnCheat.GetComponent<UIAnchor>();
                    if (null != uiAnchor)
                    {
                        uiAnchor.enabled = bActive;
                        if (true == bActive)
                        {
                            uiAnchor.Update();
                        }
                    }
                    if (false == bActive)
                    {
                        attackUI.transform.localPosition = UI_HIDE_POS;
                        InGameBtnCheat.transform.localPosition = UI_HIDE_POS;
                    }
                }
                else
                {
                    attackUI.SetActive(bActive);
                    InGameBtnCheat.SetActive(bActive);
                }
            }

            // The eye-cover animation is skipped while isEndAndShowTutorialEffect is set.
            if (false == isEndAndShowTutorialEffect)
            {
                PlayEyeCoverAnimation(true == bActive);
            }
            if (bActive == true)
            {
                // The first show records the layout, and from then on this object hides by moving
                // panels rather than deactivating them.
                RecordUIPosition();
            }
        }
    }

    private void RecordUIPosition()
    {
        // Runs only once: later calls return early, so the first recorded UITable position stays
        // the criteria.
        if (setPositionAsCriteria)
        {
            return;
        }
        UITablePosizionCriteria = UITable.localPosition;
        setPositionAsCriteria = true;
    }

    public void SetOverTimeLabel(bool bActive)
    {
        showTimeLimit.SetActive(bActive);
    }

    public void ShowMessageBox(string text)
    {
        Logger.Instance.LOG_WARNING("[Touch] ShowMessageBox : " + text);
        // The box slides in again each time because its TweenPosition is restarted on every
        // message.
        callbackMsg.text = text;
        callbackMsgBox.SetActive(true);
        callbackMsgBox.GetComponent<TweenPosition>().Reset();
        callbackMsgBox.GetComponent<TweenPosition>().Play();
    }

    /// <summary>
    /// Same outcome as TouchResultOK: it logs the sender and resolves the final success.
    /// </summary>
    public void TouchExit(GameObject sender) {
        Logger.Instance.LOG_WARNING("OnClick in Final UI: " + sender.name);
        MainManager.Instance.ResolveFinalSuccess();
    }

    public void TouchHelp(GameObject sender)
    {
        Logger.Instance.LOG_WARNING("[Touch] Help me! Popup touched : " + sender.name);
        // The help shout goes through the local player's PlayerLogic.
        MainManager.Instance.stageObject.GetMyPlayer().GetComponent<PlayerLogic>().ShoutHelpMe();
    }

    public bool IsHelpMeAlarmShown()
    {
        return IsTargetObjectShown(helpMeAlarm.transform);
    }

    public bool IsMonsterAlarmShown()
    {
        return IsTargetObjectShown(monsterAlarm.transform);
    }


    public bool IsTargetObjectShown(Transform target)
    {
        // A target counts as shown when its position is more than sqrt(10), about 3.16 units, from
        // UI_HIDE_POS. A panel parked there has squared distance 0, and 0 > 10 is false.
        return Vector3.SqrMagnitude(target.position - UI_HIDE_POS) > 10.0f;
    }
};
