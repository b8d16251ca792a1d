namespace RENRELIA.nomad_1_3
{
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;

	/// <summary>
	/// RENRELIA.nomad_1_3.AnsSetIdpAuthTicket message class
	/// <para>
	/// 특정 IDP 의 AuthTicket 을 SRV 에 업로드에 대한 응답<br></br>
	/// </para>
	/// </summary>
	public sealed class AnsSetIdpAuthTicket : IMessage
	{
		/// <summary>
		/// MessageID, 111758042
		/// </summary>
		public const int nMsgID = 111758042;

		/// <summary>
		/// A new message is top-level, so the 4-byte ID is written and expected. A parent that
		/// embeds it must set the flag alike on both sides.
		/// </summary>
		public AnsSetIdpAuthTicket()
		{
			__subMessageFlag = false;
		}

		/// <summary>
		/// Message ID : int, 111758042
		/// </summary>
		/// <returns>Message ID</returns>
		public override int GetID()
		{
			return nMsgID;
		}

		/// <summary>
		/// Get message name : string, AnsSetIdpAuthTicket
		/// </summary>
		/// <returns>Message name</returns>
		public override string GetName()
		{
			return "AnsSetIdpAuthTicket";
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
			// The length is the optional ID plus the header. It must stay in step with Save, which
			// writes exactly these two parts.
			nLength += Serializer.GetMessageLength(header);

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
				// On a mismatch this throws before the header is read, so the header keeps its
				// previous contents.
				if (nMsgIDRead != nMsgID)
				{
					throw new XDRException("AnsSetIdpAuthTicket.Load() - Invalid message identifier");
				}
			}

			// Nothing is read after the header. A field added to Save must also be read here and
			// counted in GetLength.
			Serializer.LoadMessage(stream, header);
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
		/// subMessageFlag
		/// </summary>
		private bool __subMessageFlag;
	}
}
