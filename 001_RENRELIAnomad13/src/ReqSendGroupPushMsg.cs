/*
 * Carries a request to send one push message to a list of members, with extra string key/value
 * parameters, and converts it to and from a binary stream. The layout is the identifier (unless
 * nested), header, gameNo, osNo, pushMessage, then an int count followed by that many member
 * strings, then an int count followed by that many key/value string pairs. GetLength, Save and
 * Load must keep this order and agree on the counts, or the later fields are read from the wrong
 * place. Load clears both collections before refilling them, so an instance can be reused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqSendGroupPushMsg : RENRELIA.XDR.IMessage
	{
		public const int nMsgID = 0x1a91fea;
		bool bSubMessageFlag;

		public int gameNo;
		public int osNo;
		public string pushMessage;
		public ReqHeader header = new ReqHeader();
		/// <summary>
		/// Member numbers are held and sent as utf-8 strings, unlike the long memberNo of the
		/// single-target messages.
		/// </summary>
		public List<string> memberNoList = new List<string>();
		/// <summary>
		/// Keys must be unique, because Load adds each pair with Dictionary.Add, and that throws on
		/// a repeated key.
		/// </summary>
		public Dictionary<string, string> param = new Dictionary<string, string>();

		public ReqSendGroupPushMsg()
		{
			this.bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "ReqSendGroupPushMsg";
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
			// Each count is written as a raw four-byte int, so it adds 4 whatever the list size.
			// For example, two members and one parameter give 4 + both member string lengths + 4 +
			// key length + value length.
			l += 4;/////count///
			foreach (string item in memberNoList)
			{
				l += RENRELIA.XDR.Translator.Serializer.GetStringLength(item, "utf-8");
			}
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
			// The count is written big-endian, the same way as the identifier, so that Load's
			// NetworkToHostOrder gives back the true number.
			stream.Write(IPAddress.HostToNetworkOrder((int)(memberNoList.Count)));
			foreach (string item in memberNoList)
			{
				RENRELIA.XDR.Translator.Serializer.SaveString(stream, item, "utf-8");
			}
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
					throw new RENRELIA.XDR.XDRException("ReqSendGroupPushMsg.Load() - Invalid message identifier");
				}
			}

			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
			osNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
			pushMessage = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			// Clearing first stops a reused instance from adding loaded members to the ones it
			// already holds.
			memberNoList.Clear();
			// A zero or negative count runs the loop no times and leaves the list empty.
			int nCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for (int i = 0; i < nCount; i++)
			{
				string item = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
				memberNoList.Add(item);
			}
			param.Clear();
			nCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for (int i = 0; i < nCount; i++)
			{
				string key = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
				string value = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
				// A repeated key in the stream makes this throw partway through, with the earlier
				// pairs already added.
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
