/*
 * Serializes and parses a reply that holds nothing but an AnsHeader, optionally preceded by the
 * class's identifier. Save emits identifier then header, Load reads them back in that order and
 * rejects a foreign identifier, and GetLength sums the same parts so a buffer can be sized before
 * Save.
 */
using System.Net;
using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsDismissGameMate: IMessage
    {
        public const int nMsgID = 142550698;

        /// <summary>
        /// One flag governs all three of GetLength, Save and Load; both ends must agree on it or
        /// the stream falls out of step.
        /// </summary>
        private bool bSubMessageFlag;

        public AnsHeader header = new AnsHeader();

        public AnsDismissGameMate()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsDismissGameMate";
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
                // Thrown after the four identifier bytes are read, leaving the stream past them.
                if (nMsgIDRead != nMsgID) throw new XDRException("AnsDismissGameMate.Load() - Invalid message identifier");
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
