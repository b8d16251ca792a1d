/*
 * Holds a header and a list of member numbers and turns them into bytes and back. The layout is
 * the optional identifier, the header, a 4-byte count, then each member number through the
 * serializer's long routine. The three serialization methods must stay in step, since Load reads
 * exactly what Save writes, in the same order.
 */
namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetPhotoUrlList : global::RENRELIA.XDR.IMessage
    {
        /// <summary>
        /// A mismatch in Load raises XDRException with this class's name in the message.
        /// </summary>
        public const int nMsgID = 154287290;

        private
        bool bSubMessageFlag;

        public
        ReqHeader header = new ReqHeader();

        /// <summary>
        /// Duplicates are neither removed nor checked; each entry is written and read as given.
        /// </summary>
        public System.Collections.Generic.List<long> memberNoList = new System.Collections.Generic.List<long>();

        public
        ReqGetPhotoUrlList()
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
            return "ReqGetPhotoUrlList";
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
            // Example: members 10 and 20 add the 4-byte count plus GetLongLength(10) and
            // GetLongLength(20).
            foreach (var listVal in this.memberNoList)
            {
                nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetLongLength(listVal);
            }

            return nMsgLength;
        }

        public override
        void Save(System.IO.BinaryWriter stream)
        {
            // Skipped for sub-messages, matching GetLength and Load.
            if (!this.bSubMessageFlag)
            {
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
            }

            global::RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, this.header);

            // The count is taken at the moment Save runs; changing the list between GetLength and
            // Save makes the computed length stale.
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
                // If the stream ends early, ReadInt32 throws EndOfStreamException before the
                // identifier can be compared.
                int nMessageId = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMessageId != nMsgID)
                {
                    throw new global::RENRELIA.XDR.XDRException("ReqGetPhotoUrlList.Load() - Invalid message identifier");
                }
            }

            global::RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, this.header);

            // Emptied first, then filled with exactly the number of entries read from the stream.
            this.memberNoList.Clear();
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
