/*
 * Converts a paged request made of a header and three integers, osNo, offset and count, to bytes
 * and back. The layout is an optional four-byte identifier, then the header, then the three
 * integers. GetLength, Save and Load follow this layout in the same order. The sub-message flag
 * decides in all three whether the identifier is present, so set it before calling any of them.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR.Translator;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetSvcGameClientList : IMessage
    {
        /// <summary>
        /// Written first by Save in network order; Load throws XDRException if it reads a different
        /// value while the flag is clear.
        /// </summary>
        public const int nMsgID = 255102314;
        /// <summary>
        /// Both the writing side and the reading side must use the same setting; otherwise every
        /// field is read four bytes off.
        /// </summary>
        bool bSubMessageFlag;

        public ReqHeader header = new ReqHeader();
        public int osNo;
        public int offset;
        public int count;

        public ReqGetSvcGameClientList()
        {
            bSubMessageFlag = false;
        }
        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetSvcGameClientList";
        }

        /// <summary>
        /// Total is the identifier size when present, plus the header size and three serialized
        /// integer sizes, in the order Save writes them.
        /// </summary>
        public override int GetLength()
        {
            int nMsgLength = 0;

            if(!bSubMessageFlag)
            {
                nMsgLength += Serializer.GetIntLength(nMsgID);
            }

            nMsgLength += Serializer.GetMessageLength(header);
            nMsgLength += Serializer.GetIntLength(osNo);
            nMsgLength += Serializer.GetIntLength(offset);
            nMsgLength += Serializer.GetIntLength(count);

            return nMsgLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
            {
                // Converting to network order makes the four bytes BinaryWriter emits big-endian
                // on any host.
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }

            Serializer.SaveMessage(stream, header);
            Serializer.SaveInt(stream, osNo);
            Serializer.SaveInt(stream, offset);
            Serializer.SaveInt(stream, count);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                // Reads four bytes and converts them back to host order before the comparison
                // below.
                int nMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMsgID != ReqGetSvcGameClientList.nMsgID)
                {
                    throw new XDRException("ReqGetSvcGameClientList.Load() - Invalid message identifier");
                }
            }

            // The field order here must match Save exactly, since an out-of-place integer read
            // raises no error.
            Serializer.LoadMessage(stream, header);
            osNo = Serializer.LoadInt(stream);
            offset = Serializer.LoadInt(stream);
            count = Serializer.LoadInt(stream);
        }

        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override bool GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }
}
