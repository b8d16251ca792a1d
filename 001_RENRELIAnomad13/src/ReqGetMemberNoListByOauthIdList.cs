/*
 * Converts between objects and bytes for a request with a header, a service domain string, an
 * OAuth provider string, a game number and a list of OAuth ID strings. The two strings come before
 * the game number, unlike in the IDP list requests, and GetLength, Save and Load all rely on that
 * order. The list is sent as a count followed by its entries. The identifier leads only when the
 * sub-message flag is off, and Load throws XDRException when it does not match.
 */
namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetMemberNoListByOauthIdList : global::RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 125032874;

        private
        bool bSubMessageFlag;

        public
        ReqHeader header = new ReqHeader();

        /// <summary>
        /// Both strings are null until a caller or Load assigns them; they are sized and written
        /// with utf-8.
        /// </summary>
        public string serviceDomain /* LCM[string]  */;
        public string oauthProvider /* LCM[string]  */;
        /// <summary>
        /// Defaults to 0 if never set, and that value is written as is.
        /// </summary>
        public int gameNo /* LCM[int]  */;
        public System.Collections.Generic.List<string> oauthIdList = new System.Collections.Generic.List<string>();

        public
        ReqGetMemberNoListByOauthIdList()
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
            return "ReqGetMemberNoListByOauthIdList";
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

            // Summed in the same order that Save writes: domain, provider, game number, then the
            // list.
            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetStringLength(this.serviceDomain, "utf-8");

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetStringLength(this.oauthProvider, "utf-8");

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetIntLength(this.gameNo);

            // oauthIdList
            nMsgLength += sizeof(int);
            // Example: two IDs cost the 4 bytes of count added above plus their two utf-8 string
            // lengths.
            foreach (var listVal in this.oauthIdList)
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

            global::RENRELIA.XDR.Translator.Serializer.SaveString(stream, this.serviceDomain, "utf-8");

            global::RENRELIA.XDR.Translator.Serializer.SaveString(stream, this.oauthProvider, "utf-8");

            global::RENRELIA.XDR.Translator.Serializer.SaveInt(stream, this.gameNo);

            // The count is written after the game number and Load reads it at the same point, so
            // inserting a field before it needs matching edits in all three methods.
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(this.oauthIdList.Count));
            foreach (var listVal in this.oauthIdList)
            {
                global::RENRELIA.XDR.Translator.Serializer.SaveString(stream, listVal, "utf-8");
            }
        }

        public override
        void Load(System.IO.BinaryReader stream)
        {
            // With the flag set no identifier is expected, and the stream must begin at the
            // header.
            if (!this.bSubMessageFlag)
            {
                int nMessageId = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMessageId != nMsgID)
                {
                    throw new global::RENRELIA.XDR.XDRException("ReqGetMemberNoListByOauthIdList.Load() - Invalid message identifier");
                }
            }

            global::RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, this.header);

            this.serviceDomain = global::RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

            this.oauthProvider = global::RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

            this.gameNo = global::RENRELIA.XDR.Translator.Serializer.LoadInt(stream);

            // Cleared before reading so a reused object does not keep old IDs; a zero or negative
            // count produces an empty list.
            this.oauthIdList.Clear();
            int oauthIdListCnt = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (int oauthIdListIdx = 0; oauthIdListIdx < oauthIdListCnt; oauthIdListIdx++)
            {
                string oauthIdListVal;
                oauthIdListVal = global::RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
                this.oauthIdList.Add(oauthIdListVal);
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
