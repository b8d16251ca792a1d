/*
 * Converts a request holding a header and four integers (gameNo, osNo, offset, count) to bytes and
 * back. GetLength, Save and Load walk the same fields in the same order. Unless the sub-message
 * flag is set, each of them starts with a four-byte message identifier. This keeps the reported
 * size, the written bytes and the read bytes in step. Set the flag before calling any of the
 * three, because it decides whether the identifier is part of the bytes at all.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR.Translator;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetGameClientVersion : IMessage
    {
        /// <summary>
        /// Save writes this value first, in network byte order, and Load compares it on read; a
        /// peer that sends any other number makes Load throw.
        /// </summary>
        public const int nMsgID = 244100634;
        /// <summary>
        /// False after construction; when true, GetLength, Save and Load all leave the identifier
        /// out, and the writing side and reading side must use the same setting or every later
        /// field is read four bytes off.
        /// </summary>
        bool bSubMessageFlag;

        /// <summary>
        /// Created together with the message, so Save and Load never receive a null header; Load
        /// hands this same object to the serializer instead of assigning a new one.
        /// </summary>
        public ReqHeader header = new ReqHeader();
        public int gameNo;
        public int osNo;
        public int offset;
        public int count;

        public ReqGetGameClientVersion()
        {
            bSubMessageFlag = false;
        }
        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetGameClientVersion";
        }

        /// <summary>
        /// Adds up the size of each part in the order Save writes it; the per-part sizes come from
        /// the serializer, so the total follows its encoding rather than a hard-coded figure.
        /// </summary>
        public override int GetLength()
        {
            int nMsgLength = 0;

            if(!bSubMessageFlag)
            {
                nMsgLength += Serializer.GetIntLength(nMsgID);
            }

            nMsgLength += Serializer.GetMessageLength(header);
            nMsgLength += Serializer.GetIntLength(gameNo);
            nMsgLength += Serializer.GetIntLength(osNo);
            nMsgLength += Serializer.GetIntLength(offset);
            nMsgLength += Serializer.GetIntLength(count);

            return nMsgLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
            {
                // BinaryWriter writes an int as four bytes; HostToNetworkOrder puts them in
                // big-endian order whatever the host's byte order is.
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }

            Serializer.SaveMessage(stream, header);
            Serializer.SaveInt(stream, gameNo);
            Serializer.SaveInt(stream, osNo);
            Serializer.SaveInt(stream, offset);
            Serializer.SaveInt(stream, count);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                // Reads four bytes and converts them back from network order before the
                // comparison.
                int nMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMsgID != ReqGetGameClientVersion.nMsgID)
                {
                    // Thrown before any field is touched, so after a wrong identifier the fields
                    // keep their earlier values and only four bytes have been consumed.
                    throw new XDRException("ReqGetGameClientVersion.Load() - Invalid message identifier");
                }
            }

            // Must follow Save's order exactly; swapping two of these lines gives no error and
            // assigns values to the wrong fields.
            Serializer.LoadMessage(stream, header);
            gameNo = Serializer.LoadInt(stream);
            osNo = Serializer.LoadInt(stream);
            offset = Serializer.LoadInt(stream);
            count = Serializer.LoadInt(stream);
        }

        /// <summary>
        /// Affects GetLength, Save and Load together, so change it before serializing, not between
        /// a Save and the Load meant to read it back.
        /// </summary>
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
