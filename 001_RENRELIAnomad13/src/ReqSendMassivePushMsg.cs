/*
 * Carries a push message that is sent without a member list, with string key/value parameters, and
 * converts it to and from a binary stream. The layout is the identifier (unless the sub-message
 * flag is set), header, gameNo, osNo, pushMessage, then a four-byte count followed by that many
 * key/value string pairs. GetLength, Save and Load share this order. Load empties the parameters
 * before refilling them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqSendMassivePushMsg : RENRELIA.XDR.IMessage
	{
		public const int nMsgID = 0x5a96f0a;
		bool bSubMessageFlag;

		public int gameNo;
		public int osNo;
		public string pushMessage;
		public ReqHeader header = new ReqHeader();
		/// <summary>
		/// Sent as a count followed by alternating key and value strings. On Load, each key must be
		/// new, because Dictionary.Add rejects duplicates.
		/// </summary>
		public Dictionary<string, string> param = new Dictionary<string, string>();

		public ReqSendMassivePushMsg()
		{
			this.bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "ReqSendMassivePushMsg";
		}

		public override int GetLength()
		{
			int l = 0;

			if (!bSubMessageFlag)
			{
				l += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
			}

			l += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			l += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
			l += RENRELIA.XDR.Translator.Serializer.GetIntLength(osNo);
			l += RENRELIA.XDR.Translator.Serializer.GetStringLength(pushMessage, "utf-8");
			// Four bytes for the count, which Save writes directly as an int. For example, one
			// pair with keys of 5 and 7 serialized bytes adds 4 + 5 + 7 plus the value lengths.
			l += 4;/////count///
			foreach (KeyValuePair<string, string> item in param)
			{
				l += RENRELIA.XDR.Translator.Serializer.GetStringLength(item.Key, "utf-8");
				l += RENRELIA.XDR.Translator.Serializer.GetStringLength(item.Value, "utf-8");
			}

			return l;
		}

		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder((int)(nMsgID)));
			}

			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, osNo);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, pushMessage, "utf-8");
			// The count is turned into network byte order before it is written, to match how Load
			// reads it.
			stream.Write(IPAddress.HostToNetworkOrder((int)(param.Count)));
			foreach (KeyValuePair<string, string> item in param)
			{
				RENRELIA.XDR.Translator.Serializer.SaveString(stream, item.Key, "utf-8");
				RENRELIA.XDR.Translator.Serializer.SaveString(stream, item.Value, "utf-8");
			}

		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

				if (messageID != nMsgID)
				{
					throw new RENRELIA.XDR.XDRException("ReqSendMassivePushMsg.Load() - Invalid message identifier");
				}
			}

			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
			osNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
			pushMessage = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			// Emptied so that parameters from an earlier Load or from setup do not mix with the
			// ones just read.
			param.Clear();
			int nCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for (int i = 0; i < nCount; i++)
			{
				string key = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
				string value = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
				// Key and value are read in the same order Save wrote them, key first, and each
				// pair is added only after both are read.
				param.Add(key, value);
			}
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
