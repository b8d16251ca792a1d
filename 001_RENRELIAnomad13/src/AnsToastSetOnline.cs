/*
 * Encodes and decodes a server answer whose only content is a header. Apart from the optional
 * message ID, GetLength, Save and Load each handle the header alone, through the Serializer
 * message helpers.
 */
namespace RENRELIA.nomad_1_3
{
    // 서버 메세지 정의. 자동 생성
    public sealed class AnsToastSetOnline : RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 154490890;        // 서버 메세지 일련번호
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();

        public AnsToastSetOnline()
        {
            bSubMessageFlag = false;
        }
        public override int GetID()
        {
            return nMsgID;
        }
        public override string GetName()
        {
            return "AnsToastSetOnline";
        }
        public override int GetLength()
        {
            int nLength = 0;
            // When the flag is set, this message adds nothing beyond the header's own bytes.
            if (bSubMessageFlag == false)
            {
                nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
            }
            nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
            return nLength;
        }
        public override void Save(System.IO.BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
            {
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
            }
            RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
        }
        public override void Load(System.IO.BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int msgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // The ID comparison is the only check done here before the header is read.
                if (msgID != nMsgID) throw new RENRELIA.XDR.XDRException("AnsToastSetOnline.Load() - Invalid message identifier");
            }
            RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
        }
        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            // This toggles whether the ID is counted, written and expected, so set it to the same
            // value on both sides.
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override bool GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }
}
