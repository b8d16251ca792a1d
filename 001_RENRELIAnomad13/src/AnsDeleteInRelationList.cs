/*
 * Carries a reply holding only the shared answer header and a signed-byte relation type,
 * converting it to and from a binary stream. Save and Load both go ID (unless flagged as a
 * sub-message), header, relation type. GetLength sums those same parts, so a caller can size a
 * buffer before writing.
 */
using System.IO;
using System.Net;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsDeleteInRelationList : XDR.IMessage
    {
        public const int nMsgID = 117517722;
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public sbyte relationType = 0;

        public AnsDeleteInRelationList()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsDeleteInRelationList";
        }

        public override int GetLength()
        {
            int nLength = 0;

            // With the sub-message flag set, the ID is left out of the length, just as Save leaves
            // it out of the stream and Load neither reads nor checks it. Both ends must agree on
            // the flag, or every later field is read from the wrong offset.
            if (bSubMessageFlag == false)
                nLength += Serializer.GetIntLength(nMsgID);
            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetSByteLength(relationType);

            return nLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            Serializer.SaveSByte(stream, relationType);
        }

        public override void Load(BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int _msgid = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (_msgid != nMsgID) throw new XDRException("AnsDeleteInRelationList.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            relationType = Serializer.LoadSByte(stream);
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
