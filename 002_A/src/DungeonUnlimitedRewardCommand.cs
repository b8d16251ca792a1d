/*
 * Applies the reward from an unlimited-dungeon reward reply. The reward type selects which player
 * value on Network is updated, and an item reward also updates the inventory. The can-reward flag
 * is then cleared before a DungeonUnlimitedRewardCommandResult reaches the protocol callback.
 */
using UnityEngine;


public class DungeonUnlimitedRewardCommand : Command
{
    public struct DungeonUnlimitedRewardCommandResult
    {
        public int result;
        public int rewardType;
        public int amount;
        public CommonItem itemGot;

        /// <summary>
        /// The default parameters let the error path build a result that carries just the code.
        /// </summary>
        public DungeonUnlimitedRewardCommandResult(int result, int rewardType = 0, int amount = 0, CommonItem itemGot = null)
        {
            this.result = result;
            this.rewardType = rewardType;
            this.amount = amount;
            this.itemGot = itemGot;
        }
    }

    public DungeonUnlimitedRewardCommand() {  }

    public override void Request(ZPacketOut _data)
    {
		_data.StartPacket(true);

		int _result = _data.popInt();
		if (_result != ERROR_CODE.SUCCESS)
		{
			AbstractSingleton<Logger>.Instance.LOG_WARNING("DUNGEON_UNLIMITED_REWARD fail. result[" + _result);
			bool _errorPopupForceQuit = Network.ShowNetworkErrorMessage(_result, true);
            Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new DungeonUnlimitedRewardCommandResult(_result, 0, 0, null));
			return;
		}

        CommonItem _commonItem = null;

        int _rwType = _data.popInt();
        int _rwAmount = _data.popInt();
        // For currency types, _rwCount is the value written to the player, while _rwAmount goes to
        // the UpsightControl profile call and to the returned result.
        int _rwCount = _data.popInt();

        switch (_rwType)
        {
        case 2:
            Network.Instance.SetPlayerPEB(_rwCount);
            UpsightControl.UpdateUserProfileProperty_total_peb(_rwAmount);
            AbstractSingleton<Logger>.Instance.DE_LOG("get PEB [" + _rwCount);
            break;
        case 3:
            Network.Instance.SetPlayerTicketData(_rwCount, 0);
            AbstractSingleton<Logger>.Instance.DE_LOG("get TICKET [" + _rwCount);
            break;
        case 4:
            Network.Instance.SetPlayerCash(_rwCount);
            UpsightControl.UpdateUserProfileProperty_total_pc(_rwAmount);
            AbstractSingleton<Logger>.Instance.DE_LOG("get PC [" + _rwCount);
            break;
        // Only item rewards carry more packet data: a presence byte, then the slot data read by
        // InvenRefreshCommand.GetItemBySlot. If that call returns false, itemGot stays null in the
        // result, although the log still prints the new item's itemid.
        case 0:
            {
                CommonItem _item = new CommonItem();
                byte hasItem = _data.popByte();
                if (InvenRefreshCommand.GetItemBySlot(_data, _item, hasItem))
                {
                    var _itemList = new CommonItem[1];
                    _itemList[0] = _item;
                    _commonItem = _item;

                    Network.Instance.UpdatePlayerItems(_itemList);
                }
                AbstractSingleton<Logger>.Instance.DE_LOG("get Item [" + _item.itemid);
            }
            break;
        }

		// Cleared on every success, including a reward type that matches no case; such a type
		// changes nothing else.
		Network.Instance.GetMyInfo().dungeonUnlimitedCanReward = false;

        Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new DungeonUnlimitedRewardCommandResult(_result, _rwType, _rwAmount, _commonItem));
    }
}
