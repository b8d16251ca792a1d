/*
 * Request with a header, the requesting member's number, a game number, and offset and count
 * values. All fields are scalar, and the wire order is header, requesterMemberNo, gameNo, offset,
 * count. gameNo, offset and count are adjacent ints. If Load read them in a different order than
 * Save writes them, nothing would fail; the values would just land in the wrong fields.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetGameUserList : IMessage
    {
        public const int nMsgID = 52263050;
        private bool   bSubMessageFlag;

        public  long       requesterMemberNo;
        public  int        gameNo;
        /// <summary>
        /// offset and count are serialized as given. Nothing here checks their range, so zero or
        /// negative values pass through unchanged.
        /// </summary>
        public  int        offset;
        public  int        count;
        public  ReqHeader  header = new ReqHeader();

        public  ReqGetGameUserList()
        {
            bSubMessageFlag = false;
        }

        public override int  GetID()
        {
            return  nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetGameUserList";
        }

        public override int  GetLength()
        {
            int  nLength = 0;

            if (!bSubMessageFlag)
                nLength += Serializer.GetIntLength(nMsgID);

            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetLongLength(requesterMemberNo);
            nLength += Serializer.GetIntLength(gameNo);
            nLength += Serializer.GetIntLength(offset);
            nLength += Serializer.GetIntLength(count);

            return  nLength;
        }

        public override void  Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            
            // The header comes first, before the fields declared ahead of it; Load mirrors this.
            Serializer.SaveMessage(stream, header);
            Serializer.SaveLong(stream, requesterMemberNo);
            Serializer.SaveInt(stream, gameNo);
            Serializer.SaveInt(stream, offset);
            Serializer.SaveInt(stream, count);
        }

        public override void  Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                // A wrong ID throws XDRException, so a stream holding another message type is
                // rejected before its bytes are read as these fields.
                int  nMsgID2 = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (nMsgID2 != nMsgID)
                    throw new XDRException("ReqGetGameUserList.Load() - Invalid message identifier");
            }

            Serializer.LoadMessage(stream, header);
            requesterMemberNo = Serializer.LoadLong(stream);
            gameNo = Serializer.LoadInt(stream);
            offset = Serializer.LoadInt(stream);
            count = Serializer.LoadInt(stream);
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
