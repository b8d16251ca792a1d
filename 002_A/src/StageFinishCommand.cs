/*
 * Handles the server's reply to a stage-finish request by reading the packet field by field and
 * pushing the values into the Network singleton, the in-game UI and mission tracking. Request
 * first clears the pending retry, reads the error code and checks used items to decide on an
 * inventory refresh. A zero code drives the full layout: rewards, guide progress, partners, items,
 * appearing monsters, fusion data and drops, then player and stage updates and the result screen.
 * PROTOCOL_ERROR reads a shorter layout, and any other code shows an error and leaves the battle.
 * Fields are popped in sequence, so the read order must match the server's layout exactly.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageFinishCommand : Command
{
    public override void Request(ZPacketOut _data)
    {
        // 시간초과에 의해 재전송 해야하는 경우 다른 레벨 스테이지로 이동시 실행중이던 전투는 취소된 것임.
        _data.StartPacket(true);
        // Clearing the retry entry as soon as any reply arrives, error replies included, keeps the
        // timeout logic from resending STAGE_FINISH_REQ.
        Network.Instance.ResetRetryPacket(PROTOCOL.STAGE_FINISH_REQ);

        // The error code is always the first field, and it alone selects which of the three
        // layouts is read after it.
        int errorCode = _data.popInt();

        // 네트워크 에러시에도 인벤토리 리프래시가 필요하다..
        InGameUIControl inGameUI = InGameUIControl.GetGlobalInstance();
        // The flag starts from the REQUIRE_GUID comparison and switches to the NONE comparison
        // only when a used item still sits in its slot with the same item id and a count of zero.
        bool isNeedInventoryError = (byte)StageFinishACK.SendType.REQUIRE_GUID != 0;
        if (Network.Instance.usedItems != null)
        {
            Player owner = Network.Instance.GetMyInfo();
            foreach (var usedItem in Network.Instance.usedItems)
            {
                CommonItem checkItem = owner.GetItemBySlot(usedItem.Value.item.slot);
                if (checkItem != null)
                {
                    if (checkItem.itemid == usedItem.Value.item.itemid && checkItem.count == 0) // 테이블에서 item의 count를 갱신해주는 부분이 없음(클라만 0으로 세팅해줌) 그래서 같은지만 비교
                        isNeedInventoryError = (byte)StageFinishACK.SendType.NONE != 0;
                }
            }

            // RefreshUsingPotions runs once, after every used item is checked, and only when
            // usedItems is not null.
            Network.Instance.GetMyInfo().RefreshUsingPotions();
        }

        if (0 == errorCode)
        {
            int killCount = _data.popInt();
            int killPC = _data.popInt();
            int byClass = _data.popInt();
            int expireTime = _data.popInt();
            int addExp = _data.popInt();
            int leverValue = _data.popInt();
            int sendFlag = _data.popInt();
            
            // The gained exp goes to the leaderboard id taken from the game DB before any player
            // state is changed.
            AbstractSingleton<MainManager>.Instance.osFunctions.UpdateScore(AbstractSingleton<GameDB>.Instance.GetOtherData().google_leaderboard_exp, addExp);

            // 최종 step 스테이지를 몇번했는지 알 수 있는 방법이 검색으로 안되서 서버에 물어봄. 완전히 반대편이 오류인지 확인할 방법 찾아야함.
            // 로컬 계산으로 대체 함. 계산 하는 사이 가이드 변경 될 수있으니 서버에 물어보면 좋겠지만..
            ushort itemFindCount = _data.popUShort();
            // Guide progress is set only while the last cleared stage is below STAGE_1_6; the last
            // battle stage id picks the completion step, and a stage that matches none of the
            // guide ids sets nothing.
            if (Network.Instance.GetMyInfo().lastStage < GlobalEnum.STAGE_1_6)
            {
                // 가이드에서 전투를 지시했지만 가이드에서 클리어 전에 창을 끄는 등의 트리거 스왑으로 인한 실패시 가이드를 넘어간다.
                // 그렇기 때문에 트리거 인덱스로 진행을 판정하지 않음...(가이드 넘길때마다 스테이지가 올라 갈 수 없기 때문에 step을수동으로 계산 유지 할 수 밖에 없다..이렇게 굳이
                // FocusControl이 그래서 존재해야 되는 모양ㅠㅠ 어차피 패킷양 늘어나기로 귀찮은건 마찬가지인데 해당 시점에 서버가
                // 자신의 상태를 한번씩 보냈으면 버그 가능성도 더 낮고 좋았을 꺼 같긴 한데 일단 이렇게 넘어감..
                if (((Network.Instance.lastBattleStage == GlobalEnum.SPROT_GUIDE_WALK_STAGE_ID
                    || Network.Instance.lastBattleStage == GlobalEnum.SPROT_GUIDE_SKILL_STAGE_ID)
                    || Network.Instance.lastBattleStage == GlobalEnum.SPROT_GUIDE_CLASSUP_STAGE_ID))
                {
                    AbstractSingleton<MainManager>.Instance.SetGuideProgress(FocusControl.ProgressType.Battle_Complete);
                }
                else if ((Network.Instance.lastBattleStage == GlobalEnum.SPROT_GUIDE_MASTERY_STAGE_ID))
                {
                    AbstractSingleton<MainManager>.Instance.SetGuideProgress(FocusControl.ProgressType.MasteryBattle_Complete);
                }
                else if ((Network.Instance.lastBattleStage == GlobalEnum.SPROT_GUIDE_PROMOTE_STAGE_ID
                    || Network.Instance.lastBattleStage == GlobalEnum.SPROT_GUIDE_PROMOTE_STAGE_ID_ZODIAC))
                {
                    AbstractSingleton<MainManager>.Instance.SetGuideProgress(FocusControl.ProgressType.PromoteBattle_Complete);
                }
                else if ((Network.Instance.lastBattleStage == GlobalEnum.SPROT_GUIDE_REPEAT_STAGE_ID))
                {
                    AbstractSingleton<MainManager>.Instance.SetGuideProgress(FocusControl.ProgressType.AutoBattle_Complete);
                }

            }

            // 파티 정보.
            while (true)
            {
                // The partner list has no count; it ends at a uuid equal to Network.BadLongValue,
                // and each entry is uuid, hp, level, AP and a long, in that order.
                long partnerUUID = _data.popLong();
                if (partnerUUID == Network.BadLongValue)
                {
                    break;
                }

                int partnerHp = _data.popInt();
                int partnerLevel = _data.popInt();
                Network.Instance.SetPartnerLevel(partnerUUID, partnerHp, partnerLevel);
                Logger.Instance.DE_LOG("partner_uuid-" + partnerUUID + ":" + "hp-" + partnerHp + " level-" + partnerLevel);

                int partnerAp = _data.popInt();
                long partnerAings = _data.popLong();
                Network.Instance.SetPartnerAP(partnerUUID, partnerAp, partnerAings);
                Logger.Instance.DE_LOG("partner_uuid-" + partnerUUID + ":" + "AP-" + partnerAp + " state-" + partnerAings);
            }

            // 아이템 정보.
            List<CommonItem> itemList = new List<CommonItem>();

            // Each item entry is led by a type byte, and the list ends at ITEM_UPDATE_NONE;
            // GetItemBySlot reads the rest of the entry according to that type.
            byte itemListType = _data.popByte();
            while (itemListType != ProtocolItem.ITEM_UPDATE_NONE)
            {
                CommonItem item = new CommonItem();
                bool bEquipItem = InvenRefreshCommand.GetItemBySlot(_data, item, itemListType);
                itemList.Add(item);
                Logger.Instance.DE_LOG("item_" + item.itemid + ":" + item.count);

                itemListType = _data.popByte();
            }
            // The whole list is applied in one call after the terminator, so an empty array is
            // passed when the first byte is already the terminator.
            Network.Instance.UpdatePlayerItems(itemList.ToArray());

            // 몬스터 부동 정보.
            List<Player> appearMonsterInfos = new List<Player>();

            byte appearMonsterType = _data.popByte();

            // Monster entries are a type byte, then a uuid and the body read by
            // PartnerRefreshListCommand.ReadPacket; each one is added as a partner at once and
            // also kept for the result screen.
            while (appearMonsterType != PlayerType.APPEAR_NONE)
            {
                Player appearMonster = new Player();
                appearMonster.Init();
                long makeUuid = _data.popLong();
                PartnerRefreshListCommand.ReadPacket(_data, appearMonster, makeUuid);

                Logger.Instance.DE_LOG("partner_uuid-" + appearMonster.uuiddb + "- class:" + appearMonster.byClass);
                appearMonsterInfos.Add(appearMonster);

                Network.Instance.AddPlayerPartner(appearMonster, true);
                appearMonsterType = _data.popByte();
            }

            int fusionTotalExpPEB = _data.popInt();
            int fusionTotalZenyPF = _data.popInt();
            int fusionTotalPEB = _data.popInt();

            //doctor uuid
            ushort addHealValue = _data.popUShort();
            long fusionDoctorUuid = Network.BadLongValue;
            // The doctor uuid is on the wire only when addHealValue is above zero; otherwise no
            // bytes are read and it stays BadLongValue.
            if (addHealValue > 0)
            {
                fusionDoctorUuid = _data.popLong();
            }

            // These four fields must be popped in this order to keep the packet position right,
            // and only the last two are passed to SetPlayerTicketData.
            int cUsedFusionReroll = _data.popInt();
            int iFusionRerollPPzenyFAP = _data.popInt();
            int iFusionRerollPPPEBFAP = _data.popInt();
            long iFusionRerollPPTimeFAP = _data.popLong();
            Network.Instance.SetPlayerTicketData(iFusionRerollPPPEBFAP, iFusionRerollPPTimeFAP);

            byte iNewFusionUuid = _data.popByte();
            int nPlayerStepEffect = _data.popInt();

            // The comparison runs before UpdatePlayerFusionData, so it uses the fusion_id held
            // before this packet was applied.
            bool bFusionMenual = (Network.Instance.GetMyInfo().fusion_id == iNewFusionUuid);
            Logger.Instance.DE_LOG("fusionCheck: " + Network.Instance.GetMyInfo().fusion_id + "&" + iNewFusionUuid + "-" + nPlayerStepEffect);
            Network.Instance.UpdatePlayerFusionData(iNewFusionUuid, nPlayerStepEffect);
            if (bFusionMenual == true)
            {
                UpsightControl.GiveFusionReward((byte)iNewFusionUuid, itemFindCount);
            }

            // 일반 드랍템 갱신.
            List<CommonItem> extraItemList = new List<CommonItem>();

            byte extraItemListType = _data.popByte();
            while (extraItemListType != ProtocolItem.ITEM_UPDATE_NONE)
            {
                CommonItem item = new CommonItem();

                // Drop entries are decoded with their type byte shifted by ITEM_UPDATE_AUTO_EQUIP,
                // and the byte cast keeps only the low eight bits of the sum.
                bool bEquipItem = InvenRefreshCommand.GetItemBySlot(_data, item, (byte)(extraItemListType + ProtocolItem.ITEM_UPDATE_AUTO_EQUIP));
                extraItemList.Add(item);
                Logger.Instance.DE_LOG("item_" + item.itemid + ":" + item.count);

                extraItemListType = _data.popByte();
            }

            // 현재 레벨&경험치 업뎃
            int newLeverValue = Mathf.Max(0, leverValue - Network.Instance.GetMyInfo().PEB);
            if (killPC + killCount != newLeverValue)
            {
                Logger.Instance.LOG_ERROR("killpc_Error");
            }

            Logger.Instance.DE_LOG(" s:" + errorCode + " KC:" + killCount + " PC:" + killPC + " GW:" + itemFindCount
                + "gainEXP" + addExp + " nLeverValue" + leverValue + " nReExpire:" + expireTime + " terminaln: " + killCount
                + " termPC: " + fusionTotalExpPEB + " zenyDocPF: " + fusionTotalZenyPF + " terminalPEB: " + fusionTotalPEB);

            /////// 레벨이 오르는 조건이면 uuiddb, byclass, uiLevel 이 3개만 바꿔줌.
            bool bLevelUp = Network.Instance.GetMyInfo().level < killPC;
            // byClass는 기존꺼 유지 듯. 그리고 unid 필요없음.
            Network.Instance.SetPlayerData(addExp, killPC, expireTime);

            // The won stage is recorded before the result screen and the stage updates below run.
            Network.Instance.lastWinBattleStage = Network.Instance.lastBattleStage;
            // The result screen is shown only when the UI instance was found at the start of
            // Request; the updates after it run either way.
            if (inGameUI)
            {
                inGameUI.ShowResultGUI(new InGameUIControl.StageFinishResult(killCount, killPC, itemFindCount, addExp, itemList, fusionTotalZenyPF,
                    fusionTotalExpPEB, appearMonsterInfos, killCount, leverValue, fusionTotalPEB));
            }

            // PEB is set only after the result screen was given leverValue, and the screen's copy
            // of the item list is taken before the drop list is applied.
            Network.Instance.SetPlayerPEB(leverValue, (byte)sendFlag != 0);
            Network.Instance.SetPlayerPromoteValue(addHealValue, (byte)StageFinishACK.SendType.ALL != 0);

            // The stage record for the last battle is updated before ResetAllStageInfo runs with
            // the same sendFlag test used for PEB.
            Network.Instance.ModifyStageData(Network.Instance.lastBattleStage, killCount, killPC, expireTime);

            Network.Instance.ResetAllStageInfo((byte)sendFlag != 0);

            if (addHealValue > 0)
            {
                Network.Instance.AddPlayerDoctor(addHealValue, fusionDoctorUuid);
            }

            // bLevelUp was computed before SetPlayerData, by comparing the old level with killPC.
            if (bLevelUp)
            {
                UpsightControl.MissionLevelUpState(Network.Instance.GetMyInfo().byClass, Network.Instance.lastBattleStage);
            }

            // The kill mission gets the combined count, the same sum that was checked against
            // newLeverValue above.
            UpsightControl.MissionKillMoney((killPC + killCount), Network.Instance.lastBattleStage);
            UpsightControl.MissionFinishStages(Network.Instance.lastBattleStage);
            // The auto-mastery preference is saved only once the player's last stage reaches
            // GUIDE_TUTORIAL_LIMIT_CHAPTER.
            if (Network.Instance.GetMyInfo().lastStage >= GlobalEnum.GUIDE_TUTORIAL_LIMIT_CHAPTER)
            {
                // 가이드 최초 전투 종료후 게임 리부팅 혹은 튜토리얼 진행 전투(나가기가 아닌 클리어시)를 하고 온라인 돌입시 서버 최신 스테이지 판독으로
                // 전투없이 예전 가이드가 재발동 가능성 존재. 재진출시 튜토리얼 가이드		(어차피 사라질 매직넘버라 스킵)
                Preference.SaveData(Preference.Index.AUTO_MASTERY, (int)Preference.State.OFF != 0);
            }
        }
        else if (errorCode == GlobalDefine.ServerErrorCheck.PROTOCOL_ERROR)
        {
            Logger.Instance.DE_LOG("성의없는 100값 클리어.( 레벨업 포함우려)");

            // This layout has no reward count, guide, item, monster or fusion-reroll sections;
            // after the five values come three fusion totals and one more int, then the partner
            // list.
            int killCount = _data.popInt();
            int killPC = _data.popInt();

            int expireTime = (int)_data.popInt();

            int addExp = (int)_data.popInt();
            int leverValue = (int)_data.popInt();

            int fusionTotalExpPEB = _data.popInt();
            int fusionTotalZenyPF = _data.popInt();
            int fusionTotalPEB = _data.popInt();
            int nGetDoctorExp = _data.popInt();

            // 파티 정보.
            bool bListRefresh = true;
            while (true)
            {
                // Partner entries here hold only a uuid and one int, and the list still ends at
                // Network.BadLongValue.
                long partnerUUID = _data.popLong();
                if (partnerUUID == Network.BadLongValue)
                {
                    break;
                }

                int partnerHp = _data.popInt();
                Network.Instance.SetPartnerAP(partnerUUID, partnerHp, partnerUUID);
                bListRefresh = true;
                Logger.Instance.DE_LOG("partner_uuid-" + partnerUUID + ":" + "AP-" + partnerHp + " state-" + partnerUUID);
            }

            // bListRefresh starts out true, so RefreshPlayerPartner runs even when the list is
            // empty.
            if (bListRefresh)
                Network.Instance.RefreshPlayerPartner();
        }
        else
        {
            // Any other nonzero code carries no further fields, so nothing more is read from the
            // packet.
            Logger.Instance.DE_LOG("에러코드" + errorCode);

            // 네트워크 팝업 메시지
            bool haveToPopupQuit = Network.ShowNetworkErrorMessage(errorCode, (byte)StageFinishACK.SendType.ALL != 0);


            // 결과 UI에서 네트워크 에러 표시.  ShowNetworkErrorMessage속에 StopCoroutine()도는데 추후 문제 발생할경우 고려.
            if (MainManager.Instance.IsGameStarted() && inGameUI != null && inGameUI.ResultReceived() == true)
                MainManager.Instance.GotoInGame((byte)StageFinishACK.SendType.ALL != 0, (byte)ClientStateHandler.State.NORMAL);
            else
            {
                // When the game has not started, or no result has been received yet, the client
                // goes to the transition state and asks for the inventory instead of returning to
                // the battle.
                MainManager.Instance.GotoTransition((byte)ClientStateHandler.State.NONE, (byte)StageFinishACK.SendType.ALL != 0); // 실패시에도 나갈 수 있게 어둠과정을 같이함.
                Network.Instance.SendInventoryRefresh(); // 실패시에도 결과창의 아이템이 초기화가 되니까 인벤을 보냄.
            }
        }


        // On the error branch that already took the transition path, this can send a second
        // inventory refresh.
        if (isNeedInventoryError == true)
        {
            Network.Instance.SendInventoryRefresh();
        }

        // The callback runs last on every branch, after all state changes, and passes along the
        // same error code that was read first.
        Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, errorCode);
    }
}
