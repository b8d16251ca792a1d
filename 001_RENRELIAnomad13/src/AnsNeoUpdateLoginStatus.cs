/*
 * Turns a server answer with a header, a NeoLoginAnsMemberData block and two strings into bytes
 * and back again. Its fields line up with AnsNeoCheckLoginStatus, so its own message ID is what
 * Load uses to reject other message types. Save writes that ID in network order ahead of the
 * fields unless the sub-message flag is set.
 */
namespace RENRELIA.nomad_1_3
{
    // 서버 메세지 정의. 자동 생성
    public sealed class AnsNeoUpdateLoginStatus : RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 10363370;        // 서버 메세지 일련번호
        private bool bSubMessageFlag;
        /// <summary>
        /// Created at construction, so Load, which fills these objects instead of assigning them,
        /// always has objects to fill.
        /// </summary>
        public AnsHeader header = new AnsHeader();
        public NeoLoginAnsMemberData memberData = new NeoLoginAnsMemberData();
        public string returnMessage;
        public string reserved;

        public AnsNeoUpdateLoginStatus()
        {
            bSubMessageFlag = false;
        }
        public override int GetID()
        {
            return nMsgID;
        }
        public override string GetName()
        {
            return "AnsNeoUpdateLoginStatus";
        }
        public override int GetLength()
        {
            int nLength = 0;
            if (bSubMessageFlag == false)
            {
                nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
            }
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
            // The size of memberData comes from its own encoding through GetMessageLength and is
            // added after the header's size.
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(memberData);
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
            // memberData is written right after the header and before the strings, in the order
            // Load expects.
            RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, memberData);
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, returnMessage, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, reserved, "utf-8");
        }
        public override void Load(System.IO.BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                // This converts the network-order ID back to host order; without it, a
                // little-endian host would compare byte-swapped values and reject every valid
                // message.
                int msgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (msgID != nMsgID) throw new RENRELIA.XDR.XDRException("AnsNeoUpdateLoginStatus.Load() - Invalid message identifier");
            }
            RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
            RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, memberData);
            returnMessage = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            // reserved is the last field; a field added after it must also be added at the same
            // position in Save and GetLength.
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
