/*
 * Converts a request made of a header and two UTF-8 strings, idpCode and idpChannelId, to bytes
 * and back. The layout is an optional four-byte identifier, then the header, then the two strings
 * in that order. GetLength, Save and Load all follow this layout. Because string sizes depend on
 * their content, the length has to be computed after both strings are set.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR.Translator;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetGameNoListByIdpChannelId : IMessage
    {
        /// <summary>
        /// Save writes this first in network byte order, and Load requires it to match when the
        /// flag is clear.
        /// </summary>
        public const int nMsgID = 77059914;
        bool bSubMessageFlag;

        public ReqHeader header = new ReqHeader();
        /// <summary>
        /// Both strings stay null until they are assigned or filled by Load.
        /// </summary>
        public string idpCode;
        public string idpChannelId;

        public ReqGetGameNoListByIdpChannelId()
        {
            bSubMessageFlag = false;
        }
        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetGameNoListByIdpChannelId";
        }

        /// <summary>
        /// Unlike the integer-only requests, the result here changes with the text, so a length
        /// taken before idpCode or idpChannelId is changed no longer describes what Save will
        /// write.
        /// </summary>
        public override int GetLength()
        {
            int nMsgLength = 0;

            if(!bSubMessageFlag)
            {
                nMsgLength += Serializer.GetIntLength(nMsgID);
            }

            nMsgLength += Serializer.GetMessageLength(header);
            // The encoding name passed here must match the one used in Save and Load, or the
            // counted, written and read byte counts can differ for non-ASCII text.
            nMsgLength += Serializer.GetStringLength(idpCode, "utf-8");
            nMsgLength += Serializer.GetStringLength(idpChannelId, "utf-8");

            return nMsgLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
            {
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }

            Serializer.SaveMessage(stream, header);
            // idpCode goes before idpChannelId; Load reads them in the same order, so swapping
            // either pair exchanges the two values.
            Serializer.SaveString(stream, idpCode, "utf-8");
            Serializer.SaveString(stream, idpChannelId, "utf-8");
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int nMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // A mismatch throws before the header or strings are read, leaving the previous
                // values in place.
                if (nMsgID != ReqGetGameNoListByIdpChannelId.nMsgID)
                {
                    throw new XDRException("ReqGetGameNoListByIdpChannelId.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);
            // Each call consumes exactly the bytes one SaveString call produced, which is why the
            // two reads must follow Save's order.
            idpCode = Serializer.LoadString(stream, "utf-8");
            idpChannelId = Serializer.LoadString(stream, "utf-8");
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
