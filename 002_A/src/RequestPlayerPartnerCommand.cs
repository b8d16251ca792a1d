/*
 * Decodes a partner-list reply into Player objects. On RESULT_OK it reads one partner per class
 * byte until ITEM_SLOT_EMPTY: its level, exp, two skill ids and status. The callback always gets
 * the result plus an array that is null on failure and empty when the first byte is the sentinel.
 */
using UnityEngine;
using System.Collections.Generic;

public class RequestPlayerPartnerCommand : Command
{
    public override void Request (ZPacketOut _data)
    {
        _data.StartPacket (true);
        int result = _data.popInt();
        Player[] partnerList = null;
        if (result == Network.RESULT_OK)
        {
            List<Player> list = new List<Player>();

            byte partnerClass = _data.popByte();
            // Local counter, so partner ids are 1, 2, 3 and so on, unique only within one reply.
            int uuidOffset = 0;
            while (partnerClass != Network.ITEM_SLOT_EMPTY) {
                Player data = new Player();

                // Init runs first so that the fields set below replace its defaults.
                data.Init();

                // The counter is bumped before use; the first partner gets uuid and uuiddb 1, the
                // second 2.
                data.uuid = uuidOffset += 1;
                data.uuiddb = uuidOffset;

                data.byClass = partnerClass;
                data.level = _data.popInt();
                data.exp = _data.popInt();

                ushort skillId1 = _data.popUShort ();
                ushort skillId2 = _data.popUShort ();
                data.status = _data.popByte();

                data.isNewPartner = false;

                // A skill id of zero means no skill and is dropped; ids 0 and 5 give skillIDs [5],
                // and two zeros give an empty array.
                List<ushort> list2 = new List<ushort>();
                if(skillId1 != 0 ){
                    list2.Add(skillId1);
                }
                if(skillId2 != 0 ){
                    list2.Add(skillId2);
                }

                data.skillIDs = list2.ToArray();

                AbstractSingleton<Logger>.Instance.DE_LOG("Partner class: " + partnerClass);

                list.Add(data);
                // The next class byte is read last, so the sentinel ends the loop without building
                // a Player.
                partnerClass = _data.popByte();
            }
            AbstractSingleton<Logger>.Instance.DE_LOG(ToString() + " partnerCount: " + result);
            partnerList = list.ToArray ();
        }else
        {
            AbstractSingleton<Logger>.Instance.LOG_WARNING(ToString() + " Result Error. " + result);

            bool isLog = Network.ShowNetworkErrorMessage(result, true);
        }

        Network.Instance.CallbackServerResponse ((PROTOCOL)_data.Protocol, new RequestPlayerPartnerCommandResult(result,partnerList));
    }

    public struct RequestPlayerPartnerCommandResult {
        public int result;
        public Player[] partnerInfos;
        public RequestPlayerPartnerCommandResult(int result, Player[] partnerInfos) {
            this.result = result;
            this.partnerInfos = partnerInfos;
        }
    }
}
