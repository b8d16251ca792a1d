/*
 * Encodes and decodes a request holding a request header, a delivery header and a list of 64-bit
 * item delivery sequence numbers in that fixed order. Its own message identifier tells it apart on
 * the stream. GetLength, Save and Load must walk the same fields in the same order, because Load
 * assigns values purely by position. The sub-message flag must be set before Save or Load. When it
 * is true, the identifier is neither counted, written nor expected, which lets the message sit
 * inside another one.
 */
namespace RENRELIA.nomad_1_3
{
    using System;
    using System.Net;
    using System.IO;
    using System.Collections.Generic;
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;
    
    /// <summary>
    /// ReqFinishItemDelivery2
    /// </summary>
    public sealed class ReqFinishItemDelivery2 : IMessage
    {        
        /// <summary>
        /// Written ahead of the payload and checked on Load; a stream starting with any other value
        /// is rejected.
        /// </summary>
        public const int nMsgID = 134909130;

        /// <summary>
        /// Defaults to false, so a standalone message carries its identifier unless
        /// SetSubMessageFlag(true) is called.
        /// </summary>
        private bool bSubMessageFlag;
        
        public ReqHeader                 header                 = new ReqHeader();
        public DeliveryHeader            deliveryHeader         = new DeliveryHeader();
        public List<long>                itemDeliverySequences  = new List<long>();

        public ReqFinishItemDelivery2()
        {
            bSubMessageFlag  = false;
        }

        public override int GetID()
        {
            return ReqFinishItemDelivery2.nMsgID;
        }

        public override string GetName()
        {
            return "ReqFinishItemDelivery2";
        }
    
        public override int GetLength()
        {
            int nLength = 0;

            if (false == bSubMessageFlag)
            {
                nLength += Serializer.GetIntLength(ReqFinishItemDelivery2.nMsgID);
            }

            nLength += Serializer.GetMessageLength(this.header);
            nLength += Serializer.GetMessageLength(this.deliveryHeader);
            
            // Covers the count that Save writes as a plain 4-byte int; an empty list still costs
            // these 4 bytes.
            nLength += sizeof(int);
            
            foreach( var element in itemDeliverySequences)
            {
                nLength += Serializer.GetLongLength(element);
            }
        
            return nLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (false == bSubMessageFlag)
            {
                stream.Write(IPAddress.HostToNetworkOrder(ReqFinishItemDelivery2.nMsgID));
            }
            
            Serializer.SaveMessage(stream, this.header);
            Serializer.SaveMessage(stream, this.deliveryHeader);
            // Count first, then each long, matching the loop in Load; both use the same byte-order
            // swap pair.
            stream.Write(IPAddress.HostToNetworkOrder( itemDeliverySequences.Count ));
            
            foreach( var element in this.itemDeliverySequences)
            {
                Serializer.SaveLong(stream, element);
            }
        }

        public override void Load(BinaryReader stream)
        {
            if (false == bSubMessageFlag)
            {
                int nMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if( nMsgID != ReqFinishItemDelivery2.nMsgID)
                {
                    // No field has been read yet when this is thrown, so the object is left as it
                    // was.
                    throw new XDRException("ReqFinishItemDelivery2.Load() - Invalid message identifier");
                }
            }
            
            Serializer.LoadMessage(stream, this.header);
            Serializer.LoadMessage(stream, this.deliveryHeader);
            // Clearing before the loop means the list ends up holding exactly the elements read
            // from this stream.
            this.itemDeliverySequences.Clear();
            // If the stored count is zero or negative, no elements are read.
            int Count = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (int i = 0; i < Count; ++i)
            {
                long element = Serializer.LoadLong(stream);
                this.itemDeliverySequences.Add(element);
            }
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
