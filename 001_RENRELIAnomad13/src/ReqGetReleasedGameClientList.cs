/*
 * Converts a paged listing request made of a header, osNo, offset and count to bytes and back. The
 * layout is an optional four-byte identifier, then the header and the three integers in that
 * order. GetLength, Save and Load each follow this layout. The sub-message flag turns the
 * identifier on or off in all three together, so set it before any of them runs.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR.Translator;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetReleasedGameClientList : IMessage
    {
        /// <summary>
        /// Save writes this first in big-endian order, and Load throws XDRException if a different
        /// value is found there.
        /// </summary>
        public const int nMsgID = 65591994;
        /// <summary>
        /// Shared by all three serialization methods; it must hold the same value when a message is
        /// written and when it is read back.
        /// </summary>
        bool bSubMessageFlag;

        public ReqHeader header = new ReqHeader();
        public int osNo;
        public int offset;
        public int count;

        public ReqGetReleasedGameClientList()
        {
            bSubMessageFlag = false;
        }
        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetReleasedGameClientList";
        }

        /// <summary>
        /// Adds the sizes in Save's order; because every field after the header is an integer, the
        /// result does not change with the field values unless the serializer's integer size does.
        /// </summary>
        public override int GetLength()
        {
            int nMsgLength = 0;

            // Skipped in step with Save and Load, so the reported size always counts the
            // identifier exactly when the bytes contain it.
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
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }

            Serializer.SaveMessage(stream, header);
            // osNo, offset and count must keep this order in Load, since all three are plain
            // integers and a swap would go unnoticed.
            Serializer.SaveInt(stream, osNo);
            Serializer.SaveInt(stream, offset);
            Serializer.SaveInt(stream, count);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int nMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMsgID != ReqGetReleasedGameClientList.nMsgID)
                {
                    // Raised before any field is assigned, leaving the object unchanged after a
                    // wrong identifier.
                    throw new XDRException("ReqGetReleasedGameClientList.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);
            // Each value is read back into the field that occupied the same position in Save.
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
