/*
 * Request with a header, a member number and a list of game numbers. The list comes last: a raw
 * Int32 count in network byte order, then one int per entry. Unlike the shown bucket and user-data
 * list requests, it has no separate gameNo field, and the list follows memberNo. GetLength adds 4
 * for the count plus each entry's int length, and Load rebuilds the list from the count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetPlayedGameLog : IMessage
    {
        public const int nMsgID = 31684010;
        private bool   bSubMessageFlag;

        public  long        memberNo;
        public  ReqHeader   header = new ReqHeader();
        /// <summary>
        /// Created with the instance; Load clears and refills this same list.
        /// </summary>
        public  List<int>   gameNoList = new List<int>();

        public  ReqGetPlayedGameLog()
        {
            bSubMessageFlag = false;
        }

        public override int  GetID()
        {
            return  nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetPlayedGameLog";
        }

        public override int  GetLength()
        {
            int  nLength = 0;

            if (!bSubMessageFlag)
                nLength += Serializer.GetIntLength(nMsgID);

            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetLongLength(memberNo);

            // For the raw count prefix. For example, with two game numbers the list part is 4 plus
            // two GetIntLength results.
            nLength += 4;
            foreach (int i in gameNoList)
                nLength += Serializer.GetIntLength(i);

            return  nLength;
        }

        public override void  Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            
            Serializer.SaveMessage(stream, header);
            Serializer.SaveLong(stream, memberNo);

            // The count goes out big-endian, ahead of the entries. Load reads it with
            // NetworkToHostOrder before reading any entry.
            stream.Write(IPAddress.HostToNetworkOrder(gameNoList.Count));
            foreach (int i in gameNoList)
                Serializer.SaveInt(stream, i);
        }

        public override void  Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int  nMsgID2 = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (nMsgID2 != nMsgID)
                    throw new XDRException("ReqGetPlayedGameLog.Load() - Invalid message identifier");
            }

            Serializer.LoadMessage(stream, header);
            memberNo = Serializer.LoadLong(stream);

            // Clearing first keeps a reused instance from keeping game numbers from an earlier
            // load.
            gameNoList.Clear();
            // With a count of zero or less, no entries are read and the list stays empty.
            int  nCount3 = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for( int  i=0 ; i<nCount3 ; i++ )
            {
                int  member2 = Serializer.LoadInt(stream);
                gameNoList.Add(member2);
            }
        }

        public override void SetSubMessageFlag(bool  bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag()
        {
            return  bSubMessageFlag;
        }
    };
};
