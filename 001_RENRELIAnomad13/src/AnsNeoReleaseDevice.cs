/*
 * Encodes and decodes a server answer that holds only a header and a return message string. Its
 * layout matches AnsNeoLogout and AnsNeoWithdrawAccount, so the message ID written first is what
 * tells it apart from them. GetLength, Save and Load all skip that ID when the sub-message flag is
 * set.
 */
namespace RENRELIA.nomad_1_3
{
    // 서버 메세지 정의. 자동 생성
    public sealed class AnsNeoReleaseDevice : RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 127093786;        // 서버 메세지 일련번호
        /// <summary>
        /// The flag is private and is reached only through the SetSubMessageFlag and
        /// GetSubMessageFlag overrides.
        /// </summary>
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public string returnMessage;

        public AnsNeoReleaseDevice()
        {
            bSubMessageFlag = false;
        }
        public override int GetID()
        {
            return nMsgID;
        }
        public override string GetName()
        {
            return "AnsNeoReleaseDevice";
        }
        public override int GetLength()
        {
            // The result is the byte count for the current field values, so it has to be taken
            // after those fields are set.
            int nLength = 0;
            if (bSubMessageFlag == false)
            {
                nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
            }
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(returnMessage, "utf-8");
            return nLength;
        }
        public override void Save(System.IO.BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
            {
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
            }
            RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, returnMessage, "utf-8");
        }
        public override void Load(System.IO.BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int msgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // A stream carrying AnsNeoLogout or AnsNeoWithdrawAccount would otherwise parse
                // without error here, so this comparison is what stops it.
                if (msgID != nMsgID) throw new RENRELIA.XDR.XDRException("AnsNeoReleaseDevice.Load() - Invalid message identifier");
            }
            RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
            returnMessage = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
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
