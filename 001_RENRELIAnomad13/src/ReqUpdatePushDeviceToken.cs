/*
 * Carries a request to replace a device's push token with a new one, and converts it to and from a
 * binary stream. The order is identifier (unless the sub-message flag is set), header,
 * oldDeviceToken, newDeviceToken, deviceId. GetLength, Save and Load all walk it the same way, so
 * the old and new tokens are read back into the right fields.
 */
using System.IO;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqUpdatePushDeviceToken : RENRELIA.XDR.IMessage
	{
		/// <summary>
		/// Written first unless nested. Load compares it to stop a stream of another message type
		/// being read as a token update.
		/// </summary>
		public const int nMsgID = 0x67d22da;
		bool bSubMessageFlag;

		public string oldDeviceToken;
		public string newDeviceToken;
		public string deviceId;
		public ReqHeader header = new ReqHeader();

		public ReqUpdatePushDeviceToken()
		{
			this.bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "ReqUpdatePushDeviceToken";
		}

		public override int GetLength()
		{
			int l = 0;

			if (!bSubMessageFlag)
			{
				l += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
			}

			l += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			// The three strings are counted with utf-8, the same encoding Save writes them in.
			l += RENRELIA.XDR.Translator.Serializer.GetStringLength(oldDeviceToken, "utf-8");
			l += RENRELIA.XDR.Translator.Serializer.GetStringLength(newDeviceToken, "utf-8");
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
			// The old token comes before the new one. Swapping these lines without changing Load
			// would swap the two tokens on the receiving side.
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, oldDeviceToken, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, newDeviceToken, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, deviceId, "utf-8");
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

				if (messageID != nMsgID)
				{
					throw new RENRELIA.XDR.XDRException("ReqUpdatePushDeviceToken.Load() - Invalid message identifier");
				}
			}

			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			oldDeviceToken = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			newDeviceToken = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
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
