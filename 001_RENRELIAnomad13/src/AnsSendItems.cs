/*
 * Writes an answer header and an item delivery result to a binary stream, preceded by a message
 * identifier when the message stands alone, and reads them back in the same order. The sub-message
 * flag is the one switch that GetLength, Save and Load share for the identifier.
 */
namespace RENRELIA.nomad_1_3
{
    using System.IO;
    using System.Net;

    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;

    public sealed class AnsSendItems : IMessage
    {
        /// <summary>
        /// Compared against the first int read by Load. A stream carrying any other value is
        /// rejected with an XDRException.
        /// </summary>
        public const int nMsgID = 80736042;

        private bool bSubMessageFlag;

        public AnsHeader header = new AnsHeader();
        public ItemDeliveryResult itemDeliveryResult = new ItemDeliveryResult();

        public AnsSendItems()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsSendItems";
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

            // Save writes no length prefix for the body. A reader relies on the fixed order of
            // header then result, and on GetLength if it needs the size in advance.
            Serializer.SaveMessage(stream, this.header);
            Serializer.SaveMessage(stream, this.itemDeliveryResult);
        }

        public override void Load(BinaryReader stream)
        {
            if (this.bSubMessageFlag == false)
            {
                int nRecvMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                // A mismatch throws before the body is touched, leaving the header and the result
                // unchanged.
                if (nRecvMsgID != nMsgID)
                {
                    throw new XDRException("AnsSendItems.Load() - Invalid message identifier");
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
