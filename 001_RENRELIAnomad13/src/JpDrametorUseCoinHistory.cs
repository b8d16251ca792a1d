/*
 * Holds one coin-use history entry and turns it into bytes and back. It resembles
 * JpDrametorChargeCoinHistory but lacks pkgSeq, the four pool amounts and the fields from
 * chargeItemId through authDttm, and has reqDocno after cancelFg. The layout is two strings, six
 * longs, nine strings, two ints and reserved. GetLength, Save and Load must use this same order,
 * and the sub-message flag decides whether a big-endian ID leads the bytes.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
	public sealed class JpDrametorUseCoinHistory : IMessage
	{
		/// <summary>
		/// The entry starts with paySeq, with no pkgSeq before it, so its bytes cannot be loaded as
		/// a JpDrametorChargeCoinHistory.
		/// </summary>
		public string paySeq;	// [20]
		public string trType;	// [8]
		public long payAmt;
		public long coinBal;
		/// <summary>
		/// Only balances follow coinBal here, with no pool amounts after them, so the strings start
		/// right after chrg4Bal.
		/// </summary>
		public long chrg1Bal;
		public long chrg2Bal;
		public long chrg3Bal;
		public long chrg4Bal;
		public string pgId;	// [16]
		public string cpId;	// [16]
		public string memo;	// [256]
		public string mgrId;	// [16]
		public string itemId;	// [16]
		public string title;	// [512]
		public string payDttm;	// [14]
		public string cancelFg;	// [1]
		/// <summary>
		/// reqDocno takes the slot right after cancelFg, where JpDrametorChargeCoinHistory has
		/// chargeItemId.
		/// </summary>
		public string reqDocno;	// [32]
		public int rowCnt;
		public int totalCnt;
		public string reserved;	// [32]
	
		public const int nMsgID = 85703146;
		
		private bool bSubMessageFlag;
	
		public JpDrametorUseCoinHistory()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;	
		}
	
		public override string GetName()
		{
			return "JpDrametorUseCoinHistory";
		}	
	
		public override int GetLength()
		{
			int nLength = 0;
			
			// Standalone entries count the ID first. With the flag set, the total is just the
			// fields that follow.
			if (!bSubMessageFlag) nLength += Serializer.GetIntLength(nMsgID);

			nLength += Serializer.GetStringLength(paySeq, "utf-8");	// 20
			nLength += Serializer.GetStringLength(trType, "utf-8");	// 8
			// The six longs are counted in the same order Save writes them: payAmt, coinBal, then
			// chrg1Bal through chrg4Bal.
			nLength += Serializer.GetLongLength(payAmt);
			nLength += Serializer.GetLongLength(coinBal);
			nLength += Serializer.GetLongLength(chrg1Bal);
			nLength += Serializer.GetLongLength(chrg2Bal);
			nLength += Serializer.GetLongLength(chrg3Bal);
			nLength += Serializer.GetLongLength(chrg4Bal);
			nLength += Serializer.GetStringLength(pgId, "utf-8");	// 16
			nLength += Serializer.GetStringLength(cpId, "utf-8");	// 16
			nLength += Serializer.GetStringLength(memo, "utf-8");	// 256
			nLength += Serializer.GetStringLength(mgrId, "utf-8");	// 16
			nLength += Serializer.GetStringLength(itemId, "utf-8");	// 16
			nLength += Serializer.GetStringLength(title, "utf-8");	// 512
			nLength += Serializer.GetStringLength(payDttm, "utf-8");	// 14
			nLength += Serializer.GetStringLength(cancelFg, "utf-8");	// 1
			nLength += Serializer.GetStringLength(reqDocno, "utf-8");	// 32
			nLength += Serializer.GetIntLength(rowCnt);
			nLength += Serializer.GetIntLength(totalCnt);
			nLength += Serializer.GetStringLength(reserved, "utf-8");	// 32
			return nLength;	
		}
		
		public override void Save(BinaryWriter stream)
		{
			// The ID is written in network byte order directly on the BinaryWriter, outside
			// Serializer.
			if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));

			Serializer.SaveString(stream, paySeq, "utf-8");	// 20
			Serializer.SaveString(stream, trType, "utf-8");	// 8
			Serializer.SaveLong(stream, payAmt);
			Serializer.SaveLong(stream, coinBal);
			Serializer.SaveLong(stream, chrg1Bal);
			Serializer.SaveLong(stream, chrg2Bal);
			Serializer.SaveLong(stream, chrg3Bal);
			Serializer.SaveLong(stream, chrg4Bal);
			Serializer.SaveString(stream, pgId, "utf-8");	// 16
			Serializer.SaveString(stream, cpId, "utf-8");	// 16
			Serializer.SaveString(stream, memo, "utf-8");	// 256
			Serializer.SaveString(stream, mgrId, "utf-8");	// 16
			Serializer.SaveString(stream, itemId, "utf-8");	// 16
			Serializer.SaveString(stream, title, "utf-8");	// 512
			Serializer.SaveString(stream, payDttm, "utf-8");	// 14
			Serializer.SaveString(stream, cancelFg, "utf-8");	// 1
			// reqDocno is written after cancelFg and before the two ints. Load reads it at the
			// same position.
			Serializer.SaveString(stream, reqDocno, "utf-8");	// 32
			Serializer.SaveInt(stream, rowCnt);
			Serializer.SaveInt(stream, totalCnt);
			Serializer.SaveString(stream, reserved, "utf-8");	// 32
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				// The ID check runs before any field is read, so a wrong ID throws and leaves all
				// fields as they were.
				if (nMessageID != nMsgID) throw new XDRException("JpDrametorUseCoinHistory.Load() - Invalid message identifier");
			}
 
			paySeq = Serializer.LoadString(stream, "utf-8");	// 20
			trType = Serializer.LoadString(stream, "utf-8");	// 8
			payAmt = Serializer.LoadLong(stream);
			coinBal = Serializer.LoadLong(stream);
			chrg1Bal = Serializer.LoadLong(stream);
			chrg2Bal = Serializer.LoadLong(stream);
			chrg3Bal = Serializer.LoadLong(stream);
			chrg4Bal = Serializer.LoadLong(stream);
			pgId = Serializer.LoadString(stream, "utf-8");	// 16
			cpId = Serializer.LoadString(stream, "utf-8");	// 16
			memo = Serializer.LoadString(stream, "utf-8");	// 256
			mgrId = Serializer.LoadString(stream, "utf-8");	// 16
			itemId = Serializer.LoadString(stream, "utf-8");	// 16
			title = Serializer.LoadString(stream, "utf-8");	// 512
			payDttm = Serializer.LoadString(stream, "utf-8");	// 14
			cancelFg = Serializer.LoadString(stream, "utf-8");	// 1
			reqDocno = Serializer.LoadString(stream, "utf-8");	// 32
			// rowCnt and totalCnt are read right after reqDocno, then reserved, mirroring the
			// order in Save.
			rowCnt = Serializer.LoadInt(stream);
			totalCnt = Serializer.LoadInt(stream);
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
