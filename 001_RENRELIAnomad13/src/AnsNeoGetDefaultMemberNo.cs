/*
 * Carries a server answer made of a header, a 64-bit member number, a nickname, a mapping flag and
 * two strings, and converts it to and from bytes. GetLength, Save and Load each walk the same six
 * fields in the same order; the long and the boolean go through their own Serializer helpers, not
 * the nested-message helpers. Unless the sub-message flag is set, each method first handles the
 * message ID: GetLength counts it, Save writes it in network order, and Load reads it and compares
 * it.
 */
namespace RENRELIA.nomad_1_3
{
    // 서버 메세지 정의. 자동 생성
    public sealed class AnsNeoGetDefaultMemberNo : RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 170629082;        // 서버 메세지 일련번호
        /// <summary>
        /// The constructor leaves this false; setting it drops the ID from all three encoding
        /// methods.
        /// </summary>
        private bool bSubMessageFlag;

        public AnsHeader header = new AnsHeader();
        public long defaultMemberNo;
        public string defaultNickname;
        public bool isMapping;
        public string returnMessage;
        public string reserved;

        public AnsNeoGetDefaultMemberNo()
        {
            bSubMessageFlag = false;
        }
        public override int GetID()
        {
            return nMsgID;
        }
        public override string GetName()
        {
            return "AnsNeoGetDefaultMemberNo";
        }
        public override int GetLength()
        {
            int nLength = 0;
            if (bSubMessageFlag == false)
            {
                nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
            }
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
            // Each GetXLength call pairs with the SaveX call at the same position in Save, so a
            // new field has to be added to all three methods at the same place.
            nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength(defaultMemberNo);
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(defaultNickname, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetBooleanLength(isMapping);
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(returnMessage, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(reserved, "utf-8");
            return nLength;
        }
        public override void Save(System.IO.BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
            {
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
            }
            RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
            // defaultMemberNo comes straight after the header and before the strings, so a reader
            // must take the long before the nickname.
            RENRELIA.XDR.Translator.Serializer.SaveLong(stream, defaultMemberNo);
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, defaultNickname, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveBoolean(stream, isMapping);
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, returnMessage, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, reserved, "utf-8");
        }
        public override void Load(System.IO.BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int msgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // The ID is checked before any field is touched, so a stream holding another
                // message type fails here instead of filling fields with misread bytes.
                if (msgID != nMsgID) throw new RENRELIA.XDR.XDRException("AnsNeoGetDefaultMemberNo.Load() - Invalid message identifier");
            }
            RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
            defaultMemberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
            defaultNickname = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            // isMapping sits between the nickname and returnMessage, and its width is fixed by the
            // LoadBoolean/SaveBoolean pair.
            isMapping = RENRELIA.XDR.Translator.Serializer.LoadBoolean(stream);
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
