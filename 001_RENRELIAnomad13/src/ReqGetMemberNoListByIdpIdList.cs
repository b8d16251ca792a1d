/*
 * Packs a header, game number, IDP code and a list of IDP ID strings into a binary stream and
 * reads them back. Its field layout matches ReqGetMemberNoListByGameIdpIdList field for field;
 * only nMsgID and the name differ. The identifier check in Load is therefore what tells the two
 * apart. GetLength, Save and Load must keep the same sequence, and strings are handled with utf-8.
 */
namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetMemberNoListByIdpIdList : global::RENRELIA.XDR.IMessage
    {
        /// <summary>
        /// This is the only value that tells this layout apart on the wire from the other request
        /// with identical fields; when the sub-message flag is set it is not written, so nothing in
        /// the bytes distinguishes them.
        /// </summary>
        public const int nMsgID = 222375354;

        private
        bool bSubMessageFlag;

        public
        ReqHeader header = new ReqHeader();

        public int gameNo /* LCM[int]  */;
        public string idpCode /* LCM[string]  */;
        /// <summary>
        /// Starts empty, so a fresh object saves a count of zero and no entries.
        /// </summary>
        public System.Collections.Generic.List<string> idpIdList = new System.Collections.Generic.List<string>();

        public
        ReqGetMemberNoListByIdpIdList()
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
            return "ReqGetMemberNoListByIdpIdList";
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

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetIntLength(this.gameNo);

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetStringLength(this.idpCode, "utf-8");

            // idpIdList
            nMsgLength += sizeof(int);
            // Example: entries "a" and "bc" add 4 for the count plus the GetStringLength of each
            // under utf-8.
            foreach (var listVal in this.idpIdList)
            {
                nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetStringLength(listVal, "utf-8");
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

            global::RENRELIA.XDR.Translator.Serializer.SaveInt(stream, this.gameNo);

            global::RENRELIA.XDR.Translator.Serializer.SaveString(stream, this.idpCode, "utf-8");

            // The count is written directly with HostToNetworkOrder, the same conversion that Load
            // undoes with NetworkToHostOrder.
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(this.idpIdList.Count));
            foreach (var listVal in this.idpIdList)
            {
                global::RENRELIA.XDR.Translator.Serializer.SaveString(stream, listVal, "utf-8");
            }
        }

        public override
        void Load(System.IO.BinaryReader stream)
        {
            // Sub-messages skip this read, so the header is read from the current stream position.
            if (!this.bSubMessageFlag)
            {
                int nMessageId = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMessageId != nMsgID)
                {
                    throw new global::RENRELIA.XDR.XDRException("ReqGetMemberNoListByIdpIdList.Load() - Invalid message identifier");
                }
            }

            global::RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, this.header);

            this.gameNo = global::RENRELIA.XDR.Translator.Serializer.LoadInt(stream);

            this.idpCode = global::RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

            // Reset so the loaded list holds only what this stream contains.
            this.idpIdList.Clear();
            int idpIdListCnt = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (int idpIdListIdx = 0; idpIdListIdx < idpIdListCnt; idpIdListIdx++)
            {
                string idpIdListVal;
                idpIdListVal = global::RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
                this.idpIdList.Add(idpIdListVal);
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
