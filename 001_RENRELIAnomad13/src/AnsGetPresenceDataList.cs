namespace RENRELIA.nomad_1_3
{
    using System;
    using System.Collections.Generic;
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;

	/// <summary>
	/// RENRELIA.nomad_1_3.AnsGetPresenceDataList message class
	/// <para>
	/// 멤버들의 누마드 상태 정보 조회에 대한 응답<br></br>
	/// </para>
	/// </summary>
	public sealed class AnsGetPresenceDataList : IMessage
	{
		/// <summary>
		/// MessageID, 267375530
		/// </summary>
		public const int nMsgID = 267375530;

		/// <summary>
		/// A new message is top-level, so the 4-byte ID is written and expected. A parent that
		/// embeds it must set the flag alike on both sides.
		/// </summary>
		public AnsGetPresenceDataList()
		{
			__subMessageFlag = false;
		}

		/// <summary>
		/// Message ID : int, 267375530
		/// </summary>
		/// <returns>Message ID</returns>
		public override int GetID()
		{
			return nMsgID;
		}

		/// <summary>
		/// Get message name : string, AnsGetPresenceDataList
		/// </summary>
		/// <returns>Message name</returns>
		public override string GetName()
		{
			return "AnsGetPresenceDataList";
		}

		/// <summary>
		/// Get message length : int
		/// </summary>
		/// <returns>Message length</returns>
		public override int GetLength()
		{
			int nLength = 0;

			/* unsigned int */
			if (!__subMessageFlag)
			{
				nLength += Serializer.GetIntLength(nMsgID);
			}
			// The terms must follow Save's order and conditions: header, then the number list,
			// then the map.
			nLength += Serializer.GetMessageLength(header);
			/* vector<unsigned long> */
 			nLength += 4;
			foreach(long iter1 in memberNoList)
			{
				nLength += Serializer.GetLongLength(iter1);
			}
			/* map<unsigned long, PresenceData> */
			nLength += 4;
			// The map costs 4 bytes for its count even when empty. Each entry adds its key length
			// plus the nested message's own length.
			foreach(KeyValuePair<long, PresenceData> iter1 in presenceDataMap)
			{
				nLength += Serializer.GetLongLength(iter1.Key);
				nLength += Serializer.GetMessageLength(iter1.Value);
			}

			return nLength;
		}

		/// <summary>
		/// Serialize this message into stream.
		/// </summary>
		/// <param name="stream">where this message will be written</param>
		public override void Save(System.IO.BinaryWriter stream)
		{
			/* unsigned int */
			if (!__subMessageFlag)
			{
				stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
			}

			Serializer.SaveMessage(stream, header);
			/* vector<unsigned long> */
			stream.Write(System.Net.IPAddress.HostToNetworkOrder(memberNoList.Count));
			foreach(long iter1 in memberNoList)
			{
				Serializer.SaveLong(stream, iter1);
			}
			/* map<unsigned long, PresenceData> */
			stream.Write(System.Net.IPAddress.HostToNetworkOrder(presenceDataMap.Count));
			// Entries go out in the dictionary's enumeration order. Load adds them by key, so that
			// order has no effect on the loaded map.
			foreach(KeyValuePair<long, PresenceData> iter1 in presenceDataMap)
			{
				Serializer.SaveLong(stream, iter1.Key);
				Serializer.SaveMessage(stream, iter1.Value);
			}
		}

		/// <summary>
		/// Deserialize this message from stream.
		/// </summary>
		/// <param name="stream">containing serialized message</param>
		public override void Load(System.IO.BinaryReader stream)
		{
			int nIter;
			int nItems;
			int nMsgIDRead;

			/* unsigned int */
			if (!__subMessageFlag)
			{
				nMsgIDRead = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
				// This check runs before any field changes, so a mismatch leaves the message as it
				// was.
				if (nMsgIDRead != nMsgID)
				{
					throw new XDRException("AnsGetPresenceDataList.Load() - Invalid message identifier");
				}
			}

			Serializer.LoadMessage(stream, header);

			/* vector<unsigned long> */
			memberNoList.Clear();

			// Each collection is cleared before its count is read, so loading replaces old
			// contents. A zero or negative count leaves it empty.
			nItems = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for (nIter = 0; nIter < nItems; nIter++)
			{
				long memberNoListElement;
				memberNoListElement = Serializer.LoadLong(stream);
				memberNoList.Add(memberNoListElement);
			}

			/* map<unsigned long, PresenceData> */
			presenceDataMap.Clear();

			nItems = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for (nIter = 0; nIter < nItems; nIter++)
			{
				long presenceDataMapKey;
				PresenceData presenceDataMapValue;
				presenceDataMapKey = Serializer.LoadLong(stream);

				// Each entry gets a fresh PresenceData, so loaded values share no state.
				presenceDataMapValue = new PresenceData();
				Serializer.LoadMessage(stream, presenceDataMapValue);
				// Dictionary.Add throws on a key that appears twice in the stream, and the entries
				// read before it remain in the map.
				presenceDataMap.Add(presenceDataMapKey, presenceDataMapValue);
			}
		}

		/// <summary>
		/// Set subMessageFlag(embedded message)
		/// </summary>
		/// <param name="subMessageFlag">whether sub-message of other message or not</param>
		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.__subMessageFlag = bSubMessageFlag;
		}

		/// <summary>
		/// Get subMessageFlag(embedded message)
		/// </summary>
		/// <returns>subMessageFlag</returns>
		public override bool GetSubMessageFlag()
		{
			return __subMessageFlag;
		}

		/// <summary>
		/// header : AnsHeader type.
		/// <para>
		/// AnsHeader<br></br>
		/// </para>
		/// </summary>
		public AnsHeader header = new AnsHeader();
	
		/// <summary>
		/// memberNoList : vector<unsigned long> type.
		/// <para>
		/// 멤버번호 목록<br></br>
		/// </para>
		/// </summary>
		public List<long> memberNoList = new List<long>();
	
		/// <summary>
		/// presenceDataMap : map<unsigned long, PresenceData> type.
		/// <para>
		/// 멤버번호를 Key로 가변하는 presenceData map
		/// 응답이력이 없는 멤버의 경우 PresenceData가 채워지지 않는다.<br></br>
		/// </para>
		/// </summary>
		public Dictionary<long, PresenceData> presenceDataMap = new Dictionary<long, PresenceData>();
	
		/// <summary>
		/// subMessageFlag
		/// </summary>
		private bool __subMessageFlag;
	}
}
