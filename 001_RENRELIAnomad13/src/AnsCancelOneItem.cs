/*
 * Builds and parses one answer on a binary stream: an optional message identifier, then an answer
 * header, then an item delivery result. The private sub-message flag is false from construction.
 * It switches the identifier off in the length, the write and the read together, which keeps the
 * three methods in step.
 */
namespace RENRELIA.nomad_1_3
{
    using System.IO;
    using System.Net;

    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;

    public sealed class AnsCancelOneItem : IMessage
    {
        public const int nMsgID = 44427194;

        private bool bSubMessageFlag;

        public AnsHeader header = new AnsHeader();
        public ItemDeliveryResult itemDeliveryResult = new ItemDeliveryResult();

        public AnsCancelOneItem()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsCancelOneItem";
        }

        /// <summary>
        /// Sums the sizes of exactly the parts Save writes, so a caller can size a buffer before
        /// writing. The identifier is counted only while the flag is false.
        /// </summary>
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

            // The header precedes the result here and in Load. Changing the order in one method
            // alone would decode each part from the other part's bytes.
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
                    throw new XDRException("AnsCancelOneItem.Load() - Invalid message identifier");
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
