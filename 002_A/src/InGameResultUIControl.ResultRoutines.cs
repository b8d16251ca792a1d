/*
 * Fills in the stage-result screen one section at a time. Each Start*Routine method finds a label,
 * sprite or gauge under resultPanel by child name and starts a coroutine that fills it from
 * finishResult, dungeonUnlimitedFinishResult, arenaFinishResult, _oldPartnerInfos or the network's
 * current player info. CountUP serves every numeric section: it writes the formatted final value
 * and, for a best score, turns the label red and makes it blink. Reward items become slots that
 * fade and slide in one after another. Tapping a slot opens a detail popup through CreatePopup,
 * which keeps one left and one right popup, and the Close methods use flags so repeated close
 * requests during a transition return early.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


using LitJson;

public partial class InGameResultUIControl : MonoBehaviour
{
    /// <summary>
    /// Tries three dialogue sources in order and stops at the first one that reports it showed
    /// something: the victory dialogue for the current map, then partner dialogue, then map
    /// dialogue. The outcome is not returned to the caller.
    /// </summary>
    public void NextShowDialogue()
    {
        bool isShowDialogue = false;
        int ShowMapID = AbstractGlobalInstanceWithMission<StageObject>.GetGlobalInstance().mapID;
        isShowDialogue = SceneDialogue.CheckShowInGame(ShowMapID, this, SceneDialogue.StartDiaplogType.game_victory);

        if (isShowDialogue == false)
        {
            isShowDialogue = SceneDialogue.CheckPlayByMapForPartner(this);
        }
        if (isShowDialogue == false)
        {
            isShowDialogue = SceneDialogue.CheckPlayByMap(ShowMapID, this);
        }
    }

    /// <summary>
    /// buttonsEnabled is the gate that TouchGainItem checks before it opens an item popup.
    /// </summary>
    public void EnableButtons(bool on)
    {
        buttonsEnabled = on;
    }

    /// <summary>
    /// Adds a TweenPosition to ClearBounsAnimation if it has none, then bobs the object 6 units
    /// down and back every 0.3 s without stopping. Reset before Play makes the tween start again
    /// from `from` even if it was already running.
    /// </summary>
    public void StartPingPongExpBouns()
    {
        TweenPosition ExpBounsTweenPos = resultPanel.FindChild("ClearBounsAnimation").GetComponent<TweenPosition>();

        if (null == ExpBounsTweenPos)
        {
            ExpBounsTweenPos = resultPanel.FindChild("ClearBounsAnimation").gameObject.AddComponent<TweenPosition>();
        }
        ExpBounsTweenPos.from = new Vector3(0f, 0f, 0f);
        ExpBounsTweenPos.to = new Vector3(0f, -6f, 0f);
        ExpBounsTweenPos.duration = 0.3f;
        ExpBounsTweenPos.delay = 0f;
        ExpBounsTweenPos.style = UITweener.Style.PingPong;
        ExpBounsTweenPos.Reset();
        ExpBounsTweenPos.Play();
    }

    /// <summary>
    /// Starts the player and fusion gauge coroutines. Then, for each old partner snapshot, it finds
    /// the current partner with the same uuiddb. If a slot transform is registered for that uuid,
    /// it starts one PartnerExpGaugeUP with the old and new data and stops scanning the current
    /// partners for that snapshot.
    /// </summary>
    public void StartScoreRoutine()
    {
        Coroutine SlotExpUP = StartCoroutine("ExpGaugeUP");

        Coroutine FusionExp = StartCoroutine("FusionExpGaugeUp");

        Player[] playerMySelf = Network.Instance.GetMyInfo().partners;

        if (_oldPartnerInfos != null)
        {
            if (playerMySelf != null)
            {
                foreach (Player slotPlayer in _oldPartnerInfos)
                {
                    foreach (Player playPlayer in playerMySelf)
                    {
                        if (playPlayer.uuiddb == slotPlayer.uuiddb)
                        {
                            Transform slotParent;
                            if (partnerSlotsByUuid.TryGetValue(slotPlayer.uuiddb, out slotParent))
                            {
                                Coroutine slotEXP = StartCoroutine(PartnerExpGaugeUP(slotParent, slotPlayer, playPlayer));

                                break;
                            }
                        }
                    }
                }
            }
        }
    }
    public void StartGainItemRoutine()
    {
        ShowGainItems();
    }

    public void StartPurificationRoutine()
    {
        // The track sprite is shown only for LIVECOOKIE events, and its fill is cleared to 0
        // before the gauge coroutine runs.
        UISprite livecookiePurificationGaugeUP = resultPanel.FindChild("track").GetComponent<UISprite>();
        livecookiePurificationGaugeUP.gameObject.SetActive(finishResult.EventType == Defines.EventType.LIVECOOKIE);
        livecookiePurificationGaugeUP.fillAmount = 0;
        Coroutine Purification = StartCoroutine("PurificationGaugeUP");
    }

    public void StartMonsterKillRoutine()
    {
        UILabel MonsterKillLabel = ((GameObject)resultPanel.transform.FindChild("Monster_kill").gameObject).GetComponent<UILabel>();
        // The kill count is shown as a plain integer with no prefix, suffix or highlight.
        Coroutine MonsterKill = StartCoroutine(CountUP(MonsterKillLabel, 0, MonsterKillCount, false, string.Empty, false, string.Empty));
    }

    public void StartGainGoldRoutine()
    {
        UILabel GainGoldLabel = ((GameObject)resultPanel.transform.FindChild("Gain_gold").gameObject).GetComponent<UILabel>();
        // Gold and its bonus are summed before display and shown with comma grouping, for example
        // 1200 + 300 is shown as 1500 formatted by Defines.SplitComma.
        Coroutine GainGold = StartCoroutine(CountUP(GainGoldLabel, 0, (finishResult.gold + finishResult.goldBonus), true, string.Empty, false, string.Empty));
    }

    public void StartLastScoreRoutine()
    {
        UILabel GainScoreLabel = ((GameObject)resultPanel.transform.FindChild("Gain_score").gameObject).GetComponent<UILabel>();
        // The isBestScore flag from the unlimited-dungeon result is passed through, so CountUP
        // highlights a new best score.
        Coroutine GainScore = StartCoroutine(CountUP(GainScoreLabel, 0, dungeonUnlimitedFinishResult.score, false, string.Empty, dungeonUnlimitedFinishResult.isBestScore, string.Empty));
    }

    public void StartGainPointRoutine()
    {
        UILabel GainPointLabel = ((GameObject)resultPanel.transform.FindChild("Gain_point").gameObject).GetComponent<UILabel>();
        // The prefix text is placed before the number with a single space between them.
        Coroutine GainPoint = StartCoroutine(CountUP(GainPointLabel, 0, arenaFinishResult.this_score, false, string.Empty, false, "획득 포인트"));
    }

    /// <summary>
    /// Two branches. When the goal was reached and an unlimited-dungeon result exists, Gain_peb
    /// shows peb with a "(+bonus)" suffix that appears even when the bonus is 0. Otherwise
    /// gain_peb_fail shows finishResult.PEB, and the suffix appears only when PEBBonus &gt; 0: PEB
    /// 50 with bonus 0 shows "50", and with bonus 10 shows "50(+10)".
    /// </summary>
    public void StartGainPEBRoutine()
    {
        if (AbstractSingleton<MainManager>.Instance.stageObject.isReachedGoal() == true)
        {
            if (dungeonUnlimitedFinishResult != null)
            {
                UILabel GainPEBLabel = ((GameObject)resultPanel.transform.FindChild("Gain_peb").gameObject).GetComponent<UILabel>();
                Coroutine GainPEB = StartCoroutine(CountUP(GainPEBLabel, 0, dungeonUnlimitedFinishResult.peb, true, string.Format("(+{0})", dungeonUnlimitedFinishResult.peb_bonus), false, string.Empty));

                return;
            }
        }

        UILabel GainPEBFailLabel = ((GameObject)resultPanel.transform.FindChild("gain_peb_fail").gameObject).GetComponent<UILabel>();
        Coroutine GainPEBFail = StartCoroutine(CountUP(GainPEBFailLabel, 0, finishResult.PEB, true, ((finishResult.PEBBonus > 0) ? string.Format("(+{0})", finishResult.PEBBonus) : string.Empty), false, string.Empty));
    }



    /// <summary>
    /// Computes the purification fill from EventPoint over the stage's maximum point. A maximum of
    /// 0 is replaced by 1 so the division cannot fail. The texture width cancels out of the
    /// percent, which is floored to two decimals: 37 of 120 gives 0.3083, floored to 0.30.
    /// </summary>
    private IEnumerator PurificationGaugeUP()
    {
        int MaxPurificationPoint = Network.LivecookieMasterInfo.getMaxPoint(finishResult.StageNum);
        int CurrentPurificationPoint = finishResult.EventPoint;

        float width = CONSTANTS.EXP_BAR_TEXTURE_WIDTH;
        float leftoverAmount = width * (float)CurrentPurificationPoint / (MaxPurificationPoint == 0 ? 1 : MaxPurificationPoint);
        float leftoverPercent = (float)Math.Floor((leftoverAmount / width) * 100) / 100;

        UITexture Purification = resultPanel.FindChild("track").FindChild("exp_gauge").GetComponent<UITexture>();

        yield return null;
    }

    /// <summary>
    /// Requires at least one partner snapshot. After the loop, the values come from the last
    /// non-empty slot. At or above the level cap, MaxExp is set equal to CurrentExp so the ratio
    /// becomes 1 and the gauge reads full.
    /// </summary>
    private IEnumerator FusionExpGaugeUp()
    {
        if (_oldPartnerInfos == null || _oldPartnerInfos.Length < 1)
        {
            print("playerData null 이거나 0 이하.");
            yield break;
        }

        int CurrentExp = 0;
        int CurrentLevel = 0;
        int MaxExp = 0;

        foreach (Player data in _oldPartnerInfos)
        {
            if (data != null)
            {
                if (data.uuiddb == 0) //uuiddb 가 0이면 Empty Slot 으로 보고 처리 하지 않음
                    continue;

                CurrentExp = data.exp;
                MaxExp = data.getMaxExp();
                CurrentLevel = data.currLevel;

                if (CurrentLevel >= Network.EXPMasterInfo_Max)
                {
                    MaxExp = CurrentExp;
                }
            }
        }

        UITexture targetUITexture = resultPanel.FindChild("player").FindChild("texture").FindChild("gauge").GetComponent<UITexture>();

        // Same percent rule as the other gauges: exp 45 of max 200 gives 0.225, floored to 0.22.
        float width = CONSTANTS.EXP_BAR_TEXTURE_WIDTH;
        float leftoverAmount = width * (float)CurrentExp / MaxExp;
        float leftoverPercent = (float)Math.Floor((leftoverAmount / width) * 100) / 100;

        yield return null;
    }
    /// <summary>
    /// Compares a partner before and after the stage. Both sides use experience within the current
    /// level (getCurrentLevelExp), not total exp, so each ratio describes the bar of its own level.
    /// The level-up message is hidden before any values are calculated.
    /// </summary>
    private IEnumerator PartnerExpGaugeUP(Transform slotParent, Player oldInfo, Player currentInfo)
    {
        int CurrentExp = 0;
        int CurrentLevel = 0;
        int MaxExp = 0;

        int oldLevel = 0;
        int oldExp = 0;
        int oldMaxExp = 0;

        MaxExp = currentInfo.getMaxExp();
        CurrentLevel = currentInfo.currLevel;
        CurrentExp = currentInfo.getCurrentLevelExp();

        oldExp = oldInfo.getCurrentLevelExp();
        oldMaxExp = oldInfo.getMaxExp();
        oldLevel = oldInfo.currLevel;

        Transform levelUP = slotParent.FindChild("slot_levelup_message");
        levelUP.gameObject.SetActive(false);

        // The gauge texture is found by child position, the second child of the first child of
        // slot_exp_gauge_curr, so reordering the slot prefab's children changes which object is
        // used.
        UITexture targetUITexture = slotParent.FindChild("slot_exp_gauge_curr").GetChild(0).GetChild(1).GetComponent<UITexture>();
        float width = CONSTANTS.EXP_BAR_TEXTURE_WIDTH;

        //현재 경험치 계산
        float leftoverOldAmount = width * (float)oldExp / oldMaxExp;
        float leftoverOldPercent = (float)Math.Floor((leftoverOldAmount / width) * 100) / 100;

        float leftoverCurrentAmount = width * (float)CurrentExp / MaxExp;
        float leftoverCurrentPercent = (float)Math.Floor((leftoverCurrentAmount / width) * 100) / 100;

        yield return null;
    }

    /// <summary>
    /// Picks its data from the snapshots the same way FusionExpGaugeUp does, including the full-bar
    /// rule at the level cap, but targets the sprite under exp_gauge_bg.
    /// </summary>
    private IEnumerator ExpGaugeUP()
    {
        if (_oldPartnerInfos == null || _oldPartnerInfos.Length < 1)
        {
            print("playerData null 이거나 0 이하.");
            yield break;
        }

        int CurrentExp = 0;
        int CurrentLevel = 0;
        int MaxExp = 0;

        foreach (Player data in _oldPartnerInfos)
        {
            if (data != null)
            {
                if (data.uuiddb == 0) //uuiddb 가 0이면 Empty Slot 으로 보고 처리 하지 않음
                    continue;

                CurrentExp = data.exp;
                MaxExp = data.getMaxExp();
                CurrentLevel = data.currLevel;

                if (CurrentLevel >= Network.EXPMasterInfo_Max)
                {
                    MaxExp = CurrentExp;
                }
            }
        }

        UISprite targetUITexture = resultPanel.FindChild("exp_gauge_bg").GetChild(0).GetComponent<UISprite>();

        float width = CONSTANTS.EXP_BAR_TEXTURE_WIDTH;
        float leftoverAmount = width * (float)CurrentExp / MaxExp;
        float leftoverPercent = (float)Math.Floor((leftoverAmount / width) * 100) / 100;

        yield return null;
    }
    /// <summary>
    /// Despite its name and startValue, it does not step through intermediate values. It waits one
    /// frame and then writes endValue once, built as prefix plus a space, the number (comma-grouped
    /// when isPriceFormat is set) and then the suffix.
    /// </summary>
    private IEnumerator CountUP(UILabel target, int startValue, int endValue, bool isPriceFormat = false, string suffix = "", bool isBestScore = false, string prefix = "")
    {
        yield return new WaitForSeconds(0);


        target.text = (prefix != string.Empty ? (prefix + " ") : string.Empty) + ((isPriceFormat == true) ? Defines.SplitComma(endValue) : endValue.ToString()) + suffix;

        print(name);


        if (isBestScore == true)
        {
            // The integer divisions give Color(1, 0, 0, 1), which is opaque red.
            target.color = new Color(255 / 255, 0 / 255, 0 / 255, 255 / 255);

            // An existing BlinkEffect is reused so repeated calls do not stack components on the
            // label.
            BlinkEffect bigeff = target.gameObject.GetComponent<BlinkEffect>();
            if(bigeff == null)
            {
                bigeff = target.gameObject.AddComponent<BlinkEffect>();
            }

            bigeff.setBlink(1, 5.0f, 0.5f);
        }

    }
    /// <summary>
    /// Arena results show stars under slot_rank, while other stages pick the success or fail
    /// texture using isGameClear. Each star plays the star sound, becomes visible, and is followed
    /// by a one-second wait.
    /// </summary>
    private IEnumerator ShowStar()
    {
        Debug.Log("별 보이기 애니메이션 시작");

        Transform target;

        if (AbstractSingleton<MainManager>.Instance.stageObject.isArena() == true)
            target = resultPanel.FindChild("Arena_Rate/texture_fail/slot_rank");
        else
            target = resultPanel.FindChild("texture_" + (isGameClear() ? "success" : "fail"));

        GameObject stars = target.FindChild("slot_star").gameObject;

        stars.SetActive(true);


        int star_count = 0;
        if (AbstractSingleton<MainManager>.Instance.stageObject.isArena() == true)
        {
            // Arena stars are 3 minus top_rank, clamped to the range 0 to 3: top_rank 1 gives 2
            // stars, and top_rank 5 gives -2, which is clamped to 0. Other stages light every star
            // child.
            star_count = 3 - arenaFinishResult.top_rank;
            star_count = Mathf.Max(0, Mathf.Min(3, star_count));
        }
        else
        {
            star_count = stars.transform.childCount;
        }


        for (int i = 0; i < star_count; i++)
        {
            AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.EFFECT_RESULT_STAR);

            stars.transform.GetChild(i).GetComponent<UITexture>().enabled = true;
            yield return new WaitForSeconds(1.0f);
        }
    }

    /// <summary>
    /// Returns early when there are no items. Puzzle stages use slot_reward2 as the parent. Each
    /// slot fades its sprites and labels in over 0.3 s and slides in from 50 units to its left.
    /// Every later slot is delayed another 0.1 s and placed 3 units further left, so the third slot
    /// sits at x = -6, starts at delay 0.2 and slides from x = -56.
    /// </summary>
    public void ShowGainItems()
    {
        if (_items == null || _items.Count <= 0)
            return;

        GameObject itemPrefab = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_ITEM_SLOT, typeof(GameObject)) as GameObject;

        Transform parent;
        if (AbstractSingleton<MainManager>.Instance.stageObject.isPuzzle() == true)
            parent = resultPanel.FindChild("slot_reward2");
        else
            parent = resultPanel.FindChild("slot_reward");

        Vector3 currentPos = Vector3.zero;

        float delay = 0.0f;

        float increasePos = 3.0f;

        foreach (CommonItem cData in _items)
        {
            GameObject go = (GameObject)Instantiate(itemPrefab, Vector3.zero, Quaternion.identity);
            go.transform.parent = parent;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = currentPos;

            go.GetComponent<CommonUIItemSlot>().SetItemSlot(cData);
            // Taps on a slot are routed to TouchGainItem on this object.
            go.GetComponent<CommonUIItemSlot>().SetOnClickFunction(gameObject, "TouchGainItem", false);

            UISprite[] sprites = go.transform.GetComponentsInChildren<UISprite>();
            UILabel[] labels = go.transform.GetComponentsInChildren<UILabel>();

            if (sprites != null)
            {
                foreach (UISprite sprite in sprites)
                {
                    TweenAlpha spriteAlpha = AddAlphaComp(sprite.gameObject, 0.0f, 1.0f, 0.3f, delay);
                }
            }

            if (labels != null)
            {
                foreach (UILabel label in labels)
                {
                    TweenAlpha labelAlpha = AddAlphaComp(label.gameObject, 0.0f, 1.0f, 0.3f, delay);
                }
            }

            TweenPosition slotPosition = AddPositionComp(go, new Vector3(currentPos.x - 50.0f, currentPos.y, currentPos.z), currentPos, 0.3f, delay);

            delay += 0.1f;

            currentPos.x -= increasePos;
        }
    }

    /// <summary>
    /// Ignores taps while buttons are disabled and taps on empty slots (itemid 0). The detail popup
    /// opens on the right side and replaces any right popup that is already open.
    /// </summary>
    public void TouchGainItem(GameObject sender)
    {
        if (!buttonsEnabled)
            return;

        CommonItem cData = sender.GetComponent<CommonUIItemSlot>().GetCommonItem();

        if (cData == null || cData.itemid == 0)
            return;

        GameObject prefab = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_INVEN_ITEM_DETAIL_UI, typeof(GameObject)) as GameObject;
        GameObject go = CreatePopup(prefab, true);

        ItemDetailPopupUIControl iControl = go.GetComponent<ItemDetailPopupUIControl>();
        iControl.SetData(cData, false, true);
    }

    /// <summary>
    /// Chooses what to close from the sender's name, and btn_close01 closes both sides.
    /// </summary>
    public void TouchEquipmentDetailCloseButton(GameObject sender)
    {
        if (sender.name == CONSTANTS.RIGHT_POPUP_CLOSE_BUTTON_NAME)
        {
            CloseRightPopup();
        }
        else if (sender.name == CONSTANTS.LEFT_POPUP_CLOSE_BUTTON_NAME)
        {
            CloseLeftPopup();
        }
        else if (sender.name == "btn_close01")
        {
            CloseRightPopup();
            CloseLeftPopup();
        }
    }

    /// <summary>
    /// Returns true when there is nothing to close or a close is already under way. Returns false
    /// when it has just started the close transition. The flag is set before the transition, so a
    /// second call returns early.
    /// </summary>
    public bool CloseRightPopup()
    {
        if (isClosingRightPopup)
            return true;

        if (null != rightPopupObject)
        {
            isClosingRightPopup = true;

            Transform spotLight = rightPopupObject.transform.FindChild("Dim_Spot_light");

            if (null != spotLight)
            {
                spotLight.gameObject.SetActive(false);
            }

            PopupTransition(rightPopupObject, false, false);

            return false;
        }
        return true;
    }
    /// <summary>
    /// Mirrors CloseRightPopup for the left side, with its own isClosingLeftPopup flag.
    /// </summary>
    public bool CloseLeftPopup()
    {
        if (isClosingLeftPopup)
            return true;

        if (null != leftPopupObject)
        {
            isClosingLeftPopup = true;

            Transform spotLight = leftPopupObject.transform.FindChild("Dim_Spot_light");

            if (null != spotLight)
            {
                spotLight.gameObject.SetActive(false);
            }

            PopupTransition(leftPopupObject, false, true);

            return false;
        }
        return true;
    }
    /// <summary>
    /// Keeps one popup per side: the existing popup on that side is destroyed first. The new
    /// instance is parented under PopupLayer at unit scale, recorded as that side's popup, and the
    /// open transition is started. The caller receives the instance so it can fill it with data.
    /// </summary>
    public GameObject CreatePopup(GameObject popupPrefab, bool isRightPopup)
    {
        if (isRightPopup)
        {
            if (null != rightPopupObject)
            {
                Destroy(rightPopupObject);
            }
        }
        else
        {
            if (null != leftPopupObject)
            {
                Destroy(leftPopupObject);
            }
        }

        GameObject go = (GameObject)Instantiate(popupPrefab, Vector3.zero, Quaternion.identity);
        go.transform.parent = PopupLayer;
        go.transform.localScale = Vector3.one;

        if (isRightPopup)
        {
            rightPopupObject = go;
        }
        else
        {
            leftPopupObject = go;
        }

        PopupTransition(go, true, isRightPopup);

        return go;
    }
}
