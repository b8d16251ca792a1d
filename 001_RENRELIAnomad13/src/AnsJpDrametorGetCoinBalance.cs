/*
 * Carries a coin balance answer, an AnsHeader followed by five long balances and a reserved
 * string, and moves it to and from a binary stream. GetLength, Save and Load all walk the fields
 * in declaration order, preceded by the message ID unless the sub-message flag is set. The three
 * must therefore be changed together whenever a field is added, removed or reordered.
 */
namespace RENRELIA.nomad_1_3
{
	using RENRELIA.XDR;
	using RENRELIA.XDR.Translator;

	/// <summary>
	/// AnsJpDrametorGetCoinBalance
	/// </summary>
	public sealed class AnsJpDrametorGetCoinBalance : RENRELIA.XDR.IMessage
	{
		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "AnsJpDrametorGetCoinBalance";
		}

		/// <summary>
		/// calc message length
		/// </summary>
		/// <returns>result</returns>
		public override int GetLength()
		{
			int nResult = 0;
			if (!bSubMessageFlag) 
				nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID); 

			nResult += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			// Five long terms follow the header, one per balance from chrg1Bal to totBal, then the
			// reserved string's UTF-8 length.
			nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength((long)chrg1Bal);
			nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength((long)chrg2Bal);
			nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength((long)chrg3Bal);
			nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength((long)chrg4Bal);
			nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength((long)totBal);
			nResult += RENRELIA.XDR.Translator.Serializer.GetStringLength(reserved, "utf-8");

			return nResult;
		}
		public override void Save(System.IO.BinaryWriter stream)
		{
			if (!bSubMessageFlag) 
				stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID)); 

			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			// Balances are written in fixed positions with no labels, so the reader assigns them
			// purely by order.
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, (long)chrg1Bal);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, (long)chrg2Bal);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, (long)chrg3Bal);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, (long)chrg4Bal);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, (long)totBal);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, reserved, "utf-8");

			return;
		}
		public override void Load(System.IO.BinaryReader stream)
		{
			if (!bSubMessageFlag) 
			{ 
				// The identifier is read and checked only while the flag is clear. With it set,
				// the first bytes belong to the header.
				int nMessageID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32()); 
				if (nMessageID != nMsgID) 
					throw new RENRELIA.XDR.XDRException("AnsJpDrametorGetCoinBalance.Load() - Invalid message identifier"); 
			} 

			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			// Each LoadLong overwrites the field's current value, so a reused instance carries
			// nothing over from a previous load.
			chrg1Bal = RENRELIA.XDR.Translator.Serializer.LoadLong(stream); 
			chrg2Bal = RENRELIA.XDR.Translator.Serializer.LoadLong(stream); 
			chrg3Bal = RENRELIA.XDR.Translator.Serializer.LoadLong(stream); 
			chrg4Bal = RENRELIA.XDR.Translator.Serializer.LoadLong(stream); 
			totBal = RENRELIA.XDR.Translator.Serializer.LoadLong(stream); 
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
		public AnsJpDrametorGetCoinBalance()
		{ 
			bSubMessageFlag = false;
		} 

		public const int nMsgID = 142577594;
		private bool bSubMessageFlag = false;

		public AnsHeader header = new AnsHeader();
		public long chrg1Bal = 0; /* 충전코인1 잔액 */
		public long chrg2Bal = 0; /* 충전코인2 잔액 */
		public long chrg3Bal = 0; /* 충전코인3 잔액 */
		public long chrg4Bal = 0; /* 충전코인4 잔액 */
		public long totBal = 0; /* 전체 잔액 */
		public string reserved; /* 예약 필드 */
	}
}
