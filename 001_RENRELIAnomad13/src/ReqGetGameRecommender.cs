/*
 * Holds a request with a header, member number, game number, registration type and an offset and
 * count pair, and turns it into bytes and back. GetLength, Save and Load walk the same six items
 * in the same order, which is the wire layout. Reordering one method without the others
 * desynchronizes the reader. When the sub-message flag is off, a fixed identifier leads the bytes
 * and Load rejects any other value with an XDRException.
 */
namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetGameRecommender : global::RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 57409290;

        private
        bool bSubMessageFlag;

        public
        ReqHeader header = new ReqHeader();

        public long memberNo /* LCM[long]  */;
        public int gameNo /* LCM[int]  */;
        /// <summary>
        /// Signed byte, so only -128 to 127 fit; it is sized, saved and loaded with the SByte
        /// serializer calls.
        /// </summary>
        public sbyte registrationType /* LCM[byte]  */;
        /// <summary>
        /// Saved and loaded as plain integers; no range check is made here, so the object accepts
        /// any values, including negatives.
        /// </summary>
        public int offset /* LCM[int]  */;
        public int count /* LCM[int]  */;

        public
        ReqGetGameRecommender()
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
            return "ReqGetGameRecommender";
        }

        public override
        int GetLength()
        {
            int nMsgLength = 0;
            // Example: with the flag off, the total is GetIntLength(nMsgID) plus the header and
            // the five fields; with it on, that first term drops out.
            if (!this.bSubMessageFlag)
            {
                nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
            }

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetMessageLength(this.header);

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetLongLength(this.memberNo);

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetIntLength(this.gameNo);

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetSByteLength(this.registrationType);

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetIntLength(this.offset);

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetIntLength(this.count);

            return nMsgLength;
        }

        public override
        void Save(System.IO.BinaryWriter stream)
        {
            // Skipped for sub-messages so the header is the first thing written, matching the
            // check in Load.
            if (!this.bSubMessageFlag)
            {
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
            }

            global::RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, this.header);

            global::RENRELIA.XDR.Translator.Serializer.SaveLong(stream, this.memberNo);

            global::RENRELIA.XDR.Translator.Serializer.SaveInt(stream, this.gameNo);

            global::RENRELIA.XDR.Translator.Serializer.SaveSByte(stream, this.registrationType);

            global::RENRELIA.XDR.Translator.Serializer.SaveInt(stream, this.offset);

            global::RENRELIA.XDR.Translator.Serializer.SaveInt(stream, this.count);
        }

        public override
        void Load(System.IO.BinaryReader stream)
        {
            if (!this.bSubMessageFlag)
            {
                // Read as an integer in network byte order and converted to host order before the
                // comparison.
                int nMessageId = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMessageId != nMsgID)
                {
                    throw new global::RENRELIA.XDR.XDRException("ReqGetGameRecommender.Load() - Invalid message identifier");
                }
            }

            global::RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, this.header);

            this.memberNo = global::RENRELIA.XDR.Translator.Serializer.LoadLong(stream);

            this.gameNo = global::RENRELIA.XDR.Translator.Serializer.LoadInt(stream);

            this.registrationType = global::RENRELIA.XDR.Translator.Serializer.LoadSByte(stream);

            this.offset = global::RENRELIA.XDR.Translator.Serializer.LoadInt(stream);

            this.count = global::RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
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
