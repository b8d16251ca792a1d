/*
 * Drives the stage-ready screen's potion slots and the checks that run before a stage starts. For
 * potions, the player can buy an extra slot, clear a filled slot, or pick a potion for an empty
 * one from a scrolling list; the chosen slot is held in changeableSlotIndex between the two
 * touches. Starting a stage runs a chain of gates: inventory space, partner capacity, dead
 * partners, then the plasma check. Each gate either continues to the next step or shows a popup
 * whose answer returns through a bool callback. reservedQuit blocks a second entry request until
 * the server answers, and a ticket effect can delay the scene change.
 */
#region USING
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#endregion USING

public partial class StageReadyUIControl : AbstractGlobalInstance<StageReadyUIControl>
{
    /// <summary>
    /// Compared against the number of available potions when the selection list opens, to decide
    /// whether the no-potion text may show.
    /// </summary>
    private const int MAX_POTION_SLOT = 5;
    /// <summary>
    /// Added to HOME_STATE_POS_Y when the panel finishes sliding in, so the root sits 130 units
    /// higher than the home position.
    /// </summary>
    private const float POTION_SLOT_POSITION_Y_MOVE_OFFSET = 130f;



    #region Potion Info
    /// <summary>
    /// Does nothing once potionMaxSlot reaches MAX_POTION_COUNT. Otherwise the shop row is looked
    /// up with the current slot count as its key, so each further slot can carry its own price.
    /// </summary>
    public void TouchAddPotionSlot(GameObject sender)
    {
        if (Network.Instance.GetMyInfo().potionMaxSlot >= MAX_POTION_COUNT)
        {
            return;
        }

        GameDB.SShopData price = GameDB.Instance.GetShopData(POTION_SLOT_UNLOCK_SHOP_TABID, Network.Instance.GetMyInfo().potionMaxSlot, POTION_SLOT_UNLOCK_SHOP_SUBID);
        // An ID of 0 means no shop row exists for this slot count, so there is nothing to sell.
        if (price.ID == 0)
        {
            return;
        }

        Currency c = (Currency)price.PriceType;
        // Only a gold price leads to a popup; any other currency type leaves the touch without
        // effect.
        if (Currency.gold == c)
        {
            if (Network.Instance.CanBuy(c, price.Price, true) == true)
            {
                string msg = Definitions.GetNeedCurrenctyMessage(c, price.Price);
                // The confirmation shows the needed-currency text, and the player's answer comes
                // back through the callback named by CALLBACK_MESSAGE_CONFIRM.
                MainManager.Instance.GetCommonGUIControl().ShowMessagePopupForJustTextGem(GameDB.Instance.GetText(ID.POTION_ADD_PANAL_TITLE), GameDB.Instance.GetText(ID.POTION_ADD_PANAL_CONTENTS),
                                                                                        true, this.gameObject, CALLBACK_MESSAGE_CONFIRM, 
                                                                                        UIWidget.Pivot.Center, msg, c);

            }
            else
            {
                return;
            }
        }
    }

    /// <summary>
    /// On a positive answer it repeats the same shop lookup, keyed by the current potionMaxSlot,
    /// and sends the purchase. The server reply is routed to the handler named by
    /// CALLBACK_POTION_SLOT_RESULT; a negative answer ends here.
    /// </summary>
    private void AddPotionSlotCallback(bool result)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("AddPotionSlotCallbak result : " + result);
        if (result == true)
        {
            CallbackHandler callback = new CallbackHandler(this.gameObject, CALLBACK_POTION_SLOT_RESULT, false);

            GameDB.SShopData price = GameDB.Instance.GetShopData(POTION_SLOT_UNLOCK_SHOP_TABID, Network.Instance.GetMyInfo().potionMaxSlot, POTION_SLOT_UNLOCK_SHOP_SUBID);

            Network.Instance.SendShopBuyItem(price.ID, POTION_SLOT_UNLOCK_SHOP_TABID, callback);
            return;
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// The reply arrives boxed as an int. Any nonzero value refreshes the slot list, and zero
    /// leaves the UI unchanged.
    /// </summary>
    private void PotionSlotResult(object data)
    {
        int result = (int)data;
        AbstractSingleton<Logger>.Instance.DE_LOG("SetPotionSlotResult() result: " + result);
        if (result != 0)
        {
            UpdatePotionList();
            return;
        }
    }

    /// <summary>
    /// Touching a filled slot empties it at once. Touching an empty slot opens the selection list
    /// with the player's available potions.
    /// </summary>
    public void TouchPotionSlot(GameObject sender)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("TouchPotionSlot()");

        CommonItem item = sender.GetComponent<CommonUIItemSlot>().GetCommonItem();
        Player player = Network.Instance.GetMyInfo();
        // The slot object's name must be an integer string, or int.Parse throws. The index is kept
        // so TouchPotionListItem knows which slot to fill.
        changeableSlotIndex = int.Parse(sender.name);

        if (item != null)
        {
            if (item.itemid != 0)
            {
                player.SetPotionBySlot(changeableSlotIndex, null);
                UpdatePotionList();
                return;
            }
        }

        // Builds the list from scratch on each open, so potions from an earlier opening do not
        // remain.
        SetPotionSeleteUIPosition(PotionState.STATE_POTION);
        this.potionListMgr.ClearItem();

        List<CommonItem> availablePotionList = player.GetAvailablePotions();
        if (availablePotionList != null)
        {
            foreach (CommonItem potion in availablePotionList)
            {
                this.potionListMgr.AddItem(potion);
            }
        }

        this.potionListMgr.SetTotalItemNum(-1, ScrollList_Result);

        // 보유한 물약이 슬롯 갯수보다 적을 때 처리
        noPotionText.text = string.Empty;
        // The text is cleared first so an earlier message does not linger. It appears only when
        // there are at most MAX_POTION_SLOT available potions (or none) and ScrollList_Result is
        // false.
        if ((availablePotionList == null || availablePotionList.Count <= MAX_POTION_SLOT) && !ScrollList_Result)
        {
            noPotionText.text = GameDB.Instance.GetText(ID.POTION_CHANGE_NO_POTION);
        }
    }
    /// <summary>
    /// Assigns the chosen potion only when it has a nonzero item id and a slot index was stored.
    /// The list refresh and closing happen in every case, including a null or empty item.
    /// </summary>
    public void TouchPotionListItem(GameObject sender)
    {
        CommonItem item = sender.GetComponent<CommonUIItemSlot>().GetCommonItem();
        if (item != null)
        {
            if (item.itemid != 0 && changeableSlotIndex != INT_VALUE_NONE)
            {
                Player player = Network.Instance.GetMyInfo();
                bool result = player.SetPotionBySlot(changeableSlotIndex, item);
            }
        }
        UpdatePotionList();
        CloseScrollView(null);
    }
    #endregion

    /// <summary>
    /// Called when the slide-in finishes. The collection-effect coroutine is stopped before it is
    /// started again, so only one copy runs.
    /// </summary>
    public void EndMovingShow()
    {
        isInArea = true;

        stageUIRootTransform.localPosition = new Vector3(HOME_STATE_POS_X, HOME_STATE_POS_Y + POTION_SLOT_POSITION_Y_MOVE_OFFSET, HOME_STATE_POS_Z);
        StopCoroutine(CHECK_COLLECTION_EFFECT);
        StartCoroutine(CHECK_COLLECTION_EFFECT);

        // reservedQuit is still true here when the screen comes back after a stage entry, so the
        // stage data is rebuilt.
        if (reservedQuit == true)
        {
            SetStageDataBody();
        }

        SetPotionListUIPosition();
        UpdatePotionList();
        // The home tutorial talk starts only when the last stage equals the start stage, an entry
        // had been reserved, and the one-time preference still reads true. Clearing the preference
        // keeps the talk from showing again.
        if ((Network.Instance.GetMyInfo().lastStage == GAME_START_INIT_STAGE_ID) && (reservedQuit == true))
        {
            if (Preference.readOnetime(PREFERENCE_TUTORIALGUIDE_HOMEONE))
            {
                Preference.ClearPref(PREFERENCE_TUTORIALGUIDE_HOMEONE);
                GameObject npcObj = new GameObject("BigHeadController");
                TalkSystem talk = npcObj.GetComponent<TalkSystem>();
                if (talk == null)
                {
                    talk = npcObj.AddComponent<TalkSystem>();
                }
                TalkSystem.TalkData talkData = new TalkSystem.TalkData(ID.TUTORIAL_FIRST_HOMETOUCH, null, null, null);
                talk.StartTalk(talkData);
            }
        }
    }

    /// <summary>
    /// Called when the slide-out finishes; the whole panel is deactivated after the flag is
    /// cleared.
    /// </summary>
    public void EndMovingHide()
    {
        isInArea = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Entry point of the start chain: inventory, then partner capacity, then partner status, then
    /// plasma.
    /// </summary>
    public void TouchStart(GameObject sender)
    {
        MainManager.Instance.GetCommonGUIControl().HideMaskRect();
        CheckLimitStageEnter();
    }
    #region Limit Stage
    public void CheckLimitStageEnter()
    {
        if (Network.Instance.GetMyInfo().IsInventorySlotFull())
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("InventorySlot is full!");
            MainManager.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(GameDB.Instance.GetText(ID.UI_INVENTORY_FULL_TITLE), GameDB.Instance.GetText(ID.POPUP_INVENTORY_SLOT_CHECK), true,
                                                                                this.gameObject, CALLBACK_MESSAGE_CHECK_INVENTORY_SLOT, UIWidget.Pivot.Center);
            return;
        }
        else
        {
            CheckPartnerEnter();
        }
    }
    /// <summary>
    /// Confirming the inventory-full popup moves on to the partner check; declining opens the
    /// character set screen instead.
    /// </summary>
    public void CheckInventorySlotCallback(bool result)
    {
        if(result == true)
        {
            CheckPartnerEnter();
        }
        else
        {
            TouchCharacterSet(null);
        }
    }
    public void CheckPartnerEnter()
    {
        if (Network.Instance.GetMyInfo().IsPartnerFull())
        {
            MainManager.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(GameDB.Instance.GetText(ID.UI_PARTNER_FULL_TITLE), GameDB.Instance.GetText(ID.POPUP_PARTNER_SLOT_CHECK), true,
                                                                                this.gameObject, CALLBACK_MESSAGE_CHECK_PARTNER_FULL, UIWidget.Pivot.Center);
            return;
        }
        else
        {
            CheckPartnerStatus();
        }
    }
    /// <summary>
    /// Confirming moves on to the dead-partner check. Declining skips that check and goes straight
    /// to the plasma check.
    /// </summary>
    public void CheckPartnerFullCallback(bool result)
    {
        if(result == true)
        {
            CheckPartnerStatus();
        }
        else
        {
            CheckPartnerAp();
            return;
        }
    }
    /// <summary>
    /// Checks the partners in the first and second slots, skipping empty ones. The first dead
    /// partner found shows a single popup and stops the chain, even if both are dead.
    /// </summary>
    public void CheckPartnerStatus()
    {
        Player player = Network.Instance.GetMyInfo();
        List<Player> partnerList = new List<Player>();
        partnerList.Add(player.GetSlotPartner((byte)SELECTED_PARTNER_SLOT_INDEX.FIRST));
        partnerList.Add(player.GetSlotPartner((byte)SELECTED_PARTNER_SLOT_INDEX.SECOND));
        foreach (Player partner in partnerList)
        {
            if(partner != null)
            {
                if (partner.status == PLAYER_STATE_DEAD)
                {
                    MainManager.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(GameDB.Instance.GetText(ID.UI_PARTNER_STATUS_TITLE), GameDB.Instance.GetText(ID.POPUP_PARTNER_DIE), true,
                                                                                        this.gameObject, CALLBACK_MESSAGE_CHECK_PARTNER_STATUS, UIWidget.Pivot.Center);
                    return;
                }
            }
        }
        CheckPartnerAp();
        return;
    }

    /// <summary>
    /// Only a positive answer runs the plasma check again; a negative one ends the chain.
    /// </summary>
    public void CheckPartnerAPCallback(bool result)
    {
        if (result == true)
        {
            CheckPartnerAp();
        }
    }

    public void CheckPartnerAp()
    {
        // setLowPlasmaCheck also writes enterStageName. Entry goes ahead only when it returns
        // true; it receives this object and a callback name so that a popup answer can come back
        // here.
        if (NewEarthMap.setLowPlasmaCheck(selectedStageID, out enterStageName, this.gameObject, CALLBACK_MESSAGE_PARTNER_AP_CHECK))
        {
            TryToEnterStage();
        }
        return;
    }
    #endregion

    /// <summary>
    /// reservedQuit is set before the request is sent. A second start request that arrives before
    /// the reply is therefore ignored and logged.
    /// </summary>
    private void TryToEnterStage()
    {
        if (reservedQuit == true)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("Already Called EnterStage !");
            return;
        }

        reservedQuit = true;
        NewEarthMap.EnterStageBody(enterStageName, selectedStageID, new CallbackHandler(this.gameObject, STAGE_READY_RESULT, true));
    }

    private void EnterStageResult(object data)
    {
        StageObject.StageStartResult result = (StageObject.StageStartResult)data;
        AbstractSingleton<Logger>.Instance.DE_LOG("Reserve Quit Result : " + result.result);

        // On success, the scene change waits for the ticket effect when the top bar exists and the
        // effect reports a positive delay. For example, a hitFrame of 0.6 plus
        // FX_MOTION_DELAY_SECOND gives the number of seconds Invoke waits before calling the
        // method named by MAKE_DELAY_CHANGE_CALL.
        if (result.result == (int)PacketResult.SUCCESS)
        {
            Sound.Instance.PlayEffectSound(null, CONSTANTS.SOUND_GAME_START);

            if (CommonUITopBar.GetGlobalInstance() != null)
            {
                float delay = ShowUseTicketEffect();
                if (delay > 0)
                {
                    Invoke(MAKE_DELAY_CHANGE_CALL, delay);
                }
                else
                {
                    ChangeSceneToEnter();
                }
            }
            else
            {
                ChangeSceneToEnter();
            }
        }
        else
        {
            // Clearing the flag on failure allows the player to try entering again.
            reservedQuit = false;
        }
    }

    /// <summary>
    /// Calls EnterStageBody with the same stage name and id as the first request, but with no
    /// callback, so no further result handler runs.
    /// </summary>
    private void ChangeSceneToEnter()
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("Next area name: " + enterStageName);
        NewEarthMap.EnterStageBody(enterStageName, selectedStageID, null);
    }

    /// <summary>
    /// Only the ticket target is supported; other types log an error and create nothing. The
    /// spawned effect is placed at the origin of a new root object, which carries the ActionObject,
    /// and is hidden. The pair is stored per type, replacing any earlier entry for that type.
    /// </summary>
    private void ConfigureEffectController(ScaleAnimTarget type)
    {
        GameObject target = null;
        switch (type)
        {
            case ScaleAnimTarget.STAGE_ICON_TICKET:
                target = GameObject.Instantiate(ObjectPool.Instance.Spawn(CONSTANTS.PREFAB_USE_TICKET_EFFECT, true)) as GameObject;
                break;
            default:
                AbstractSingleton<Logger>.Instance.LOG_ERROR("Not suppoted target FXAnim:" + type);
                return;
        }

        GameObject root = new GameObject();

        root.transform.rotation = Quaternion.identity;
        target.transform.parent = root.transform;
        target.transform.localPosition = Vector3.zero;
        target.SetActive(false);

        ActionObject action = root.AddComponent<ActionObject>();

        effectControllers[type] = new ActionControllTarget(root, target);
    }

    /// <summary>
    /// Builds the effect controller on first use and places it over the "Potion_01" slot. It plays
    /// the UI skill motion toward the ticket icon and returns how long to wait. FLOAT_VALUE_NONE is
    /// returned for unsupported targets or when the resource or motion data is missing.
    /// </summary>
    private float StartEffectFly(ScaleAnimTarget target)
    {
        string motion = null;

        switch (target)
        {
            case ScaleAnimTarget.STAGE_ICON_TICKET:
                motion = CONSTANTS.CASH_CHONG_REGULAR_MOTION;
                break;
            default:
                AbstractSingleton<Logger>.Instance.LOG_ERROR("Not suppoted target FXAnim:" + target);
                return FLOAT_VALUE_NONE;
        }

        if (effectControllers.ContainsKey(target) == false)
        {
            ConfigureEffectController(target);
        }
        ActionControllTarget obj = effectControllers[target];

        Transform t = null;
        switch (target)
        {
            case ScaleAnimTarget.STAGE_ICON_TICKET:
                t = potionSlot.transform.FindChild("Potion_01");
                break;
        }

        Debug.Assert(t != null, "Not found position in world");

        // Converts the slot's position through the UI camera's viewport into the effect camera's
        // world space. The viewport z is replaced with ACTOR_Z_VALUE, which becomes the distance
        // in front of fxCamera.
        Vector3 pivotPosFromUICamera = uiCamera.WorldToViewportPoint(t.position);
        pivotPosFromUICamera.z = ACTOR_Z_VALUE;
        obj.topGUI.transform.position = fxCamera.ViewportToWorldPoint(pivotPosFromUICamera);


        GameDB.SCharacterResourceData resourceData;
        if (GameDB.Instance.GetData(CONSTANTS.RESOURCE_ID_UI, out resourceData) == true)
        {
            GameDB.SAttackResource skillResource;
            if (resourceData.skills.TryGetValue(motion, out skillResource) == true)
            {
                // shot index
                effectActionIndex += INT_VALUE_ONE;

                // The effect flies toward the ticket icon on the top bar. The shown caller reaches
                // this method only when CommonUITopBar.GetGlobalInstance() is not null.
                skillResource.tempWorldPosition = fxCamera.ViewportToWorldPoint(CommonUITopBar.GetGlobalInstance().GetTicketViewPos());

                ActionObject actionObj = obj.topGUI.GetComponent<ActionObject>();
                if (actionObj)
                {
                    actionObj.ShowSkillEffectBody(ref skillResource, GameDB.ActionDurationType.DURATION_TYPE_MILLE_SECONDS, FLAME_SPEED_NOMAL, obj.topGUI);
                }

                Coroutine ret = StartCoroutine(ShowGUIEffectBody(target, (float)skillResource.hitFrame));
                // The returned delay is the motion's hitFrame plus FX_MOTION_DELAY_SECOND, and
                // EnterStageResult uses it to put off the scene change.
                return (float)skillResource.hitFrame + FX_MOTION_DELAY_SECOND;
            }
        }

        return FLOAT_VALUE_NONE;
    }

    private IEnumerator ShowGUIEffectBody(ScaleAnimTarget target, float duration)
    {
        yield return new WaitForSeconds(duration);
    }
    private float ShowUseTicketEffect()
    {
        return StartEffectFly(ScaleAnimTarget.STAGE_ICON_TICKET);
    }

    #region Using plasma confirm
    /// <summary>
    /// On confirmation it shows the lobby message popup and clears enterStageName. The next plasma
    /// check must then supply a new name before any entry.
    /// </summary>
    public void LowPlasmaLevelConfirm(bool result)
    {
        if (result == true)
        {
            MainManager.Instance.CommonMessageForBattle(MSG_POPUP_WILL_LOBBY, null, true, true);
            enterStageName = string.Empty;
        }
    }
    #endregion
    #region Use ticket confirm
    public void CanNotStartShortTicket()
    {
        MainManager.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(GameDB.Instance.GetText(ID.TICKET_NOT_USE_POPUP_TITLE), GameDB.Instance.GetText(ID.TICKET_NOT_USE_POPUP_CONTENTS),
                                                                    true, this.gameObject, CONSTANS_EMPTT_MSG, UIWidget.Pivot.Center, COMMON_MESSAGE_EMPTY);
    }
    /// <summary>
    /// Only a positive answer opens the ticket charge UI; its completion returns through the
    /// callback named by CALLBACK_CHARGE_TICKET.
    /// </summary>
    public void ShortTicketConfirm(bool result)
    {
        if (result == true)
        {
            MainManager.Instance.GetCommonGUIControl().ShowChargeTicketUI(true, CALLBACK_CHARGE_TICKET);
        }
    }

    /// <summary>
    /// The payload is ignored. After charging, the ready flow is restarted for the stage that was
    /// selected.
    /// </summary>
    public void ChargeTicketCallback(object data)
    {
        CheckStageEnterTicket();
    }

    public void CheckStageEnterTicket()
    {
        StartStageReady(selectedStageID, selectedStage);
    }
    #endregion
}
