/*
 * Carries a push-device registration made of a header, a member number and a device ID, and
 * converts it to and from a binary stream through the Serializer helpers. GetLength, Save and Load
 * all follow the order identifier, header, memberNo, deviceId. The identifier is skipped in all
 * three when the sub-message flag is set.
 */
using System.IO;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqRegisterPushDevice : RENRELIA.XDR.IMessage
	{
		/// <summary>
		/// Written first in a standalone message and checked in Load, which throws XDRException on
		/// any other value.
		/// </summary>
		public const int nMsgID = 0x59333ea;
		/// <summary>
		/// False from the constructor. When true, the message is treated as nested and has no
		/// identifier of its own.
		/// </summary>
		bool bSubMessageFlag;

		public long memberNo;
		public string deviceId;
		public ReqHeader header = new ReqHeader();

		public ReqRegisterPushDevice()
		{
			this.bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "ReqRegisterPushDevice";
		}

		public override int GetLength()
		{
			int l = 0;

			if (!bSubMessageFlag)
			{
				l += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
			}

			// The header comes before memberNo in the length, in Save and in Load. Changing the
			// order in only one of these would make reads go off course.
			l += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			l += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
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
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, deviceId, "utf-8");
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

				if (messageID != nMsgID)
				{
					throw new RENRELIA.XDR.XDRException("ReqRegisterPushDevice.Load() - Invalid message identifier");
				}
			}

			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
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
