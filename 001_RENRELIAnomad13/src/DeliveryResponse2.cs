/*
 * Describes one item delivery result and converts it to and from a binary stream: nine scalar
 * fields, five lists, two more strings, then a sixth list. Each list travels as a four-byte count
 * in network byte order followed by its elements, which is why GetLength adds 4 before summing
 * each list's elements. GetLength, Save and Load keep the same field order, and the sub-message
 * flag decides for all three whether the message ID leads. It has no header and appears as the
 * payload field of the answer classes.
 */
namespace RENRELIA.nomad_1_3
{
	using System;
	using RENRELIA.XDR;
	using RENRELIA.XDR.Translator;

	/// <summary>
	/// DeliveryResponse2
	/// </summary>
	public sealed class DeliveryResponse2 : RENRELIA.XDR.IMessage
	{
		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "DeliveryResponse2";
		}

		/// <summary>
		/// calc message length
		/// </summary>
		/// <returns>result</returns>
		public override int GetLength()
		{
			int nResult = 0;
			if (!bSubMessageFlag) 
				nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID); 

			// deliveryTxId, memberNo and currentTime are sized as longs and gameNo, eventNo and
			// code as ints, matching the SaveLong and SaveInt calls in Save.
			nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength((long)deliveryTxId);
			nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength((long)memberNo);
			nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength((int)gameNo);
			nResult += RENRELIA.XDR.Translator.Serializer.GetStringLength(requester, "utf-8");
			nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength((int)eventNo);
			nResult += RENRELIA.XDR.Translator.Serializer.GetStringLength(deliveryStatus, "utf-8");
			nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength((int)code);
			nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength((long)currentTime);
			nResult += RENRELIA.XDR.Translator.Serializer.GetStringLength(message, "utf-8");

			// The constant 4 covers the count that Save writes before the list. For example,
			// itemIds holding two strings contributes 4 plus GetStringLength of each, and an empty
			// list still contributes 4.
			nResult += 4;
			foreach(long value in itemDeliverySequences)
				nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength((long)value);

			nResult += 4;
			foreach(string value in itemIds)
				nResult += RENRELIA.XDR.Translator.Serializer.GetStringLength(value, "utf-8");

			nResult += 4;
			foreach(int value in itemQuantities)
				nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength((int)value);

			nResult += 4;
			foreach(string value in itemGiveReasonCodes)
				nResult += RENRELIA.XDR.Translator.Serializer.GetStringLength(value, "utf-8");

			nResult += 4;
			foreach(string value in itemGiveReasonKeys)
				nResult += RENRELIA.XDR.Translator.Serializer.GetStringLength(value, "utf-8");

			// These two strings sit between the fifth and sixth lists, not with the other scalars,
			// and Save and Load keep that same placement.
			nResult += RENRELIA.XDR.Translator.Serializer.GetStringLength(deliveryReceipt, "utf-8");
			nResult += RENRELIA.XDR.Translator.Serializer.GetStringLength(compactJsonResult, "utf-8");

			nResult += 4;
			foreach(string value in itemGiveInfos)
				nResult += RENRELIA.XDR.Translator.Serializer.GetStringLength(value, "utf-8");

			return nResult;
		}
		public override void Save(System.IO.BinaryWriter stream)
		{
			if (!bSubMessageFlag) 
				stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID)); 

			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, (long)deliveryTxId);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, (long)memberNo);
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, (int)gameNo);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, requester, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, (int)eventNo);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, deliveryStatus, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, (int)code);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, (long)currentTime);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, message, "utf-8");

			// BinaryWriter.Write on an int writes four bytes, which is what the 4 in GetLength and
			// the ReadInt32 in Load rely on. The list must not be null, since Count is read here.
			stream.Write(System.Net.IPAddress.HostToNetworkOrder(itemDeliverySequences.Count)); 
			foreach(long value in itemDeliverySequences)
				RENRELIA.XDR.Translator.Serializer.SaveLong(stream, (long)value);

			stream.Write(System.Net.IPAddress.HostToNetworkOrder(itemIds.Count)); 
			foreach(string value in itemIds)
				RENRELIA.XDR.Translator.Serializer.SaveString(stream, value, "utf-8");

			stream.Write(System.Net.IPAddress.HostToNetworkOrder(itemQuantities.Count)); 
			foreach(int value in itemQuantities)
				RENRELIA.XDR.Translator.Serializer.SaveInt(stream, (int)value);

			stream.Write(System.Net.IPAddress.HostToNetworkOrder(itemGiveReasonCodes.Count)); 
			foreach(string value in itemGiveReasonCodes)
				RENRELIA.XDR.Translator.Serializer.SaveString(stream, value, "utf-8");

			stream.Write(System.Net.IPAddress.HostToNetworkOrder(itemGiveReasonKeys.Count)); 
			foreach(string value in itemGiveReasonKeys)
				RENRELIA.XDR.Translator.Serializer.SaveString(stream, value, "utf-8");

			RENRELIA.XDR.Translator.Serializer.SaveString(stream, deliveryReceipt, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, compactJsonResult, "utf-8");

			stream.Write(System.Net.IPAddress.HostToNetworkOrder(itemGiveInfos.Count)); 
			foreach(string value in itemGiveInfos)
				RENRELIA.XDR.Translator.Serializer.SaveString(stream, value, "utf-8");

			return;
		}
		public override void Load(System.IO.BinaryReader stream)
		{
			if (!bSubMessageFlag) 
			{ 
				int nMessageID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32()); 
				// A wrong leading int throws XDRException before any field or list is touched.
				if (nMessageID != nMsgID) 
					throw new RENRELIA.XDR.XDRException("DeliveryResponse2.Load() - Invalid message identifier"); 
			} 

			deliveryTxId = RENRELIA.XDR.Translator.Serializer.LoadLong(stream); 
			memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream); 
			gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream); 
			requester = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8"); 
			eventNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream); 
			deliveryStatus = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8"); 
			code = RENRELIA.XDR.Translator.Serializer.LoadInt(stream); 
			currentTime = RENRELIA.XDR.Translator.Serializer.LoadLong(stream); 
			message = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8"); 

			// Clearing first keeps a reused instance from appending to items left over from an
			// earlier load or from caller code.
			itemDeliverySequences.Clear(); 
			// The count is read once into i before the loop. A count of zero or a negative count
			// leaves the list empty, since j < i fails on the first test.
			for (int i = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32()), j = 0; j < i; ++j) 
			{
				long value = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
				itemDeliverySequences.Add(value); 
			} 

			itemIds.Clear(); 
			for (int i = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32()), j = 0; j < i; ++j) 
			{
				string value = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
				itemIds.Add(value); 
			} 

			itemQuantities.Clear(); 
			// itemQuantities holds ints, so its elements are read with LoadInt to match the
			// SaveInt calls in Save.
			for (int i = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32()), j = 0; j < i; ++j) 
			{
				int value = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
				itemQuantities.Add(value); 
			} 

			itemGiveReasonCodes.Clear(); 
			for (int i = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32()), j = 0; j < i; ++j) 
			{
				string value = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
				itemGiveReasonCodes.Add(value); 
			} 

			itemGiveReasonKeys.Clear(); 
			for (int i = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32()), j = 0; j < i; ++j) 
			{
				string value = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
				itemGiveReasonKeys.Add(value); 
			} 

			// deliveryReceipt and compactJsonResult are read only after all five preceding lists,
			// mirroring their position in Save.
			deliveryReceipt = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8"); 
			compactJsonResult = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8"); 

			itemGiveInfos.Clear(); 
			// itemGiveInfos is the last list and the last item read, so the read position stops
			// right after its final element.
			for (int i = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32()), j = 0; j < i; ++j) 
			{
				string value = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
				itemGiveInfos.Add(value); 
			} 

			return; 
		}
		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		public override bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
		/// <summary>
		/// constructor 
		/// </summary>
		public DeliveryResponse2()
		{ 
			bSubMessageFlag = false;
		} 

		public const int nMsgID = 13943146;
		/// <summary>
		/// Starts false, so a new instance writes and expects the message ID until
		/// SetSubMessageFlag(true) is called.
		/// </summary>
		private bool bSubMessageFlag = false;

		public long deliveryTxId = 0; /* 배송TX ID */
		public long memberNo = 0; /* 회원번호 */
		public int gameNo = 0; /* 게임번호 */
		public string requester; /* 요청자 */
		public int eventNo = 0; /* 이벤트번호 */
		public string deliveryStatus; /* 배송상태 */
		public int code = 0; /* 응답코드 */
		public long currentTime = 0; /* 서버현재시간 */
		public string message; /* 응답메세지 */
		public string deliveryReceipt; /* 배송영수증(JSON) */
		public string compactJsonResult; /* 압축JSON응답 */
		/// <summary>
		/// Each list is created empty at construction, so Save and GetLength can read Count and
		/// iterate without a null check, as long as no caller replaces a list with null.
		/// </summary>
		public System.Collections.Generic.List<long> itemDeliverySequences = new System.Collections.Generic.List<long>(); /* 아이템배송순서 [LIST] */
		public System.Collections.Generic.List<string> itemIds = new System.Collections.Generic.List<string>(); /* 아이템ID [LIST] */
		public System.Collections.Generic.List<int> itemQuantities = new System.Collections.Generic.List<int>(); /* 아이템수량 [LIST] */
		public System.Collections.Generic.List<string> itemGiveReasonCodes = new System.Collections.Generic.List<string>(); /* 아이템지급사유코드 [LIST] */
		public System.Collections.Generic.List<string> itemGiveReasonKeys = new System.Collections.Generic.List<string>(); /* 아이템지급사유키 [LIST] */
		public System.Collections.Generic.List<string> itemGiveInfos = new System.Collections.Generic.List<string>(); /* 아이템지급정보 [LIST] */
	}
}
