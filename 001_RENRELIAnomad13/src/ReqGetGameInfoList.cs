/*
 * Converts a paging request made of a header, a starting game number offset and a count to bytes
 * and back. The byte layout is an optional four-byte identifier, then the header, gameNoOffset and
 * count, in that order. GetLength, Save and Load all follow this layout, and the sub-message flag
 * switches the identifier on or off in all three at once.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR.Translator;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetGameInfoList : IMessage
    {
        /// <summary>
        /// Compared on every Load that runs with the flag cleared; a different value in the stream
        /// throws XDRException.
        /// </summary>
        public const int nMsgID = 207163114;
        /// <summary>
        /// When set, the identifier is neither counted, written nor read, so both ends must agree
        /// on it.
        /// </summary>
        bool bSubMessageFlag;

        public ReqHeader header = new ReqHeader();
        public int gameNoOffset;
        public int count;

        public ReqGetGameInfoList()
        {
            bSubMessageFlag = false;
        }
        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetGameInfoList";
        }

        /// <summary>
        /// The result is meant to equal the number of bytes Save produces, since both walk the same
        /// parts; adding a field to one method and not the other breaks that equality.
        /// </summary>
        public override int GetLength()
        {
            int nMsgLength = 0;

            // Leaving the identifier out here has to match the skip in Save and Load, or the size
            // is off by the identifier's length.
            if(!bSubMessageFlag)
            {
                nMsgLength += Serializer.GetIntLength(nMsgID);
            }

            nMsgLength += Serializer.GetMessageLength(header);
            nMsgLength += Serializer.GetIntLength(gameNoOffset);
            nMsgLength += Serializer.GetIntLength(count);

            return nMsgLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
            {
                // Big-endian identifier written straight through BinaryWriter, ahead of everything
                // the serializer writes.
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }

            Serializer.SaveMessage(stream, header);
            Serializer.SaveInt(stream, gameNoOffset);
            Serializer.SaveInt(stream, count);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                // The local nMsgID shadows the constant, which is why the check names the class
                // explicitly.
                int nMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMsgID != ReqGetGameInfoList.nMsgID)
                {
                    // No field is assigned before this check, so a failed Load leaves the object
                    // as it was.
                    throw new XDRException("ReqGetGameInfoList.Load() - Invalid message identifier");
                }
            }

            // Reads in Save's order; gameNoOffset comes before count, and reversing them would
            // swap the two values without any error.
            Serializer.LoadMessage(stream, header);
            gameNoOffset = Serializer.LoadInt(stream);
            count = Serializer.LoadInt(stream);
        }

        /// <summary>
        /// Set before GetLength, Save or Load, because all three read it.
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
