/*
 * Reads the plasma fusion state for one item slot: the last success probability and a
 * variable-length list of entries, each with a probability and a date. It hands these to the
 * player data as three index-aligned arrays. A failure is only logged.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlasmaFusionInfoCommand : Command 
{
    public override void Request(ZPacketOut _data)
    {
        _data.StartPacket(true);
        int nresult = _data.popInt();
        if (nresult == (int)PROTOCOL.PROTOCOL_OK)
        {
            byte itemSlot = _data.popByte();
            int lastSuccessProb = _data.popInt();

            Logger.Instance.DE_LOG("Data: itemSlot=" + itemSlot+ ", lastSuccessProb=" + lastSuccessProb);

            List<int> slotList = new List<int>();
            List<int> probList = new List<int>();
            List<long> lastDateList = new List<long>();

            // No count is sent: the loop reads entries until a sentinel index appears, each entry
            // being a short index, an int probability and a long date. If the sentinel comes
            // first, the three arrays are empty.
            for (short idx = _data.popShort(); idx != (short)END_PACKET_IDX.PACKET_IDX_END; idx = _data.popShort())
            {
                int prob = _data.popInt();
                long date = _data.popLong();
                Logger.Instance.DE_LOG("Data: idx=" + idx + ", prob=" + prob + ", date=" + date);

                slotList.Add((int)idx);
                probList.Add(prob);
                lastDateList.Add(date);
            }

            Network.Instance.SetPlayerFusionData(itemSlot, lastSuccessProb, slotList.ToArray(), probList.ToArray(), lastDateList.ToArray());
        }
        else
        {
            Logger.Instance.LOG_WARNING(_data.Protocol + " failed. result=" + nresult);
        }
    }
}
