/*
 * Carries a request to unregister a push device, made of a header, a member number and a device
 * ID, and converts it to and from a binary stream. The order identifier (unless nested), header,
 * memberNo, deviceId is the same in GetLength, Save and Load.
 */
using System.IO;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqUnregisterPushDevice : RENRELIA.XDR.IMessage
	{
		/// <summary>
		/// Must match the first int Load reads from a standalone message, or Load throws before it
		/// reads any field.
		/// </summary>
		public const int nMsgID = 0x43fd2aa;
		bool bSubMessageFlag;

		public long memberNo;
		public string deviceId;
		public ReqHeader header = new ReqHeader();

		public ReqUnregisterPushDevice()
		{
			this.bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "ReqUnregisterPushDevice";
		}

		public override int GetLength()
		{
			int l = 0;

			if (!bSubMessageFlag)
			{
				l += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
			}

			// The header length comes from the header object itself, so a change to the header's
			// fields changes this total.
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
					throw new RENRELIA.XDR.XDRException("ReqUnregisterPushDevice.Load() - Invalid message identifier");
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
