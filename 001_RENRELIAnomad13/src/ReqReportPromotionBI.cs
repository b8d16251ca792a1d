/*
 * Serializes a report request holding a promotion id, a member number and an option type, placed
 * after the shared request header. For top-level messages the header is preceded by this type's
 * identifier. GetLength, Save and Load walk the fields in the same order, and the sub-message flag
 * decides in all three whether the identifier is included.
 */
using System.IO;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqReportPromotionBI : RENRELIA.XDR.IMessage
	{
		public const int nMsgID	= 0x053EF9AA;			// ReqReportPromotionBI.
		private bool bSubMessageFlag;
		public int promotionId;
		public long memberNo;
		/// <summary>
		/// The code places no range on optionType, so any int value is sent and read back
		/// unchanged.
		/// </summary>
		public int optionType;
		public ReqHeader header = new ReqHeader();
		
		public ReqReportPromotionBI() { bSubMessageFlag = false; }
		
		public override int GetID() { return nMsgID; }
		public override string GetName() { return "ReqReportPromotionBI"; }
		
		public override int GetLength()
		{
			int nLength = 0;
			if (!bSubMessageFlag) nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
			nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(promotionId);
			nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
			// Only fixed-size numbers follow the header, so the total depends on the header and
			// the flag, not on the values of these fields.
			nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(optionType);
			
			return(nLength);
		}
		
		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, promotionId);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, memberNo);
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, optionType);
		}
		
		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag) { int n = IPAddress.NetworkToHostOrder(stream.ReadInt32()); if (n != nMsgID) throw new RENRELIA.XDR.XDRException("ReqReportPromotionBI.Load() - Invalid message identifier"); }
			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			promotionId = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
			memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
			optionType = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
		}
		
		/// <summary>
		/// The flag must be the same on the writing and the reading side; if it differs, every
		/// field is read four bytes off its position.
		/// </summary>
		public override void SetSubMessageFlag(bool bSubMessageFlag) {this.bSubMessageFlag = bSubMessageFlag;}
		public override bool GetSubMessageFlag() {return bSubMessageFlag;}
	}
} // End of 'nomad_1_3' namespace.
