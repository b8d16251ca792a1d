/*
 * Encodes and decodes a request for coin charge history. The payload is a request header, then
 * strings, a long member number and two int paging values, in one fixed order. GetLength sizes
 * exactly the bytes Save writes, and Load reads them back in the same sequence. All three methods
 * must keep the same field order, because values are matched purely by position. The sub-message
 * flag controls whether the leading message identifier is written and checked, and it must be set
 * identically before Save and Load.
 */
namespace RENRELIA.nomad_1_3
{
    using System.Net;
    using System.IO;
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;
    
    /// <summary>
    /// ReqJpDrametorGetChargeCoinHistory
    /// </summary>
    public sealed class ReqJpDrametorGetChargeCoinHistory : IMessage
    {        
        /// <summary>
        /// Prefixed to the payload after a HostToNetworkOrder swap and verified on Load.
        /// </summary>
        public const int nMsgID = 170290714;

        /// <summary>
        /// Starts false; setting it true drops the identifier from the length, the output and the
        /// input.
        /// </summary>
        private bool bSubMessageFlag;
        
        public ReqHeader  header         = new ReqHeader();
        public string     chnl;
        public long       memberNo        = 0;
        public string     coinType;
        /// <summary>
        /// stDt and edDt are plain UTF-8 strings; no format is checked in this class, and the text
        /// is passed through as is.
        /// </summary>
        public string     stDt;
        public string     edDt;
        /// <summary>
        /// pageNo and pageSize both default to zero and are sent unchanged; nothing here checks
        /// their range.
        /// </summary>
        public int        pageNo          = 0;
        public int        pageSize        = 0;
        /// <summary>
        /// Sent as a single string; like the other strings it stays null until set or loaded.
        /// </summary>
        public string     excludePgIds;
        public string     reserved;

        public ReqJpDrametorGetChargeCoinHistory()
        {
            bSubMessageFlag  = false;
        }

        public override int GetID()
        {
            return ReqJpDrametorGetChargeCoinHistory.nMsgID;
        }

        public override string GetName()
        {
            return "ReqJpDrametorGetChargeCoinHistory";
        }
    
        public override int GetLength()
        {
            int nLength = 0;

            if (false == bSubMessageFlag)
            {
                nLength += Serializer.GetIntLength(ReqJpDrametorGetChargeCoinHistory.nMsgID);
            }

            // Sizes follow Save's order field by field; the strings use the same "utf-8" name so
            // the byte count matches what is written.
            nLength += Serializer.GetMessageLength(this.header);
            nLength += Serializer.GetStringLength(chnl, "utf-8");
            nLength += Serializer.GetLongLength(memberNo);
            nLength += Serializer.GetStringLength(coinType, "utf-8");
            nLength += Serializer.GetStringLength(stDt, "utf-8");
            nLength += Serializer.GetStringLength(edDt, "utf-8");
            nLength += Serializer.GetIntLength(pageNo);
            nLength += Serializer.GetIntLength(pageSize);
            nLength += Serializer.GetStringLength(excludePgIds, "utf-8");
            nLength += Serializer.GetStringLength(reserved, "utf-8");
        
            return nLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (false == bSubMessageFlag)
            {
                stream.Write(IPAddress.HostToNetworkOrder(ReqJpDrametorGetChargeCoinHistory.nMsgID));
            }
            
            Serializer.SaveMessage(stream, this.header);
            Serializer.SaveString(stream, chnl, "utf-8");
            Serializer.SaveLong(stream, memberNo);
            Serializer.SaveString(stream, coinType, "utf-8");
            Serializer.SaveString(stream, stDt, "utf-8");
            Serializer.SaveString(stream, edDt, "utf-8");
            // pageNo is written before pageSize, and Load reads them in the same order; swapping
            // them on one side would exchange their values silently.
            Serializer.SaveInt(stream, pageNo);
            Serializer.SaveInt(stream, pageSize);
            Serializer.SaveString(stream, excludePgIds, "utf-8");
            Serializer.SaveString(stream, reserved, "utf-8");
        }

        public override void Load(BinaryReader stream)
        {
            if (false == bSubMessageFlag)
            {
                int nMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if( nMsgID != ReqJpDrametorGetChargeCoinHistory.nMsgID)
                {
                    // Raised before any field is read, so the object keeps its previous contents.
                    throw new XDRException("ReqJpDrametorGetChargeCoinHistory.Load() - Invalid message identifier");
                }
            }
            
            Serializer.LoadMessage(stream, this.header);
            this.chnl = Serializer.LoadString(stream, "utf-8");
            this.memberNo = Serializer.LoadLong(stream);
            this.coinType = Serializer.LoadString(stream, "utf-8");
            this.stDt = Serializer.LoadString(stream, "utf-8");
            this.edDt = Serializer.LoadString(stream, "utf-8");
            this.pageNo = Serializer.LoadInt(stream);
            this.pageSize = Serializer.LoadInt(stream);
            this.excludePgIds = Serializer.LoadString(stream, "utf-8");
            // reserved is the last field read, so it must also be the last one written and sized.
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
