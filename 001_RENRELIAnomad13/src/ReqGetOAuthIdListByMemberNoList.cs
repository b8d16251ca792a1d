/*
 * Reads and writes a request made of a header and a list of member numbers. The list is
 * length-prefixed: a 4-byte count in network order, then one serializer long per member. Save,
 * Load and GetLength walk the header, the count and the values in that order. A leading identifier
 * is included only when the sub-message flag is off.
 */
namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetOAuthIdListByMemberNoList : global::RENRELIA.XDR.IMessage
    {
        /// <summary>
        /// Checked by Load against the first integer read; this value is what separates this
        /// request from the others that carry only a member number list.
        /// </summary>
        public const int nMsgID = 21560218;

        private
        bool bSubMessageFlag;

        public
        ReqHeader header = new ReqHeader();

        /// <summary>
        /// Load clears and refills this same list object rather than assigning a new one, so a
        /// reference taken before Load sees the loaded values.
        /// </summary>
        public System.Collections.Generic.List<long> memberNoList = new System.Collections.Generic.List<long>();

        public
        ReqGetOAuthIdListByMemberNoList()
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
            return "ReqGetOAuthIdListByMemberNoList";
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
            // The count prefix is counted with sizeof(int) and Save writes it as an int, so both
            // are 4 bytes; an empty list still adds 4.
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
                    throw new global::RENRELIA.XDR.XDRException("ReqGetOAuthIdListByMemberNoList.Load() - Invalid message identifier");
                }
            }

            global::RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, this.header);

            this.memberNoList.Clear();
            // The count is converted from network order before the loop; any value below 1 leaves
            // the list empty.
            int memberNoListCnt = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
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
