/*
 * Writes and reads one answer message on a binary stream: an optional message identifier, then an
 * answer header, then an item delivery result. GetLength, Save and Load visit the same parts in
 * the same order. The private sub-message flag decides for all three whether the identifier is
 * counted, written and checked.
 */
namespace RENRELIA.nomad_1_3
{
    using System.IO;
    using System.Net;

    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;

    public sealed class AnsCancelItems : IMessage
    {
        public const int nMsgID = 227709402;

        /// <summary>
        /// When true, the identifier is left out of the length, the output and the input. Both ends
        /// must agree on it, or Load reads the header's first bytes as the identifier.
        /// </summary>
        private bool bSubMessageFlag;

        public AnsHeader header = new AnsHeader();
        public ItemDeliveryResult itemDeliveryResult = new ItemDeliveryResult();

        public AnsCancelItems()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsCancelItems";
        }

        public override int GetLength()
        {
            int nCalcLength = 0;

            if (this.bSubMessageFlag == false)
            {
                nCalcLength += Serializer.GetIntLength(nMsgID);
            }

            nCalcLength += Serializer.GetMessageLength(this.header);
            nCalcLength += Serializer.GetMessageLength(this.itemDeliveryResult);

            return nCalcLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (this.bSubMessageFlag == false)
            {
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }

            Serializer.SaveMessage(stream, this.header);
            Serializer.SaveMessage(stream, this.itemDeliveryResult);
        }

        public override void Load(BinaryReader stream)
        {
            if (this.bSubMessageFlag == false)
            {
                // Reads four bytes and swaps them back from network order. On a mismatch the throw
                // comes before the header or result is touched, though the stream has already
                // moved past those four bytes.
                int nRecvMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (nRecvMsgID != nMsgID)
                {
                    throw new XDRException("AnsCancelItems.Load() - Invalid message identifier");
                }
            }
            Serializer.LoadMessage(stream, this.header);
            Serializer.LoadMessage(stream, this.itemDeliveryResult);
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
