/*
 * Carries a request made of a shared request header plus a game number, a member number and an IDP
 * code, and converts it to and from a binary stream. Save writes the fields in a fixed order and
 * Load reads them back in that same order. GetLength adds up the byte size of that same sequence,
 * so all three methods must change together. The private sub-message flag, off by default, decides
 * whether a leading message identifier is part of the encoding.
 */
namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetGameIdpAuthTicket : global::RENRELIA.XDR.IMessage
    {
        /// <summary>
        /// Identifier written first by Save and compared by Load while the sub-message flag is off;
        /// a mismatch makes Load throw XDRException.
        /// </summary>
        public const int nMsgID = 26365114;

        /// <summary>
        /// When true, the identifier is left out of GetLength, Save and Load alike, so the encoding
        /// begins directly with the header.
        /// </summary>
        private
        bool bSubMessageFlag;

        public
        ReqHeader header = new ReqHeader();

        public int gameNo /* LCM[int]  */;
        public long memberNo /* LCM[long]  */;
        public string idpCode /* LCM[string]  */;

        public
        ReqGetGameIdpAuthTicket()
        {
            this.bSubMessageFlag = false;
        }


        public override
        int GetID()
        {
            return nMsgID;
        }

        public override
        string GetName()
        {
            return "ReqGetGameIdpAuthTicket";
        }

        public override
        int GetLength()
        {
            int nMsgLength = 0;
            // Counted only when the identifier will be written; with the flag set, the length is
            // just the header plus the three fields.
            if (!this.bSubMessageFlag)
            {
                nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
            }

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetMessageLength(this.header);

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetIntLength(this.gameNo);

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetLongLength(this.memberNo);

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetStringLength(this.idpCode, "utf-8");

            return nMsgLength;
        }

        public override
        void Save(System.IO.BinaryWriter stream)
        {
            if (!this.bSubMessageFlag)
            {
                // The identifier goes out in network byte order, and Load reverses it with
                // NetworkToHostOrder.
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
            }

            global::RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, this.header);

            global::RENRELIA.XDR.Translator.Serializer.SaveInt(stream, this.gameNo);

            global::RENRELIA.XDR.Translator.Serializer.SaveLong(stream, this.memberNo);

            global::RENRELIA.XDR.Translator.Serializer.SaveString(stream, this.idpCode, "utf-8");
        }

        public override
        void Load(System.IO.BinaryReader stream)
        {
            if (!this.bSubMessageFlag)
            {
                int nMessageId = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMessageId != nMsgID)
                {
                    throw new global::RENRELIA.XDR.XDRException("ReqGetGameIdpAuthTicket.Load() - Invalid message identifier");
                }
            }

            global::RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, this.header);

            this.gameNo = global::RENRELIA.XDR.Translator.Serializer.LoadInt(stream);

            this.memberNo = global::RENRELIA.XDR.Translator.Serializer.LoadLong(stream);

            this.idpCode = global::RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
        }

        public override
        void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override
        bool GetSubMessageFlag()
        {
            return this.bSubMessageFlag;
        }
    }
}
