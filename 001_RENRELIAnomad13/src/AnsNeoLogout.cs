/*
 * Encodes and decodes a short server answer that holds only a header and a return message string.
 * GetLength sums the optional message ID, the header and the UTF-8 string, and Save writes them in
 * that order. Load reads them back the same way, and the sub-message flag decides whether the ID
 * is part of the bytes.
 */
namespace RENRELIA.nomad_1_3
{
    // 서버 메세지 정의. 자동 생성
    public sealed class AnsNeoLogout : RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 144747914;        // 서버 메세지 일련번호
        /// <summary>
        /// GetLength, Save and Load all read this flag, so changing it between sizing and writing
        /// gives a length that no longer matches the bytes.
        /// </summary>
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public string returnMessage;

        public AnsNeoLogout()
        {
            bSubMessageFlag = false;
        }
        public override int GetID()
        {
            return nMsgID;
        }
        public override string GetName()
        {
            return "AnsNeoLogout";
        }
        public override int GetLength()
        {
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
                // The ID is read in network order and converted back to host order before the
                // comparison, which undoes what Save did.
                if (msgID != nMsgID) throw new RENRELIA.XDR.XDRException("AnsNeoLogout.Load() - Invalid message identifier");
            }
            RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
            // returnMessage is the last field, so reading it finishes this message's bytes in the
            // stream.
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
