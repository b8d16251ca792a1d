namespace RENRELIA.nomad_1_3
{
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;

	/// <summary>
	/// RENRELIA.nomad_1_3.IdpAuthTicketItem message class
	/// <para>
	/// IDP 계정 인증 토큰 정보<br></br>
	/// </para>
	/// </summary>
	public sealed class IdpAuthTicketItem : IMessage
	{
		/// <summary>
		/// MessageID, 151975178
		/// </summary>
		public const int nMsgID = 151975178;

		/// <summary>
		/// A new item is top-level. When it is carried inside a response, writer and reader must
		/// agree on the flag, since it decides whether the 4-byte ID precedes the strings.
		/// </summary>
		public IdpAuthTicketItem()
		{
			__subMessageFlag = false;
		}

		/// <summary>
		/// Message ID : int, 151975178
		/// </summary>
		/// <returns>Message ID</returns>
		public override int GetID()
		{
			return nMsgID;
		}

		/// <summary>
		/// Get message name : string, IdpAuthTicketItem
		/// </summary>
		/// <returns>Message name</returns>
		public override string GetName()
		{
			return "IdpAuthTicketItem";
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
				// The three strings are counted, written and read in one fixed order: code, ID,
				// then ticket. Reordering any one of them shifts the others.
				nLength += Serializer.GetIntLength(nMsgID);
			}
			/*  std::string */
			nLength += Serializer.GetStringLength(idpCode, "utf-8");
			/*  std::string */
			nLength += Serializer.GetStringLength(idpId, "utf-8");
			/*  std::string */
			nLength += Serializer.GetStringLength(idpAuthTicket, "utf-8");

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

			// All three strings use UTF-8, matching Load and GetLength. A different encoding on
			// one side would misread the bytes.
			Serializer.SaveString(stream, idpCode, "utf-8");
			Serializer.SaveString(stream, idpId, "utf-8");
			Serializer.SaveString(stream, idpAuthTicket, "utf-8");
		}

		/// <summary>
		/// Deserialize this message from stream.
		/// </summary>
		/// <param name="stream">containing serialized message</param>
		public override void Load(System.IO.BinaryReader stream)
		{
			int nMsgIDRead;

			/* unsigned int */
			if (!__subMessageFlag)
			{
				nMsgIDRead = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
				// This check runs before the strings are read, so a mismatch leaves all three
				// fields unchanged.
				if (nMsgIDRead != nMsgID)
				{
					throw new XDRException("IdpAuthTicketItem.Load() - Invalid message identifier");
				}
			}

			/*  std::string */
			idpCode = Serializer.LoadString(stream, "utf-8");
			/*  std::string */
			idpId = Serializer.LoadString(stream, "utf-8");
			/*  std::string */
			idpAuthTicket = Serializer.LoadString(stream, "utf-8");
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
		/// idpCode :  std::string  type.
		/// <para>
		/// 인증정보를 제공한 IDP의 유니크 코드<br></br>
		/// </para>
		/// </summary>
		public string idpCode;
	
		/// <summary>
		/// idpId :  std::string  type.
		/// <para>
		/// 인증정보를 제공한 IDP의 유니크 ID<br></br>
		/// </para>
		/// </summary>
		public string idpId;
	
		/// <summary>
		/// idpAuthTicket :  std::string  type.
		/// <para>
		/// IDP 계정 인증 토큰<br></br>
		/// </para>
		/// </summary>
		public string idpAuthTicket;
	
		/// <summary>
		/// subMessageFlag
		/// </summary>
		private bool __subMessageFlag;
	}
}
