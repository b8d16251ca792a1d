/*
 * Response that carries an AnsHeader and three coin balances (free, paid, total) and converts them
 * to and from a binary stream in that order. It has the same layout as AnsGetCoinBalance under a
 * different identifier, so a reader expecting one type rejects the other through the identifier
 * check in Load. GetLength, Save and Load all consult the private sub-message flag to decide
 * whether that identifier is counted, written and read.
 */
namespace RENRELIA.nomad_1_3
{
	/// <summary> (응답) 코인 잔액 조회
	/// </summary>
	public sealed class AnsGetCoinBalance2 : XDR.IMessage
	{
		/// <summary>
		/// Load compares this against the first four bytes, so a stream of AnsGetCoinBalance bytes
		/// fails here even though every following field would parse.
		/// </summary>
		public const int nMsgID = 0x01b76d4a; // 28798282
		private bool bSubMessageFlag;
		public AnsGetCoinBalance2()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override System.String GetName()
		{
			return "AnsGetCoinBalance2";
		}
		public AnsHeader header = new AnsHeader();
		public System.Int64 freeCoinBalance;
		public System.Int64 paidCoinBalance;
		public System.Int64 totalCoinBalance;

		public override int GetLength()
		{
			int __nTotalLength = 0;
			if ( ! bSubMessageFlag )
				__nTotalLength += XDR.Translator.Serializer.GetIntLength(AnsGetCoinBalance2.nMsgID);
			__nTotalLength += XDR.Translator.Serializer.GetMessageLength(header);
			__nTotalLength += XDR.Translator.Serializer.GetLongLength(freeCoinBalance);
			__nTotalLength += XDR.Translator.Serializer.GetLongLength(paidCoinBalance);
			__nTotalLength += XDR.Translator.Serializer.GetLongLength(totalCoinBalance);
			return __nTotalLength;
		}

		public override void Save(System.IO.BinaryWriter stream)
		{
			// Only a standalone message writes the identifier, which keeps GetLength's count and
			// Load's expectation in step with the bytes written.
			if ( ! bSubMessageFlag )
				stream.Write(System.Net.IPAddress.HostToNetworkOrder(AnsGetCoinBalance2.nMsgID));
			XDR.Translator.Serializer.SaveMessage(stream, header);
			XDR.Translator.Serializer.SaveLong(stream, freeCoinBalance);
			XDR.Translator.Serializer.SaveLong(stream, paidCoinBalance);
			XDR.Translator.Serializer.SaveLong(stream, totalCoinBalance);
		}

		public override void Load(System.IO.BinaryReader stream)
		{
			if ( ! bSubMessageFlag )
			{
				int __msgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if ( __msgID != AnsGetCoinBalance2.nMsgID )
					throw new XDR.XDRException("AnsGetCoinBalance2.Load() - Invalid message identifier");
			}
			// The header is filled in place, so it must be read before the three balances that
			// follow it in the stream.
			XDR.Translator.Serializer.LoadMessage(stream, header);
			freeCoinBalance = XDR.Translator.Serializer.LoadLong(stream);
			paidCoinBalance = XDR.Translator.Serializer.LoadLong(stream);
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
