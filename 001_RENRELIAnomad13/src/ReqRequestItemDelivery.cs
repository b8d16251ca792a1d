/*
 * Encodes and decodes an item delivery request. The payload is a request header, a delivery header
 * and a single int, deliveryMaxCount, in that order. GetLength sums the sizes of exactly what Save
 * writes, and Load reads the same three parts back by position. The sub-message flag decides
 * whether the message identifier is written first and checked on Load, so it must match on both
 * ends.
 */
namespace RENRELIA.nomad_1_3
{
    using System.Net;
    using System.IO;
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;
    
    /// <summary>
    /// ReqRequestItemDelivery
    /// </summary>
    public sealed class ReqRequestItemDelivery : IMessage
    {        
        /// <summary>
        /// Leads a standalone message and is checked on Load.
        /// </summary>
        public const int nMsgID = 224573722;

        /// <summary>
        /// Starts false; true removes the identifier from GetLength, Save and Load.
        /// </summary>
        private bool bSubMessageFlag;
        
        public ReqHeader  header     = new ReqHeader();
        public DeliveryHeader  deliveryHeader     = new DeliveryHeader();
        /// <summary>
        /// A plain int sent with SaveInt; it defaults to zero, no list follows it in this message,
        /// and nothing here checks its range.
        /// </summary>
        public int  deliveryMaxCount  = 0;

        public ReqRequestItemDelivery()
        {
            bSubMessageFlag  = false;
        }

        public override int GetID()
        {
            return ReqRequestItemDelivery.nMsgID;
        }

        public override string GetName()
        {
            return "ReqRequestItemDelivery";
        }
    
        public override int GetLength()
        {
            int nLength = 0;

            if (false == bSubMessageFlag)
            {
                nLength += Serializer.GetIntLength(ReqRequestItemDelivery.nMsgID);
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
                stream.Write(IPAddress.HostToNetworkOrder(ReqRequestItemDelivery.nMsgID));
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
                if( nMsgID != ReqRequestItemDelivery.nMsgID)
                {
                    // Thrown before either header is read, so nothing is overwritten on a wrong
                    // identifier.
                    throw new XDRException("ReqRequestItemDelivery.Load() - Invalid message identifier");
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
