/*
 * Decodes the inventory refresh response into CommonItem objects and hands the whole list to
 * Network.SetPlayerItems. Received reads slot bytes one after another, and for each slot
 * GetItemBySlot pops that item's fields from the same packet. The read order in GetItemBySlot must
 * therefore match the server's layout exactly.
 */
using System;
using System.Collections.Generic;
using ZepetoEnum;
using UnityEngine;
using LitJson;

public class InvenRefreshCommand : Command
{
    /// <summary>
    /// Fills item from the packet cursor: uuid, exp and itemid always; count, rank and
    /// EVOLVE_COMMON_MAX part entries (an int id and three shorts each) only when itemid is
    /// CARE_ITEM. Returns true only for a CARE_ITEM that GameDB knows; any other item id returns
    /// false.
    /// </summary>
    public static bool GetItemBySlot(ZPacketOut _data, CommonItem item, byte b)
    {
        item.slot = b;
        item.uuid = _data.popLong();
        item.exp = _data.popInt();
        item.itemid = _data.popInt();

        if (item.itemid == (int)ZepetoEnum.ITEM.CARE_ITEM) //병원 아이템
        {
            item.count = _data.popShort();
            item.rank = _data.popByte();
            item.part_id = new int[GameData.EVOLVE_COMMON_MAX];
            item.part_option1_id = new Int16[GameData.EVOLVE_COMMON_MAX];
            item.part_option2_id = new Int16[GameData.EVOLVE_COMMON_MAX];
            item.part_option3_id = new Int16[GameData.EVOLVE_COMMON_MAX];

            for (int i = 0; i < GameData.EVOLVE_COMMON_MAX; ++i)
            {
                item.part_id[i] = _data.popInt();

                item.part_option1_id[i] = _data.popShort();
                item.part_option2_id[i] = _data.popShort();
                item.part_option3_id[i] = _data.popShort();
            }

            GameDB.Items itemData;
            // On a failed lookup count and rank are zeroed, but the part arrays already read are
            // kept.
            if (AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemData) == false)
            {
                AbstractSingleton<Logger>.Instance.LOG_ERROR("Item Not Found id : " + item.itemid);
                item.itemid = (int)ITEM.CARE_ITEM;
                item.count = 0;
                item.rank = 0;
                return false;
            }
            return true;
        }
        return false;
    }

    public InvenRefreshCommand()
        : base()
    {
    }

    public override void Request(ZPacketOut _data)
    {
        // Request starts the packet and passes it straight to Received on the same object.
        _data.StartPacket(true);
        Received(_data);
    }

    public override void Received(ZPacketOut _data)
    {
        int result = _data.popInt();

        if (result == (int)eNET_ERROR.ERROR_NONE)
        {
            List<CommonItem> listItems = new List<CommonItem>();
            // byte.MaxValue ends the list: for slots 3, 7, then 255, two items are read.
            for (byte b = _data.popByte(); b != byte.MaxValue; b = _data.popByte())
            {
                CommonItem item = new CommonItem();
                InvenRefreshCommand.GetItemBySlot(_data, item, b);
                listItems.Add(item);
                AbstractSingleton<Logger>.Instance.DE_LOG("Slot " + b + "item.itemid : " + item.itemid +
                    "  part_option 1 :" + item.part_option1_id[0] +
                    "  part_option 2 :" + item.part_option2_id[0] +
                    "  part_option 3 :" + item.part_option3_id[0] +
                    "  part_option 1 :" + item.part_option1_id[1] +
                    "  part_option 2 :" + item.part_option2_id[1] +
                    "  part_option 3 :" + item.part_option3_id[1]);
            }
            Network.Instance.SetPlayerItems(listItems.ToArray());
        }
    }
}
