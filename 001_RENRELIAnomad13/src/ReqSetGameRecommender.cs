/*
 * Encodes a request made of a header, a member number, a game number and a recommender member
 * number. GetLength, Save and Load list the fields in the same order: long, int, long. A leading
 * identifier appears only when the sub-message flag is off.
 */
namespace RENRELIA.nomad_1_3
{
    public sealed class ReqSetGameRecommender : global::RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 14768762;

        private
        bool bSubMessageFlag;

        public
        ReqHeader header = new ReqHeader();

        /// <summary>
        /// The member number and the recommender number are both longs and are told apart only by
        /// position: the first long after the header is memberNo, and the one after gameNo is
        /// recommenderMemberNo.
        /// </summary>
        public long memberNo /* LCM[long]  */;
        public int gameNo /* LCM[int]  */;
        public long recommenderMemberNo /* LCM[long]  */;

        public
        ReqSetGameRecommender()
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
            return "ReqSetGameRecommender";
        }

        public override
        int GetLength()
        {
            int nMsgLength = 0;
            if (!this.bSubMessageFlag)
            {
                nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
            }

            // Apart from the header, each term is a numeric field, summed in the order that Save
            // writes them.
            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetMessageLength(this.header);

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetLongLength(this.memberNo);

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetIntLength(this.gameNo);

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetLongLength(this.recommenderMemberNo);

            return nMsgLength;
        }

        public override
        void Save(System.IO.BinaryWriter stream)
        {
            if (!this.bSubMessageFlag)
            {
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
            }

            // The header is written before any field, both with and without the identifier.
            global::RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, this.header);

            global::RENRELIA.XDR.Translator.Serializer.SaveLong(stream, this.memberNo);

            global::RENRELIA.XDR.Translator.Serializer.SaveInt(stream, this.gameNo);

            global::RENRELIA.XDR.Translator.Serializer.SaveLong(stream, this.recommenderMemberNo);
        }

        public override
        void Load(System.IO.BinaryReader stream)
        {
            if (!this.bSubMessageFlag)
            {
                int nMessageId = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // A wrong identifier stops Load before the header and fields are touched.
                if (nMessageId != nMsgID)
                {
                    throw new global::RENRELIA.XDR.XDRException("ReqSetGameRecommender.Load() - Invalid message identifier");
                }
            }

            global::RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, this.header);

            // The read order long, int, long must match Save; reading gameNo first would misplace
            // bytes.
            this.memberNo = global::RENRELIA.XDR.Translator.Serializer.LoadLong(stream);

            this.gameNo = global::RENRELIA.XDR.Translator.Serializer.LoadInt(stream);

            this.recommenderMemberNo = global::RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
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
