/*
 * Holds an answer message with a header, two strings, ten long values and a reserved string, and
 * turns it into bytes and back. The longs form two groups of five: four numbered pools plus a
 * minus entry, first as amounts and then as balances. Save and Load must keep this exact order,
 * and GetLength must add the same fields, or the reader will pull values into the wrong fields.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
	public sealed class AnsJpDrametorUseCoin : IMessage
	{
		public AnsHeader header = new AnsHeader();
		/// <summary>
		/// No size is passed to Serializer, so the bracketed figures on the string fields are not
		/// applied by any code here.
		/// </summary>
		public string rtnCd;	// [64]
		public string rtnPaySeq;	// [20]
		public long chrg1Amt;
		public long chrg2Amt;
		public long chrg3Amt;
		public long chrg4Amt;
		/// <summary>
		/// The amount group ends with minusAmt before any balance is written. Moving it among the
		/// balances would shift every later long by one slot on Load.
		/// </summary>
		public long minusAmt;
		public long chrg1Bal;
		public long chrg2Bal;
		public long chrg3Bal;
		public long chrg4Bal;
		public long minusBal;
		public string reserved;	// [32]
	
		public const int nMsgID = 95441690;
		
		private bool bSubMessageFlag;
	
		public AnsJpDrametorUseCoin()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;	
		}
	
		public override string GetName()
		{
			return "AnsJpDrametorUseCoin";
		}	
	
		public override int GetLength()
		{
			int nLength = 0;
			
			if (!bSubMessageFlag) nLength += Serializer.GetIntLength(nMsgID);

			// The total is the ID length (unless the sub-message flag is set) plus the header, two
			// strings, ten longs and the reserved string. These are the same fields Save writes,
			// in the same order.
			nLength += Serializer.GetMessageLength(header);
			nLength += Serializer.GetStringLength(rtnCd, "utf-8");	// 64
			nLength += Serializer.GetStringLength(rtnPaySeq, "utf-8");	// 20
			nLength += Serializer.GetLongLength(chrg1Amt);
			nLength += Serializer.GetLongLength(chrg2Amt);
			nLength += Serializer.GetLongLength(chrg3Amt);
			nLength += Serializer.GetLongLength(chrg4Amt);
			nLength += Serializer.GetLongLength(minusAmt);
			nLength += Serializer.GetLongLength(chrg1Bal);
			nLength += Serializer.GetLongLength(chrg2Bal);
			nLength += Serializer.GetLongLength(chrg3Bal);
			nLength += Serializer.GetLongLength(chrg4Bal);
			nLength += Serializer.GetLongLength(minusBal);
			nLength += Serializer.GetStringLength(reserved, "utf-8");	// 32
			return nLength;	
		}
		
		public override void Save(BinaryWriter stream)
		{
			// The ID is written straight to the BinaryWriter in network order rather than through
			// Serializer. Load reads it back with ReadInt32 and NetworkToHostOrder.
			if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));

			Serializer.SaveMessage(stream, header);
			Serializer.SaveString(stream, rtnCd, "utf-8");	// 64
			Serializer.SaveString(stream, rtnPaySeq, "utf-8");	// 20
			Serializer.SaveLong(stream, chrg1Amt);
			Serializer.SaveLong(stream, chrg2Amt);
			Serializer.SaveLong(stream, chrg3Amt);
			Serializer.SaveLong(stream, chrg4Amt);
			Serializer.SaveLong(stream, minusAmt);
			Serializer.SaveLong(stream, chrg1Bal);
			Serializer.SaveLong(stream, chrg2Bal);
			Serializer.SaveLong(stream, chrg3Bal);
			Serializer.SaveLong(stream, chrg4Bal);
			Serializer.SaveLong(stream, minusBal);
			Serializer.SaveString(stream, reserved, "utf-8");	// 32
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				// A mismatched ID throws before any field is assigned, so the object keeps its old
				// values.
				if (nMessageID != nMsgID) throw new XDRException("AnsJpDrametorUseCoin.Load() - Invalid message identifier");
			}
 
			Serializer.LoadMessage(stream, header);
			rtnCd = Serializer.LoadString(stream, "utf-8");	// 64
			rtnPaySeq = Serializer.LoadString(stream, "utf-8");	// 20
			chrg1Amt = Serializer.LoadLong(stream);
			chrg2Amt = Serializer.LoadLong(stream);
			chrg3Amt = Serializer.LoadLong(stream);
			chrg4Amt = Serializer.LoadLong(stream);
			// Values are read back in the written order, so minusAmt is the fifth long and
			// chrg1Bal the sixth.
			minusAmt = Serializer.LoadLong(stream);
			chrg1Bal = Serializer.LoadLong(stream);
			chrg2Bal = Serializer.LoadLong(stream);
			chrg3Bal = Serializer.LoadLong(stream);
			chrg4Bal = Serializer.LoadLong(stream);
			minusBal = Serializer.LoadLong(stream);
			reserved = Serializer.LoadString(stream, "utf-8");	// 32
		}
		
		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}
		
		public override bool GetSubMessageFlag() {
			return bSubMessageFlag;
		}		
	};
}
