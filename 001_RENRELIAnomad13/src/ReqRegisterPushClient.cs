/*
 * Holds the fields of a request that registers a push client, and turns them into a binary stream
 * and back using the RENRELIA.XDR.Translator.Serializer helpers. GetLength, Save and Load go
 * through the same fields in the same order: the message identifier (unless the sub-message flag
 * is set), then header, memberNo, gameNo, osNo, deviceToken and deviceId. A sender can size its
 * buffer with GetLength and write with Save. The receiving instance reads the bytes back with
 * Load, and it must have the same flag setting as the writer.
 */
using System.IO;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqRegisterPushClient : RENRELIA.XDR.IMessage
	{
		/// <summary>
		/// Written as the first four bytes of a standalone message. Load compares it so that a
		/// stream holding a different message type is rejected.
		/// </summary>
		public const int nMsgID = 0xd99b1ca;
		/// <summary>
		/// When true, the message sits inside another message, so the identifier is left out of the
		/// length, the output and the input alike. The constructor starts it as false.
		/// </summary>
		bool bSubMessageFlag;

		public long memberNo;
		public int gameNo;
		public int osNo;
		public string deviceToken;
		public string deviceId;
		/// <summary>
		/// Created with the object, so a new instance already has a header for Save to write and
		/// for Load to fill in place.
		/// </summary>
		public ReqHeader header = new ReqHeader();

		public ReqRegisterPushClient()
		{
			this.bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "ReqRegisterPushClient";
		}

		public override int GetLength()
		{
			int l = 0;

			if (!bSubMessageFlag)
			{
				l += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
			}

			l += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			l += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
			l += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
			l += RENRELIA.XDR.Translator.Serializer.GetIntLength(osNo);
			l += RENRELIA.XDR.Translator.Serializer.GetStringLength(deviceToken, "utf-8");
			l += RENRELIA.XDR.Translator.Serializer.GetStringLength(deviceId, "utf-8");

			return l;
		}

		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				// HostToNetworkOrder puts the four ID bytes in big-endian order, and Load reverses
				// this with NetworkToHostOrder.
				stream.Write(IPAddress.HostToNetworkOrder((int)(nMsgID)));
			}

			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, memberNo);
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, osNo);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, deviceToken, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, deviceId, "utf-8");
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

				// Nothing after the identifier is read when it does not match, so the fields keep
				// their earlier values.
				if (messageID != nMsgID)
				{
					throw new RENRELIA.XDR.XDRException("ReqRegisterPushClient.Load() - Invalid message identifier");
				}
			}

			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
			gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
			osNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
			deviceToken = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			deviceId = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
		}

		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}

		public override bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}

	}
}
