/*
 * Encodes and decodes a server answer that pairs a header and a NeoLoginAnsMemberData block with a
 * token and two more strings. The two nested objects go through the Serializer message helpers,
 * and the three strings follow them as UTF-8. GetLength totals the same pieces that Save writes.
 * Load reads them back in that order, after checking the message ID when the sub-message flag is
 * clear.
 */
namespace RENRELIA.nomad_1_3
{
    // 서버 메세지 정의. 자동 생성
    public sealed class AnsNeoGuestLogin : RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 48000970;        // 서버 메세지 일련번호
        private bool bSubMessageFlag;
        /// <summary>
        /// Both nested objects are created when the instance is built, and Load fills these
        /// instances instead of replacing them.
        /// </summary>
        public AnsHeader header = new AnsHeader();
        public NeoLoginAnsMemberData memberData = new NeoLoginAnsMemberData();
        public string token;
        public string returnMessage;
        public string reserved;

        public AnsNeoGuestLogin()
        {
            bSubMessageFlag = false;
        }
        public override int GetID()
        {
            return nMsgID;
        }
        public override string GetName()
        {
            return "AnsNeoGuestLogin";
        }
        public override int GetLength()
        {
            int nLength = 0;
            if (bSubMessageFlag == false)
            {
                nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
            }
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(memberData);
            // token is counted after memberData, which matches its position in Save and Load.
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(token, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(returnMessage, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(reserved, "utf-8");
            return nLength;
        }
        public override void Save(System.IO.BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
            {
                // Network byte order puts the ID's most significant byte first on the wire when
                // the host is little-endian.
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
            }
            RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
            RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, memberData);
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, token, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, returnMessage, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, reserved, "utf-8");
        }
        public override void Load(System.IO.BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int msgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // A mismatch throws before header or memberData are read, so their earlier
                // contents stay as they were.
                if (msgID != nMsgID) throw new RENRELIA.XDR.XDRException("AnsNeoGuestLogin.Load() - Invalid message identifier");
            }
            RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
            RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, memberData);
            // Strings are decoded with the same UTF-8 name Save used; a different encoding here
            // would misread non-ASCII text.
            token = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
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
