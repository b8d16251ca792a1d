/*
 * Handles the item enchant response. On success it updates the enchanted item's rank and exp and
 * marks each consumed material item for deletion. It then stores the new PEB, refreshes the item,
 * reports the outcome through CallbackServerResponse and passes the money value to UpsightControl.
 * On failure it shows a message box for nonzero codes. Each call sends exactly one callback,
 * because the success path returns before the failure callback.
 */
using UnityEngine;
using ZepetoEnum;
using System.Collections.Generic;

public class ItemEnchantCommand : Command
{
    /// <summary>
    /// Payload handed to CallbackServerResponse listeners; on failure enchantItem is null and bonus
    /// is 0.
    /// </summary>
    public struct ItemEnchantCommandResult
    {
        public int result;
        public CommonItem enchantItem;
        public byte bonus;

        public ItemEnchantCommandResult(int result, CommonItem enchantItem, byte bonus)
        {
            this.result = result;
            this.enchantItem = enchantItem;
            this.bonus = bonus;
        }
    }

    public ItemEnchantCommand()
        : base()
    {
    }

    public override void Request(ZPacketOut _data)
    {
        _data.StartPacket(true);
        Received(_data);
    }

    public override void Received(ZPacketOut _data)
    {
        int result = 0;
        result = _data.popInt();

        if (result == (int)eNET_ERROR.ERROR_NONE)
        {
            byte slot = _data.popByte();                       // 슬롯 정보
            byte rank = _data.popByte();                       // 승급 랭크
            int exp = _data.popInt();                          // 누적치 경험치
            byte remain;
            Player myplayer = Network.Instance.GetMyInfo();
            // Slot lookup built from the current items; if two items share a slot, the later one
            // wins.
            Dictionary<byte, CommonItem> map = new Dictionary<byte, CommonItem>();
            {
                foreach (CommonItem item in myplayer.items)
                    map[item.slot] = item;
            }

            remain = _data.popByte();
            // Material slot list ends with byte.MaxValue; e.g. 4, 9, 255 marks the items in slots
            // 4 and 9 for deletion. Unknown slots are logged and skipped, and reading continues.
            for (; remain != byte.MaxValue; remain = _data.popByte())
            {
                CommonItem item;
                if (map.TryGetValue(remain, out item))
                {
                    AbstractSingleton<Logger>.Instance.DE_LOG("ItemEnchantCommand " + _data.Protocol + " remain " + remain + " itemid " + item.itemid);
                    item.ParsePartOption1();
                    item.MarkToDelete();
                }
                else
                    AbstractSingleton<Logger>.Instance.LOG_ERROR("ItemEnchantCommand cannot find slot " + remain);
            }

            // money, peb and bonus follow the sentinel, so the material loop must consume the
            // whole list first.
            int money = _data.popInt();
            int peb = _data.popInt();
            byte bonus = _data.popByte();

            CommonItem enchantItem = Network.Instance.GetMyInfo().GetItemBySlot(slot);
            enchantItem.rank = rank;
            enchantItem.exp = exp;
            AbstractSingleton<Logger>.Instance.DE_LOG("ItemEnchantCommand " + _data.Protocol + " money " + money + " peb " + peb + " rank " + rank);
            Network.Instance.SetPlayerPEB(peb);
            // Only the enchanted item is passed on here; the items marked for deletion are not in
            // this array.
            Network.Instance.UpdatePlayerItems(new CommonItem[] { enchantItem });
            Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new ItemEnchantCommandResult(result, enchantItem, bonus));
            UpsightControl.ContentUnlocked(money, Network.Instance.GetMyInfo().lastStage);
            return;
        }

        if (result == 0)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG(_data.Protocol + " result " + result);
        }
        else
        {
            AbstractSingleton<Logger>.Instance.DE_LOG(_data.Protocol + " result " + result);

            // Default message text; the three codes below replace it with a specific one, and the
            // box always appends the raw code.
            int id = GameDB.STRING_OPERATION_FAILED;

            if (result == (int)eNET_ERROR.ERROR_NOT_ENOUGH_PEB)
                id = GameDB.STRING_NOTENOUGH_PEB;
            else if (result == (int)eNET_ERROR.ERROR_NOT_ENOUGH_MONEY)
                id = GameDB.STRING_NOTENOUGH_MONEY;
            else if (result == (int)eNET_ERROR.ERROR_MAX_LEVEL)
                id = GameDB.STRING_MAX_ENCHANT;

            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().
                ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(id) + "\n\n ErrorCode : " + result, true, CommonGUIControl.MessageBox.TOP_CENTER, null);
        }

        Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new ItemEnchantCommandResult(result, null, (byte)0));
    }
}
