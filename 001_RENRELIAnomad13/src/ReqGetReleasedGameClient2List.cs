/*
 * Converts a paged listing request made of a header, osNo, a UTF-8 marketCode, offset and count to
 * bytes and back. The layout is an optional four-byte identifier, then these fields in that order.
 * GetLength, Save and Load each follow this layout, so a field added or moved in one method must
 * be changed in all three. The sub-message flag controls the identifier in every method together.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR.Translator;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetReleasedGameClient2List : IMessage
    {
        /// <summary>
        /// Save writes this value big-endian, and Load throws XDRException if the stream starts
        /// with anything else while the flag is clear.
        /// </summary>
        public const int nMsgID = 211004842;
        bool bSubMessageFlag;

        public ReqHeader header = new ReqHeader();
        public int osNo;
        /// <summary>
        /// Null until set or loaded; since its encoded size varies with content, it is the one
        /// field whose size is not fixed by its type.
        /// </summary>
        public string marketCode;
        public int offset;
        public int count;

        public ReqGetReleasedGameClient2List()
        {
            bSubMessageFlag = false;
        }
        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetReleasedGameClient2List";
        }

        /// <summary>
        /// The sum follows Save's sequence part by part; changing marketCode after calling this
        /// makes the result stale.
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
            // Must use the same encoding name as Save and Load, or the counted bytes and the
            // written bytes can disagree for non-ASCII text.
            nMsgLength += Serializer.GetStringLength(marketCode, "utf-8");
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
            Serializer.SaveInt(stream, osNo);
            // marketCode sits between osNo and offset in the byte layout, so the integers after it
            // start at a position that depends on the string.
            Serializer.SaveString(stream, marketCode, "utf-8");
            Serializer.SaveInt(stream, offset);
            Serializer.SaveInt(stream, count);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int nMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMsgID != ReqGetReleasedGameClient2List.nMsgID)
                {
                    // Raised before any field is read, so the object keeps its prior values when
                    // the identifier is wrong.
                    throw new XDRException("ReqGetReleasedGameClient2List.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);
            osNo = Serializer.LoadInt(stream);
            // Read at the same point Save wrote it; reading offset before it would misread the
            // string bytes as integers.
            marketCode = Serializer.LoadString(stream, "utf-8");
            offset = Serializer.LoadInt(stream);
            count = Serializer.LoadInt(stream);
        }

        /// <summary>
        /// Flip this before GetLength, Save or Load, not between a write and the read that must
        /// match it.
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
