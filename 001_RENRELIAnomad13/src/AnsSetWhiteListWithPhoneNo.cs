/*
 * Serializes and parses a reply that carries just an AnsHeader after an optional identifier. Save
 * emits the identifier big-endian and then the header, and Load reads them back in the same order
 * and throws XDRException on a foreign identifier. GetLength sums the same two parts, so the
 * length it reports matches Save's output.
 */
using System.Net;
using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsSetWhiteListWithPhoneNo: IMessage
    {
        public const int nMsgID = 168928746;

        /// <summary>
        /// Stays false unless changed through SetSubMessageFlag; when true, no identifier is
        /// counted, written or read.
        /// </summary>
        private bool bSubMessageFlag;

        public AnsHeader header = new AnsHeader();

        public AnsSetWhiteListWithPhoneNo()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsSetWhiteListWithPhoneNo";
        }

        public override int GetLength()
        {
            int nBodyLength = 0;
            if (!bSubMessageFlag) nBodyLength += Serializer.GetIntLength(nMsgID);
            nBodyLength += Serializer.GetMessageLength(header);
            return nBodyLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int nMsgIDRead = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // The identifier bytes are consumed whether or not this check passes.
                if (nMsgIDRead != nMsgID) throw new XDRException("AnsSetWhiteListWithPhoneNo.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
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
