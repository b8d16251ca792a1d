/*
 * Carries one coin balance change record and converts it to and from a binary stream: the amounts,
 * codes, the two nested Profile records, timestamps and a free-text memo. GetLength, Save and Load
 * each walk the same fixed field order, so the size GetLength reports matches what Save writes,
 * and Load reads back exactly that layout. Besides the fields, the private sub-message flag is the
 * only state the three methods share; when it is set, the leading message identifier is neither
 * counted, written nor expected. AnsGetAddCoinHistory and AnsGetAddCoinHistoryWithDuration load
 * lists of these records.
 */
namespace RENRELIA.nomad_1_3
{
	/// <summary> 코인 증감 로그 
	/// </summary>
	public sealed class AddCoinHistory : XDR.IMessage
	{
		/// <summary>
		/// Save writes this value first in network byte order and Load checks it, so two message
		/// types must not share it; the trailing comment gives the same number in decimal.
		/// </summary>
		public const int nMsgID = 0x069f261a; // 111093274
		/// <summary>
		/// The constructor sets this to false, so a standalone instance carries its identifier
		/// until SetSubMessageFlag changes it.
		/// </summary>
		private bool bSubMessageFlag;
		public AddCoinHistory()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override System.String GetName()
		{
			return "AddCoinHistory";
		}
		public System.Int64 seq;
		public System.String checksum;
		public System.Int32 gameNo;
		/// <summary>
		/// Created at construction so Save, GetLength and Load can use it without a null check;
		/// Load fills this existing instance in place rather than replacing it.
		/// </summary>
		public Profile targetMember = new Profile();
		public System.String coinTypeCode;
		public System.String itemTypeCode;
		public System.Int64 amount;
		public System.Int64 totalCoinBalance;
		public Profile sender = new Profile();
		public System.String countryCode;
		public System.Int32 reasonTypeCode;
		public System.String memo;
		public System.Int64 refundSeq;
		public System.Int64 registerTime;
		public System.String reserved;

		/// <summary>
		/// Sums the encoded size of each field in the same order Save writes them; a field added
		/// here but not in Save and Load makes the reported size disagree with the bytes on the
		/// wire.
		/// </summary>
		public override int GetLength()
		{
			int __nTotalLength = 0;
			if ( ! bSubMessageFlag )
				__nTotalLength += XDR.Translator.Serializer.GetIntLength(AddCoinHistory.nMsgID);
			__nTotalLength += XDR.Translator.Serializer.GetLongLength(seq);
			__nTotalLength += XDR.Translator.Serializer.GetStringLength(checksum, "utf-8");
			__nTotalLength += XDR.Translator.Serializer.GetIntLength(gameNo);
			__nTotalLength += XDR.Translator.Serializer.GetMessageLength(targetMember);
			__nTotalLength += XDR.Translator.Serializer.GetStringLength(coinTypeCode, "utf-8");
			__nTotalLength += XDR.Translator.Serializer.GetStringLength(itemTypeCode, "utf-8");
			__nTotalLength += XDR.Translator.Serializer.GetLongLength(amount);
			__nTotalLength += XDR.Translator.Serializer.GetLongLength(totalCoinBalance);
			__nTotalLength += XDR.Translator.Serializer.GetMessageLength(sender);
			__nTotalLength += XDR.Translator.Serializer.GetStringLength(countryCode, "utf-8");
			__nTotalLength += XDR.Translator.Serializer.GetIntLength(reasonTypeCode);
			__nTotalLength += XDR.Translator.Serializer.GetStringLength(memo, "utf-8");
			__nTotalLength += XDR.Translator.Serializer.GetLongLength(refundSeq);
			__nTotalLength += XDR.Translator.Serializer.GetLongLength(registerTime);
			__nTotalLength += XDR.Translator.Serializer.GetStringLength(reserved, "utf-8");
			return __nTotalLength;
		}

		public override void Save(System.IO.BinaryWriter stream)
		{
			if ( ! bSubMessageFlag )
				stream.Write(System.Net.IPAddress.HostToNetworkOrder(AddCoinHistory.nMsgID));
			XDR.Translator.Serializer.SaveLong(stream, seq);
			XDR.Translator.Serializer.SaveString(stream, checksum, "utf-8");
			XDR.Translator.Serializer.SaveInt(stream, gameNo);
			XDR.Translator.Serializer.SaveMessage(stream, targetMember);
			XDR.Translator.Serializer.SaveString(stream, coinTypeCode, "utf-8");
			XDR.Translator.Serializer.SaveString(stream, itemTypeCode, "utf-8");
			XDR.Translator.Serializer.SaveLong(stream, amount);
			XDR.Translator.Serializer.SaveLong(stream, totalCoinBalance);
			XDR.Translator.Serializer.SaveMessage(stream, sender);
			XDR.Translator.Serializer.SaveString(stream, countryCode, "utf-8");
			XDR.Translator.Serializer.SaveInt(stream, reasonTypeCode);
			XDR.Translator.Serializer.SaveString(stream, memo, "utf-8");
			XDR.Translator.Serializer.SaveLong(stream, refundSeq);
			XDR.Translator.Serializer.SaveLong(stream, registerTime);
			XDR.Translator.Serializer.SaveString(stream, reserved, "utf-8");
		}

		public override void Load(System.IO.BinaryReader stream)
		{
			// The identifier is read and checked before any field, so a stream holding another
			// message type fails at once with XDRException after consuming only four bytes.
			if ( ! bSubMessageFlag )
			{
				int __msgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if ( __msgID != AddCoinHistory.nMsgID )
					throw new XDR.XDRException("AddCoinHistory.Load() - Invalid message identifier");
			}
			seq = XDR.Translator.Serializer.LoadLong(stream);
			checksum = XDR.Translator.Serializer.LoadString(stream, "utf-8");
			gameNo = XDR.Translator.Serializer.LoadInt(stream);
			XDR.Translator.Serializer.LoadMessage(stream, targetMember);
			coinTypeCode = XDR.Translator.Serializer.LoadString(stream, "utf-8");
			itemTypeCode = XDR.Translator.Serializer.LoadString(stream, "utf-8");
			amount = XDR.Translator.Serializer.LoadLong(stream);
			totalCoinBalance = XDR.Translator.Serializer.LoadLong(stream);
			XDR.Translator.Serializer.LoadMessage(stream, sender);
			countryCode = XDR.Translator.Serializer.LoadString(stream, "utf-8");
			reasonTypeCode = XDR.Translator.Serializer.LoadInt(stream);
			memo = XDR.Translator.Serializer.LoadString(stream, "utf-8");
			refundSeq = XDR.Translator.Serializer.LoadLong(stream);
			registerTime = XDR.Translator.Serializer.LoadLong(stream);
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
