namespace RENRELIA.nomad_1_3
{
    using System;
    using System.Collections.Generic;
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;

	/// <summary>
	/// RENRELIA.nomad_1_3.AnsGetGameIdpAuthTicket message class
	/// <para>
	/// 게임별 IdpAuthTicket에 대한 조회 응답<br></br>
	/// </para>
	/// </summary>
	public sealed class AnsGetGameIdpAuthTicket : IMessage
	{
		/// <summary>
		/// MessageID, 254737066
		/// </summary>
		public const int nMsgID = 254737066;

		/// <summary>
		/// A new message is top-level, so the 4-byte ID is written and expected. A parent that
		/// embeds it must set the flag the same way on both sides.
		/// </summary>
		public AnsGetGameIdpAuthTicket()
		{
			__subMessageFlag = false;
		}

		/// <summary>
		/// Message ID : int, 254737066
		/// </summary>
		/// <returns>Message ID</returns>
		public override int GetID()
		{
			return nMsgID;
		}

		/// <summary>
		/// Get message name : string, AnsGetGameIdpAuthTicket
		/// </summary>
		/// <returns>Message name</returns>
		public override string GetName()
		{
			return "AnsGetGameIdpAuthTicket";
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
			/* vector<IdpAuthTicketItem> */
 			nLength += 4;
			// An empty list still counts 4 bytes for its count prefix, and each item then adds its
			// own length.
			foreach(IMessage iter1 in idpAuthTicketItemList)
			{
				nLength += Serializer.GetMessageLength(iter1);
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
			/* vector<IdpAuthTicketItem> */
			stream.Write(System.Net.IPAddress.HostToNetworkOrder(idpAuthTicketItemList.Count));
			foreach(IMessage iter1 in idpAuthTicketItemList)
			{
				Serializer.SaveMessage(stream, iter1);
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
				// as they were.
				if (nMsgIDRead != nMsgID)
				{
					throw new XDRException("AnsGetGameIdpAuthTicket.Load() - Invalid message identifier");
				}
			}

			Serializer.LoadMessage(stream, header);

			/* vector<IdpAuthTicketItem> */
			idpAuthTicketItemList.Clear();

			// The list was cleared first, so loading replaces rather than appends. A zero or
			// negative count leaves it empty.
			nItems = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for (nIter = 0; nIter < nItems; nIter++)
			{
				IdpAuthTicketItem idpAuthTicketItemListElement;
				idpAuthTicketItemListElement = new IdpAuthTicketItem();
				// Each item is a fresh instance. If one throws, the items read before it stay in
				// the list.
				Serializer.LoadMessage(stream, idpAuthTicketItemListElement);
				idpAuthTicketItemList.Add(idpAuthTicketItemListElement);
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
		/// idpAuthTicketItemList : vector<IdpAuthTicketItem> type.
		/// <para>
		/// IDP 계정 인증 토큰정보 리스트<br></br>
		/// </para>
		/// </summary>
		public List<IdpAuthTicketItem> idpAuthTicketItemList = new List<IdpAuthTicketItem>();
	
		/// <summary>
		/// subMessageFlag
		/// </summary>
		private bool __subMessageFlag;
	}
}
