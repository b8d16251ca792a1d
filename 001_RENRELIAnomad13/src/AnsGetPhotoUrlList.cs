namespace RENRELIA.nomad_1_3
{
    using System;
    using System.Collections.Generic;
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;

	/// <summary>
	/// RENRELIA.nomad_1_3.AnsGetPhotoUrlList message class
	/// <para>
	/// 멤버들의 프로필사진 URL 조회에 대한 응답<br></br>
	/// </para>
	/// </summary>
	public sealed class AnsGetPhotoUrlList : IMessage
	{
		/// <summary>
		/// MessageID, 71462874
		/// </summary>
		public const int nMsgID = 71462874;

		/// <summary>
		/// A new message is top-level, so the 4-byte ID is written and expected. A parent that
		/// embeds it must set the flag alike on both sides.
		/// </summary>
		public AnsGetPhotoUrlList()
		{
			__subMessageFlag = false;
		}

		/// <summary>
		/// Message ID : int, 71462874
		/// </summary>
		/// <returns>Message ID</returns>
		public override int GetID()
		{
			return nMsgID;
		}

		/// <summary>
		/// Get message name : string, AnsGetPhotoUrlList
		/// </summary>
		/// <returns>Message name</returns>
		public override string GetName()
		{
			return "AnsGetPhotoUrlList";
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
			/* map<unsigned long, std::string> */
			nLength += 4;
			// The map, like the list, costs 4 bytes for its count even when empty. Each entry adds
			// its key length plus its UTF-8 string length.
			foreach(KeyValuePair<long, string> iter1 in photoUrlMap)
			{
				nLength += Serializer.GetLongLength(iter1.Key);
				nLength += Serializer.GetStringLength(iter1.Value, "utf-8");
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
			/* map<unsigned long, std::string> */
			stream.Write(System.Net.IPAddress.HostToNetworkOrder(photoUrlMap.Count));
			// Entries go out in the dictionary's enumeration order. Load adds them by key, so that
			// order has no effect on the loaded map.
			foreach(KeyValuePair<long, string> iter1 in photoUrlMap)
			{
				Serializer.SaveLong(stream, iter1.Key);
				Serializer.SaveString(stream, iter1.Value, "utf-8");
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
					throw new XDRException("AnsGetPhotoUrlList.Load() - Invalid message identifier");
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

			/* map<unsigned long, std::string> */
			photoUrlMap.Clear();

			nItems = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for (nIter = 0; nIter < nItems; nIter++)
			{
				long photoUrlMapKey;
				string photoUrlMapValue;
				photoUrlMapKey = Serializer.LoadLong(stream);
				photoUrlMapValue = Serializer.LoadString(stream, "utf-8");
				// Dictionary.Add throws on a key that appears twice in the stream, and the entries
				// read before it remain in the map.
				photoUrlMap.Add(photoUrlMapKey, photoUrlMapValue);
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
		/// photoUrlMap : map<unsigned long, std::string> type.
		/// <para>
		/// photoUrlMap
		/// 프로필사진 URL<br></br>
		/// </para>
		/// </summary>
		public Dictionary<long, string> photoUrlMap = new Dictionary<long, string>();
	
		/// <summary>
		/// subMessageFlag
		/// </summary>
		private bool __subMessageFlag;
	}
}
