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
        bool isFindStat = AbstractSingleton<GameDB>.Instance.GetData(cf80cc581c50a009998b9d567793423fa, out findMapStat);
        Player player = Network.Instance.GetMyInfo();

        //말 그대로 스타 등급
        int clearedStar = GetBestClearedStar();
        for (int i = 0; i < cb9e834e68da1dab7f5b4a155c2f27844.Length; i += 1)
        {
            // Star icon i is shown when clearedStar >= i, so icon 0 is always visible and a best
            // of 2 shows icons 0, 1 and 2.
            if (clearedStar >= i)
            {
                cb9e834e68da1dab7f5b4a155c2f27844[i].localScale = Vector3.one;

                TweenAlpha ta = cb9e834e68da1dab7f5b4a155c2f27844[i].GetComponent<TweenAlpha>();

                ta.enabled = true;

                ta.alpha = 0.0f;
                // Stars only pulse once at least one star is earned; with zero cleared, icon 0
                // stays visible but its alpha is left at 0.
                if (clearedStar > 0)
                {
                    ta.alpha = 0.0f;
                    ta.from = 0.0f;
                    ta.to = 1.0f;
                    ta.duration = 1.0f;
                    ta.style = UITweener.Style.LoopForward;
                    ta.enabled = true;

                    // Reset before Play restarts the loop from alpha 0 each time the screen
                    // refreshes, instead of continuing from where the last tween stopped.
                    ta.Reset();
                    ta.Play();
                }
            }
            else
            {
                cb9e834e68da1dab7f5b4a155c2f27844[i].localScale = Vector3.zero;
            }
        }

        string[] TierName = { "Normal", "Hard", "Extreme", "Extreme hard", "Hell" };

        // TierName and string id 156616 are both indexed by clearedStar, so the best cleared star
        // count must stay within 0..4; a higher value throws IndexOutOfRange.
        c2ae853d4bcecbeb17dff3406f6da876e.text = AbstractSingleton<GameDB>.Instance.GetText(156614) + string.Format(" " + TierName[clearedStar] + "({0})",
                                                                                     AbstractSingleton<GameDB>.Instance.GetText(156616 + clearedStar));
        cf4ae7f9a2ef65c1ad9b1c4165429106a.text = string.Format("{0}LV", findMapStat.Recommend_Level);
        // Relative level is player minus recommended, so level 18 against a recommended 20 passes
        // -2 and gets the red colour and the down arrow.
        cf4ae7f9a2ef65c1ad9b1c4165429106a.color = LevelTextColor(player.level - findMapStat.Recommend_Level);
        cb242773d427f53ea4cecd88aadcbcb56.spriteName = LevelTextSpriteName(player.level - findMapStat.Recommend_Level);
        {
        TweenAlpha ta;
        ta = cf4ae7f9a2ef65c1ad9b1c4165429106a.GetComponent<TweenAlpha>();

        ta.Reset();
        ta.enabled = true;
        ta.alpha = 0.0f;
        // The recommended level label blinks only when the player is below it; at or above the
        // recommendation it keeps the fixed colour set above.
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

        // The returned Parameter is not kept; the call is made only for its effect on the field
        // tested next, and if that is still null the stat text shows an empty name and power 0.
        if (mainHeroParam == null)
        {
            Parameter tmpPara = GetMainHeroParam();
        }
        if (mainHeroParam != null)
        {
            switch (findMapStat.ReqAtt1)
            {
                // ReqAtt1 of 0 means no stat requirement, and power 9999 makes the comparison come
                // out positive so the line never turns red for typical ReqAtt2 values.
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
                // Case 5 and values above 6 are not handled, leaving an empty name and icon and
                // power 0, which shows red against any positive ReqAtt2.
                case 6:
                    attName = AbstractSingleton<GameDB>.Instance.GetText(156621);
                    attIconSpriteName = "ui_16_29_icon_HP";
                    partyPower = Mathf.RoundToInt(mainHeroParam.GetMaxHP());
                    break;
            }
        }
        // Arguments are swapped in the format string so the stat name comes first, e.g. "<name>
        // 1200".
        cf2cf7f420829129a0541b914be1c52f1.text = string.Format("{1} {0}", findMapStat.ReqAtt2, attName);
        cf2cf7f420829129a0541b914be1c52f1.color = LevelTextColor(partyPower - findMapStat.ReqAtt2);
        ta = cf2cf7f420829129a0541b914be1c52f1.GetComponent<TweenAlpha>();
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

        c8e60590aab7e2df7d298b81cd020d45c.spriteName = attIconSpriteName;
        cd3a135d7ba7b361c9ca266c071db57fe.spriteName = LevelTextSpriteName(partyPower - findMapStat.ReqAtt2);
        }
    }

    #region Functions STAGE READY
    /// <summary>
    /// Zero and positive differences share the same green, so only a shortfall changes the colour;
    /// the sprite below is what tells equal and above apart.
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
        if (player.usingPotions == null)
        {
            return;
        }

        int consumableSlotCount = 0;
        // The step of 2 only fills the even slots here; the loop after this one rewrites slots
        // from index 0 in order with the same potions.
        for (int i = 0; i < c768fe3bedd4199e1a58dc48bb03ea47b.Length; i += 2)
        {
            // The null test repeats the early return above and always passes here; the length test
            // decides between filled and empty slots.
            if (player.usingPotions != null && player.usingPotions.Length > i)
            {
                c768fe3bedd4199e1a58dc48bb03ea47b[i].SetItemSlot(player.usingPotions[i], false, false, false, false, true);
                c768fe3bedd4199e1a58dc48bb03ea47b[i].SetOnClickFunction(gameObject, "TouchPotionItemSlot", false);
                cb6955f84e2f5209104c4025220e66197[i].text = AbstractSingleton<GameDB>.Instance.GetText(156670);
                cefa55d55e0af3880cb2153764753bc2c[i].spriteName = "ui_16_29_btnDropZone";
            }
            else
            {
                c768fe3bedd4199e1a58dc48bb03ea47b[i].SetOnClickFunction(gameObject, "TouchPotionUnequip", false);
                c768fe3bedd4199e1a58dc48bb03ea47b[i].SetEmptyItemSlot(false, false, string.Empty);
                cb6955f84e2f5209104c4025220e66197[i].text = AbstractSingleton<GameDB>.Instance.GetText(156690);
                cefa55d55e0af3880cb2153764753bc2c[i].spriteName = "ui_16_29_btnDropZone";
            }
        }

        // Each potion goes into the slot with the same index, so usingPotions must not be longer
        // than the slot array or this indexing goes out of range.
        foreach (var itemData in player.usingPotions)
        {
            if (itemData != null && itemData.itemid != 0)
            {
                c768fe3bedd4199e1a58dc48bb03ea47b[consumableSlotCount].SetItemSlot(itemData, false, false, false, false, true);
            }
            else
            {
                c768fe3bedd4199e1a58dc48bb03ea47b[consumableSlotCount].SetEmptyItemSlot(false, false, string.Empty);
            }

            consumableSlotCount += 1;
        }
    }
    public void SetPartner()
    {
        // Clears the pending swap target so a later JoinCombatPartner treats the next pick as a
        // fresh join unless the field is set again.
        c639e38bc3f42fc23e4f45e79e426c826 = null;
        var player = Network.Instance.GetMyInfo();
        var leftPartner = player.GetSlotPartner((byte)0);
        var rightPartner = player.GetSlotPartner((byte)1);

        if (leftPartner == null)
        {
            cf7c0dc465708deb6241ebe4ee2fd312e[0].ResetPartnerData(false, 0);
            c6606eae944e20d0bb83e0845374d59bf[0].transform.localScale = Vector3.one;
            c6606eae944e20d0bb83e0845374d59bf[0].text = AbstractSingleton<GameDB>.Instance.GetText(156697);
        }
        else
        {
            cf7c0dc465708deb6241ebe4ee2fd312e[0].Refresh(leftPartner, 0, false, false, false);
            c6606eae944e20d0bb83e0845374d59bf[0].transform.localScale = Vector3.zero;
        }

        if (rightPartner == null)
        {
            cf7c0dc465708deb6241ebe4ee2fd312e[1].ResetPartnerData(false, 0);
            c6606eae944e20d0bb83e0845374d59bf[1].transform.localScale = Vector3.one;
            c6606eae944e20d0bb83e0845374d59bf[1].text = AbstractSingleton<GameDB>.Instance.GetText(156698);
        }
        else
        {
            cf7c0dc465708deb6241ebe4ee2fd312e[1].Refresh(rightPartner, 0, false, false, false);
            c6606eae944e20d0bb83e0845374d59bf[1].transform.localScale = Vector3.zero;
        }
    }

    public void TouchPartnerSlot(GameObject sender)
    {
        CloseScrollView(null);
        //좌우 슬릇
        if (sender != null)
        {
            if (partnerUIControl != null)
            {
                var player = Network.Instance.GetMyInfo();
                int tmpIdx = 0;
                // Only a sender named exactly "Right" selects slot 1; any other name falls back to
                // slot 0.
                if (sender.name == "Right")
                {
                    tmpIdx = 1;
                }
                var partner = player.GetSlotPartner((byte)tmpIdx);

                // Touching an empty slot does nothing apart from closing the scroll view.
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
        // With a target already chosen, picking a different partner puts it in the target's battle
        // slot, and picking the same partner again sends it to slot 0.
        if (c639e38bc3f42fc23e4f45e79e426c826 != null)
        {
            if (partner.uuiddb != c639e38bc3f42fc23e4f45e79e426c826.uuiddb)
            {
                bool isSuccess = PartnerUIControl.JoinCombatPartnerBody(partner, c639e38bc3f42fc23e4f45e79e426c826.battleslot, true);
            }
            else
            {
                bool isSuccess = PartnerUIControl.JoinCombatPartnerBody(c639e38bc3f42fc23e4f45e79e426c826, (byte)0, true);
            }
        }
        else
        {
            // Battle slots appear to be 1-based here, so the stored index 0 or 1 becomes slot 1 or
            // 2, while slot 0 is used above to remove a partner.
            byte battleSlot = (byte)(c60c281ee362be9dd4ba6b45b8517bc66 + 1);
            bool isSuccess = PartnerUIControl.JoinCombatPartnerBody(partner, battleSlot, true);
        }

        // Refresh the two slots before closing the list so they show the outcome of the join call.
        SetPartner();

        CloseScrollView(null);
    }
}
#endregion STAGE READY 함수들
