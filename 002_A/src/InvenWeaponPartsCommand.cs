/*
 * Applies the server's reply to a weapon part transfer between two inventory slots. Received finds
 * the source and destination CommonItem by slot in the local player's item list. It overwrites the
 * source's full part set and the destination's item id and UPGRADE options from the packet, then
 * pushes the same item array back through Network.SetPlayerItems. Source bytes are consumed before
 * destination bytes whether or not the source item was found.
 */
using UnityEngine;
using ZepetoEnum;

public class InvenWeaponPartsCommand : Command
{
    public InvenWeaponPartsCommand()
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
        int result = _data.popInt();

        if (result == (int)eNET_ERROR.ERROR_NONE)
        {
            byte src_slot = _data.popByte();
            byte dest_slot = _data.popByte();

            AbstractSingleton<Logger>.Instance.DE_LOG("InvenWeaponPartsCommand.Received src_slot " + src_slot + " dest_slot " + dest_slot);

            Player myplayer = Network.Instance.GetMyInfo();
            CommonItem src_item = null;
            CommonItem dest_item = null;
            if (myplayer.items != null)
            {
                // Because of the else-if, when src_slot equals dest_slot only src_item is set and
                // the destination block is skipped.
                foreach (CommonItem item in myplayer.items)
                {
                    if (item.slot == src_slot)
                        src_item = item;
                    else if (item.slot == dest_slot)
                    {
                        dest_item = item;
                        // ParsePartOption1 runs on the destination before its option fields are
                        // overwritten below.
                        dest_item.ParsePartOption1();
                    }

                    // Stops scanning once both slots are found.
                    if (src_item != null && dest_item != null)
                        break;
                }
            }
            // 정상적으로 받았을 경우 아이템 리스트 갱신
            if (src_item != null)
            {
                // Each of the EVOLVE_COMMON_MAX entries is an int part id followed by three
                // shorts, in this order.
                for (int i = 0; i < GameData.EVOLVE_COMMON_MAX; ++i)
                {
                    src_item.part_id[i] = _data.popInt();

                    src_item.part_option1_id[i] = _data.popShort();
                    src_item.part_option2_id[i] = _data.popShort();
                    src_item.part_option3_id[i] = _data.popShort();

                    AbstractSingleton<Logger>.Instance.DE_LOG("      part " + i + " part_id " + src_item.part_id[i]);
                }
            }
            else
            {
                AbstractSingleton<Logger>.Instance.LOG_ERROR("Cannot find src_slot item from my item list " + src_slot);
                // The src part payload is read past all the same, so dest's item id and options
                // below are read from their own bytes.
                for (int i = 0; i < GameData.EVOLVE_COMMON_MAX; ++i)
                {
                    _data.popInt();
                    _data.popShort();
                    _data.popShort();
                    _data.popShort();
                }
            }

            // 정상적으로 받았을 경우 아이템 리스트 갱신
            if (dest_item != null)
            {
                // Only the UPGRADE index of each option array changes; the other indices keep
                // their values.
                dest_item.itemid = _data.popInt();
                dest_item.part_option1_id[(byte)CommonItem.PART_OPTION_TYPE.UPGRADE] = _data.popShort();
                dest_item.part_option2_id[(byte)CommonItem.PART_OPTION_TYPE.UPGRADE] = _data.popShort();
                dest_item.part_option3_id[(byte)CommonItem.PART_OPTION_TYPE.UPGRADE] = _data.popShort();
            }

            // If myplayer.items is null, no item is updated and that null is what gets passed on.
            Network.Instance.SetPlayerItems(myplayer.items);
        }
        else
        {
            // Failure path: nonzero codes are logged, then ShowNetworkErrorMessage receives the
            // code; its return value is not used.
            if (result != 0)
                AbstractSingleton<Logger>.Instance.LOG_ERROR("InvenWeaponPartsCommand.Received result " + result);
            bool qwe = Network.ShowNetworkErrorMessage(result, true);
        }
    }
}
