/*
 * Holds a server answer made of a header, a member-data block and two strings, and turns it into
 * bytes or reads it back from them. Save writes the fields in a fixed order, Load reads them back
 * in that same order, and GetLength adds up the size of each piece so that its total matches what
 * Save writes. The private sub-message flag, set through SetSubMessageFlag, decides in all three
 * methods whether the leading message ID is counted, written and checked, so the writer and the
 * reader must agree on its value.
 */
namespace RENRELIA.nomad_1_3
{
    // 서버 메세지 정의. 자동 생성
    public sealed class AnsNeoCheckLoginStatus : RENRELIA.XDR.IMessage
    {
        /// <summary>
        /// When the object is sent on its own, this ID goes out as the first four bytes, and Load
        /// rejects a stream whose first four bytes hold a different value.
        /// </summary>
        public const int nMsgID = 212799034;        // 서버 메세지 일련번호
        /// <summary>
        /// False means standalone, so the ID is included; when true, GetLength, Save and Load all
        /// leave the ID out.
        /// </summary>
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public NeoLoginAnsMemberData memberData = new NeoLoginAnsMemberData();
        public string returnMessage;
        public string reserved;

        public AnsNeoCheckLoginStatus()
        {
            bSubMessageFlag = false;
        }
        public override int GetID()
        {
            return nMsgID;
        }
        public override string GetName()
        {
            return "AnsNeoCheckLoginStatus";
        }
        public override int GetLength()
        {
            int nLength = 0;
            // This test must match the one in Save, or the count would disagree with the bytes
            // Save actually writes.
            if (bSubMessageFlag == false)
            {
                nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
            }
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(memberData);
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(returnMessage, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(reserved, "utf-8");
            return nLength;
        }
        public override void Save(System.IO.BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
            {
                // On a little-endian host, HostToNetworkOrder flips the bytes, so BinaryWriter's
                // little-endian write puts the most significant byte first: 0x01020304 goes out as
                // 01 02 03 04.
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
            }
            RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
            RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, memberData);
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, returnMessage, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, reserved, "utf-8");
        }
        public override void Load(System.IO.BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                // ReadInt32 takes four bytes before the comparison, so on a mismatch the stream
                // has already moved past the ID when XDRException is thrown.
                int msgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (msgID != nMsgID) throw new RENRELIA.XDR.XDRException("AnsNeoCheckLoginStatus.Load() - Invalid message identifier");
            }
            // Fields are read in Save's order; header is passed in rather than assigned, so the
            // instance made by the field initializer is reused.
            RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
            RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, memberData);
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
