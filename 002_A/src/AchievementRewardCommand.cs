/// <summary>
/// Handles the response to claiming an achievement reward. On result 0, Request reads the
/// achievement id, a flag byte, the reward type, the amount and a total, in that order. It writes
/// the total into the matching player balance through the Network setters. For item rewards it
/// instead parses one item record and updates the inventory. It then sends a result object to the
/// callback, with the item when there is one. Result 3 is ignored silently, and other failures are
/// only logged, so in both cases no callback is sent.
/// </summary>
public class AchievementRewardCommand : Command {
    public class AchievementRewardCommandResult {
        public int result;
        public ushort achievement_id;
        public int rewardType;
        public int amount;
        /// <summary>
        /// itemGot stays null unless an item reward was parsed successfully.
        /// </summary>
        public CommonItem itemGot;

        public AchievementRewardCommandResult(int result, ushort achievement_id, int rewardType, int amount, CommonItem itemGot) {
            this.result = result;
            this.achievement_id = achievement_id;
            this.rewardType = rewardType;
            this.amount = amount;
            this.itemGot = itemGot;
        }

        /// <summary>
        /// Maps an achievement reward type to a gacha reward code. Unlisted types map to 10; for
        /// example, cash gives 0x20 (32).
        /// </summary>
        public static int GetRewardTypeForGacha(int rewardType) {
            switch (rewardType) {
                case SERVERCONSTANTS.ACHIEVEMENT_REWARD_TYPE_ITEM:
                    return 2;
                case SERVERCONSTANTS.ACHIEVEMENT_REWARD_TYPE_GOLD:
                    return 6;
                case SERVERCONSTANTS.ACHIEVEMENT_REWARD_TYPE_PEB:
                    return 7;
                case SERVERCONSTANTS.ACHIEVEMENT_REWARD_TYPE_TICKET:
                    return 9;
                case SERVERCONSTANTS.ACHIEVEMENT_REWARD_TYPE_CASH:
                    return 0x20;
                case SERVERCONSTANTS.ACHIEVEMENT_REWARD_TYPE_FP:
                    return 8;
                default:
                    return 10;
            }
        }
    }

    public AchievementRewardCommand() {
    }

    public override void Request(ZPacketOut _data) {
        _data.StartPacket(true);
        var result = _data.popInt();
        if (result == 0) {
            var achievementId = _data.popUShort();
            var flag = _data.popByte();
            CommonItem itemGot = null;
            // These three integers must be popped in this order before any reward-specific data.
            var rewardType = _data.popInt();
            var amount = _data.popInt();
            var total = _data.popInt();
            // Reward types are numbered as in SERVERCONSTANTS. Any other type changes
            // nothing but is still sent to the callback.
            switch (rewardType) {
                case SERVERCONSTANTS.ACHIEVEMENT_REWARD_TYPE_GOLD:
                    Network.Instance.SetPlayerGold(total, false, false);
                    UpsightControl.RequestAchievementGoldReward(achievementId, amount);
                    AbstractSingleton<Logger>.Instance.DE_LOG("set gold ;; " + total);
                    break;
                case SERVERCONSTANTS.ACHIEVEMENT_REWARD_TYPE_PEB:
                    Network.Instance.SetPlayerPEB(total, false);
                    UpsightControl.RequestAchievementPebReward(achievementId, amount);
                    AbstractSingleton<Logger>.Instance.DE_LOG("set peb ;; " + total);
                    break;
                // FP rewards update the balance but make no UpsightControl call.
                case SERVERCONSTANTS.ACHIEVEMENT_REWARD_TYPE_FP:
                    Network.Instance.SetPlayerFP(total, false);
                    AbstractSingleton<Logger>.Instance.DE_LOG("set fp ;; " + total);
                    break;
                case SERVERCONSTANTS.ACHIEVEMENT_REWARD_TYPE_TICKET:
                    // Only the ticket count is replaced. The last-use date is taken from the
                    // current player info, so it is kept.
                    Network.Instance.SetPlayerTicketData(total, Network.Instance.GetMyInfo().lastusedate, false);
                    AbstractSingleton<Logger>.Instance.DE_LOG("set ticket ;; " + total);
                    break;
                case SERVERCONSTANTS.ACHIEVEMENT_REWARD_TYPE_CASH:
                    Network.Instance.SetPlayerCash(total, false, false);
                    UpsightControl.RequestAchievementCashReward(achievementId, amount);
                    AbstractSingleton<Logger>.Instance.DE_LOG("set cash ;; " + total);
                    break;
                case SERVERCONSTANTS.ACHIEVEMENT_REWARD_TYPE_ITEM:
                    var item = new CommonItem();
                    // Item rewards carry an extra flag byte and an item record, which
                    // InvenRefreshCommand.GetItemBySlot reads into item.
                    var itemFlag = _data.popByte();
                    // The item is recorded and the inventory updated only when the parse returns
                    // true.
                    if (InvenRefreshCommand.GetItemBySlot(_data, item, itemFlag)) {
                        var items = new CommonItem[1];
                        items[0] = item;
                        itemGot = item;
                        Network.Instance.UpdatePlayerItems(items);
                    }

                    // This log runs even when the parse failed.
                    AbstractSingleton<Logger>.Instance.DE_LOG("DISCARD ITEM ;; " + item.itemid);
                    break;
            }

            AbstractSingleton<Logger>.Instance.DE_LOG("rec achivement reward: /achie=>" + achievementId + "/amount+>" + amount);
            // itemGot is null here for every reward type other than item, and for an item whose
            // parse failed.
            Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new AchievementRewardCommandResult(result, achievementId, rewardType, amount, itemGot));
        } else if (result != 3) {
            AbstractSingleton<Logger>.Instance.LOG_ERROR("Request is Failed: /result=>" + result);
        }
    }
}
