/*
 * Decodes another player's info reply into a Player. On RESULT_OK it pops the profile fields,
 * equipped items, fusion id, doctor slots, two skill lists and a promote value, in that order. The
 * callback is sent in every case, carrying the result and a player that is null on failure.
 */
using UnityEngine;
using System.Collections.Generic;

public class RequestPlayerInfoCommand : Command
{
    public override void Request (ZPacketOut _data)
    {
        _data.StartPacket (true);
        int result = _data.popInt();
        Player player = null;
        if (result == Network.RESULT_OK)
        {
            player = new Player ();

            player.uuiddb = _data.popLong ();
            player.accountname = _data.popString ();
            player.playername = _data.popString ();
            player.level = _data.popInt ();
            player.byClass = _data.popByte ();
            player.face = _data.popByte ();
            player.hair = _data.popByte ();

            AbstractSingleton<Logger>.Instance.DE_LOG(" accountname: " + player.accountname 
                + " playername: " + player.playername 
                + " level: " + player.level 
                + " class: " + player.byClass 
                + " face: " + player.face 
                + " hair: " + player.hair);

            //plaeyr items
            List<CommonItem> itemList = new List<CommonItem> ();
            // Stops at an ITEM_SLOT_EMPTY byte or when the slot bound is reached; in the second
            // case no terminator is consumed, and the next byte is read as fusion_id.
            for (int i = 0; i < Network.PLAYER_ITEM_MAX_SLOT; i += Network.INVE_ITEM_DATA_NUM) {
                byte slot = _data.popByte ();
                if(slot == Network.ITEM_SLOT_EMPTY)
                    break;

                CommonItem item = new CommonItem ();

                // InvenRefreshCommand.GetItemBySlot reads the rest of each item from the packet,
                // so this layout must stay in step with that method.
                bool isSet = InvenRefreshCommand.GetItemBySlot(_data, item, slot);

                AbstractSingleton<Logger>.Instance.DE_LOG(" slot: " + slot + " itemcode: " + item.itemid);
                itemList.Add (item);
            }
            player.items = itemList.ToArray ();
            player.fusion_id = _data.popByte ();

            List<int> doctorList = new List<int>();
            List<int> docExpList = new List<int>();
            // Doctor slots are shorts ending with SKILL_SLOT_EMPTY; the terminator is consumed and
            // not stored.
            short doctorSlot = _data.popShort ();
            while (doctorSlot != Network.SKILL_SLOT_EMPTY) {
                AbstractSingleton<Logger>.Instance.DE_LOG(" doctorslot: " + doctorSlot);
                doctorList.Add(doctorSlot);
                // Every exp entry is set to SKILL_SLOT_EMPTY, which keeps doctor_exps the same
                // length as doctor_ids.
                docExpList.Add(Network.SKILL_SLOT_EMPTY);
                doctorSlot = _data.popShort ();
            }
            player.doctor_ids = doctorList.ToArray();
            player.doctor_exps = docExpList.ToArray();
            // Sengoku Skill data
            List<ushort> skillList = new List<ushort>();
            // Two sentinel-terminated ushort lists follow each other and are merged into one
            // array, first list first; both terminators are consumed.
            while(true){
                ushort skill_code = _data.popUShort();
                if(skill_code == Network.SKILL_SLOT_EMPTY)
                    break;
                skillList.Add(skill_code);
            }
            while(true){
                ushort skill_code = _data.popUShort();
                if(skill_code == Network.SKILL_SLOT_EMPTY)
                    break;
                skillList.Add(skill_code);
            }

            player.skillIDs = skillList.ToArray ();

            player.promotevalue = _data.popInt();
        }else
        {
            AbstractSingleton<Logger>.Instance.LOG_WARNING(ToString() + " Result Error. " + result);

            bool isLog = Network.ShowNetworkErrorMessage(result, true);
        }

        // Sent on failure too, with player left null.
        Network.Instance.CallbackServerResponse ((PROTOCOL)_data.Protocol, new RequestPlayerInfoCommandResult(result,player));
    }

    /// <summary>
    /// The decoded player is carried as friendInfo.
    /// </summary>
    public struct RequestPlayerInfoCommandResult {
        public int result;
        public Player friendInfo;
        public RequestPlayerInfoCommandResult(int result, Player info) {
            this.result = result;
            this.friendInfo = info;
        }
    }
}
