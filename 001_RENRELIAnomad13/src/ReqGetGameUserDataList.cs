/*
 * Request carrying a header, a game number and a list of member numbers. The list is written as a
 * raw Int32 count in network byte order followed by one long per entry. GetLength adds 4 for that
 * count plus each entry's long length. Load clears the list and reads exactly as many longs as the
 * count says, so the count and the entries must stay adjacent and in this order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetGameUserDataList : IMessage
    {
        public const int nMsgID = 31399306;
        private bool   bSubMessageFlag;

        /// <summary>
        /// Created with the instance; Load empties and refills this same list rather than assigning
        /// a new one.
        /// </summary>
        public  List<long>  memberNoList = new List<long>();
        public  int         gameNo;
        public  ReqHeader   header = new ReqHeader();

        public  ReqGetGameUserDataList()
        {
            bSubMessageFlag = false;
        }

        public override int  GetID()
        {
            return  nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetGameUserDataList";
        }

        public override int  GetLength()
        {
            int  nLength = 0;

            if (!bSubMessageFlag)
                nLength += Serializer.GetIntLength(nMsgID);

            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetIntLength(gameNo);

            // For the count prefix. For example, with three member numbers the list part is 4 plus
            // three GetLongLength results; with none it is just 4.
            nLength += 4;
            foreach (long i in memberNoList)
                nLength += Serializer.GetLongLength(i);

            return  nLength;
        }

        public override void  Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            
            Serializer.SaveMessage(stream, header);
            Serializer.SaveInt(stream, gameNo);

            // The count is made big-endian here and turned back with NetworkToHostOrder in Load;
            // both sides must use a 4-byte int.
            stream.Write(IPAddress.HostToNetworkOrder(memberNoList.Count));
            foreach (long i in memberNoList)
                Serializer.SaveLong(stream, i);
        }

        public override void  Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int  nMsgID2 = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (nMsgID2 != nMsgID)
                    throw new XDRException("ReqGetGameUserDataList.Load() - Invalid message identifier");
            }

            Serializer.LoadMessage(stream, header);
            gameNo = Serializer.LoadInt(stream);

            // Without this, loading into a reused instance would append to member numbers from a
            // previous load.
            memberNoList.Clear();
            // A zero or negative count reads no entries, and the list stays empty.
            int  nCount3 = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for( int  i=0 ; i<nCount3 ; i++ )
            {
                // Each entry is read with Serializer.LoadLong, the counterpart of SaveLong in
                // Save, so the per-entry encoding matches.
                long  member2 = Serializer.LoadLong(stream);
                memberNoList.Add(member2);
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
