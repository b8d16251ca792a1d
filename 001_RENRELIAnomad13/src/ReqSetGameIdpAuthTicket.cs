/*
 * Serializes a request that carries a header, a game number, a member number and three strings: an
 * IDP code, an IDP ID and an IDP auth ticket. Save writes them in declaration order and Load
 * assigns them back in that order. GetLength totals their encoded sizes, so the three methods
 * define the wire layout together. The leading identifier is present and verified only when the
 * sub-message flag is off.
 */
namespace RENRELIA.nomad_1_3
{
    public sealed class ReqSetGameIdpAuthTicket : global::RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 45006730;

        private
        bool bSubMessageFlag;

        public
        ReqHeader header = new ReqHeader();

        /// <summary>
        /// The game number precedes the member number here, the reverse of the profile and
        /// recommender requests, so their layouts cannot be shared.
        /// </summary>
        public int gameNo /* LCM[int]  */;
        public long memberNo /* LCM[long]  */;
        /// <summary>
        /// All three strings start as null and are each encoded with utf-8; their sizes come from
        /// GetStringLength, so the length varies with content.
        /// </summary>
        public string idpCode /* LCM[string]  */;
        public string idpId /* LCM[string]  */;
        public string idpAuthTicket /* LCM[string]  */;

        public
        ReqSetGameIdpAuthTicket()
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
            return "ReqSetGameIdpAuthTicket";
        }

        public override
        int GetLength()
        {
            int nMsgLength = 0;
            // Example: with the flag off, the sum has seven terms: identifier, header, gameNo,
            // memberNo and the three strings; setting the flag drops the first.
            if (!this.bSubMessageFlag)
            {
                nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
            }

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetMessageLength(this.header);

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetIntLength(this.gameNo);

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetLongLength(this.memberNo);

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetStringLength(this.idpCode, "utf-8");

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetStringLength(this.idpId, "utf-8");

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetStringLength(this.idpAuthTicket, "utf-8");

            return nMsgLength;
        }

        public override
        void Save(System.IO.BinaryWriter stream)
        {
            if (!this.bSubMessageFlag)
            {
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
            }

            global::RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, this.header);

            global::RENRELIA.XDR.Translator.Serializer.SaveInt(stream, this.gameNo);

            global::RENRELIA.XDR.Translator.Serializer.SaveLong(stream, this.memberNo);

            // The three strings go out one after another; swapping any two here without doing the
            // same in Load would load values into the wrong fields.
            global::RENRELIA.XDR.Translator.Serializer.SaveString(stream, this.idpCode, "utf-8");

            global::RENRELIA.XDR.Translator.Serializer.SaveString(stream, this.idpId, "utf-8");

            global::RENRELIA.XDR.Translator.Serializer.SaveString(stream, this.idpAuthTicket, "utf-8");
        }

        public override
        void Load(System.IO.BinaryReader stream)
        {
            // The identifier is read in network order and checked before anything else is
            // assigned.
            if (!this.bSubMessageFlag)
            {
                int nMessageId = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMessageId != nMsgID)
                {
                    throw new global::RENRELIA.XDR.XDRException("ReqSetGameIdpAuthTicket.Load() - Invalid message identifier");
                }
            }

            global::RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, this.header);

            this.gameNo = global::RENRELIA.XDR.Translator.Serializer.LoadInt(stream);

            this.memberNo = global::RENRELIA.XDR.Translator.Serializer.LoadLong(stream);

            this.idpCode = global::RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

            this.idpId = global::RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

            this.idpAuthTicket = global::RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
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
