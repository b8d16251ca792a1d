/*
 * Encodes and decodes a request that carries a request header, a delivery header, a list of 64-bit
 * item delivery sequence numbers and a UTF-8 delivery receipt string. GetLength sizes what Save
 * writes, and Load reads the same layout back by position. The receipt is declared first but goes
 * last on the wire. Declaration order has no effect on the layout; only the order inside the three
 * methods counts. The sub-message flag decides whether a leading message identifier is written and
 * checked.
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
    /// ReqVerifyDeliveryReceipt
    /// </summary>
    public sealed class ReqVerifyDeliveryReceipt : IMessage
    {        
        /// <summary>
        /// Written first for a standalone message and verified on Load.
        /// </summary>
        public const int nMsgID = 22388186;

        /// <summary>
        /// False by default; when true the identifier is neither counted, written nor expected.
        /// </summary>
        private bool bSubMessageFlag;
        
        /// <summary>
        /// Null until assigned or loaded, and sized, written and read after the sequence list, not
        /// first.
        /// </summary>
        public string                    deliveryReceipt;
        public ReqHeader                 header                 = new ReqHeader();
        public DeliveryHeader            deliveryHeader         = new DeliveryHeader();
        public List<long>                itemDeliverySequences  = new List<long>();

        public ReqVerifyDeliveryReceipt()
        {
            bSubMessageFlag  = false;
        }

        public override int GetID()
        {
            return ReqVerifyDeliveryReceipt.nMsgID;
        }

        public override string GetName()
        {
            return "ReqVerifyDeliveryReceipt";
        }
    
        public override int GetLength()
        {
            int nLength = 0;

            if (false == bSubMessageFlag)
            {
                nLength += Serializer.GetIntLength(ReqVerifyDeliveryReceipt.nMsgID);
            }

            nLength += Serializer.GetMessageLength(this.header);
            nLength += Serializer.GetMessageLength(this.deliveryHeader);
            
            // Four bytes for the element count that Save writes directly; for two sequences the
            // list adds 4 plus two GetLongLength results, then the receipt length follows.
            nLength += sizeof(int);
            
            foreach( var element in itemDeliverySequences)
            {
                nLength += Serializer.GetLongLength(element);
            }
        
            nLength += Serializer.GetStringLength(deliveryReceipt, "utf-8");

            return nLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (false == bSubMessageFlag)
            {
                stream.Write(IPAddress.HostToNetworkOrder(ReqVerifyDeliveryReceipt.nMsgID));
            }
            
            Serializer.SaveMessage(stream, this.header);
            Serializer.SaveMessage(stream, this.deliveryHeader);
            stream.Write(IPAddress.HostToNetworkOrder( itemDeliverySequences.Count ));
            
            foreach( var element in this.itemDeliverySequences)
            {
                Serializer.SaveLong(stream, element);
            }

            // Written after the last sequence, so Load must finish the list before reading the
            // receipt.
            Serializer.SaveString(stream, deliveryReceipt, "utf-8");
        }

        public override void Load(BinaryReader stream)
        {
            if (false == bSubMessageFlag)
            {
                int nMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if( nMsgID != ReqVerifyDeliveryReceipt.nMsgID)
                {
                    throw new XDRException("ReqVerifyDeliveryReceipt.Load() - Invalid message identifier");
                }
            }
            
            Serializer.LoadMessage(stream, this.header);
            Serializer.LoadMessage(stream, this.deliveryHeader);
            // Cleared so a reused instance holds only the sequences read from this stream.
            this.itemDeliverySequences.Clear();
            // A count of zero or below reads no elements, and the receipt is read right after the
            // count.
            int Count = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (int i = 0; i < Count; ++i)
            {
                long element = Serializer.LoadLong(stream);
                this.itemDeliverySequences.Add(element);
            }

            this.deliveryReceipt  = Serializer.LoadString(stream, "utf-8");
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
