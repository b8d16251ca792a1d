/*
 * Handles the server's reply to a retention-finish request by popping fields in a fixed order that
 * must match the packet. On success it applies the reward to the local player according to its
 * type, updates the doctor's cooldown, and passes a RetentionFinishResult to the response
 * callback. On failure the same callback still receives a result, with zeroed fields.
 */
using System.Collections.Generic;

public class RetentionFinishCommand : Command
{
    public class RetentionFinishResult
    {
        /// <summary>
        /// Zero means success; any other value means no reward fields were read.
        /// </summary>
        public int result;
        public short doctorID;
        public byte rewardType;
        public int amount; // 보상으로 얻은 코인 or 펫밤 개수
        public long cooltime;
        public CommonItem[] items; // 보상으로 얻은 아이템

        public RetentionFinishResult(int result, byte rewardType, int amount, short doctorID, long cooltime, CommonItem[] items = null)
        {
            this.result = result;
            this.rewardType = rewardType;
            this.amount = amount;
            this.doctorID = doctorID;
            this.cooltime = cooltime;
            this.items = items;
        }
    }

    public RetentionFinishCommand()
    {
    }

    public override void Request(ZPacketOut _data)
    {
        _data.StartPacket(true);
        // The status code comes first, and the payload fields follow only when it is zero.
        int result = _data.popInt();
        if (result == 0)
        {
            short doctorID = _data.popShort();
            long cooltime = _data.popLong();
            byte rewardType = _data.popByte();
            int amount = _data.popInt();
            // The cash, PEB and ticket setters receive total, while amount is only logged.
            int total = _data.popInt();
            List<CommonItem> items = new List<CommonItem>();

            // An unlisted type reads no more fields and grants nothing, but the cooldown below is
            // still updated.
            switch (rewardType)
            {
                case 1:
                    byte slot = _data.popByte();
                    // A slot of 255 means no inventory item follows in the packet.
                    if (slot != 255)
                    {
                        CommonItem item = Network.Instance.GetMyInfo().GetItemBySlot(slot);
                        item.isNewItem = true;
                        InvenRefreshCommand.GetItemBySlot(_data, item, slot);
                        items.Add(item);
                    }
                    // This runs even when slot is 255, passing an empty array.
                    Network.Instance.UpdatePlayerItems(items.ToArray());
                    break;
                case 2:
                    Network.Instance.SetPlayerCash(total, false, true);
                    UpsightControl.LogGainCashFromDoctor(amount);
                    break;
                case 4:
                    Network.Instance.SetPlayerPEB(total, true);
                    UpsightControl.LogGainPEBFromDoctor(amount);
                    break;
                case 5:
                    Network.Instance.SetPlayerTicketData(total, 0, true);
                    UpsightControl.LogGainTicketFromDoctor(amount);
                    break;
                case 8:
                    // This item gets slot 255 and is only returned in the result, not written to
                    // inventory here.
                    int itemID = _data.popInt();
                    CommonItem rewardItem = new CommonItem();
                    rewardItem.itemid = itemID;
                    rewardItem.slot = 255;
                    items.Add(rewardItem);
                    AbstractSingleton<Logger>.Instance.DE_LOG("RetentionFinish reward item : " + itemID);
                    break;
            }

            Network.Instance.UpdatePlayerDoctorRetentionCoolTime(doctorID, cooltime);
            AbstractSingleton<Logger>.Instance.DE_LOG(string.Concat("RetentionFinish doctorID : ", doctorID, " cooltime : ", cooltime));
            Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new RetentionFinishResult(result, rewardType, amount, doctorID, cooltime, items.ToArray()));
        }
        else
        {
            // Result 1 shows nothing, result 2 shows a message without logging, and other codes do
            // both.
            if (result != 1)
            {
                if (result != 2)
                {
                    AbstractSingleton<Logger>.Instance.LOG_ERROR(ToString() + " error : " + result);
                }
                Network.ShowNetworkErrorMessage(result, true);
            }
            Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new RetentionFinishResult(result, 0, 0, 0, 0, null));
        }
    }
}
