/*
 * Carries a request to unregister a push client, and converts it to and from a binary stream
 * through the Serializer helpers. The field order is identifier (unless the sub-message flag is
 * set), header, memberNo, gameNo, deviceId. GetLength, Save and Load must keep the same order for
 * the bytes to line up.
 */
using System.IO;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqUnregisterPushClient : RENRELIA.XDR.IMessage
	{
		/// <summary>
		/// Checked at the start of Load, which throws XDRException when the stream holds another
		/// message.
		/// </summary>
		public const int nMsgID = 0x856144a;
		/// <summary>
		/// When true, the message is nested in another one and carries no four-byte identifier.
		/// </summary>
		bool bSubMessageFlag;

		public long memberNo;
		public int gameNo;
		public string deviceId;
		public ReqHeader header = new ReqHeader();

		public ReqUnregisterPushClient()
		{
			this.bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "ReqUnregisterPushClient";
		}

		public override int GetLength()
		{
			int l = 0;

			if (!bSubMessageFlag)
			{
				l += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
			}

			// The length counts the header, a long, an int and one utf-8 string, plus the
			// identifier unless nested.
			l += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			l += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
			l += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
			l += RENRELIA.XDR.Translator.Serializer.GetStringLength(deviceId, "utf-8");

			return l;
		}

		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder((int)(nMsgID)));
			}

			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, memberNo);
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, deviceId, "utf-8");
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

				if (messageID != nMsgID)
				{
					throw new RENRELIA.XDR.XDRException("ReqUnregisterPushClient.Load() - Invalid message identifier");
				}
			}

			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
			gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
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
