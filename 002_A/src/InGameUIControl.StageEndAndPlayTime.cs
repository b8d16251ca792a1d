/*
 * Runs the end-of-stage result screen. ShowResult tweens in the result banner and star effect,
 * then branches on win or loss. A win shows the clear-detail popup and starts EndStageCountDown,
 * which moves on through TouchSkipButton. One second later, an Invoke of StartSetPlayTime reports
 * the elapsed play time as hh:mm:ss. A loss lays out boss item slots in the revival popup, chooses
 * the stage result by whether the stage group is a dungeon, and schedules ShowStageClearEffect.
 * isSkipTouched lets only the first of the timer or a tap call ChangeResultScene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public partial class InGameUIControl : AbstractGlobalInstance<InGameUIControl>
{
    /// <summary>
    /// showPreparingItemsPopup is read only on the loss path. There it sets whether
    /// cd6e156ce189f0030fb8cc94452e8f3dd is active and, outside dungeons, chooses between the
    /// low-level revival text and ShowGameOverPopup.
    /// </summary>
    public void ShowResult(bool resultWin, bool showPreparingItemsPopup = true)
    {
        isButtonBusy = true;
        SetStageNameAlpha(0.0f);
        mainGUIObject.SetActive(true);

        Transform tr_result = mainGUIObject.transform.FindChild("result");
        GameObject tr_result_title = tr_result.FindChild("title").gameObject;
        TweenAlpha tw_title_ta = InGameResultUIControl.AddAlphaComp(tr_result_title, 1.0f, 255.0f, 0.25f, 0.05f);
        TweenScale tw_title_ts = InGameResultUIControl.AddScaleComp(tr_result_title, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(3.0f, 3.0f, 3.0f), 0.25f, 0.05f);

        GameObject tr_result_image = tr_result.FindChild("image").gameObject;
        TweenPosition tw_image_tp = InGameResultUIControl.AddPositionComp(tr_result_image, new Vector3(320.0f, 0.0f, 0.0f), new Vector3(0.0f, 50.0f, 0.0f), 0.25f, 0.3f);
        TweenAlpha tw_image_ta = InGameResultUIControl.AddAlphaComp(tr_result_image, 1.6f, 255.0f, 0.25f, 0.3f);

        //Effect
        GameObject go_result_effect = tr_result.FindChild("effect").gameObject;
        UISprite spr_result_effect = go_result_effect.GetComponent<UISprite>();
        spr_result_effect.spriteName = resultWin ? "Effect_Victory_Star" : "Effect_Lost_Star";
        // An existing UI_ScalingAfterImage is reused, so calling this again does not stack a
        // second copy on the effect object.
        UI_ScalingAfterImage effect = go_result_effect.GetComponent<UI_ScalingAfterImage>();
        if (effect == null)
        {
            effect = go_result_effect.AddComponent<UI_ScalingAfterImage>();
        }
        
        effect.SetScaling(new Vector3(0.06f, 0.06f, 0.06f), Vector3.one, 0.11f, 0.05f, 1.0f, null);
        TweenAlpha tw_effect_ta = InGameResultUIControl.AddAlphaComp(go_result_effect, 0.3f, 255.0f, 0.25f, 0.3f);

        if (resultWin)
        {
            // Cancelling first keeps a repeated win call from queuing StartSetPlayTime twice.
            CancelInvoke("StartSetPlayTime");
            Invoke("StartSetPlayTime", 1.0f);
        }
        GameObject preparingItemsPopup = mainGUIObject.transform.FindChild("clear_detail_popup").gameObject;
        GameObject revivalPopup = mainGUIObject.transform.FindChild("revival_popup").gameObject;
        preparingItemsPopup.SetActive(resultWin);

        // If no "activePotion" child exists, "activePotionImage" is used instead; the node found
        // here is hidden again later by TouchSkipButton.
        activePotionNode = mainGUIObject.transform.FindChild("activePotion");
        if (activePotionNode == null)
        {
            activePotionNode = mainGUIObject.transform.FindChild("activePotionImage");
        }
        activePotionNode.gameObject.SetActive(resultWin);

        // Both popups are reset to hidden before the branch below turns on only the one this
        // result needs.
        revivalPopupObj.SetActive(false);
        ShowClearDetailPopup(false, true);

        if (resultWin)
        {
            stageResult = MainManager.LastStageResult.Clear;
            ShowClearDetailPopup(true, false);
            SkillManager.SetKey(false);
            SkillManager.SetActionIndex(ActionIndex.Idle, false);

            TweenAlpha rma = InGameResultUIControl.AddAlphaComp(preparingItemsPopup, 1.0f, 255.0f, 0.25f, 0.3f);
            TweenAlpha rmb = InGameResultUIControl.AddAlphaComp(revivalPopup, 1.0f, 255.0f, 0.25f, 0.3f);
            // The coroutine is started by name so that StopCoroutine("EndStageCountDown") in
            // TouchSkipButton can stop it.
            Coroutine endStageCountDownCoroutine = StartCoroutine("EndStageCountDown");
            Sound.Instance.PlayBGM(CONSTANTS.SOUND_RESULT_WIN, 1.0f, true, false, false);
        }
        else
        {
            Sound.Instance.PlayBGM(CONSTANTS.SOUND_RESULT_LOSE, 1.0f, true, false, false);
            List<CommonItem> getItems = currentStage.GetBossItems();
            if (getItems.Count > 0)
            {
                // Slots are centred in the popup width. For example, with 3 items: total =
                // (100+10)*3-10 = 320, offset = (502-320)/2 = 91, start x = -120+91 = -29. That
                // puts the slots at -29, 81 and 191.
                float endSetIconX = -120;
                float itemSlotSizeX = 100;
                float gapX = 10;
                float itemWindowWidth = 412.0f + 90.0f;
                float totalItemWidth = (itemSlotSizeX + gapX) * getItems.Count - gapX;
                endSetIconX += (itemWindowWidth - totalItemWidth) / 2;

                Transform itemRoot = revivalPopupObj.transform.FindChild("itemRoot");
                for (int i = 0; i < getItems.Count; ++i)
                {
                    // A new slot is created per item, parented under itemRoot, and given unit
                    // local scale before its position is set.
                    GameObject itemSlot = Instantiate(ResourceManager.Instance.Load(CONSTANTS.PREFAB_ITEM_SLOT, typeof(GameObject), false, null)) as GameObject;
                    itemSlot.transform.parent = itemRoot;
                    itemSlot.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    itemSlot.transform.localPosition = new Vector3(endSetIconX + (itemSlotSizeX + gapX) * i, 0.0f, 0.0f);
                    itemSlot.GetComponent<CommonUIItemSlot>().SetItemSlot(getItems[i], true, false, false, false, false);
                }
                ((UILabel)revivalPopupObj.transform.FindChild("itemEmptyLabel").GetComponent<UILabel>()).text = string.Empty;
            }
            else
            {
                ((UILabel)revivalPopupObj.transform.FindChild("itemEmptyLabel").GetComponent<UILabel>()).text = GameDB.GetLocalizedString("NOTICE_ITEM_DROP_FAIL");
            }

            ((UILabel)revivalPopupObj.transform.FindChild("location").GetComponent<UILabel>()).text = 
                string.Format(GameDB.GetLocalizedString("INGAME_CLEAR_STATE_EX"), currentStage.GetStageCountForWorld(), currentStage.GetStageCountForChapter());

            cd6e156ce189f0030fb8cc94452e8f3dd.SetActive(showPreparingItemsPopup);

            // dungeon
            if (AbstractGlobalInstanceWithMission<StageObject>.GetGlobalInstance().GetStageGroup() == StageGroup.Dungeon)
            {
                stageResult = MainManager.LastStageResult.DungeonFail;

                SetRevivalPopupText(GameDB.GetLocalizedString("INGAME_DIGEST_DUNGEON_CANT_RETRY"));
                revivalButton.SetActive(false);

                Vector3 clear_pos = cdb92df3c11ea3843eec724fe8ec9f5be.transform.localPosition;
                clear_pos.x = 0;
                cdb92df3c11ea3843eec724fe8ec9f5be.transform.localPosition = clear_pos;
            }
            else
            {
                stageResult = MainManager.LastStageResult.Fail;

                // When the preparing-items popup is off, the revival button stays and is moved to
                // x = 0.
                if (!showPreparingItemsPopup)
                {
                    SetRevivalPopupText(GameDB.GetLocalizedString("INGAME_DIGEST_REVIVAL_POPUP_LOWLEVEL"));

                    Vector3 revival_pos = revivalButton.transform.localPosition;
                    revival_pos.x = 0;
                    revivalButton.transform.localPosition = revival_pos;
                }
                else
                {
                    ShowGameOverPopup();
                }
            }

            // Only the loss path schedules the clear effect, 0.2 seconds after the result is
            // shown.
            Invoke("ShowStageClearEffect", 0.2f);
        }
    }

    public void ShowRevivalPopup()
    {
        // Potion state is refreshed before the popup is shown, so the popup reflects current
        // potions.
        Network.Instance.GetMyInfo().RefreshUsingPotions();
        revivalPopupObj.SetActive(true);
    }

    /// <summary>
    /// Each branch waits once and then breaks, so the loop body runs a single time. Final stages
    /// use their own configured delay. Passing null to TouchSkipButton means no button is hidden.
    /// </summary>
    IEnumerator EndStageCountDown()
    {
        while (true)
        {
            if (currentStage.IsFinalStage())
            {
                yield return new WaitForSeconds(Configure.Instance.FinalStageClearAutoGoNextRoomTime);
                TouchSkipButton(null);
                yield break;
            }
            else
            {
                yield return new WaitForSeconds(Configure.Instance.StageClearAutoGoNextRoomTime);
                TouchSkipButton(null);
                yield break;
            }
        }
    }

    public void TouchSkipButton(GameObject sender)
    {
        // The flag makes later taps, or the countdown firing after a tap, do nothing until the
        // flag is reset.
        if (isSkipTouched)
            return;

        isSkipTouched = true;
        activePotionNode.gameObject.SetActive(false);
        if (sender != null)
            sender.SetActive(false);

        // A manual tap stops the pending countdown so it cannot fire afterwards.
        StopCoroutine("EndStageCountDown");

        ChangeResultScene(true);
    }

    private void ShowStageClearEffect()
    {
        clearEffect.SetActive(true);

        // The box effect and its sound are created only on the first call. Later calls just
        // reactivate clearEffect.
        if (null == clearBoxEffect)
        {
            AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_ITEM_UPGRADE_END, 1f, 0f);
            // The instance is parented under the "box_light" child and zeroed locally, and
            // BoxEffect is given a 3 second duration.
            clearBoxEffect = Instantiate(ResourceManager.Instance.Load(CONSTANTS.PREFAB_SMELT_SUCCESS_EFFECT, typeof(GameObject), false, null), Vector3.zero, Quaternion.identity) as GameObject;
            clearBoxEffect.transform.parent = clearEffect.transform.FindChild("box_light");
            clearBoxEffect.transform.localPosition = Vector3.zero;

            BoxEffect box_effect = clearBoxEffect.AddComponent<BoxEffect>();
            box_effect.durationTime = 3.0f;
        }
    }

    public void TouchStageNameBG(GameObject sender)
    {
    }

    private void HideNavIndicator()
    {
        if (currentStage.navIndicator != null)
            currentStage.navIndicator.SetActive(false);
    }

    /// <summary>
    /// Stopping first means only one reporting coroutine runs. Final stages skip play-time
    /// reporting.
    /// </summary>
    public void StartSetPlayTime()
    {
        StopCoroutine("SetPlayTimeCoroutine");
        if (!currentStage.IsFinalStage())
        {
            Coroutine setPlayTimeCoroutine = StartCoroutine("SetPlayTimeCoroutine");
        }
    }

    IEnumerator SetPlayTimeCoroutine()
    {
        yield return new WaitForSeconds(1.0f);

        // The stored value is read as DateTime ticks, and the elapsed time is measured against
        // local DateTime.Now.
        DateTime userSaveTime = new DateTime((long)GameDataManager.Instance.GetDungeonFinalState("GAME_PLAY_CHECK_TIME"));
        TimeSpan userSaveTimeSpan = DateTime.Now - userSaveTime;

        // Only the Hours, Minutes and Seconds components of the span are used, so days are not
        // included in h.
        int h = userSaveTimeSpan.Hours;
        int m = userSaveTimeSpan.Minutes;
        int s = userSaveTimeSpan.Seconds;

        StringBuilder playTimeText = new StringBuilder(20);
        // Each part is zero-padded to two digits. For example, 1 h 5 m 9 s gives "01:05:09".
        playTimeText.AppendFormat("{0}{1}:", (h < 10) ? "0" : "", h);
        playTimeText.AppendFormat("{0}{1}:", (m < 10) ? "0" : "", m);
        playTimeText.AppendFormat("{0}{1}", (s < 10) ? "0" : "", s);

        Network.Instance.SetPlayTime(playTimeText.ToString());
    }

    private void RemoveAndAddPopup(int removePopupSiblingIndex, int openPopupSiblingIndex, float invokeTime = 0.0f)
    {
        // The removed popup is looked up by removePopupSiblingIndex + 1, but the opened one by
        // openPopupSiblingIndex itself. So remove 0 with open 1 both resolve to child "1".
        Transform pr = starPreview.FindChild((removePopupSiblingIndex + 1).ToString());
        Transform po = starPreview.FindChild(openPopupSiblingIndex.ToString());

        if (null != pr)
        {
            // The removed popup is moved to UI_HIDE_POS rather than deactivated.
            pr.localPosition = UI_HIDE_POS;
        }

        if (null != po)
        {
            TweenAlpha ta = po.GetComponent<TweenAlpha>();
            if (null == ta)
            {
                ta = po.gameObject.AddComponent<TweenAlpha>();
            }

            // The alpha tween is always set to Once, so this branch replays it on every call and
            // snaps alpha instantly. The scale tween becomes PingPong after its first setup, so
            // later calls leave the running 0.033 s pulse between 1x and 1.2x as it is.
            if (ta.style != UITweener.Style.PingPong)
            {
                ta.from = 255;
                ta.to = 255;
                ta.style = UITweener.Style.Once;
                ta.duration = 0;
                ta.delay = 0.0f;
                ta.Reset();
                ta.Play();
            }

            TweenScale ts = po.GetComponent<TweenScale>();
            if (null == ts)
            {
                ts = po.gameObject.AddComponent<TweenScale>();
            }

            if (ts.style != UITweener.Style.PingPong)
            {
                ts.from = Vector3.one;
                ts.to = Vector3.one * 1.2f;
                ts.style = UITweener.Style.PingPong;
                ts.duration = 0.033f;
                ts.delay = 0.0f;
                ts.Reset();
                ts.Play();
            }
        }
    }
}
