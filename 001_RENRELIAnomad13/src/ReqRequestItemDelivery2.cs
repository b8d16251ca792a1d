/*
 * Encodes and decodes an item delivery request that holds a request header, a delivery header and
 * one int, deliveryMaxCount, in that fixed order. Its own message identifier sets it apart on the
 * stream. GetLength, Save and Load all handle these three parts in the same sequence, because Load
 * relies only on position. The sub-message flag must be set the same way before Save and Load,
 * since it decides whether the identifier is present.
 */
namespace RENRELIA.nomad_1_3
{
    using System.Net;
    using System.IO;
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;
    
    /// <summary>
    /// ReqRequestItemDelivery2
    /// </summary>
    public sealed class ReqRequestItemDelivery2 : IMessage
    {        
        /// <summary>
        /// Written ahead of the payload after a HostToNetworkOrder swap and compared on Load.
        /// </summary>
        public const int nMsgID = 255319098;

        /// <summary>
        /// False after construction; true leaves the identifier out everywhere, as for a nested
        /// message.
        /// </summary>
        private bool bSubMessageFlag;
        
        public ReqHeader  header     = new ReqHeader();
        public DeliveryHeader  deliveryHeader     = new DeliveryHeader();
        /// <summary>
        /// Zero unless set; it is written with SaveInt after deliveryHeader and carries no elements
        /// with it.
        /// </summary>
        public int  deliveryMaxCount  = 0;

        public ReqRequestItemDelivery2()
        {
            bSubMessageFlag  = false;
        }

        public override int GetID()
        {
            return ReqRequestItemDelivery2.nMsgID;
        }

        public override string GetName()
        {
            return "ReqRequestItemDelivery2";
        }
    
        public override int GetLength()
        {
            int nLength = 0;

            if (false == bSubMessageFlag)
            {
                nLength += Serializer.GetIntLength(ReqRequestItemDelivery2.nMsgID);
            }

            nLength += Serializer.GetMessageLength(this.header);
            nLength += Serializer.GetMessageLength(this.deliveryHeader);
            nLength += Serializer.GetIntLength(this.deliveryMaxCount);
        
            return nLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (false == bSubMessageFlag)
            {
                stream.Write(IPAddress.HostToNetworkOrder(ReqRequestItemDelivery2.nMsgID));
            }
            
            Serializer.SaveMessage(stream, this.header);
            Serializer.SaveMessage(stream, this.deliveryHeader);
            Serializer.SaveInt(stream, this.deliveryMaxCount);
        }

        public override void Load(BinaryReader stream)
        {
            if (false == bSubMessageFlag)
            {
                int nMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if( nMsgID != ReqRequestItemDelivery2.nMsgID)
                {
                    // No field has been read when this is thrown, so the object keeps its earlier
                    // state.
                    throw new XDRException("ReqRequestItemDelivery2.Load() - Invalid message identifier");
                }
            }
            
            Serializer.LoadMessage(stream, this.header);
            Serializer.LoadMessage(stream, this.deliveryHeader);
            this.deliveryMaxCount = Serializer.LoadInt(stream);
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
