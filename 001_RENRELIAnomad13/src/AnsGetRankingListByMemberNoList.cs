/*
 * Serializes a ranking reply made of the answer header, an integer game number, one RankingItem
 * for the target member and a count-prefixed list of RankingItem entries. GetLength, Save and Load
 * keep the order optional ID, header, gameNo, targetMemberRanking, count, items. The target item
 * is written unconditionally and without a count, so it takes its slot even when the list is
 * empty.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsGetRankingListByMemberNoList : XDR.IMessage
    {
        public const int nMsgID = 162520698;
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public int gameNo = 0;
        public RankingItem targetMemberRanking = new RankingItem();
        public List<RankingItem> rankingList = new List<RankingItem>();

        public AnsGetRankingListByMemberNoList()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsGetRankingListByMemberNoList";
        }

        public override int GetLength()
        {
            int nLength = 0;

            if (bSubMessageFlag == false)
                nLength += Serializer.GetIntLength(nMsgID);
            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetIntLength(gameNo);
            nLength += Serializer.GetMessageLength(targetMemberRanking);
            // The 4 covers only the list count. targetMemberRanking is added on its own line above
            // and has no count of its own.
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
            Serializer.SaveMessage(stream, targetMemberRanking);
            stream.Write(IPAddress.HostToNetworkOrder(rankingList.Count));

            foreach (IMessage _msg_item in rankingList)
                Serializer.SaveMessage(stream, _msg_item);
        }

        public override void Load(BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int _msgid = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (_msgid != nMsgID) throw new XDRException("AnsGetRankingListByMemberNoList.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            gameNo = Serializer.LoadInt(stream);
            // targetMemberRanking is filled in place, while list entries are new RankingItem
            // objects. It is read before the list to match Save, which writes it right after
            // gameNo.
            Serializer.LoadMessage(stream, targetMemberRanking);
            rankingList.Clear();
            // The count is a signed Int32 through NetworkToHostOrder, and zero or a negative value
            // gives an empty rankingList after the Clear above.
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
