/*
 * Carries a push-client registration that also holds a country code and a language code, and
 * converts it to and from a binary stream with the Serializer helpers. The layout is the
 * identifier (left out when the sub-message flag is set), header, memberNo, gameNo, osNo,
 * deviceToken, deviceId, countryCode and languageCode. GetLength, Save and Load must list these in
 * the same order. If one of them changes alone, the size is wrong or every later field is read
 * from the wrong bytes. The writer and the reader must agree on the flag.
 */
using System.IO;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqRegisterPushClientByCountry : RENRELIA.XDR.IMessage
	{
		/// <summary>
		/// Its own identifier keeps this message apart from the plain registration, even though the
		/// first six fields are laid out the same way.
		/// </summary>
		public const int nMsgID = 0xdb81fba;
		/// <summary>
		/// Set to true through SetSubMessageFlag when the message is nested in another. The
		/// four-byte identifier is then neither counted, written nor expected.
		/// </summary>
		bool bSubMessageFlag;

		public long memberNo;
		public int gameNo;
		public int osNo;
		public string deviceToken;
		public string deviceId;
		public string countryCode;
		public string languageCode;
		/// <summary>
		/// Ready from construction, so Load fills this header in place and Save always has an
		/// object to hand on.
		/// </summary>
		public ReqHeader header = new ReqHeader();

		public ReqRegisterPushClientByCountry()
		{
			this.bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "ReqRegisterPushClientByCountry";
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
			// The two extra strings come after deviceId. Bytes written this way cannot be read by
			// the plain registration message, whose Load expects a different identifier.
			l += RENRELIA.XDR.Translator.Serializer.GetStringLength(countryCode, "utf-8");
			l += RENRELIA.XDR.Translator.Serializer.GetStringLength(languageCode, "utf-8");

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
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, osNo);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, deviceToken, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, deviceId, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, countryCode, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, languageCode, "utf-8");
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				// The identifier is read as a big-endian int and turned back into host order
				// before the compare.
				int messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

				if (messageID != nMsgID)
				{
					// Throwing here stops Load before the header and the fields are touched, so
					// the object keeps its previous contents.
					throw new RENRELIA.XDR.XDRException("ReqRegisterPushClientByCountry.Load() - Invalid message identifier");
				}
			}

			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
			gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
			osNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
			deviceToken = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			deviceId = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			// Each string is read with the same utf-8 encoding used in Save and counted in
			// GetLength.
			countryCode = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			languageCode = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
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
