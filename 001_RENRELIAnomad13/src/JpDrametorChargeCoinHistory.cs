/*
 * Holds one history entry used inside the charge-coin history answer lists, and turns it into
 * bytes and back. The layout is three strings, ten longs, thirteen more strings, two ints and a
 * reserved string. GetLength, Save and Load must list these in the same order. When the entry is
 * written on its own, without the sub-message flag, a big-endian ID comes first and Load checks
 * it.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
	public sealed class JpDrametorChargeCoinHistory : IMessage
	{
		/// <summary>
		/// The bracketed figures on string fields are notes only: Save and Load pass just the value
		/// and the utf-8 encoding to Serializer.
		/// </summary>
		public string pkgSeq;	// [20]
		public string paySeq;	// [20]
		public string trType;	// [8]
		public long payAmt;
		/// <summary>
		/// coinBal is a separate long that comes before the four numbered pool balances.
		/// </summary>
		public long coinBal;
		public long chrg1Bal;
		public long chrg2Bal;
		public long chrg3Bal;
		public long chrg4Bal;
		public long chrg1Amt;
		public long chrg2Amt;
		public long chrg3Amt;
		public long chrg4Amt;
		public string pgId;	// [16]
		public string cpId;	// [16]
		public string memo;	// [256]
		public string mgrId;	// [16]
		public string itemId;	// [16]
		public string title;	// [512]
		public string payDttm;	// [14]
		public string cancelFg;	// [1]
		public string chargeItemId;	// [16]
		public string currency;	// [8]
		public string location;	// [8]
		public string authNo;	// [32]
		public string authDttm;	// [14]
		/// <summary>
		/// rowCnt and totalCnt are kept on every entry, not on the answer that holds the list.
		/// </summary>
		public int rowCnt;
		public int totalCnt;
		public string reserved;	// [32]
	
		public const int nMsgID = 226297706;
		
		private bool bSubMessageFlag;
	
		public JpDrametorChargeCoinHistory()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;	
		}
	
		public override string GetName()
		{
			return "JpDrametorChargeCoinHistory";
		}	
	
		public override int GetLength()
		{
			int nLength = 0;
			
			// For a standalone entry the ID length is counted first. With the flag set, the count
			// starts at the first string, matching what Save writes and Load reads.
			if (!bSubMessageFlag) nLength += Serializer.GetIntLength(nMsgID);

			nLength += Serializer.GetStringLength(pkgSeq, "utf-8");	// 20
			nLength += Serializer.GetStringLength(paySeq, "utf-8");	// 20
			nLength += Serializer.GetStringLength(trType, "utf-8");	// 8
			// Pool balances come before pool amounts here, the reverse of AnsJpDrametorUseCoin, so
			// the two layouts cannot be shared.
			nLength += Serializer.GetLongLength(payAmt);
			nLength += Serializer.GetLongLength(coinBal);
			nLength += Serializer.GetLongLength(chrg1Bal);
			nLength += Serializer.GetLongLength(chrg2Bal);
			nLength += Serializer.GetLongLength(chrg3Bal);
			nLength += Serializer.GetLongLength(chrg4Bal);
			nLength += Serializer.GetLongLength(chrg1Amt);
			nLength += Serializer.GetLongLength(chrg2Amt);
			nLength += Serializer.GetLongLength(chrg3Amt);
			nLength += Serializer.GetLongLength(chrg4Amt);
			nLength += Serializer.GetStringLength(pgId, "utf-8");	// 16
			nLength += Serializer.GetStringLength(cpId, "utf-8");	// 16
			nLength += Serializer.GetStringLength(memo, "utf-8");	// 256
			nLength += Serializer.GetStringLength(mgrId, "utf-8");	// 16
			nLength += Serializer.GetStringLength(itemId, "utf-8");	// 16
			nLength += Serializer.GetStringLength(title, "utf-8");	// 512
			nLength += Serializer.GetStringLength(payDttm, "utf-8");	// 14
			nLength += Serializer.GetStringLength(cancelFg, "utf-8");	// 1
			nLength += Serializer.GetStringLength(chargeItemId, "utf-8");	// 16
			nLength += Serializer.GetStringLength(currency, "utf-8");	// 8
			nLength += Serializer.GetStringLength(location, "utf-8");	// 8
			nLength += Serializer.GetStringLength(authNo, "utf-8");	// 32
			nLength += Serializer.GetStringLength(authDttm, "utf-8");	// 14
			// The two ints go through Serializer.GetIntLength/SaveInt/LoadInt, while the ID uses a
			// raw BinaryWriter/BinaryReader call. Changing one path does not change the other.
			nLength += Serializer.GetIntLength(rowCnt);
			nLength += Serializer.GetIntLength(totalCnt);
			nLength += Serializer.GetStringLength(reserved, "utf-8");	// 32
			return nLength;	
		}
		
		public override void Save(BinaryWriter stream)
		{
			// HostToNetworkOrder puts the ID's most significant byte first. On a little-endian
			// host this reverses the four bytes, and Load undoes it with NetworkToHostOrder.
			if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));

			Serializer.SaveString(stream, pkgSeq, "utf-8");	// 20
			Serializer.SaveString(stream, paySeq, "utf-8");	// 20
			Serializer.SaveString(stream, trType, "utf-8");	// 8
			// Ten longs in a row: payAmt, coinBal, four balances, then four amounts. Swapping any
			// two would load values into each other's fields without any error.
			Serializer.SaveLong(stream, payAmt);
			Serializer.SaveLong(stream, coinBal);
			Serializer.SaveLong(stream, chrg1Bal);
			Serializer.SaveLong(stream, chrg2Bal);
			Serializer.SaveLong(stream, chrg3Bal);
			Serializer.SaveLong(stream, chrg4Bal);
			Serializer.SaveLong(stream, chrg1Amt);
			Serializer.SaveLong(stream, chrg2Amt);
			Serializer.SaveLong(stream, chrg3Amt);
			Serializer.SaveLong(stream, chrg4Amt);
			// Thirteen strings follow the longs, from pgId through authDttm. Load reads them in
			// the same sequence.
			Serializer.SaveString(stream, pgId, "utf-8");	// 16
			Serializer.SaveString(stream, cpId, "utf-8");	// 16
			Serializer.SaveString(stream, memo, "utf-8");	// 256
			Serializer.SaveString(stream, mgrId, "utf-8");	// 16
			Serializer.SaveString(stream, itemId, "utf-8");	// 16
			Serializer.SaveString(stream, title, "utf-8");	// 512
			Serializer.SaveString(stream, payDttm, "utf-8");	// 14
			Serializer.SaveString(stream, cancelFg, "utf-8");	// 1
			Serializer.SaveString(stream, chargeItemId, "utf-8");	// 16
			Serializer.SaveString(stream, currency, "utf-8");	// 8
			Serializer.SaveString(stream, location, "utf-8");	// 8
			Serializer.SaveString(stream, authNo, "utf-8");	// 32
			Serializer.SaveString(stream, authDttm, "utf-8");	// 14
			// The ints come after every string, just before reserved, so Load must read them at
			// that point too.
			Serializer.SaveInt(stream, rowCnt);
			Serializer.SaveInt(stream, totalCnt);
			Serializer.SaveString(stream, reserved, "utf-8");	// 32
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				// The exception comes before any field is assigned, so a wrong ID leaves the entry
				// unchanged.
				if (nMessageID != nMsgID) throw new XDRException("JpDrametorChargeCoinHistory.Load() - Invalid message identifier");
			}
 
			pkgSeq = Serializer.LoadString(stream, "utf-8");	// 20
			paySeq = Serializer.LoadString(stream, "utf-8");	// 20
			trType = Serializer.LoadString(stream, "utf-8");	// 8
			payAmt = Serializer.LoadLong(stream);
			coinBal = Serializer.LoadLong(stream);
			chrg1Bal = Serializer.LoadLong(stream);
			chrg2Bal = Serializer.LoadLong(stream);
			chrg3Bal = Serializer.LoadLong(stream);
			chrg4Bal = Serializer.LoadLong(stream);
			// Amounts are read after the balances, the reverse of the field declaration order in
			// AnsJpDrametorUseCoin.
			chrg1Amt = Serializer.LoadLong(stream);
			chrg2Amt = Serializer.LoadLong(stream);
			chrg3Amt = Serializer.LoadLong(stream);
			chrg4Amt = Serializer.LoadLong(stream);
			pgId = Serializer.LoadString(stream, "utf-8");	// 16
			cpId = Serializer.LoadString(stream, "utf-8");	// 16
			memo = Serializer.LoadString(stream, "utf-8");	// 256
			mgrId = Serializer.LoadString(stream, "utf-8");	// 16
			itemId = Serializer.LoadString(stream, "utf-8");	// 16
			title = Serializer.LoadString(stream, "utf-8");	// 512
			payDttm = Serializer.LoadString(stream, "utf-8");	// 14
			cancelFg = Serializer.LoadString(stream, "utf-8");	// 1
			chargeItemId = Serializer.LoadString(stream, "utf-8");	// 16
			currency = Serializer.LoadString(stream, "utf-8");	// 8
			location = Serializer.LoadString(stream, "utf-8");	// 8
			authNo = Serializer.LoadString(stream, "utf-8");	// 32
			authDttm = Serializer.LoadString(stream, "utf-8");	// 14
			rowCnt = Serializer.LoadInt(stream);
			totalCnt = Serializer.LoadInt(stream);
			// reserved is the last field in all three methods. Anything added after it must be
			// added after it in GetLength, Save and Load alike.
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
