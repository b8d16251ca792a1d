/*
 * Response that returns a list of JpDrametorUseCoinHistory records and a trailing reserved string
 * after an AnsHeader, encoded to and from a binary stream. Save writes the optional identifier,
 * the header, a big-endian record count, every record and then the string. Load reads the same
 * sequence, and GetLength adds up the matching sizes. The sub-message flag is the only state
 * besides the fields, deciding whether the identifier appears.
 */
namespace RENRELIA.nomad_1_3
{
	/// <summary> (응답) 히스토리 조회
	/// </summary>
	public sealed class AnsJpDrametorGetUseCoinHistory : XDR.IMessage
	{
		public const int nMsgID = 0x06871d0a; // 109518090
		private bool bSubMessageFlag;
		public AnsJpDrametorGetUseCoinHistory()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override System.String GetName()
		{
			return "AnsJpDrametorGetUseCoinHistory";
		}
		public AnsHeader header = new AnsHeader();
		public System.Collections.Generic.List<JpDrametorUseCoinHistory> historyList = new System.Collections.Generic.List<JpDrametorUseCoinHistory>();
		public System.String reserved;

		public override int GetLength()
		{
			int __nTotalLength = 0;
			if ( ! bSubMessageFlag )
				__nTotalLength += XDR.Translator.Serializer.GetIntLength(AnsJpDrametorGetUseCoinHistory.nMsgID);
			__nTotalLength += XDR.Translator.Serializer.GetMessageLength(header);
			// Four bytes for the count that Save writes; with an empty list, only these four bytes
			// are added for it.
			__nTotalLength += 4; /* Length of structure value array length value */
			foreach( XDR.IMessage __element in historyList )
				__nTotalLength += XDR.Translator.Serializer.GetMessageLength(__element);
			__nTotalLength += XDR.Translator.Serializer.GetStringLength(reserved, "utf-8");
			return __nTotalLength;
		}

		public override void Save(System.IO.BinaryWriter stream)
		{
			if ( ! bSubMessageFlag )
				stream.Write(System.Net.IPAddress.HostToNetworkOrder(AnsJpDrametorGetUseCoinHistory.nMsgID));
			XDR.Translator.Serializer.SaveMessage(stream, header);
			// The count is written even when the list is empty, so Load always finds a count
			// before the reserved string.
			stream.Write(System.Net.IPAddress.HostToNetworkOrder((int)historyList.Count));
			foreach( XDR.IMessage __element in historyList )
				XDR.Translator.Serializer.SaveMessage(stream, __element);
			XDR.Translator.Serializer.SaveString(stream, reserved, "utf-8");
		}

		public override void Load(System.IO.BinaryReader stream)
		{
			if ( ! bSubMessageFlag )
			{
				int __msgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if ( __msgID != AnsJpDrametorGetUseCoinHistory.nMsgID )
					throw new XDR.XDRException("AnsJpDrametorGetUseCoinHistory.Load() - Invalid message identifier");
			}
			XDR.Translator.Serializer.LoadMessage(stream, header);
			historyList.Clear();
			// The count read here limits the loop; a zero or negative value adds no records, and
			// Load moves on to the string.
			int __nTemp_historyList = (System.Int32)System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for ( int i = 0; i < __nTemp_historyList; ++ i )
			{
				JpDrametorUseCoinHistory __element = new JpDrametorUseCoinHistory();
				XDR.Translator.Serializer.LoadMessage(stream, __element);
				historyList.Add(__element);
			}
			// The string is read only after every record, so the count must match the records
			// actually written, or this read lands mid-record.
			reserved = XDR.Translator.Serializer.LoadString(stream, "utf-8");
		}

		/// <summary> 상위 메시지의 일부로 포함될 경우의 플래그를 설정합니다. (내부 사용 전용 메서드; SubMessage일 경우, MsgID가 생략됩니다.)
		/// </summary>
		/// <param name="bSubMessageFlag"> SubMessage 여부 </param>
		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}

		/// <summary> 상위 메시지의 일부로 포함될 경우의 플래그를 반환합니다.
		/// </summary>
		/// <returns> SubMessage 여부 </returns>
		public override bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
	}
}
