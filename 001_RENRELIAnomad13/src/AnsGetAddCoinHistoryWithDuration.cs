/*
 * Response carrying coin change records plus free, paid and total balances, serialized with the
 * same field layout as AnsGetAddCoinHistory. Only the message identifier and name differ, so Load
 * tells the two apart solely by that leading identifier. GetLength, Save and Load follow one
 * order: optional identifier, AnsHeader, record count, records, then the three balances. When the
 * sub-message flag is set, all three methods skip the identifier.
 */
namespace RENRELIA.nomad_1_3
{
	/// <summary> (응답) 코인 증감 히스토리 (limit 개수 미만이면 더이상 데이터가 없는 경우), 코인 잔액 포함
	/// </summary>
	public sealed class AnsGetAddCoinHistoryWithDuration : XDR.IMessage
	{
		/// <summary>
		/// The layout after this value matches AnsGetAddCoinHistory, so this value is the only
		/// thing that makes Load reject the other response's bytes.
		/// </summary>
		public const int nMsgID = 0x0827e7ea; // 136833002
		private bool bSubMessageFlag;
		public AnsGetAddCoinHistoryWithDuration()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override System.String GetName()
		{
			return "AnsGetAddCoinHistoryWithDuration";
		}
		public AnsHeader header = new AnsHeader();
		public System.Collections.Generic.List<AddCoinHistory> historyList = new System.Collections.Generic.List<AddCoinHistory>();
		public System.Int64 freeCoinBalance;
		public System.Int64 paidCoinBalance;
		public System.Int64 totalCoinBalance;

		public override int GetLength()
		{
			int __nTotalLength = 0;
			if ( ! bSubMessageFlag )
				__nTotalLength += XDR.Translator.Serializer.GetIntLength(AnsGetAddCoinHistoryWithDuration.nMsgID);
			__nTotalLength += XDR.Translator.Serializer.GetMessageLength(header);
			// A fixed four bytes for the record count that Save writes with stream.Write; two
			// records give 4 plus the sum of both records' lengths.
			__nTotalLength += 4; /* Length of structure value array length value */
			foreach( XDR.IMessage __element in historyList )
				__nTotalLength += XDR.Translator.Serializer.GetMessageLength(__element);
			__nTotalLength += XDR.Translator.Serializer.GetLongLength(freeCoinBalance);
			__nTotalLength += XDR.Translator.Serializer.GetLongLength(paidCoinBalance);
			__nTotalLength += XDR.Translator.Serializer.GetLongLength(totalCoinBalance);
			return __nTotalLength;
		}

		public override void Save(System.IO.BinaryWriter stream)
		{
			if ( ! bSubMessageFlag )
				stream.Write(System.Net.IPAddress.HostToNetworkOrder(AnsGetAddCoinHistoryWithDuration.nMsgID));
			XDR.Translator.Serializer.SaveMessage(stream, header);
			// The count is cast to int and made big-endian so it pairs with the NetworkToHostOrder
			// read in Load.
			stream.Write(System.Net.IPAddress.HostToNetworkOrder((int)historyList.Count));
			foreach( XDR.IMessage __element in historyList )
				XDR.Translator.Serializer.SaveMessage(stream, __element);
			XDR.Translator.Serializer.SaveLong(stream, freeCoinBalance);
			XDR.Translator.Serializer.SaveLong(stream, paidCoinBalance);
			XDR.Translator.Serializer.SaveLong(stream, totalCoinBalance);
		}

		public override void Load(System.IO.BinaryReader stream)
		{
			if ( ! bSubMessageFlag )
			{
				int __msgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if ( __msgID != AnsGetAddCoinHistoryWithDuration.nMsgID )
					throw new XDR.XDRException("AnsGetAddCoinHistoryWithDuration.Load() - Invalid message identifier");
			}
			XDR.Translator.Serializer.LoadMessage(stream, header);
			// Without this, loading twice into one instance would leave the first call's records
			// in front of the new ones.
			historyList.Clear();
			int __nTemp_historyList = (System.Int32)System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
			// Each pass builds a new AddCoinHistory, so list entries never share state; a zero or
			// negative count yields an empty list.
			for ( int i = 0; i < __nTemp_historyList; ++ i )
			{
				AddCoinHistory __element = new AddCoinHistory();
				XDR.Translator.Serializer.LoadMessage(stream, __element);
				historyList.Add(__element);
			}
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
