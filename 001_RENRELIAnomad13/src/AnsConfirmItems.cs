/*
 * Carries one answer made of an answer header and an item delivery result, and moves it to and
 * from a binary stream with an optional leading identifier. The same sub-message flag governs the
 * identifier in GetLength, Save and Load, so the three agree on the layout.
 */
namespace RENRELIA.nomad_1_3
{
    using System.IO;
    using System.Net;

    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;

    public sealed class AnsConfirmItems : IMessage
    {
        /// <summary>
        /// Written ahead of the body and compared on read. A different value on the stream makes
        /// Load throw, so this must equal what the other end sends.
        /// </summary>
        public const int nMsgID = 165979562;

        private bool bSubMessageFlag;

        public AnsHeader header = new AnsHeader();
        public ItemDeliveryResult itemDeliveryResult = new ItemDeliveryResult();

        public AnsConfirmItems()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsConfirmItems";
        }

        public override int GetLength()
        {
            int nCalcLength = 0;

            // The identifier is counted only for a stand-alone message; with the flag set, the
            // length covers just the header and the result.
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

            // The order of these two calls fixes the layout on the wire, and Load reads the parts
            // back in the same order.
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
                    throw new XDRException("AnsConfirmItems.Load() - Invalid message identifier");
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
