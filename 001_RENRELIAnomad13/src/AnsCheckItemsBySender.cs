/*
 * Reads and writes one answer message: a message identifier unless the sub-message flag is set,
 * then an answer header, then an item delivery result. GetLength mirrors Save part for part. Load
 * consumes the same parts in the same order and checks the identifier first.
 */
namespace RENRELIA.nomad_1_3
{
    using System.IO;
    using System.Net;

    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;

    public sealed class AnsCheckItemsBySender : IMessage
    {
        public const int nMsgID = 141256058;

        private bool bSubMessageFlag;

        /// <summary>
        /// Created with the instance, so Save and Load have an object to pass. Load hands this same
        /// object to the serializer instead of assigning a new one.
        /// </summary>
        public AnsHeader header = new AnsHeader();
        public ItemDeliveryResult itemDeliveryResult = new ItemDeliveryResult();

        public AnsCheckItemsBySender()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsCheckItemsBySender";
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
                int nRecvMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (nRecvMsgID != nMsgID)
                {
                    throw new XDRException("AnsCheckItemsBySender.Load() - Invalid message identifier");
                }
            }
            Serializer.LoadMessage(stream, this.header);
            Serializer.LoadMessage(stream, this.itemDeliveryResult);
        }

        /// <summary>
        /// Set it before calling GetLength, Save or Load. Changing it between GetLength and Save
        /// would make the computed length disagree with the bytes actually written.
        /// </summary>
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
