/*
 * Holds an answer message made of a header, a list of JpDrametorChargeCoinHistory entries and a
 * reserved string, and turns it into bytes and back. GetLength, Save and Load go through the
 * fields in the same order, so a field added or moved must change in all three. Unless the
 * sub-message flag is set, a big-endian message ID comes first and Load checks it.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
	public sealed class AnsJpDrametorGetChargeCoinHistory : IMessage
	{
		public AnsHeader header = new AnsHeader();
		public List<JpDrametorChargeCoinHistory> historyList = new List<JpDrametorChargeCoinHistory>();
		public string reserved;	// [32]
	
		public const int nMsgID = 206085370;
		
		/// <summary>
		/// When true, the ID prefix is left out of GetLength, Save and Load alike, so the writer
		/// and the reader must use the same setting.
		/// </summary>
		private bool bSubMessageFlag;
	
		public AnsJpDrametorGetChargeCoinHistory()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;	
		}
	
		public override string GetName()
		{
			return "AnsJpDrametorGetChargeCoinHistory";
		}	
	
		public override int GetLength()
		{
			int nLength = 0;
			
			if (!bSubMessageFlag) nLength += Serializer.GetIntLength(nMsgID);

			nLength += Serializer.GetMessageLength(header);
			// Matches the four bytes Save writes for the count with stream.Write(int). An empty
			// list still adds these four bytes, and three items add four plus each item's own
			// length.
			nLength += 4;	// Length Of List
			foreach(IMessage item in historyList)	{
				nLength += Serializer.GetMessageLength(item);	// Structure: JpDrametorChargeCoinHistory
			}

			nLength += Serializer.GetStringLength(reserved, "utf-8");	// 32
			return nLength;	
		}
		
		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));

			Serializer.SaveMessage(stream, header);
			stream.Write(IPAddress.HostToNetworkOrder(historyList.Count));
			foreach(IMessage item in historyList) {
				Serializer.SaveMessage(stream, item);	// Structure: JpDrametorChargeCoinHistory
			}

			Serializer.SaveString(stream, reserved, "utf-8");	// 32
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				// The exception comes before the header or list is touched, so a mismatched stream
				// leaves the earlier contents in place.
				if (nMessageID != nMsgID) throw new XDRException("AnsJpDrametorGetChargeCoinHistory.Load() - Invalid message identifier");
			}
 
			Serializer.LoadMessage(stream, header);
			// Clearing first makes a second Load on the same instance replace the entries rather
			// than append to them.
			historyList.Clear();
			int nListHistoryLength = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			// A zero or negative count reads no items and leaves the list empty.
			for (int i = 0; i < nListHistoryLength; ++i)	{
				JpDrametorChargeCoinHistory item = new JpDrametorChargeCoinHistory();
				Serializer.LoadMessage(stream, item);
				historyList.Add(item);	// Structure: JpDrametorChargeCoinHistory
			}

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
