/*
 * Carries a server answer with a header, a NeoLoginAnsMemberData block and four UTF-8 strings, two
 * of them tokens, and moves it to and from a byte stream. The nested objects come first, then
 * token, oAuthAccessToken, returnMessage and reserved, and GetLength, Save and Load all share that
 * sequence. When the sub-message flag is clear, a message ID in network order leads the bytes, and
 * Load refuses input whose ID differs.
 */
namespace RENRELIA.nomad_1_3
{
    // 서버 메세지 정의. 자동 생성
    public sealed class AnsNeoMappingByOAuth : RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 56710138;        // 서버 메세지 일련번호
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public NeoLoginAnsMemberData memberData = new NeoLoginAnsMemberData();
        /// <summary>
        /// token and oAuthAccessToken are both plain strings on the wire, and only their position
        /// tells them apart, so their order in Save and Load must not be swapped.
        /// </summary>
        public string token;
        public string oAuthAccessToken;
        public string returnMessage;
        public string reserved;

        public AnsNeoMappingByOAuth()
        {
            bSubMessageFlag = false;
        }
        public override int GetID()
        {
            return nMsgID;
        }
        public override string GetName()
        {
            return "AnsNeoMappingByOAuth";
        }
        /// <summary>
        /// Adds up the size of each piece Save writes; a field added to Save without a matching
        /// term here makes the count too small.
        /// </summary>
        public override int GetLength()
        {
            int nLength = 0;
            if (bSubMessageFlag == false)
            {
                nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
            }
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(memberData);
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(token, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(oAuthAccessToken, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(returnMessage, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(reserved, "utf-8");
            return nLength;
        }
        public override void Save(System.IO.BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
            {
                // With the flag clear, the ID takes the first four bytes, and HostToNetworkOrder
                // makes its high byte come first on a little-endian host.
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
            }
            RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
            RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, memberData);
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, token, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, oAuthAccessToken, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, returnMessage, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, reserved, "utf-8");
        }
        public override void Load(System.IO.BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int msgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // The exception message names this class, which shows which decoder met the wrong
                // ID.
                if (msgID != nMsgID) throw new RENRELIA.XDR.XDRException("AnsNeoMappingByOAuth.Load() - Invalid message identifier");
            }
            RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
            RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, memberData);
            token = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            // oAuthAccessToken is read between token and returnMessage, the same slot that Save
            // gives it.
            oAuthAccessToken = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            returnMessage = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            reserved = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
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
