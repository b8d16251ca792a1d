/*
 * Applies the server's reply to an inventory move. On a zero result byte it reads a source and a
 * target slot, re-keys the local player's items by slot, and moves or swaps the two entries. It
 * then gives the rebuilt array to Network.Instance.SetPlayerItems; any other result goes to the
 * network error message.
 */
using UnityEngine;
using System.Collections.Generic;

public class InvenEquipCommand : Command
{
    public InvenEquipCommand()
    { }

    public override void Request(ZPacketOut _data)
    {
        _data.StartPacket();

        int rc = _data.popByte();
        if (rc == 0)
        {
            byte slot1 = _data.popByte();
            byte slot2 = _data.popByte();

            Logger.Instance.DE_LOG(Logger.GOLD + "from " + slot1 + " to " + slot2);
            Player me = Network.Instance.GetMyInfo();

            Dictionary<byte, CommonItem> itemList = new Dictionary<byte, CommonItem>();
            // Keying by slot means a later item with an already-seen slot replaces the earlier
            // one, which then drops out of the rebuilt array.
            foreach (CommonItem i in me.items)
            {
                itemList[i.slot] = i;
            }

            // The source slot must hold an item, otherwise the indexer throws before any change is
            // made; the target slot may be empty.
            CommonItem it1 = itemList[slot1];
            long uuid = it1.uuid;

            CommonItem it2;
            if (!itemList.TryGetValue(slot2, out it2))
            {
                // Empty target: the old key is removed first so the moved item isn't listed twice.
                itemList.Remove(slot1);
                it1.slot = slot2;
                itemList[slot2] = it1;
            }
            else
            {
                long uuid2 = it2.uuid;


                // Occupied target: the two objects trade slot and uuid, so A (uuid 10, slot 1) and
                // B (uuid 20, slot 2) end as B (uuid 10, slot 1) and A (uuid 20, slot 2).
                it2.slot = slot1;
                it2.uuid = uuid;
                itemList[slot1] = it2;

                it1.slot = slot2;
                it1.uuid = uuid2;
                itemList[slot2] = it1;
            }

            CommonItem[] newItems = new CommonItem[itemList.Count];
            int i2 = 0;
            foreach (KeyValuePair<byte, CommonItem> pair in itemList)
            {
                newItems[i2++] = pair.Value;
            }

            Network.Instance.SetPlayerItems(newItems);
        }
        else
        {
            Network.ShowNetworkErrorMessage(rc);
        }
    }
}
