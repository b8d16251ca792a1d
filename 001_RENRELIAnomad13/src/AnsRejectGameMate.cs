/*
 * Writes and reads a reply holding only an AnsHeader, with an optional leading identifier. The
 * identifier is sent big-endian through IPAddress.HostToNetworkOrder and verified on read, and
 * GetLength counts exactly what Save writes. All three methods test the same flag before handling
 * the identifier.
 */
using System.Net;
using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsRejectGameMate: IMessage
    {
        public const int nMsgID = 174193738;

        /// <summary>
        /// When true, the identifier is skipped everywhere, so both ends must set it the same way.
        /// </summary>
        private bool bSubMessageFlag;

        public AnsHeader header = new AnsHeader();

        public AnsRejectGameMate()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsRejectGameMate";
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
                // Reading stops here with four bytes already consumed, before the header is
                // reached.
                if (nMsgIDRead != nMsgID) throw new XDRException("AnsRejectGameMate.Load() - Invalid message identifier");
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
