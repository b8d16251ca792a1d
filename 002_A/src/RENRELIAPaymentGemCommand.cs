/*
 * Handles the server's reply to a gem payment and passes a result object to
 * Network.Instance.CallbackServerResponse under the packet's protocol. A nonzero result byte is
 * logged and shown, and only that result is passed on. On success it reads a transaction id and a
 * counted list of rewards, which update the local gold, PEB, cash or items as they are read. It
 * then reads a list of remaining purchase gems and passes all three on with the result.
 */
using UnityEngine;
using System.Collections.Generic;

public class RENRELIAPaymentGemCommand : Command
{
    /// <summary>
    /// Built with only a result on failure, leaving rewardList and sequences null and transactionId
    /// zero; on success both lists are set, possibly empty.
    /// </summary>
    public class RENRELIAPaymentGemCommandResult
    {
        public int result;
        public List<RENRELIAPaymentGemRewardData> rewardList = null;
        public long transactionId;
        public List<long> sequences;

        public RENRELIAPaymentGemCommandResult(int result, List<RENRELIAPaymentGemRewardData> rewardList = null, long transactionId = 0, List<long> sequences = null)
        {
            this.result = result;
            this.rewardList = rewardList;
            this.transactionId = transactionId;
            this.sequences = sequences;
        }
    }

    /// <summary>
    /// One reward entry as recorded for the callback: a type and the int read right after the first
    /// type byte.
    /// </summary>
    public struct RENRELIAPaymentGemRewardData
    {
        public int rewardType;
        public int amount;

        public RENRELIAPaymentGemRewardData(int _rewardType, int _amount)
        {
            rewardType = _rewardType;
            amount = _amount;
        }
    }

    public RENRELIAPaymentGemCommand()
    { }

    public override void Request(ZPacketOut _data)
    {
        _data.StartPacket();

        int Result = _data.popByte();
        if (Result != 0)
        {
            Logger.Instance.LOG_ERROR(ToString() + " result = " + Result);

            Network.ShowNetworkErrorMessage(Result);
            Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new RENRELIAPaymentGemCommandResult(Result));
            return;
        }

        long transactionId = 0;
        List<RENRELIAPaymentGemRewardData> rewardList = new List<RENRELIAPaymentGemRewardData>();

        transactionId = _data.popLong();

        byte Count = _data.popByte();
        // The count is one byte, so there are 0 to 255 rewards; zero leaves rewardList empty.
        for (; Count > 0; --Count)
        {
            int type = _data.popByte();
            int v = _data.popInt();

            // Each entry starts with a type byte and an int. Gold, PEB and cash entries then carry
            // a second type byte and the new total, an item entry carries a slot byte and the item
            // data read by InvenRefreshCommand.GetItemBySlot, and any other type carries nothing
            // more.
            switch (type)
            {
                case GameDB.REWARD_GOLD:
                    {
                        // This overwrites type, so the reward recorded below holds this second
                        // byte, not the first.
                        type = _data.popByte();
                        int gold = _data.popInt();

                        Logger.Instance.DE_LOG(ToString() + ", " + type + "=" + v + ", " + GameDB.REWARD_GOLD + "=" + gold + ", transactionId=" + transactionId);
                        // The value is the total after the charge and replaces the stored gold
                        // rather than adding to it; PEB and cash below work the same way.
                        Network.Instance.SetPlayerGold(gold);
                        Logger.Instance.DE_LOG(Logger.RED + "충전후 골드 => " + gold);
                    }
                    break;
                case GameDB.REWARD_PEB:
                    {
                        type = _data.popByte();
                        int peb = _data.popInt();

                        Logger.Instance.DE_LOG(ToString() + ", " + type + "=" + v + ", " + GameDB.REWARD_PEB + "=" + peb + ", transactionId=" + transactionId);
                        Network.Instance.SetPlayerPEB(peb);
                        Logger.Instance.DE_LOG(Logger.RED + "충전후 PEB => " + peb);
                    }
                    break;
                case GameDB.REWARD_CASH:
                    {
                        type = _data.popByte();
                        int cash = _data.popInt();

                        Logger.Instance.DE_LOG(ToString() + ", " + type + "=" + v + ", " + GameDB.REWARD_CASH + "=" + cash + ", transactionId=" + transactionId);
                        Network.Instance.SetPlayerCash(cash);
                        Logger.Instance.DE_LOG(Logger.RED + "충전후 캐쉬 => " + cash);
                    }
                    break;
                case GameDB.REWARD_ITEM:
                    {
                        CommonItem item = new CommonItem();
                        byte NOT_USED = _data.popByte();
                        // The item is merged into the inventory only when GetItemBySlot returns
                        // true, but the log line and the reward entry are written either way.
                        if (InvenRefreshCommand.GetItemBySlot(_data, item, NOT_USED))
                        {
                            Network.Instance.UpdatePlayerItems(new CommonItem[] { item });
                        }

                        Logger.Instance.DE_LOG(ToString() + " item => " + item.itemid);
                    }
                    break;
            }

            RENRELIAPaymentGemRewardData rewardData = new RENRELIAPaymentGemRewardData(type, v);
            rewardList.Add(rewardData);
        }

        // 보유재화
        List<long> sequences = new List<long>();
        // Longs follow until a -1 sentinel; an immediate -1 gives an empty list.
        for (long remainGemByPurchase = _data.popLong(); remainGemByPurchase != -1; remainGemByPurchase = _data.popLong())
        {
            sequences.Add(remainGemByPurchase);
            Logger.Instance.DE_LOG(ToString() + " ==> remain Gem By Purchase=" + remainGemByPurchase);
        }

        Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new RENRELIAPaymentGemCommandResult(Result, rewardList, transactionId, sequences));
    }

    /// <summary>
    /// Purchase results: SUCCESS is the game server's zero result, USER_CANCELED the platform's code for a purchase
    /// the user canceled, and FAIL_PAYMENT any other failure of the store.
    /// </summary>
    public enum RENRELIAPurchaseResultCode
    {
        SUCCESS = 0,
        USER_CANCELED = RENRELIAResult.RENRELIAResultCode.RENRELIA_RESULT_CODE_USER_CANCELED,
        FAIL_PAYMENT = -1
    }
}
