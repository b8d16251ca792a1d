/*
 * Converts a paged request made of a header, osNo, a UTF-8 marketCode, offset and count to bytes
 * and back. The byte layout is an optional four-byte identifier, then the header, osNo,
 * marketCode, offset and count. GetLength, Save and Load follow this layout in the same order. The
 * sub-message flag governs the identifier in all three together.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR.Translator;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetSvcGameClient2List : IMessage
    {
        /// <summary>
        /// Load accepts a stream only if its first four bytes, converted from network order, equal
        /// this value, unless the flag is set.
        /// </summary>
        public const int nMsgID = 107035706;
        bool bSubMessageFlag;

        public ReqHeader header = new ReqHeader();
        public int osNo;
        /// <summary>
        /// Null until assigned or loaded; its size in bytes depends on its text under UTF-8.
        /// </summary>
        public string marketCode;
        public int offset;
        public int count;

        public ReqGetSvcGameClient2List()
        {
            bSubMessageFlag = false;
        }
        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetSvcGameClient2List";
        }

        /// <summary>
        /// The result matches Save's output only while marketCode is unchanged, because the
        /// string's size is computed from its current value.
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
            // Uses the same encoding name as Save and Load; a different name in one place could
            // make the count disagree with the bytes for non-ASCII text.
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
            // The string sits between two integers, so where offset and count start in the bytes
            // depends on marketCode's encoded length.
            Serializer.SaveString(stream, marketCode, "utf-8");
            Serializer.SaveInt(stream, offset);
            Serializer.SaveInt(stream, count);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int nMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMsgID != ReqGetSvcGameClient2List.nMsgID)
                {
                    // No field has been read yet at this point, so the object keeps its earlier
                    // values after a wrong identifier.
                    throw new XDRException("ReqGetSvcGameClient2List.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);
            osNo = Serializer.LoadInt(stream);
            // Read right after osNo, as Save wrote it; reading it later would turn string bytes
            // into integer values.
            marketCode = Serializer.LoadString(stream, "utf-8");
            offset = Serializer.LoadInt(stream);
            count = Serializer.LoadInt(stream);
        }

        /// <summary>
        /// Set before serializing, because GetLength, Save and Load all consult it.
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
