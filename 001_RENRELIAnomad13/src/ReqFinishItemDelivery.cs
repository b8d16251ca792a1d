/*
 * Encodes and decodes a request made of a request header, a delivery header and a list of 64-bit
 * item delivery sequence numbers, always in that order. GetLength sizes what Save writes, and Load
 * reads the same layout back, so a change to one of the three must be made to all of them. The
 * sub-message flag is set through SetSubMessageFlag before Save or Load. It decides whether a
 * leading message identifier is written and checked, so writer and reader must use the same
 * setting.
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
    /// ReqFinishItemDelivery
    /// </summary>
    public sealed class ReqFinishItemDelivery : IMessage
    {        
        /// <summary>
        /// Leads the payload after a HostToNetworkOrder swap and is compared on Load to reject a
        /// stream that holds a different message.
        /// </summary>
        public const int nMsgID = 191471914;

        /// <summary>
        /// False after construction; when true the identifier is skipped in GetLength, Save and
        /// Load alike.
        /// </summary>
        private bool bSubMessageFlag;
        
        public ReqHeader                 header                 = new ReqHeader();
        public DeliveryHeader            deliveryHeader         = new DeliveryHeader();
        public List<long>                itemDeliverySequences  = new List<long>();

        public ReqFinishItemDelivery()
        {
            bSubMessageFlag  = false;
        }

        public override int GetID()
        {
            return ReqFinishItemDelivery.nMsgID;
        }

        public override string GetName()
        {
            return "ReqFinishItemDelivery";
        }
    
        public override int GetLength()
        {
            int nLength = 0;

            if (false == bSubMessageFlag)
            {
                nLength += Serializer.GetIntLength(ReqFinishItemDelivery.nMsgID);
            }

            nLength += Serializer.GetMessageLength(this.header);
            nLength += Serializer.GetMessageLength(this.deliveryHeader);
            
            // Four bytes for the element count, which Save writes straight to the stream rather
            // than through Serializer; with three sequences the list adds 4 plus three
            // GetLongLength results.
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
                stream.Write(IPAddress.HostToNetworkOrder(ReqFinishItemDelivery.nMsgID));
            }
            
            Serializer.SaveMessage(stream, this.header);
            Serializer.SaveMessage(stream, this.deliveryHeader);
            // The count comes before the elements so Load knows how many longs follow; Load undoes
            // the byte swap with NetworkToHostOrder.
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
                if( nMsgID != ReqFinishItemDelivery.nMsgID)
                {
                    // Thrown before any field is read, so header, deliveryHeader and the list keep
                    // their earlier values.
                    throw new XDRException("ReqFinishItemDelivery.Load() - Invalid message identifier");
                }
            }
            
            Serializer.LoadMessage(stream, this.header);
            Serializer.LoadMessage(stream, this.deliveryHeader);
            // Cleared first so that loading into a reused instance replaces the old sequences
            // instead of appending to them.
            this.itemDeliverySequences.Clear();
            // A count of zero or below runs the loop no times and leaves the list empty.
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
