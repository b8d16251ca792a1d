/*
 * Encodes and decodes a coin use request. The payload is a request header, then strings, a long
 * member number and an int amount, written and read in one fixed order. GetLength, Save and Load
 * step through the fields identically. Load matches values by position alone, so a field added to
 * or moved in one method must be added or moved in all three. The sub-message flag decides whether
 * a leading message identifier is written and verified, and both ends must agree on it.
 */
namespace RENRELIA.nomad_1_3
{
    using System.Net;
    using System.IO;
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;
    
    /// <summary>
    /// ReqJpDrametorUseCoin
    /// </summary>
    public sealed class ReqJpDrametorUseCoin : IMessage
    {        
        /// <summary>
        /// Written first after a HostToNetworkOrder swap and compared on Load; any other value
        /// stops the load.
        /// </summary>
        public const int nMsgID = 133102394;

        /// <summary>
        /// False by default; when true the identifier is left out of the length, the output and the
        /// input.
        /// </summary>
        private bool bSubMessageFlag;
        
        public ReqHeader  header     = new ReqHeader();
        public string     chnl;
        public long       memberNo    = 0;
        public string     coinType;
        /// <summary>
        /// cpId and itemId follow coinType on the wire; like every string field here they are null
        /// until set or loaded.
        /// </summary>
        public string     cpId;
        public string     itemId;
        /// <summary>
        /// Zero by default and sent with SaveInt between itemId and location.
        /// </summary>
        public int        useAmt      = 0;
        public string     location;
        public string     title;
        public string     memo;
        public string     mgrId;
        public string     svcInf;
        public string     chkDup;
        public string     reserved;

        public ReqJpDrametorUseCoin()
        {
            bSubMessageFlag  = false;
        }

        public override int GetID()
        {
            return ReqJpDrametorUseCoin.nMsgID;
        }

        public override string GetName()
        {
            return "ReqJpDrametorUseCoin";
        }
    
        public override int GetLength()
        {
            int nLength = 0;

            if (false == bSubMessageFlag)
            {
                nLength += Serializer.GetIntLength(ReqJpDrametorUseCoin.nMsgID);
            }

            // Each length is added in Save's order, and strings are measured with the "utf-8"
            // encoding name Save uses, since UTF-8 byte counts can exceed char counts.
            nLength += Serializer.GetMessageLength(this.header);
            nLength += Serializer.GetStringLength(chnl, "utf-8");
            nLength += Serializer.GetLongLength(memberNo);
            nLength += Serializer.GetStringLength(coinType, "utf-8");
            nLength += Serializer.GetStringLength(cpId, "utf-8");
            nLength += Serializer.GetStringLength(itemId, "utf-8");
            nLength += Serializer.GetIntLength(useAmt);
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
                stream.Write(IPAddress.HostToNetworkOrder(ReqJpDrametorUseCoin.nMsgID));
            }
            
            Serializer.SaveMessage(stream, this.header);
            Serializer.SaveString(stream, chnl, "utf-8");
            Serializer.SaveLong(stream, memberNo);
            Serializer.SaveString(stream, coinType, "utf-8");
            Serializer.SaveString(stream, cpId, "utf-8");
            Serializer.SaveString(stream, itemId, "utf-8");
            // useAmt sits between itemId and location here as in GetLength and Load; moving it on
            // one side only would shift every later field.
            Serializer.SaveInt(stream, useAmt);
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
                if( nMsgID != ReqJpDrametorUseCoin.nMsgID)
                {
                    // Raised before any field is read, leaving the object unchanged.
                    throw new XDRException("ReqJpDrametorUseCoin.Load() - Invalid message identifier");
                }
            }
            
            Serializer.LoadMessage(stream, this.header);
            // Every assignment replaces the field with the value read from the stream, so values
            // set earlier are lost on Load.
            this.chnl = Serializer.LoadString(stream, "utf-8");
            this.memberNo = Serializer.LoadLong(stream);
            this.coinType = Serializer.LoadString(stream, "utf-8");
            this.cpId = Serializer.LoadString(stream, "utf-8");
            this.itemId = Serializer.LoadString(stream, "utf-8");
            this.useAmt = Serializer.LoadInt(stream);
            this.location = Serializer.LoadString(stream, "utf-8");
            this.title = Serializer.LoadString(stream, "utf-8");
            this.memo = Serializer.LoadString(stream, "utf-8");
            this.mgrId = Serializer.LoadString(stream, "utf-8");
            this.svcInf = Serializer.LoadString(stream, "utf-8");
            this.chkDup = Serializer.LoadString(stream, "utf-8");
            // reserved is read last, matching its place at the end of Save and GetLength.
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
