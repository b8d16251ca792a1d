/*
 * Encodes and decodes a coin charge request. The payload is a request header, then strings, a long
 * member number and an int amount in one fixed order. GetLength, Save and Load step through the
 * fields in that same order. Load assigns each value by its position in the stream, so moving,
 * adding or dropping a field means editing all three methods in step. The sub-message flag decides
 * whether the message identifier leads the payload, and it must match on the writing and reading
 * side.
 */
namespace RENRELIA.nomad_1_3
{
    using System.Net;
    using System.IO;
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;
    
    /// <summary>
    /// ReqJpDrametorChargeCoin
    /// </summary>
    public sealed class ReqJpDrametorChargeCoin : IMessage
    {        
        /// <summary>
        /// Written first after a HostToNetworkOrder swap and compared on Load; a mismatch aborts
        /// the load.
        /// </summary>
        public const int nMsgID = 95976346;

        /// <summary>
        /// False by default; when true, GetLength, Save and Load all leave the identifier out.
        /// </summary>
        private bool bSubMessageFlag;
        
        public ReqHeader  header    = new ReqHeader();
        /// <summary>
        /// This and the other string fields have no initializer, so they stay null until assigned
        /// or loaded.
        /// </summary>
        public string     chnl;
        public long       memberNo   = 0;
        public string     pgId;
        public string     coinType;
        /// <summary>
        /// Zero by default and sent with SaveInt between coinType and location.
        /// </summary>
        public int        payAmt     = 0;
        public string     location;
        public string     title;
        public string     memo;
        public string     mgrId;
        public string     svcInf;
        public string     chkDup;
        public string     reserved;

        public ReqJpDrametorChargeCoin()
        {
            bSubMessageFlag  = false;
        }

        public override int GetID()
        {
            return ReqJpDrametorChargeCoin.nMsgID;
        }

        public override string GetName()
        {
            return "ReqJpDrametorChargeCoin";
        }
    
        public override int GetLength()
        {
            int nLength = 0;

            if (false == bSubMessageFlag)
            {
                nLength += Serializer.GetIntLength(ReqJpDrametorChargeCoin.nMsgID);
            }

            nLength += Serializer.GetMessageLength(this.header);
            // Each string is sized with the same encoding name Save uses, because UTF-8 byte
            // counts differ from char counts: "ab" encodes to 2 bytes, "éé" to 4.
            nLength += Serializer.GetStringLength(chnl, "utf-8");
            nLength += Serializer.GetLongLength(memberNo);
            nLength += Serializer.GetStringLength(pgId, "utf-8");
            nLength += Serializer.GetStringLength(coinType, "utf-8");
            nLength += Serializer.GetIntLength(payAmt);
            nLength += Serializer.GetStringLength(location, "utf-8");
            nLength += Serializer.GetStringLength(title, "utf-8");
            nLength += Serializer.GetStringLength(memo, "utf-8");
            nLength += Serializer.GetStringLength(mgrId, "utf-8");
            nLength += Serializer.GetStringLength(svcInf, "utf-8");
            nLength += Serializer.GetStringLength(chkDup, "utf-8");
            nLength += Serializer.GetStringLength(reserved, "utf-8");
        
            return nLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (false == bSubMessageFlag)
            {
                stream.Write(IPAddress.HostToNetworkOrder(ReqJpDrametorChargeCoin.nMsgID));
            }
            
            Serializer.SaveMessage(stream, this.header);
            // Same order as GetLength: chnl and memberNo right after the header, with reserved
            // written last.
            Serializer.SaveString(stream, chnl, "utf-8");
            Serializer.SaveLong(stream, memberNo);
            Serializer.SaveString(stream, pgId, "utf-8");
            Serializer.SaveString(stream, coinType, "utf-8");
            // payAmt sits between coinType and location here exactly as in GetLength and Load;
            // moving it on one side only would shift every later field.
            Serializer.SaveInt(stream, payAmt);
            Serializer.SaveString(stream, location, "utf-8");
            Serializer.SaveString(stream, title, "utf-8");
            Serializer.SaveString(stream, memo, "utf-8");
            Serializer.SaveString(stream, mgrId, "utf-8");
            Serializer.SaveString(stream, svcInf, "utf-8");
            Serializer.SaveString(stream, chkDup, "utf-8");
            Serializer.SaveString(stream, reserved, "utf-8");
        }

        public override void Load(BinaryReader stream)
        {
            if (false == bSubMessageFlag)
            {
                int nMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if( nMsgID != ReqJpDrametorChargeCoin.nMsgID)
                {
                    // Thrown before any field is read, so the existing field values are not
                    // touched.
                    throw new XDRException("ReqJpDrametorChargeCoin.Load() - Invalid message identifier");
                }
            }
            
            Serializer.LoadMessage(stream, this.header);
            // Each assignment replaces the field with the value from the stream, so values set
            // before Load do not survive it.
            this.chnl = Serializer.LoadString(stream, "utf-8");
            this.memberNo = Serializer.LoadLong(stream);
            this.pgId = Serializer.LoadString(stream, "utf-8");
            this.coinType = Serializer.LoadString(stream, "utf-8");
            this.payAmt = Serializer.LoadInt(stream);
            this.location = Serializer.LoadString(stream, "utf-8");
            this.title = Serializer.LoadString(stream, "utf-8");
            this.memo = Serializer.LoadString(stream, "utf-8");
            this.mgrId = Serializer.LoadString(stream, "utf-8");
            this.svcInf = Serializer.LoadString(stream, "utf-8");
            this.chkDup = Serializer.LoadString(stream, "utf-8");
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
