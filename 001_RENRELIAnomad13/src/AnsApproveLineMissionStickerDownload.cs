/*
 * Four answer messages that each carry only an AnsHeader are written to and read back from a
 * binary stream. Every class takes the same path: an optional 32-bit message ID in network byte
 * order, then the header handed to Serializer. A per-instance sub-message flag, false after
 * construction, removes the ID from GetLength, Save and Load together. The writer and the reader
 * must therefore set it the same way before any of those calls.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
	/// <summary>
	/// AnsApproveLineMissionStickerDownload
	/// 라인에 등록된 미션용 스티커를 다운로드
	/// </summary>
	public sealed class AnsApproveLineMissionStickerDownload : IMessage
	{
		/// <summary>
		/// Load compares the first four bytes with this value. If it changes on one side only, that
		/// side's streams fail the other side's check with XDRException until both use the same
		/// number.
		/// </summary>
		public const int nMsgID = 176059338;

		/// <summary>
		/// GetLength, Save and Load all read this flag. If it changes between GetLength and Save,
		/// the computed length and the bytes written no longer match.
		/// </summary>
		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();


		public AnsApproveLineMissionStickerDownload()
		{
			bSubMessageFlag = false;
		}


		public override int GetID()
		{
			return AnsApproveLineMissionStickerDownload.nMsgID;
		}


		public override string GetName()
		{
			return "AnsApproveLineMissionStickerDownload";
		}


		public override int GetLength()
		{
			// Counts the bytes Save writes, in the same order. With the flag false the result is
			// GetIntLength(nMsgID) plus the header's length; with it true, it is only the header's
			// length.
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
				// HostToNetworkOrder makes the ID big-endian before BinaryWriter writes its four
				// bytes, so the byte order on the wire does not depend on the host.
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}

			Serializer.SaveMessage(stream, header);
		}


		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				// Mirrors Save: it reads four bytes and converts them back from network order. A
				// stream that ends early makes ReadInt32 throw EndOfStreamException.
				int msgId = IPAddress.NetworkToHostOrder(stream.ReadInt32());

				if (msgId != AnsApproveLineMissionStickerDownload.nMsgID)
				{
					// The ID bytes have already been consumed when this throws, and the header is
					// left unread.
					throw new XDRException("AnsApproveLineMissionStickerDownload.Load() - Invalid message identifier");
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
	/// AnsSendRecommendSms
	/// 문자메시지로 추천수신 동의한 동의자 건수를 갱신한다.(운영툴) 
	/// </summary>
	public sealed class AnsSendRecommendSms : IMessage
	{
		/// <summary>
		/// Same layout as the sticker-download answer above, so the bytes differ only in the ID
		/// that Load expects.
		/// </summary>
		public const int nMsgID = 40221466;

		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();


		public AnsSendRecommendSms()
		{
			bSubMessageFlag = false;
		}


		public override int GetID()
		{
			return AnsSendRecommendSms.nMsgID;
		}


		public override string GetName()
		{
			return "AnsSendRecommendSms";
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

				if (msgId != AnsSendRecommendSms.nMsgID)
				{
					throw new XDRException("AnsSendRecommendSms.Load() - Invalid message identifier");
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
	/// AnsSendRecommendEmail
	/// 이메일로 추천수신 동의한 동의자 건수를 갱신한다.(운영툴)
	/// </summary>
	public sealed class AnsSendRecommendEmail : IMessage
	{
		/// <summary>
		/// With the sub-message flag true, nothing that identifies this type is written. Its bytes
		/// are then identical to those of any other header-only answer with the same header, and
		/// the reader has to know the type from context.
		/// </summary>
		public const int nMsgID = 75839866;

		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();


		public AnsSendRecommendEmail()
		{
			bSubMessageFlag = false;
		}


		public override int GetID()
		{
			return AnsSendRecommendEmail.nMsgID;
		}


		public override string GetName()
		{
			return "AnsSendRecommendEmail";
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

				if (msgId != AnsSendRecommendEmail.nMsgID)
				{
					throw new XDRException("AnsSendRecommendEmail.Load() - Invalid message identifier");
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
	/// AnsSendCertNoSms
	/// 본인인증 번호 문자를 전송한다
	/// </summary>
	public sealed class AnsSendCertNoSms : IMessage
	{
		/// <summary>
		/// Like the other header-only answers, Load checks the ID before reading the header, so a
		/// mismatched stream never reaches the existing header object.
		/// </summary>
		public const int nMsgID = 215762730;

		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();


		public AnsSendCertNoSms()
		{
			bSubMessageFlag = false;
		}


		public override int GetID()
		{
			return AnsSendCertNoSms.nMsgID;
		}


		public override string GetName()
		{
			return "AnsSendCertNoSms";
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

				if (msgId != AnsSendCertNoSms.nMsgID)
				{
					throw new XDRException("AnsSendCertNoSms.Load() - Invalid message identifier");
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
}
