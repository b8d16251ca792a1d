/*
 * Carries a reply of the answer header and one integer count, writing them to and reading them
 * from a binary stream. The order is optional message ID, header, count in GetLength, Save and
 * Load alike. The sub-message flag must match on both ends, since it decides whether the ID is
 * present.
 */
using System.IO;
using System.Net;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsGetRelationCount : XDR.IMessage
    {
        public const int nMsgID = 69758730;
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public int count = 0;

        public AnsGetRelationCount()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsGetRelationCount";
        }

        public override int GetLength()
        {
            int nLength = 0;

            if (bSubMessageFlag == false)
                nLength += Serializer.GetIntLength(nMsgID);
            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetIntLength(count);

            return nLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            // count is written through Serializer.SaveInt and read back with LoadInt in the same
            // position. Any field added here needs the same slot in Load and its own length in
            // GetLength.
            Serializer.SaveInt(stream, count);
        }

        public override void Load(BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int _msgid = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (_msgid != nMsgID) throw new XDRException("AnsGetRelationCount.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            count = Serializer.LoadInt(stream);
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
