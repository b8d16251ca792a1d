namespace RENRELIA.nomad_1_3
{
    using System;
    using System.Collections.Generic;
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;

	/// <summary>
	/// RENRELIA.nomad_1_3.AnsGetGameRecommender message class
	/// <para>
	/// 내가 추천한 친구(게임) 조회에 대한 응답<br></br>
	/// </para>
	/// </summary>
	public sealed class AnsGetGameRecommender : IMessage
	{
		/// <summary>
		/// MessageID, 138916746
		/// </summary>
		public const int nMsgID = 138916746;

		/// <summary>
		/// A new message is top-level, so the 4-byte ID is written and expected. A parent that
		/// embeds it must set the flag alike on both sides.
		/// </summary>
		public AnsGetGameRecommender()
		{
			__subMessageFlag = false;
		}

		/// <summary>
		/// Message ID : int, 138916746
		/// </summary>
		/// <returns>Message ID</returns>
		public override int GetID()
		{
			return nMsgID;
		}

		/// <summary>
		/// Get message name : string, AnsGetGameRecommender
		/// </summary>
		/// <returns>Message name</returns>
		public override string GetName()
		{
			return "AnsGetGameRecommender";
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
			// The terms must follow Save's order and conditions, or the length will not match the
			// bytes written.
			nLength += Serializer.GetMessageLength(header);
			/* vector<unsigned long> */
 			nLength += 4;
			// An empty list still counts 4 bytes for its count, and each member number adds its
			// own long length.
			foreach(long iter1 in memberNoList)
			{
				nLength += Serializer.GetLongLength(iter1);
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
				// This check runs before any field changes, so a mismatch leaves header and list
				// untouched.
				if (nMsgIDRead != nMsgID)
				{
					throw new XDRException("AnsGetGameRecommender.Load() - Invalid message identifier");
				}
			}

			Serializer.LoadMessage(stream, header);

			/* vector<unsigned long> */
			memberNoList.Clear();

			// The list was cleared first, so loading replaces rather than appends. A zero or
			// negative count leaves it empty.
			nItems = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for (nIter = 0; nIter < nItems; nIter++)
			{
				long memberNoListElement;
				// If a read fails partway, the numbers read before it remain in the list.
				memberNoListElement = Serializer.LoadLong(stream);
				memberNoList.Add(memberNoListElement);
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
		/// Game추천인으로 기록한 타인 memberNo<br></br>
		/// </para>
		/// </summary>
		public List<long> memberNoList = new List<long>();
	
		/// <summary>
		/// subMessageFlag
		/// </summary>
		private bool __subMessageFlag;
	}
}
