/*
 * Handles the reply to a plasma fusion item analysis. On success it sets PEB from the reported
 * total and removes one from the analysed item's stack. It then applies a single reward, picked by
 * a type code, to gold, PEB, FP, battery tickets, cash or a new material item. Finally it shows a
 * success message and passes a result object to the callback. On failure it shows a localized
 * error with the code and still calls back, with an empty result.
 */
using UnityEngine;

public class PlasmaFusionItemAnalyzeCommand : Command 
{
    /// <summary>
    /// This is the payload given to the server-response callback; after a failure only result is
    /// meaningful, and the other fields are 0 or null.
    /// </summary>
    public class PlasmaFusionItemAnalyzeCommandResult
    {
        public int result;
        public int rewardType;
        public int amount;
        public CommonItem itemGot;

        public PlasmaFusionItemAnalyzeCommandResult(int result, int rewardType, int amount, CommonItem itemGot)
        {
            this.result = result;
            this.rewardType = rewardType;
            this.amount = amount;
            this.itemGot = itemGot;
        }
    }

    public override void Request(ZPacketOut _data)
    {
        _data.StartPacket(true);
        int nresult = _data.popInt();
        if (nresult == (int)PROTOCOL.PROTOCOL_OK)
        {
            byte itemSlot = _data.popByte();
            int probNum = _data.popInt();
            int rewardTotal = _data.popInt();

            Logger.Instance.DE_LOG("Data: probNum=" + probNum + ", rewardTotal=" + rewardTotal);

			Network.Instance.SetPlayerPEB(rewardTotal);
            UpsightControl.SendPlasmaFusionSuccessEvent(probNum, Network.Instance.GetMyInfo().lastStage);

            // The analysed item is looked up by the slot the server echoes back, and its stack is
            // reduced by one on the client.
            CommonItem item = Network.Instance.GetMyInfo().GetItemBySlot(itemSlot);
			item.ReduceStackByOne();

            CommonItem newItem = null;
            // The reward triple is read only after the local updates above, but its place in the
            // packet still comes straight after the summary fields.
            int rewardType = _data.popInt();
            int rewardMaterialID = _data.popInt();
            int rewardAmount = _data.popInt();
            // A reward type that matches no case changes nothing, and newItem stays null.
            switch (rewardType)
            {
                case PlasmaFusionReward.GOLD:
                    Network.Instance.SetPlayerGold(rewardAmount);
                    Logger.Instance.DE_LOG("FusionReward - Gold : " + rewardAmount);
                    UpsightControl.SendPlasmaFusionRewardEvent(rewardMaterialID);
                    break;
                case PlasmaFusionReward.PEB:
                    Network.Instance.SetPlayerPEB(rewardAmount);
                    Logger.Instance.DE_LOG("FusionReward - PEB : " + rewardAmount);
                    UpsightControl.SendPlasmaFusionRewardPEBEvent(rewardMaterialID);
                    break;
                case PlasmaFusionReward.FP:
                    Network.Instance.SetPlayerFP(rewardAmount);
                    Logger.Instance.DE_LOG("FusionReward - PP : " + rewardAmount);
                    break;
                case PlasmaFusionReward.BATTERY:
                    // A battery reward sets the ticket count and keeps the player's existing
                    // last-use date.
                    Network.Instance.SetPlayerTicketData(rewardAmount, Network.Instance.GetMyInfo().lastusedate);
                    Logger.Instance.DE_LOG("FusionReward - BATTERY : " + rewardAmount);
                    break;
                case PlasmaFusionReward.CASH:
                    Network.Instance.SetPlayerCash(rewardAmount);
                    Logger.Instance.DE_LOG("FusionReward - CASH : " + rewardAmount);
                    UpsightControl.SendPlasmaFusionRewardCashEvent(rewardMaterialID);
                    break;
                case PlasmaFusionReward.MATERIAL:
                    CommonItem newMaterial = new CommonItem();
                    // Only material rewards carry an extra slot byte and an item record; the
                    // shared inventory reader parses them into a fresh item.
                    byte slot = _data.popByte();
                    // If parsing reports failure, nothing is added to the inventory and newItem
                    // stays null, but the item id is still logged.
                    if (InvenRefreshCommand.GetItemBySlot(_data, newMaterial, slot))
                    {
                        CommonItem[] newMatList = new CommonItem[1];
                        newMatList[0] = newMaterial;
                        newItem = newMaterial;
                        Network.Instance.UpdatePlayerItems(newMatList);
                    }
                    Logger.Instance.DE_LOG("FusionReward - Getting Material : " + newMaterial.itemid);
                    break;
            }

			string message = string.Format(GameDB.GetLocalizedString("STR_BATTLEINFO_FUSION_SUCCESS"), probNum);
            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(message, false, CommonGUIControl.MessageBox.TOP_CENTER, null);

            // The result's amount field receives rewardMaterialID, and newItem is non-null only
            // for a material reward that was parsed.
            Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new PlasmaFusionItemAnalyzeCommandResult(nresult, rewardType, rewardMaterialID, newItem));
        }
        else
        {
            Logger.Instance.DE_LOG(_data.Protocol + " failed. result=" + nresult);

            int nErrorCode = 5104; //STR_BATTLEINFO_FUSION_FAILED
            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(nErrorCode) + "(" + nresult + ")", true, CommonGUIControl.MessageBox.TOP_CENTER, null);

            // Failure results carry zero reward fields and no item, so callbacks tell the two
            // cases apart by result.
            Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new PlasmaFusionItemAnalyzeCommandResult(nresult, 0, 0, null));
        }
    }
}
