/*
 * Holds a coin charge answer and converts it to and from a binary stream: an AnsHeader, two result
 * strings, ten long amounts and balances, and a reserved string. Save writes those fields in
 * declaration order after an optional message ID, and Load reads them back in the same order and
 * assigns each field. GetLength adds up the size of each part in that order. The sub-message flag
 * decides for all three methods whether the ID is present. Nothing on the wire names a field, so
 * position alone ties each value to its field.
 */
namespace RENRELIA.nomad_1_3
{
	using RENRELIA.XDR;
	using RENRELIA.XDR.Translator;

	/// <summary>
	/// AnsJpDrametorChargeCoin
	/// </summary>
	public sealed class AnsJpDrametorChargeCoin : RENRELIA.XDR.IMessage
	{
		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "AnsJpDrametorChargeCoin";
		}

		/// <summary>
		/// calc message length
		/// </summary>
		/// <returns>result</returns>
		public override int GetLength()
		{
			// Each term here matches one write in Save. A field added to Save and Load without a
			// term here leaves the reported length short by that field's size.
			int nResult = 0;
			if (!bSubMessageFlag) 
				nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID); 

			nResult += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			nResult += RENRELIA.XDR.Translator.Serializer.GetStringLength(rtnCd, "utf-8");
			nResult += RENRELIA.XDR.Translator.Serializer.GetStringLength(rtnPaySeq, "utf-8");
			nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength((long)chrg1Amt);
			nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength((long)chrg2Amt);
			nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength((long)chrg3Amt);
			nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength((long)chrg4Amt);
			nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength((long)minusAmt);
			nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength((long)chrg1Bal);
			nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength((long)chrg2Bal);
			nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength((long)chrg3Bal);
			nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength((long)chrg4Bal);
			nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength((long)minusBal);
			nResult += RENRELIA.XDR.Translator.Serializer.GetStringLength(reserved, "utf-8");

			return nResult;
		}
		public override void Save(System.IO.BinaryWriter stream)
		{
			if (!bSubMessageFlag) 
				stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID)); 

			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			// Strings are written as UTF-8, and Load passes the same encoding name, so both ends
			// must keep it identical.
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, rtnCd, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, rtnPaySeq, "utf-8");
			// Five amounts come first, chrg1Amt to chrg4Amt then minusAmt, followed by the five
			// balances in the same pattern. Swapping two lines here without the same swap in Load
			// would exchange the values with no error.
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, (long)chrg1Amt);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, (long)chrg2Amt);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, (long)chrg3Amt);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, (long)chrg4Amt);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, (long)minusAmt);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, (long)chrg1Bal);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, (long)chrg2Bal);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, (long)chrg3Bal);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, (long)chrg4Bal);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, (long)minusBal);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, reserved, "utf-8");

			return;
		}
		public override void Load(System.IO.BinaryReader stream)
		{
			if (!bSubMessageFlag) 
			{ 
				int nMessageID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32()); 
				// A mismatched ID throws XDRException before any field is read, so the object
				// keeps its earlier values.
				if (nMessageID != nMsgID) 
					throw new RENRELIA.XDR.XDRException("AnsJpDrametorChargeCoin.Load() - Invalid message identifier"); 
			} 

			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			// From here on nothing is validated, so a stream with a different layout may be
			// misread into these fields instead of raising an error.
			rtnCd = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8"); 
			rtnPaySeq = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8"); 
			chrg1Amt = RENRELIA.XDR.Translator.Serializer.LoadLong(stream); 
			chrg2Amt = RENRELIA.XDR.Translator.Serializer.LoadLong(stream); 
			chrg3Amt = RENRELIA.XDR.Translator.Serializer.LoadLong(stream); 
			chrg4Amt = RENRELIA.XDR.Translator.Serializer.LoadLong(stream); 
			minusAmt = RENRELIA.XDR.Translator.Serializer.LoadLong(stream); 
			chrg1Bal = RENRELIA.XDR.Translator.Serializer.LoadLong(stream); 
			chrg2Bal = RENRELIA.XDR.Translator.Serializer.LoadLong(stream); 
			chrg3Bal = RENRELIA.XDR.Translator.Serializer.LoadLong(stream); 
			chrg4Bal = RENRELIA.XDR.Translator.Serializer.LoadLong(stream); 
			minusBal = RENRELIA.XDR.Translator.Serializer.LoadLong(stream); 
			// reserved is read last, as Save writes it last, so the read position ends just past
			// this message.
			reserved = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8"); 

			return; 
		}
		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		public override bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
		/// <summary>
		/// constructor 
		/// </summary>
		public AnsJpDrametorChargeCoin()
		{ 
			bSubMessageFlag = false;
		} 

		public const int nMsgID = 65282330;
		private bool bSubMessageFlag = false;

		public AnsHeader header = new AnsHeader();
		public string rtnCd; /* 결과코드 */
		public string rtnPaySeq; /* 결제번호 */
		public long chrg1Amt = 0; /* 충전코인1 결제금액 */
		public long chrg2Amt = 0; /* 충전코인2 결제금액 */
		public long chrg3Amt = 0; /* 충전코인3 결제금액 */
		public long chrg4Amt = 0; /* 충전코인4 결제금액 */
		public long minusAmt = 0; /* 전체 결제금액 */
		public long chrg1Bal = 0; /* 충전코인1 잔액 */
		public long chrg2Bal = 0; /* 충전코인2 잔액 */
		public long chrg3Bal = 0; /* 충전코인3 잔액 */
		public long chrg4Bal = 0; /* 충전코인4 잔액 */
		public long minusBal = 0; /* 전체 잔액 */
		public string reserved; /* 예약 필드 */
	}
}
