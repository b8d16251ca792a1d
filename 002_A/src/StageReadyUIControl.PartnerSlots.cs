/*
 * Fills the stage-ready screen shown before a battle. UpdateStageReady shows the best cleared star
 * count, the difficulty tier, the recommended level and the stage's required stat. Each is
 * coloured and given an arrow by comparing the player with the stage data from GameDB, and a
 * negative difference also starts a looping fade on the label. SetConsumablePotions and SetPartner
 * draw the player's equipped potions and the two battle partner slots from Network's player info.
 * Touching a partner slot passes that partner to partnerUIControl. JoinCombatPartner assigns a
 * chosen partner to a slot, then redraws the slots through SetPartner and closes the scroll view.
 */
using UnityEngine;


#region Stage READY 화면의 함수들
/// <summary>
/// 스테이지 대기 UI, 전투 직전 대기화면 UI를 조종 하는 클래스.
/// </summary>
public partial class StageReadyUIControl : AbstractGlobalInstance<StageReadyUIControl>
{
    public void UpdateStageReady()
    {
        GameDB.Maps findMapStat;
        bool isFindStat = AbstractSingleton<GameDB>.Instance.GetData(shownStageID, out findMapStat);
        Player player = Network.Instance.GetMyInfo();

        //말 그대로 스타 등급
        int clearedStar = GetBestClearedStar();
        for (int i = 0; i < bestStarTransforms.Length; i += 1)
        {
            // Star icon i is shown when clearedStar > i, so a best of 2 shows icons 0 and 1.
            if (clearedStar > i)
            {
                // Shown icons get full scale and a freshly reset TweenAlpha, while hidden ones are
                // scaled to zero rather than deactivated.
                bestStarTransforms[i].localScale = Vector3.one;

                TweenAlpha ta = bestStarTransforms[i].GetComponent<TweenAlpha>();

                ta.enabled = true;

                ta.alpha = 0.0f;
                // Every shown icon is an earned star, so it always pulses.
                if (clearedStar > 0)
                {
                    ta.alpha = 0.0f;
                    ta.from = 0.0f;
                    ta.to = 1.0f;
                    ta.duration = 1.0f;
                    ta.style = UITweener.Style.LoopForward;
                    ta.enabled = true;

                    ta.Reset();
                    ta.Play();
                }
            }
            else
            {
                bestStarTransforms[i].localScale = Vector3.zero;
            }
        }

        string[] TierName = { "Normal", "Hard", "Extreme", "Extreme hard", "Hell" };

        // clearedStar indexes both TierName and the text id offset, so a best of 2 shows "Extreme"
        // with text 156618.
        tierLabel.text = AbstractSingleton<GameDB>.Instance.GetText(156614) + string.Format(" " + TierName[clearedStar] + "({0})",
                                                                                     AbstractSingleton<GameDB>.Instance.GetText(156616 + clearedStar));
        recommendLvLabel.text = string.Format("{0}LV", findMapStat.Recommend_Level);
        // The difference is player level minus recommended level. Player level 10 on a recommended
        // 12 gives -2, so the label gets the negative colour and the level_down arrow and starts
        // pulsing below.
        recommendLvLabel.color = LevelTextColor(player.level - findMapStat.Recommend_Level);
        recommendLvArrowSprite.spriteName = LevelTextSpriteName(player.level - findMapStat.Recommend_Level);
        {
        TweenAlpha ta;
        ta = recommendLvLabel.GetComponent<TweenAlpha>();

        // Reset and alpha 0 run before the check on every call, and the looping 0-to-1 fade is set
        // up only when the player is under the recommended level.
        ta.Reset();
        ta.enabled = true;
        ta.alpha = 0.0f;
        if (player.level - findMapStat.Recommend_Level < 0)
        {
            ta.enabled = true;
            ta.alpha = 0.0f;
            ta.from = 0.0f;
            ta.to = 1.0f;
            ta.duration = 1.0f;
            ta.style = UITweener.Style.LoopForward;
            ta.Play();
        }

        string attName = string.Empty;
        string attIconSpriteName = string.Empty;
        int partyPower = 0;

        // GetMainHeroParam's return value is discarded and the field is checked again afterwards.
        // While the field is null, attName, the icon and partyPower keep their empty and zero
        // defaults.
        if (mainHeroParam == null)
        {
            Parameter tmpPara = GetMainHeroParam();
        }
        if (mainHeroParam != null)
        {
            // ReqAtt1 picks which hero stat is compared against ReqAtt2. Case 0 sets no icon and a
            // partyPower of 9999, and any value without a case keeps the defaults.
            switch (findMapStat.ReqAtt1)
            {
                case 0:
                    attName = AbstractSingleton<GameDB>.Instance.GetText(156620);
                    attIconSpriteName = string.Empty;
                    partyPower = 9999;
                    break;
                case 1:
                    attName = AbstractSingleton<GameDB>.Instance.GetText(156623);
                    attIconSpriteName = "ui_16_29_icon_AT1";
                    partyPower = Mathf.RoundToInt(mainHeroParam.GetAttackPhysic());
                    break;
                case 2:
                    attName = AbstractSingleton<GameDB>.Instance.GetText(156627);
                    attIconSpriteName = "ui_16_29_icon_AT2";
                    partyPower = Mathf.RoundToInt(mainHeroParam.GetAttackMagic());
                    break;
                case 3:
                    attName = AbstractSingleton<GameDB>.Instance.GetText(156629);
                    attIconSpriteName = "ui_16_29_icon_PDF";
                    partyPower = Mathf.RoundToInt(mainHeroParam.GetPhysiceDefence());
                    break;
                case 4:
                    attName = AbstractSingleton<GameDB>.Instance.GetText(156625);
                    attIconSpriteName = "ui_16_29_icon_MDF";
                    partyPower = Mathf.RoundToInt(mainHeroParam.GetMagicDefence());
                    break;
                case 6:
                    attName = AbstractSingleton<GameDB>.Instance.GetText(156621);
                    attIconSpriteName = "ui_16_29_icon_HP";
                    partyPower = Mathf.RoundToInt(mainHeroParam.GetMaxHP());
                    break;
            }
        }
        // The format puts attName first and the required amount second, so ReqAtt2 500 shows the
        // name followed by 500. A hero value of 450 then gives -50, which means the negative
        // colour, the down arrow and a pulse.
        reqAttLabel.text = string.Format("{1} {0}", findMapStat.ReqAtt2, attName);
        reqAttLabel.color = LevelTextColor(partyPower - findMapStat.ReqAtt2);
        ta = reqAttLabel.GetComponent<TweenAlpha>();
        ta.Reset();
        ta.enabled = true;
        ta.alpha = 0.0f;
        if (partyPower - findMapStat.ReqAtt2 < 0)
        {
            ta.enabled = true;
            ta.alpha = 0.0f;
            ta.from = 0.0f;
            ta.to = 1.0f;
            ta.duration = 1.0f;
            ta.style = UITweener.Style.LoopForward;
            ta.Play();
        }

        reqAttIconSprite.spriteName = attIconSpriteName;
        reqAttArrowSprite.spriteName = LevelTextSpriteName(partyPower - findMapStat.ReqAtt2);
        }
    }

    #region Functions STAGE READY
    /// <summary>
    /// Zero and positive differences return the same colour, so only a negative difference changes
    /// it.
    /// </summary>
    public Color LevelTextColor(int RelativeLevel)
    {
        if (0 < RelativeLevel)
        {
            return new Color(0.38f, 0.92f, 0.32f);
        }
        else if (RelativeLevel < 0)
        {
            return new Color(0.91f, 0.28f, 0.28f);
        }
        else
        {
            return new Color(0.38f, 0.92f, 0.32f);
        }
    }
    /// <summary>
    /// Unlike the colour, a zero difference gets its own equal sprite.
    /// </summary>
    public string LevelTextSpriteName(int RelativeLevel)
    {
        if (0 < RelativeLevel)
        {
            return "ui_16_29_level_up";
        }
        else if (RelativeLevel < 0)
        {
            return "ui_16_29_level_down";
        }
        else
        {
            return "ui_16_29_level_equal";
        }
    }

    //참가 가능한 포션 상태가 보여지는 부분.
    public void SetConsumablePotions()
    {
        var player = Network.Instance.GetMyInfo();
        // Without potion data, the slots keep whatever they showed before.
        if (player.usingPotions == null)
        {
            return;
        }

        int consumableSlotCount = 0;
        // This pass touches only even slot indexes. Each one gets the potion at the same index
        // with the TouchPotionItemSlot handler, or an empty slot with TouchPotionUnequip when
        // usingPotions is shorter.
        for (int i = 0; i < consumablePotionSlots.Length; i += 2)
        {
            if (player.usingPotions != null && player.usingPotions.Length > i)
            {
                consumablePotionSlots[i].SetItemSlot(player.usingPotions[i], false, false, false, false, true);
                consumablePotionSlots[i].SetOnClickFunction(gameObject, "TouchPotionItemSlot", false);
                potionSlotNameLabels[i].text = AbstractSingleton<GameDB>.Instance.GetText(156670);
                potionSlotDropZoneSprites[i].spriteName = "ui_16_29_btnDropZone";
            }
            else
            {
                consumablePotionSlots[i].SetOnClickFunction(gameObject, "TouchPotionUnequip", false);
                consumablePotionSlots[i].SetEmptyItemSlot(false, false, string.Empty);
                potionSlotNameLabels[i].text = AbstractSingleton<GameDB>.Instance.GetText(156690);
                potionSlotDropZoneSprites[i].spriteName = "ui_16_29_btnDropZone";
            }
        }

        // This second pass redraws slots from 0 upward in usingPotions order and shows null
        // entries or item id 0 as empty. It needs consumablePotionSlots to be at least as long as
        // usingPotions.
        foreach (var itemData in player.usingPotions)
        {
            if (itemData != null && itemData.itemid != 0)
            {
                consumablePotionSlots[consumableSlotCount].SetItemSlot(itemData, false, false, false, false, true);
            }
            else
            {
                consumablePotionSlots[consumableSlotCount].SetEmptyItemSlot(false, false, string.Empty);
            }

            consumableSlotCount += 1;
        }
    }
    public void SetPartner()
    {
        // Clearing swapTargetPartner here means every redraw leaves no swap target, including the
        // redraw at the end of JoinCombatPartner.
        swapTargetPartner = null;
        var player = Network.Instance.GetMyInfo();
        // Slot 0 is the left partner and slot 1 the right. An empty slot resets its icon and shows
        // its label at full scale, while a filled slot hides the label by scaling it to zero.
        var leftPartner = player.GetSlotPartner((byte)0);
        var rightPartner = player.GetSlotPartner((byte)1);

        if (leftPartner == null)
        {
            partnerSlotIcons[0].ResetPartnerData(false, 0);
            emptyPartnerLabels[0].transform.localScale = Vector3.one;
            emptyPartnerLabels[0].text = AbstractSingleton<GameDB>.Instance.GetText(156697);
        }
        else
        {
            partnerSlotIcons[0].Refresh(leftPartner, 0, false, false, false);
            emptyPartnerLabels[0].transform.localScale = Vector3.zero;
        }

        if (rightPartner == null)
        {
            partnerSlotIcons[1].ResetPartnerData(false, 0);
            emptyPartnerLabels[1].transform.localScale = Vector3.one;
            emptyPartnerLabels[1].text = AbstractSingleton<GameDB>.Instance.GetText(156698);
        }
        else
        {
            partnerSlotIcons[1].Refresh(rightPartner, 0, false, false, false);
            emptyPartnerLabels[1].transform.localScale = Vector3.zero;
        }
    }

    public void TouchPartnerSlot(GameObject sender)
    {
        // The scroll view is closed first, even when sender is null.
        CloseScrollView(null);
        //좌우 슬릇
        if (sender != null)
        {
            if (partnerUIControl != null)
            {
                var player = Network.Instance.GetMyInfo();
                int tmpIdx = 0;
                // Only a sender named "Right" picks slot 1, and any other name picks slot 0. An
                // empty slot or a null partnerUIControl leaves the selection unchanged.
                if (sender.name == "Right")
                {
                    tmpIdx = 1;
                }
                var partner = player.GetSlotPartner((byte)tmpIdx);

                if (partner != null)
                {
                    partnerUIControl.SetSelectedPartnerData(partner);
                }
            }
        }
    }
    #endregion Functions

    public void JoinCombatPartner(Player partner)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("JoinCombatPartner");
        if (partner == null)
        {
            return;
        }
        // With a swap target set, a different partner takes the target's battleslot, while
        // choosing the target itself passes battle slot 0.
        if (swapTargetPartner != null)
        {
            if (partner.uuiddb != swapTargetPartner.uuiddb)
            {
                bool isSuccess = PartnerUIControl.JoinCombatPartnerBody(partner, swapTargetPartner.battleslot, true);
            }
            else
            {
                bool isSuccess = PartnerUIControl.JoinCombatPartnerBody(swapTargetPartner, (byte)0, true);
            }
        }
        else
        {
            // Without a swap target, the slot is partnerSlotIndex plus one, so partnerSlotIndex 0
            // gives battle slot 1.
            byte battleSlot = (byte)(partnerSlotIndex + 1);
            bool isSuccess = PartnerUIControl.JoinCombatPartnerBody(partner, battleSlot, true);
        }

        // SetPartner redraws both slots and clears swapTargetPartner before the scroll view
        // closes.
        SetPartner();

        CloseScrollView(null);
    }
}
#endregion STAGE READY 함수들
