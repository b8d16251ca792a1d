/*
 * Holds an answer message with the same layout as AnsJpDrametorGetChargeCoinHistory: header, a
 * count-prefixed list of JpDrametorChargeCoinHistory items, then a reserved string. Only the ID
 * and name differ. GetLength, Save and Load must keep one field order, and the sub-message flag
 * decides whether the ID leads the bytes.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
	public sealed class AnsJpDrametorGetStrmChargeCoinHistory : IMessage
	{
		public AnsHeader header = new AnsHeader();
		public List<JpDrametorChargeCoinHistory> historyList = new List<JpDrametorChargeCoinHistory>();
		public string reserved;	// [32]
	
		/// <summary>
		/// The field layout matches AnsJpDrametorGetChargeCoinHistory, so this ID is the only thing
		/// in the bytes that tells the two apart. With the sub-message flag set, Load cannot detect
		/// the other message's bytes.
		/// </summary>
		public const int nMsgID = 139635626;
		
		private bool bSubMessageFlag;
	
		public AnsJpDrametorGetStrmChargeCoinHistory()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;	
		}
	
		public override string GetName()
		{
			return "AnsJpDrametorGetStrmChargeCoinHistory";
		}	
	
		public override int GetLength()
		{
			int nLength = 0;
			
			if (!bSubMessageFlag) nLength += Serializer.GetIntLength(nMsgID);

			nLength += Serializer.GetMessageLength(header);
			// Counts the four bytes of the list count that Save writes with stream.Write(int)
			// ahead of the items.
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
			// The count goes first in network byte order so that Load knows how many items to read
			// before the reserved string.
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
				if (nMessageID != nMsgID) throw new XDRException("AnsJpDrametorGetStrmChargeCoinHistory.Load() - Invalid message identifier");
			}
 
			Serializer.LoadMessage(stream, header);
			// Clears the list so reloading an instance does not keep entries from an earlier Load.
			historyList.Clear();
			int nListHistoryLength = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			// With a count of zero or less, the loop body never runs.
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
