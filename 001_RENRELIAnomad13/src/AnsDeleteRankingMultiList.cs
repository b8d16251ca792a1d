/*
 * Wraps a reply that carries nothing but the common answer header, writing it to and reading it
 * from a binary stream. The message ID goes first unless the sub-message flag is set, then the
 * header, and GetLength adds the same two parts.
 */
using System.IO;
using System.Net;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsDeleteRankingMultiList : XDR.IMessage
    {
        public const int nMsgID = 198672698;
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();

        public AnsDeleteRankingMultiList()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsDeleteRankingMultiList";
        }

        public override int GetLength()
        {
            int nLength = 0;

            if (bSubMessageFlag == false)
                nLength += Serializer.GetIntLength(nMsgID);
            nLength += Serializer.GetMessageLength(header);

            return nLength;
        }

        public override void Save(BinaryWriter stream)
        {
            // The ID is swapped by HostToNetworkOrder before writing, and Load swaps it back with
            // NetworkToHostOrder, so both sides must use the same conversion.
            if (bSubMessageFlag == false)
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
        }

        public override void Load(BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                // A mismatch throws XDRException before the header is touched, so a wrong message
                // leaves this object as it was.
                int _msgid = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (_msgid != nMsgID) throw new XDRException("AnsDeleteRankingMultiList.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
        }

        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag()
        {
            return this.bSubMessageFlag;
        }
    }
}
