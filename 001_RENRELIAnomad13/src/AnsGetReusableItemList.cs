/*
 * Converts one answer to and from a binary stream: an optional message identifier, an answer
 * header, and then an item give detail result rather than the item delivery result carried by the
 * other answers here. GetLength, Save and Load all consult the sub-message flag and visit the two
 * parts in the same order.
 */
namespace RENRELIA.nomad_1_3
{
    using System.IO;
    using System.Net;

    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;

    public sealed class AnsGetReusableItemList : IMessage
    {
        public const int nMsgID = 5769402;

        private bool bSubMessageFlag;

        public AnsHeader header = new AnsHeader();
        /// <summary>
        /// Allocated up front so Save and Load always have an object to pass. Load hands this
        /// object to the serializer rather than assigning a new one.
        /// </summary>
        public ItemGiveDetailResult itemGiveDetailResult = new ItemGiveDetailResult();

        public AnsGetReusableItemList()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsGetReusableItemList";
        }

        public override int GetLength()
        {
            int nCalcLength = 0;

            // The identifier counts toward the length only for a stand-alone message, matching the
            // condition in Save and Load.
            if (this.bSubMessageFlag == false)
            {
                nCalcLength += Serializer.GetIntLength(nMsgID);
            }

            nCalcLength += Serializer.GetMessageLength(this.header);
            nCalcLength += Serializer.GetMessageLength(this.itemGiveDetailResult);

            return nCalcLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (this.bSubMessageFlag == false)
            {
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }

            Serializer.SaveMessage(stream, this.header);
            Serializer.SaveMessage(stream, this.itemGiveDetailResult);
        }

        public override void Load(BinaryReader stream)
        {
            if (this.bSubMessageFlag == false)
            {
                int nRecvMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (nRecvMsgID != nMsgID)
                {
                    // Raised before either part is read, so the header and the detail result keep
                    // whatever they held before the call.
                    throw new XDRException("AnsGetReusableItemList.Load() - Invalid message identifier");
                }
            }
            Serializer.LoadMessage(stream, this.header);
            Serializer.LoadMessage(stream, this.itemGiveDetailResult);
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
