/*
 * Moves one answer between an object and a binary stream: a message identifier unless the
 * sub-message flag is set, then an answer header, then an item delivery result. Save and Load
 * handle the parts in one fixed order, and GetLength predicts the byte count of exactly what Save
 * would write.
 */
namespace RENRELIA.nomad_1_3
{
    using System.IO;
    using System.Net;

    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;

    public sealed class AnsDeliverStandAloneItems : IMessage
    {
        public const int nMsgID = 18888842;

        private bool bSubMessageFlag;

        public AnsHeader header = new AnsHeader();
        public ItemDeliveryResult itemDeliveryResult = new ItemDeliveryResult();

        public AnsDeliverStandAloneItems()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsDeliverStandAloneItems";
        }

        public override int GetLength()
        {
            int nCalcLength = 0;

            if (this.bSubMessageFlag == false)
            {
                nCalcLength += Serializer.GetIntLength(nMsgID);
            }

            // Each part's size comes from the serializer, so the total follows whatever the header
            // and result currently hold rather than a fixed size.
            nCalcLength += Serializer.GetMessageLength(this.header);
            nCalcLength += Serializer.GetMessageLength(this.itemDeliveryResult);

            return nCalcLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (this.bSubMessageFlag == false)
            {
                // Written as a raw four-byte int after the swap to network order. Load reads it
                // back with ReadInt32 and the reverse swap.
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }

            Serializer.SaveMessage(stream, this.header);
            Serializer.SaveMessage(stream, this.itemDeliveryResult);
        }

        public override void Load(BinaryReader stream)
        {
            if (this.bSubMessageFlag == false)
            {
                int nRecvMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (nRecvMsgID != nMsgID)
                {
                    // Thrown after four bytes have been consumed but before the header is read, so
                    // the stream is left just past the rejected identifier.
                    throw new XDRException("AnsDeliverStandAloneItems.Load() - Invalid message identifier");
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
