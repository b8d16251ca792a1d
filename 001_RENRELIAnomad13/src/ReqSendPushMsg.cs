/*
 * Carries a push message for one member, with string key/value parameters, and converts it to and
 * from a binary stream. The fields go identifier (unless nested), header, memberNo as a long,
 * gameNo, osNo, message, then an int count of parameters followed by each key and value as utf-8
 * strings. GetLength counts exactly what Save writes, and Load reads it back in the same order.
 * The dictionary is cleared before loading, so an instance can be reused safely.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqSendPushMsg : RENRELIA.XDR.IMessage
	{
		public const int nMsgID = 0x8efb1da;
		bool bSubMessageFlag;

		public long memberNo;
		public int gameNo;
		public int osNo;
		public string message;
		public ReqHeader header = new ReqHeader();
		/// <summary>
		/// Extra data sent with the message. Loading it needs unique keys, since a repeated key
		/// makes Dictionary.Add throw.
		/// </summary>
		public Dictionary<string, string> param = new Dictionary<string, string>();

		public ReqSendPushMsg()
		{
			this.bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "ReqSendPushMsg";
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
			l += RENRELIA.XDR.Translator.Serializer.GetStringLength(message, "utf-8");
			// The parameter count takes a fixed four bytes, so an empty dictionary still adds 4 to
			// the total.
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
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, memberNo);
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, osNo);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, message, "utf-8");
			// Written as a big-endian int directly on the BinaryWriter, not through the
			// Serializer, which is why GetLength adds a fixed 4.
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
					throw new RENRELIA.XDR.XDRException("ReqSendPushMsg.Load() - Invalid message identifier");
				}
			}

			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
			gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
			osNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
			message = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			// Clearing before the count is read means a failed read leaves the dictionary empty,
			// not half old and half new.
			param.Clear();
			int nCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for (int i = 0; i < nCount; i++)
			{
				string key = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
				string value = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
				// Pairs come out in the same key-then-value order that Save used when it walked
				// the dictionary.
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
