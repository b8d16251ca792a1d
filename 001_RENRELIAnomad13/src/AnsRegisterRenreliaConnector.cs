/*
 * Four messages are serialized here: one adds an int after the header, one a UTF-8 string, one a
 * mix of ints, longs and strings, and one carries only the header. Each uses the same order in
 * GetLength, Save and Load: the optional network-order ID, then the header, then its other fields
 * in the order they are declared. That shared order is the wire contract. A field moved in one
 * method but not the others shifts every value after it.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
	/// <summary>
	/// AnsRegisterRenreliaConnector
	/// RENRELIA 커넥터 등록
	/// </summary>
	public sealed class AnsRegisterRenreliaConnector : IMessage
	{
		public const int nMsgID = 143020458;

		private bool bSubMessageFlag;
		/// <summary>
		/// Written and read after the header, even though it is declared before it. GetLength adds
		/// its length last to match.
		/// </summary>
		public int registerPeriod;
		public AnsHeader header = new AnsHeader();


		public AnsRegisterRenreliaConnector()
		{
			bSubMessageFlag = false;
		}


		public override int GetID()
		{
			return AnsRegisterRenreliaConnector.nMsgID;
		}


		public override string GetName()
		{
			return "AnsRegisterRenreliaConnector";
		}


		public override int GetLength()
		{
			int len = 0;

			if (!bSubMessageFlag)
			{
				len += Serializer.GetIntLength(nMsgID);
			}

			len += Serializer.GetMessageLength(header);

			len += Serializer.GetIntLength(registerPeriod);
			return len;
		}


		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}

			Serializer.SaveMessage(stream, header);

			// Goes through Serializer.SaveInt, not the raw BinaryWriter call used for the ID. Its
			// encoding is whatever Serializer defines, and Load reads it back with
			// Serializer.LoadInt.
			Serializer.SaveInt(stream, registerPeriod);
		}


		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int msgId = IPAddress.NetworkToHostOrder(stream.ReadInt32());

				if (msgId != AnsRegisterRenreliaConnector.nMsgID)
				{
					throw new XDRException("AnsRegisterRenreliaConnector.Load() - Invalid message identifier");
				}
			}

			Serializer.LoadMessage(stream, header);
			// Read only after the header has been loaded, matching the order Save used.
			registerPeriod = Serializer.LoadInt(stream);
		}


		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}


		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}
	/// <summary>
	/// AnsDeleteItemDeliveryByGameServer
	/// 게임서버에서 아이템 지급정보를 취소를 요청한다.
	/// </summary>
	public sealed class AnsDeleteItemDeliveryByGameServer : IMessage
	{
		/// <summary>
		/// A header-only answer: even among messages with payloads, its layout is just the optional
		/// ID and the header.
		/// </summary>
		public const int nMsgID = 25195578;

		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();


		public AnsDeleteItemDeliveryByGameServer()
		{
			bSubMessageFlag = false;
		}


		public override int GetID()
		{
			return AnsDeleteItemDeliveryByGameServer.nMsgID;
		}


		public override string GetName()
		{
			return "AnsDeleteItemDeliveryByGameServer";
		}


		public override int GetLength()
		{
			int len = 0;

			if (!bSubMessageFlag)
			{
				len += Serializer.GetIntLength(nMsgID);
			}

			len += Serializer.GetMessageLength(header);
			return len;
		}


		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}

			Serializer.SaveMessage(stream, header);
		}


		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int msgId = IPAddress.NetworkToHostOrder(stream.ReadInt32());

				if (msgId != AnsDeleteItemDeliveryByGameServer.nMsgID)
				{
					throw new XDRException("AnsDeleteItemDeliveryByGameServer.Load() - Invalid message identifier");
				}
			}

			Serializer.LoadMessage(stream, header);
		}


		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}


		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}
	/// <summary>
	/// AnsSendServerPushItemDelivery
	/// 게임서버에서 HSP로 ServerPushItemDelivery 정보를 보낸 결과를 응답한다.
	/// </summary>
	public sealed class AnsSendServerPushItemDelivery : IMessage
	{
		public const int nMsgID = 249644202;

		private bool bSubMessageFlag;
		/// <summary>
		/// Measured, written and read with the same "utf-8" name. Using another encoding in
		/// GetLength than in Save would give a length that differs from the written bytes for
		/// non-ASCII text.
		/// </summary>
		public string destinationAddress;
		public AnsHeader header = new AnsHeader();


		public AnsSendServerPushItemDelivery()
		{
			bSubMessageFlag = false;
		}


		public override int GetID()
		{
			return AnsSendServerPushItemDelivery.nMsgID;
		}


		public override string GetName()
		{
			return "AnsSendServerPushItemDelivery";
		}


		public override int GetLength()
		{
			int len = 0;

			if (!bSubMessageFlag)
			{
				len += Serializer.GetIntLength(nMsgID);
			}

			len += Serializer.GetMessageLength(header);

			len += Serializer.GetStringLength(destinationAddress, "utf-8");
			return len;
		}


		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}

			Serializer.SaveMessage(stream, header);

			Serializer.SaveString(stream, destinationAddress, "utf-8");
		}


		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int msgId = IPAddress.NetworkToHostOrder(stream.ReadInt32());

				if (msgId != AnsSendServerPushItemDelivery.nMsgID)
				{
					throw new XDRException("AnsSendServerPushItemDelivery.Load() - Invalid message identifier");
				}
			}

			Serializer.LoadMessage(stream, header);
			// Read after the header, matching Save. It is the only payload field, so it ends this
			// message's bytes.
			destinationAddress = Serializer.LoadString(stream, "utf-8");
		}


		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}


		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}
	/// <summary>
	/// AnsServerPushItemDelivery
	/// 운영툴에서 HSP로 서버아이템 지급을 요청한다.
	/// </summary>
	public sealed class AnsServerPushItemDelivery : IMessage
	{
		public const int nMsgID = 242384410;

		private bool bSubMessageFlag;
		/// <summary>
		/// These eight fields go on the wire after the header in exactly this declared order, and
		/// GetLength, Save and Load each list them in that order.
		/// </summary>
		public int gameNo;
		public long senderMemberNo;
		/// <summary>
		/// Sender and receiver are both longs. Swapping their order in only Save or only Load
		/// raises no error and silently swaps the two member numbers.
		/// </summary>
		public long receiverMemberNo;
		public long itemGiveDetailSequence;
		public string itemId;
		/// <summary>
		/// quantity and requestReasonCode are both ints and sit next to each other, so reordering
		/// them in one method alone would exchange them without any exception.
		/// </summary>
		public int quantity;
		public int requestReasonCode;
		public string remark;
		public AnsHeader header = new AnsHeader();


		public AnsServerPushItemDelivery()
		{
			bSubMessageFlag = false;
		}


		public override int GetID()
		{
			return AnsServerPushItemDelivery.nMsgID;
		}


		public override string GetName()
		{
			return "AnsServerPushItemDelivery";
		}


		public override int GetLength()
		{
			int len = 0;

			if (!bSubMessageFlag)
			{
				len += Serializer.GetIntLength(nMsgID);
			}

			len += Serializer.GetMessageLength(header);

			// Example: with the flag false the total is the ID length plus the header length,
			// three int lengths, three long lengths and two UTF-8 string lengths. With the flag
			// true, the ID term is left out.
			len += Serializer.GetIntLength(gameNo);
			len += Serializer.GetLongLength(senderMemberNo);
			len += Serializer.GetLongLength(receiverMemberNo);
			len += Serializer.GetLongLength(itemGiveDetailSequence);
			len += Serializer.GetStringLength(itemId, "utf-8");
			len += Serializer.GetIntLength(quantity);
			len += Serializer.GetIntLength(requestReasonCode);
			len += Serializer.GetStringLength(remark, "utf-8");
			return len;
		}


		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}

			Serializer.SaveMessage(stream, header);

			Serializer.SaveInt(stream, gameNo);
			Serializer.SaveLong(stream, senderMemberNo);
			Serializer.SaveLong(stream, receiverMemberNo);
			Serializer.SaveLong(stream, itemGiveDetailSequence);
			Serializer.SaveString(stream, itemId, "utf-8");
			Serializer.SaveInt(stream, quantity);
			Serializer.SaveInt(stream, requestReasonCode);
			Serializer.SaveString(stream, remark, "utf-8");
		}


		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int msgId = IPAddress.NetworkToHostOrder(stream.ReadInt32());

				if (msgId != AnsServerPushItemDelivery.nMsgID)
				{
					throw new XDRException("AnsServerPushItemDelivery.Load() - Invalid message identifier");
				}
			}

			Serializer.LoadMessage(stream, header);
			// Each assignment follows the sequence Save wrote: gameNo, the three longs, itemId,
			// the two ints, then remark.
			gameNo = Serializer.LoadInt(stream);
			senderMemberNo = Serializer.LoadLong(stream);
			receiverMemberNo = Serializer.LoadLong(stream);
			itemGiveDetailSequence = Serializer.LoadLong(stream);
			itemId = Serializer.LoadString(stream, "utf-8");
			quantity = Serializer.LoadInt(stream);
			requestReasonCode = Serializer.LoadInt(stream);
			remark = Serializer.LoadString(stream, "utf-8");
		}


		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}


		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}
}
