/*
 * Encodes and decodes a coin balance request. The payload is a request header, a channel string, a
 * long member number, a coin type string and a reserved string, in that order. GetLength counts
 * exactly what Save writes, and Load reads the same sequence back by position. The sub-message
 * flag, which must match on both sides, decides whether the message identifier comes first.
 */
namespace RENRELIA.nomad_1_3
{
    using System.Net;
    using System.IO;
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;
    
    /// <summary>
    /// ReqJpDrametorGetCoinBalance
    /// </summary>
    public sealed class ReqJpDrametorGetCoinBalance : IMessage
    {        
        /// <summary>
        /// Leads a standalone message and is checked on Load to reject other message types.
        /// </summary>
        public const int nMsgID = 228223146;

        /// <summary>
        /// False unless SetSubMessageFlag(true) is called; when true the identifier is neither
        /// counted, written nor read.
        /// </summary>
        private bool bSubMessageFlag;
        
        public ReqHeader  header     = new ReqHeader();
        /// <summary>
        /// The string fields have no initializer and are null until assigned or loaded.
        /// </summary>
        public string     chnl;
        public long       memberNo    = 0;
        public string     coinType;
        public string     reserved;

        public ReqJpDrametorGetCoinBalance()
        {
            bSubMessageFlag  = false;
        }

        public override int GetID()
        {
            return ReqJpDrametorGetCoinBalance.nMsgID;
        }

        public override string GetName()
        {
            return "ReqJpDrametorGetCoinBalance";
        }
    
        public override int GetLength()
        {
            int nLength = 0;

            if (false == bSubMessageFlag)
            {
                nLength += Serializer.GetIntLength(ReqJpDrametorGetCoinBalance.nMsgID);
            }

            // Lengths are added in the same order that Save writes the fields, with the "utf-8"
            // encoding name matching Save's.
            nLength += Serializer.GetMessageLength(this.header);
            nLength += Serializer.GetStringLength(chnl, "utf-8");
            nLength += Serializer.GetLongLength(memberNo);
            nLength += Serializer.GetStringLength(coinType, "utf-8");
            nLength += Serializer.GetStringLength(reserved, "utf-8");
        
            return nLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (false == bSubMessageFlag)
            {
                stream.Write(IPAddress.HostToNetworkOrder(ReqJpDrametorGetCoinBalance.nMsgID));
            }
            
            Serializer.SaveMessage(stream, this.header);
            Serializer.SaveString(stream, chnl, "utf-8");
            Serializer.SaveLong(stream, memberNo);
            Serializer.SaveString(stream, coinType, "utf-8");
            Serializer.SaveString(stream, reserved, "utf-8");
        }

        public override void Load(BinaryReader stream)
        {
            if (false == bSubMessageFlag)
            {
                int nMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if( nMsgID != ReqJpDrametorGetCoinBalance.nMsgID)
                {
                    // Thrown before the header is read, so no field changes on a wrong identifier.
                    throw new XDRException("ReqJpDrametorGetCoinBalance.Load() - Invalid message identifier");
                }
            }
            
            Serializer.LoadMessage(stream, this.header);
            // Load assigns strictly by position; reordering any of these four lines without
            // changing Save swaps field values.
            this.chnl = Serializer.LoadString(stream, "utf-8");
            this.memberNo = Serializer.LoadLong(stream);
            this.coinType = Serializer.LoadString(stream, "utf-8");
            this.reserved = Serializer.LoadString(stream, "utf-8");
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
