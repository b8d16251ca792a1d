/*
 * Reads the character-list reply and rebuilds the local character list. It pops a result code, two
 * slot bytes and a first slot byte, then, on RESULT_OK, one player per slot byte until the
 * ITEM_SLOT_EMPTY sentinel, each with its own sentinel-terminated item list. Each player goes into
 * Network's character list and into the list passed on. Fields are popped in a fixed order, so any
 * change must match the packet layout exactly.
 */
using System.Collections.Generic;

public class PlayerListCommand : Command
{
    public override void Request (ZPacketOut _data)
    {
        // StartPacket(true) runs before any pop, since every read below relies on it.
        _data.StartPacket (true);

        SPlayerListData data = new SPlayerListData();
        int result = _data.popInt();
        // These three bytes are popped before the result is checked, so they are consumed even on
        // an error reply.
        data.maxslot = _data.popByte ();
        data.lastslot = _data.popByte ();
        byte slot = _data.popByte ();
        List<Player> playerDatas = new List<Player> ();
        object response = null;

        if (result == Network.RESULT_OK)
        {
            // Cleared before the loop so the AddMyCharacter calls below rebuild the list from this
            // reply alone.
            Network.Instance.ClearMyCharacterList ();

            while (slot != Network.ITEM_SLOT_EMPTY) {
                Player player = new Player ();
                player.slot = slot;
                player.uuiddb = _data.popLong();
                player.playername = _data.popString();
                player.byClass = _data.popByte();
                player.level = _data.popInt();
                player.face = _data.popByte ();
                player.hair = _data.popByte ();

                //plaeyr items
                List<CommonItem> itemList = new List<CommonItem> ();
                byte itemSlot = _data.popByte ();
                while (itemSlot != Network.ITEM_SLOT_EMPTY) {
                    CommonItem item = new CommonItem ();
                    item.slot = itemSlot;
                    item.itemid = _data.popInt ();
                    // An item id of zero is followed by extra ints, one per index from
                    // PLAYER_ITEM_PO_SLOT up to below PLAYER_ITEM_MAX_SLOT in steps of
                    // INVE_ITEM_DATA_NUM; with 0, 6 and 2 that is indices 0, 2 and 4.
                    if (item.itemid == 0)
                    {
                        for(int i=Network.PLAYER_ITEM_PO_SLOT; i < Network.PLAYER_ITEM_MAX_SLOT; i+=Network.INVE_ITEM_DATA_NUM){
                            item.part_id[i] = _data.popInt ();
                        }
                    }

                    itemList.Add (item);
                    AbstractSingleton<Logger>.Instance.DE_LOG("item.itemid[" + itemSlot + "]: " + item.itemid);
                    itemSlot = _data.popByte ();
                }
                player.items = itemList.ToArray ();

                // The player is passed by ref after its items are set, so the call may replace the
                // instance before it is stored.
                MainManager.SetPlayerLocalItemData (ref player);

                // The character in lastslot goes to index MY_CHARACTER_FRIST_SLOT and the rest
                // follow in packet order; List.Insert needs that index to be no larger than the
                // current count.
                if (data.lastslot == player.slot)
                    playerDatas.Insert (Network.MY_CHARACTER_FRIST_SLOT,player);
                else
                    playerDatas.Add (player);

                AbstractSingleton<Logger>.Instance.DE_LOG("AddChar.uuid: "+player.uuid + " SLOT: " + player.slot);
                Network.Instance.AddMyCharacter (player);
                slot = _data.popByte ();
            }
            data.playerList = playerDatas;

            response = data;
        }
        else
            response = result;

        // The response is the boxed SPlayerListData on success or the bare int result code
        // otherwise, so the receiver must check its type.
        Network.Instance.CallbackServerResponse ((PROTOCOL)_data.Protocol, response);
    }

    public struct SPlayerListData{
        public int maxslot;
        public int lastslot;
        public List<Player> playerList;
    }
}
