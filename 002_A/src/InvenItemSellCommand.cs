/*
 * Applies the server's reply to an item sale. On a zero result it rewrites item counts in a
 * slot-keyed list, stores the new PEB total and reports the change to UpsightControl, then
 * replaces the player's item array and shows a success message. Otherwise it shows a failure
 * message with the code.
 */
using UnityEngine;
using System.Collections.Generic;

public class InvenItemSellCommand : Command
{
    public InvenItemSellCommand()
    { }

    public override void Request(ZPacketOut _data)
    {
        _data.StartPacket();

        int rc = _data.popByte();
        if (rc == 0)
        {
            // slot 별로 꺼내온다.
            Player me = Network.Instance.GetMyInfo();
            Dictionary<byte, CommonItem> itemList = new Dictionary<byte, CommonItem>();
            foreach (CommonItem i in me.items)
            {
                itemList[i.slot] = i;
            }

            // 변경된 item 정보를 반영한다.
            for (byte slot = _data.popByte(); slot != 255; slot = _data.popByte())
            {
                short v = _data.popShort();
                CommonItem i = null;

                if (itemList.TryGetValue(slot, out i))
                {
                    // The count is the new total, not a sale delta; a zero count only flags the
                    // item, which stays in the rebuilt array.
                    i.count = v;
                    if (i.count == 0)
                    {
                        i.MarkToDelete();
                    }
                    else if (i.count < 0)
                    {
                        Logger.Instance.LOG_ERROR("slot=" + slot + " id=" + i.itemid + " v=" + v);
                    }
                }
                else
                    Logger.Instance.LOG_ERROR("Error slot=" + slot + " v=" + v);
            }

            int PEB = _data.popInt();
            // This is read before SetPlayerPEB, since afterwards the stored value would equal PEB
            // and the change would be zero; e.g. 500 stored and 800 received gives 300.
            int changeAmount = PEB - Network.Instance.GetMyInfo().PEB;
            Network.Instance.SetPlayerPEB(PEB);

            UpsightControl.PurchasePEB(changeAmount);

            if (itemList.Count > 0)
            {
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
                // With no items left, the player's list is set to null rather than an empty array.
                Network.Instance.SetPlayerItems(null);
            }

            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.Instance.GetText(168), true, CommonGUIControl.MessageBox.TOP_CENTER);
        }
        else
        {
            MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.Instance.GetText(169) + rc, true);
        }
    }
}
