/*
 * Serializes and parses a reply whose body is only an AnsHeader. Save writes the class's fixed
 * identifier in network byte order and then the header. Load reads in the same order and throws
 * XDRException on any other identifier. GetLength adds up the same two parts, so it matches what
 * Save writes.
 */
using System.Net;
using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsAcceptGameMate: IMessage
    {
        public const int nMsgID = 58109274;

        /// <summary>
        /// When true, the identifier is left out of GetLength, Save and Load alike, so writer and
        /// reader must use the same setting or every later byte is misread.
        /// </summary>
        private bool bSubMessageFlag;

        public AnsHeader header = new AnsHeader();

        public AnsAcceptGameMate()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsAcceptGameMate";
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
                // The four identifier bytes are already consumed when this throws.
                if (nMsgIDRead != nMsgID) throw new XDRException("AnsAcceptGameMate.Load() - Invalid message identifier");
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
