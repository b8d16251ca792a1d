/*
 * Nine answer messages, each holding only an AnsHeader, are written to and read from a binary
 * stream in one shared layout. That layout is a 32-bit message ID in network byte order, unless
 * the instance is flagged as a sub-message, followed by the header through Serializer. GetLength,
 * Save and Load each test the same flag and must stay in step field for field. Each Load rejects a
 * stream whose ID differs from its own constant before touching the header, which is what lets a
 * reader tell these otherwise identical classes apart.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
	/// <summary>
	/// AnsRegisterPushClient
	/// 푸시서버에 푸시를 수신할 클라이언트를 등록한다
	/// </summary>
	public sealed class AnsRegisterPushClient : IMessage
	{
		/// <summary>
		/// Each class in this file has its own constant. Because the layouts match, this value is
		/// the only thing in the bytes that marks a stream as this message.
		/// </summary>
		public const int nMsgID = 65272106;

		private bool bSubMessageFlag;
		/// <summary>
		/// Created with the instance, so Save and GetLength have a header to pass to Serializer
		/// even if the caller never assigns one. Load hands this same object to
		/// Serializer.LoadMessage and never reassigns the field.
		/// </summary>
		public AnsHeader header = new AnsHeader();


		public AnsRegisterPushClient()
		{
			// New instances start with the ID prefix enabled. A caller that wants the bytes
			// without the ID must call SetSubMessageFlag(true) before measuring, writing or
			// reading.
			bSubMessageFlag = false;
		}


		public override int GetID()
		{
			return AnsRegisterPushClient.nMsgID;
		}


		public override string GetName()
		{
			// A fixed string equal to the class name. It is separate from nMsgID, so editing it
			// does not change the bytes on the wire.
			return "AnsRegisterPushClient";
		}


		public override int GetLength()
		{
			int len = 0;

			// The ID is counted only when Save will also write it. The two conditions have to stay
			// identical, or GetLength disagrees with the bytes Save produces.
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
				// ReadInt32 reads the four bytes Save wrote, and NetworkToHostOrder undoes
				// HostToNetworkOrder, so the value comes back unchanged on any host.
				int msgId = IPAddress.NetworkToHostOrder(stream.ReadInt32());

				if (msgId != AnsRegisterPushClient.nMsgID)
				{
					throw new XDRException("AnsRegisterPushClient.Load() - Invalid message identifier");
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
	/// AnsRegisterPushClientByCountry
	/// </summary>
	public sealed class AnsRegisterPushClientByCountry : IMessage
	{
		/// <summary>
		/// Load checks this constant the same way AnsRegisterPushClient checks its own; the two
		/// classes have identical field layouts.
		/// </summary>
		public const int nMsgID = 140744074;

		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();


		public AnsRegisterPushClientByCountry()
		{
			bSubMessageFlag = false;
		}


		public override int GetID()
		{
			return AnsRegisterPushClientByCountry.nMsgID;
		}


		public override string GetName()
		{
			return "AnsRegisterPushClientByCountry";
		}


		public override int GetLength()
		{
			// Example: with the flag false the total is GetIntLength(nMsgID) plus
			// GetMessageLength(header). After SetSubMessageFlag(true) it drops to
			// GetMessageLength(header) alone.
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

				if (msgId != AnsRegisterPushClientByCountry.nMsgID)
				{
					throw new XDRException("AnsRegisterPushClientByCountry.Load() - Invalid message identifier");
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
	/// AnsRegisterPushDevice
	/// 푸시 디바이스를 갱신한다.
	/// </summary>
	public sealed class AnsRegisterPushDevice : IMessage
	{
		/// <summary>
		/// Same layout as above; only this constant separates the device-registration answer from
		/// the other answers here.
		/// </summary>
		public const int nMsgID = 16726746;

		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();


		public AnsRegisterPushDevice()
		{
			bSubMessageFlag = false;
		}


		public override int GetID()
		{
			return AnsRegisterPushDevice.nMsgID;
		}


		public override string GetName()
		{
			return "AnsRegisterPushDevice";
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
				// The ID goes out before the header because Load reads and checks it first.
				// Reversing these two steps in only one method would make every read fail the ID
				// check.
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}

			Serializer.SaveMessage(stream, header);
		}


		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				// With the flag false, the first four bytes must be this class's ID. With it true,
				// the reader starts directly at the header.
				int msgId = IPAddress.NetworkToHostOrder(stream.ReadInt32());

				if (msgId != AnsRegisterPushDevice.nMsgID)
				{
					throw new XDRException("AnsRegisterPushDevice.Load() - Invalid message identifier");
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
	/// AnsUnregisterPushDevice
	/// 푸시 디바이스 정보를 해제한다.
	/// </summary>
	public sealed class AnsUnregisterPushDevice : IMessage
	{
		/// <summary>
		/// This class's Load fails on a stream produced by AnsRegisterPushDevice.Save, and the
		/// reverse, because their constants differ even though the rest of the bytes are built the
		/// same way.
		/// </summary>
		public const int nMsgID = 180133114;

		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();


		public AnsUnregisterPushDevice()
		{
			bSubMessageFlag = false;
		}


		public override int GetID()
		{
			return AnsUnregisterPushDevice.nMsgID;
		}


		public override string GetName()
		{
			return "AnsUnregisterPushDevice";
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

				if (msgId != AnsUnregisterPushDevice.nMsgID)
				{
					// Thrown after the ID bytes have been consumed. Load does not rewind the
					// stream, so a caller retrying with another message type must reposition it
					// first.
					throw new XDRException("AnsUnregisterPushDevice.Load() - Invalid message identifier");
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
	/// AnsUnregisterPushClient
	/// </summary>
	public sealed class AnsUnregisterPushClient : IMessage
	{
		/// <summary>
		/// Load checks this against the first four bytes. It plays no part when the sub-message
		/// flag is true, since then no ID is written or read.
		/// </summary>
		public const int nMsgID = 5153178;

		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();


		public AnsUnregisterPushClient()
		{
			bSubMessageFlag = false;
		}


		public override int GetID()
		{
			return AnsUnregisterPushClient.nMsgID;
		}


		public override string GetName()
		{
			return "AnsUnregisterPushClient";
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

				if (msgId != AnsUnregisterPushClient.nMsgID)
				{
					throw new XDRException("AnsUnregisterPushClient.Load() - Invalid message identifier");
				}
			}

			Serializer.LoadMessage(stream, header);
		}


		/// <summary>
		/// Only stores the flag. It has no effect on bytes already written or read, and it applies
		/// to this instance, not to its header.
		/// </summary>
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
	/// AnsSendPushMsg
	/// 개인 리스트 기반 Push를 발송한다.
	/// </summary>
	public sealed class AnsSendPushMsg : IMessage
	{
		/// <summary>
		/// Another header-only answer: its GetLength, Save and Load handle exactly the ID and the
		/// header. Adding a field means adding it to all three in the same position.
		/// </summary>
		public const int nMsgID = 114611882;

		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();


		public AnsSendPushMsg()
		{
			bSubMessageFlag = false;
		}


		public override int GetID()
		{
			return AnsSendPushMsg.nMsgID;
		}


		public override string GetName()
		{
			return "AnsSendPushMsg";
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

				if (msgId != AnsSendPushMsg.nMsgID)
				{
					throw new XDRException("AnsSendPushMsg.Load() - Invalid message identifier");
				}
			}

			// The header is read last. Nothing follows it in this class, so any bytes after it
			// belong to whatever the caller reads next.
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
	/// AnsSendMassivePushMsg
	/// 대량 Push 발송을 요청한다.
	/// </summary>
	public sealed class AnsSendMassivePushMsg : IMessage
	{
		/// <summary>
		/// Same pattern; a stream that carries another class's ID is rejected here with an
		/// XDRException naming AnsSendMassivePushMsg.
		/// </summary>
		public const int nMsgID = 48936090;

		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();


		public AnsSendMassivePushMsg()
		{
			bSubMessageFlag = false;
		}


		public override int GetID()
		{
			return AnsSendMassivePushMsg.nMsgID;
		}


		public override string GetName()
		{
			return "AnsSendMassivePushMsg";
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

				if (msgId != AnsSendMassivePushMsg.nMsgID)
				{
					throw new XDRException("AnsSendMassivePushMsg.Load() - Invalid message identifier");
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
	/// AnsSendGroupPushMsg
	/// 그룹 별로 존재하는 사용자들에게 Push를 발송한다.
	/// </summary>
	public sealed class AnsSendGroupPushMsg : IMessage
	{
		/// <summary>
		/// Identical in structure to the other push answers; only this constant and the name string
		/// differ.
		/// </summary>
		public const int nMsgID = 30488042;

		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();


		public AnsSendGroupPushMsg()
		{
			bSubMessageFlag = false;
		}


		public override int GetID()
		{
			return AnsSendGroupPushMsg.nMsgID;
		}


		public override string GetName()
		{
			return "AnsSendGroupPushMsg";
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

				if (msgId != AnsSendGroupPushMsg.nMsgID)
				{
					throw new XDRException("AnsSendGroupPushMsg.Load() - Invalid message identifier");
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
	/// AnsUpdatePushDeviceToken
	/// 디바이스토큰을 갱신한다.
	/// </summary>
	public sealed class AnsUpdatePushDeviceToken : IMessage
	{
		/// <summary>
		/// Constant for the device-token answer. GetID returns it regardless of the sub-message
		/// flag, even when the flag keeps it off the wire.
		/// </summary>
		public const int nMsgID = 23381962;

		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();


		public AnsUpdatePushDeviceToken()
		{
			bSubMessageFlag = false;
		}


		public override int GetID()
		{
			return AnsUpdatePushDeviceToken.nMsgID;
		}


		public override string GetName()
		{
			return "AnsUpdatePushDeviceToken";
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

				if (msgId != AnsUpdatePushDeviceToken.nMsgID)
				{
					throw new XDRException("AnsUpdatePushDeviceToken.Load() - Invalid message identifier");
				}
			}

			Serializer.LoadMessage(stream, header);
		}


		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}


		/// <summary>
		/// Reports the value last passed to SetSubMessageFlag, or false if it was never called.
		/// </summary>
		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}
}
