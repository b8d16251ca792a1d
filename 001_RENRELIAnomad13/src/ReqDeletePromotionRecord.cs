/*
 * Converts a request that names a promotion id and a member number to bytes and back. The bytes
 * are laid out as this type's identifier (left out when the message is nested), then the shared
 * request header, then the two fields. GetLength, Save and Load visit the fields in the same fixed
 * order, so a length computed before Save matches the bytes it writes, and Load reads them back
 * into the same fields.
 */
using System.IO;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqDeletePromotionRecord : RENRELIA.XDR.IMessage
	{
		public const int nMsgID	= 0x0EB096CA;			// ReqDeletePromotionRecord.
		private bool bSubMessageFlag;
		public int promotionId;
		public long memberNo;
		public ReqHeader header = new ReqHeader();
		
		public ReqDeletePromotionRecord() { bSubMessageFlag = false; }
		
		public override int GetID() { return nMsgID; }
		public override string GetName() { return "ReqDeletePromotionRecord"; }
		
		public override int GetLength()
		{
			int nLength = 0;
			if (!bSubMessageFlag) nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
			nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(promotionId);
			nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
			
			return(nLength);
		}
		
		public override void Save(BinaryWriter stream)
		{
			// The identifier is written in network (big-endian) byte order. It is skipped for
			// nested messages, and GetLength skips it under the same condition, so the two stay
			// consistent.
			if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, promotionId);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, memberNo);
		}
		
		public override void Load(BinaryReader stream)
		{
			// Load throws XDRException when the first four bytes hold a different message's
			// identifier, and it reads no fields after that.
			if (!bSubMessageFlag) { int n = IPAddress.NetworkToHostOrder(stream.ReadInt32()); if (n != nMsgID) throw new RENRELIA.XDR.XDRException("ReqDeletePromotionRecord.Load() - Invalid message identifier"); }
			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			promotionId = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
			memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
		}
		
		public override void SetSubMessageFlag(bool bSubMessageFlag) {this.bSubMessageFlag = bSubMessageFlag;}
		public override bool GetSubMessageFlag() {return bSubMessageFlag;}
	}
} // End of 'nomad_1_3' namespace.
