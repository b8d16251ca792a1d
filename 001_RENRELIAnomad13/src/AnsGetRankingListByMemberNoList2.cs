/*
 * Serializes a ranking reply with the answer header, an integer game number and a count-prefixed
 * list of RankingItem entries, with no separate target-member item. GetLength, Save and Load
 * follow the order optional ID, header, gameNo, count, items. The sub-message flag decides whether
 * the leading ID is counted, written and checked.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsGetRankingListByMemberNoList2 : XDR.IMessage
    {
        public const int nMsgID = 159861866;
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public int gameNo = 0;
        public List<RankingItem> rankingList = new List<RankingItem>();

        public AnsGetRankingListByMemberNoList2()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsGetRankingListByMemberNoList2";
        }

        public override int GetLength()
        {
            int nLength = 0;

            if (bSubMessageFlag == false)
                nLength += Serializer.GetIntLength(nMsgID);
            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetIntLength(gameNo);
            // The 4 counts the Int32 list count. With two items, the total is the ID length, the
            // header length, the int length of gameNo, 4 and the two item lengths.
            nLength += 4;
            foreach (IMessage _msg_item in rankingList)
            nLength += Serializer.GetMessageLength(_msg_item);

            return nLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            Serializer.SaveInt(stream, gameNo);
            stream.Write(IPAddress.HostToNetworkOrder(rankingList.Count));

            foreach (IMessage _msg_item in rankingList)
                Serializer.SaveMessage(stream, _msg_item);
        }

        public override void Load(BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int _msgid = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // The ID check keeps Load from reading another message's bytes as this one,
                // including the ranking reply that places a target item after gameNo. A mismatch
                // throws XDRException before any field changes.
                if (_msgid != nMsgID) throw new XDRException("AnsGetRankingListByMemberNoList2.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            gameNo = Serializer.LoadInt(stream);
            rankingList.Clear();
            // A count of zero or less leaves rankingList empty after the Clear above.
            int __count =  IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for (int i = 0; i < __count; i++)
			{
				RankingItem msg = new RankingItem();
				Serializer.LoadMessage(stream, msg);
				rankingList.Add(msg);
			}
        }

        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag()
        {
            return this.bSubMessageFlag;
        }
    }
}
