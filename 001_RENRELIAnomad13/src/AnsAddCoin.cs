namespace RENRELIA.nomad_1_3
{
	/// <summary> (응답) 코인 증감
	/// </summary>
	public sealed class AnsAddCoin : XDR.IMessage
	{
		/// <summary>
		/// Identifier checked by Load; it must match the peer's value or every load throws.
		/// </summary>
		public const int nMsgID = 0x0337821a; // 53969434
		private bool bSubMessageFlag;
		public AnsAddCoin()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override System.String GetName()
		{
			return "AnsAddCoin";
		}
		public AnsHeader header = new AnsHeader();
		public System.Int64 totalCoinBalance;

		/// <summary>
		/// Size is the identifier (only when not nested), the header and one long balance.
		/// </summary>
		public override int GetLength()
		{
			int __nTotalLength = 0;
			if ( ! bSubMessageFlag )
				__nTotalLength += XDR.Translator.Serializer.GetIntLength(AnsAddCoin.nMsgID);
			__nTotalLength += XDR.Translator.Serializer.GetMessageLength(header);
			__nTotalLength += XDR.Translator.Serializer.GetLongLength(totalCoinBalance);
			return __nTotalLength;
		}

		public override void Save(System.IO.BinaryWriter stream)
		{
			if ( ! bSubMessageFlag )
				stream.Write(System.Net.IPAddress.HostToNetworkOrder(AnsAddCoin.nMsgID));
			// Field order here must match Load exactly, since the binary form has no field names.
			XDR.Translator.Serializer.SaveMessage(stream, header);
			XDR.Translator.Serializer.SaveLong(stream, totalCoinBalance);
		}

		public override void Load(System.IO.BinaryReader stream)
		{
			if ( ! bSubMessageFlag )
			{
				// The identifier is converted from big-endian before it is compared, so the wire
				// order stays the same whatever the host order.
				int __msgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if ( __msgID != AnsAddCoin.nMsgID )
					throw new XDR.XDRException("AnsAddCoin.Load() - Invalid message identifier");
			}
			XDR.Translator.Serializer.LoadMessage(stream, header);
			totalCoinBalance = XDR.Translator.Serializer.LoadLong(stream);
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
