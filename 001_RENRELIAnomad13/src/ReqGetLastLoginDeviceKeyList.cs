/*
 * Encodes and decodes a request that carries a header and a variable-length list of member
 * numbers. The list travels as a count followed by each value. GetLength, Save and Load all follow
 * that header, then count, then values layout. A leading identifier is written and checked only
 * while the sub-message flag is off.
 */
namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetLastLoginDeviceKeyList : global::RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 258773370;

        private
        bool bSubMessageFlag;

        public
        ReqHeader header = new ReqHeader();

        /// <summary>
        /// Initialized empty so Save and GetLength work without setup; an empty list still costs
        /// the count prefix.
        /// </summary>
        public System.Collections.Generic.List<long> memberNoList = new System.Collections.Generic.List<long>();

        public
        ReqGetLastLoginDeviceKeyList()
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
            return "ReqGetLastLoginDeviceKeyList";
        }

        public override
        int GetLength()
        {
            int nMsgLength = 0;
            if (!this.bSubMessageFlag)
            {
                nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
            }

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetMessageLength(this.header);

            // memberNoList
            nMsgLength += sizeof(int);
            // Added to the sizeof(int), 4 bytes, already counted for the count prefix; for
            // example, three members give 4 plus three GetLongLength values, plus the header and
            // the optional identifier.
            foreach (var listVal in this.memberNoList)
            {
                nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetLongLength(listVal);
            }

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

            // The count is written through the writer in network byte order, not through the
            // serializer, and Load reads it the same way.
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(this.memberNoList.Count));
            foreach (var listVal in this.memberNoList)
            {
                global::RENRELIA.XDR.Translator.Serializer.SaveLong(stream, listVal);
            }
        }

        public override
        void Load(System.IO.BinaryReader stream)
        {
            if (!this.bSubMessageFlag)
            {
                int nMessageId = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMessageId != nMsgID)
                {
                    throw new global::RENRELIA.XDR.XDRException("ReqGetLastLoginDeviceKeyList.Load() - Invalid message identifier");
                }
            }

            global::RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, this.header);

            // Cleared first so that loading into a reused object replaces the list instead of
            // appending to the old entries.
            this.memberNoList.Clear();
            int memberNoListCnt = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            // A count of zero or a negative count read from the stream leaves the list empty,
            // since the loop body never runs.
            for (int memberNoListIdx = 0; memberNoListIdx < memberNoListCnt; memberNoListIdx++)
            {
                long memberNoListVal;
                memberNoListVal = global::RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
                this.memberNoList.Add(memberNoListVal);
            }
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
