/*
 * Defines the binary request message for auto login and turns it into bytes and back. GetLength,
 * Save and Load walk the same field order: an optional message ID, then the nested header and
 * commonData messages, two string maps, the ticket ID, the ticket bytes and two strings. Counts
 * and the ID are written big-endian through IPAddress.HostToNetworkOrder, and all strings go
 * through Translator.Serializer as UTF-8. The sub-message flag must be set before any of the three
 * is called, because it decides whether the ID is counted, written and checked.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
	/// <summary>
	/// <pre>
	/// Attribute		Value
	/// Format ID		0x00085C2A
	/// Data length		Variable
	/// Category		Login
	/// Class			Request
	/// Output info description	Request auto login
	/// </pre>
	/// <pre>
	/// Offset		Type			Name			Value		Desc.
	/// 0000(0)		int32		ID			0x00085C2A
	/// 0004(4)		ReqHeader	header			Variable		
	/// Variable		LoginReqCommonData	commonData			Variable		 
	/// Variable		int32		biData-Size			Variable		
	/// Variable		string		biData			Variable		Bill information
	/// Variable		int32		extraData-Size			Variable		
	/// Variable		string		extraData			Variable		Other information pair
	/// Variable		int64		autoLoginTicketID			Variable		Auto-login ticket ID
	/// Variable		int32		autoLoginTicket-Size			Variable		
	/// Variable		byte		autoLoginTicket			Variable		Auto login session ticket
	/// Variable		string		endpoint			Variable		Device endpoint value
	/// Variable		string		extraDataInfo			Variable		Other device related information
	/// </pre>
	/// </summary>
	public sealed class ReqAutoLogin : IMessage
	{
		/// <summary>
		/// 547882 is the Format ID 0x00085C2A in decimal. Save writes it first, and Load rejects a
		/// stream whose first int differs.
		/// </summary>
		public const int nMsgID = 547882;
		/// <summary>
		/// When true, GetLength, Save and Load all skip the leading message ID, so the three stay
		/// in step when this message is nested inside another.
		/// </summary>
		private bool bSubMessageFlag;

		public ReqHeader header;
		public LoginReqCommonData commonData;
		public Dictionary<string, string> biData;
		public Dictionary<string, string> extraData;
		public long autoLoginTicketID;
		/// <summary>
		/// Holds one signed byte per list entry. On the wire it is an int count followed by each
		/// byte passed through SaveSByte.
		/// </summary>
		public List<sbyte> autoLoginTicket;
		public string endpoint;
		public string extraDataInfo;

		/// <summary>
		/// Creates every nested message and collection so that Save and Load can run on a fresh
		/// instance. The string fields and autoLoginTicketID keep their default values until set.
		/// </summary>
		public ReqAutoLogin()
		{
			this.bSubMessageFlag = false;
			this.header = new ReqHeader();
			this.commonData = new LoginReqCommonData();
			this.biData = new Dictionary<string, string>();
			this.extraData = new Dictionary<string, string>();
			this.autoLoginTicket = new List<sbyte>();
		}

		#region IMessage Member

		public override int GetID()
		{
			return ReqAutoLogin.nMsgID;
		}

		public override string GetName()
		{
			return "ReqAutoLogin";
		}

		/// <summary>
		/// Must add the same pieces, under the same flag, that Save writes. A field added to only
		/// one of the two makes the reported length wrong.
		/// </summary>
		public override int GetLength()
		{
			int length = 0;

			/* ID */
			if(false == this.bSubMessageFlag)
			{
				length += Translator.Serializer.GetIntLength(ReqAutoLogin.nMsgID);
			}

			/* header */
			length += Translator.Serializer.GetMessageLength((IMessage)this.header);
			/* commonData */
			length += Translator.Serializer.GetMessageLength((IMessage)this.commonData);

			/* biData */
			length += 4;
			// The 4 added above pays for the int count that Save writes with
			// BinaryWriter.Write(int). For example, one pair adds 4 plus the serializer's lengths
			// of its key and its value.
			foreach (KeyValuePair<string, string> pair in this.biData)
			{
				length += Translator.Serializer.GetStringLength(pair.Key, "utf-8");
				length += Translator.Serializer.GetStringLength(pair.Value, "utf-8");
			}

			/* extraData */
			length += 4;
			foreach (KeyValuePair<string, string> pair in this.extraData)
			{
				length += Translator.Serializer.GetStringLength(pair.Key, "utf-8");
				length += Translator.Serializer.GetStringLength(pair.Value, "utf-8");
			}

			/* autoLoginTicketID */
			length += Translator.Serializer.GetLongLength(this.autoLoginTicketID);

			/* autoLoginTicket */
			length += 4;
			// Each ticket byte is measured on its own after the 4-byte count, which mirrors the
			// per-byte SaveSByte calls in Save.
			foreach (sbyte _byte in this.autoLoginTicket)
			{
				length += Translator.Serializer.GetSByteLength(_byte);
			}

			/* endpoint */
			length += Translator.Serializer.GetStringLength(this.endpoint, "utf-8");

			/* extraDataInfo */
			length += Translator.Serializer.GetStringLength(this.extraDataInfo, "utf-8");

			return length;
		}

		public override void Save(BinaryWriter stream)
		{
			/* ID */
			if(false == this.bSubMessageFlag)
			{
				// The ID is written big-endian whatever the machine's byte order, and Load
				// reverses this with NetworkToHostOrder.
				stream.Write(IPAddress.HostToNetworkOrder(ReqAutoLogin.nMsgID));
			}

			/* header */
			Translator.Serializer.SaveMessage(stream, (IMessage)this.header);
			/* commonData */
			Translator.Serializer.SaveMessage(stream, (IMessage)this.commonData);

			/* biData */
			stream.Write(IPAddress.HostToNetworkOrder(this.biData.Count));
			foreach (KeyValuePair<string, string> pair in this.biData)
			{
				Translator.Serializer.SaveString(stream, pair.Key, "utf-8");
				Translator.Serializer.SaveString(stream, pair.Value, "utf-8");
			}

			/* extraData */
			stream.Write(IPAddress.HostToNetworkOrder(this.extraData.Count));
			foreach (KeyValuePair<string, string> pair in this.extraData)
			{
				Translator.Serializer.SaveString(stream, pair.Key, "utf-8");
				Translator.Serializer.SaveString(stream, pair.Value, "utf-8");
			}

			/* autoLoginTicketID */
			Translator.Serializer.SaveLong(stream, this.autoLoginTicketID);

			/* autoLoginTicket */
			stream.Write(IPAddress.HostToNetworkOrder(this.autoLoginTicket.Count));
			foreach (sbyte _byte in this.autoLoginTicket)
			{
				Translator.Serializer.SaveSByte(stream, _byte);
			}

			/* endpoint */
			Translator.Serializer.SaveString(stream, this.endpoint, "utf-8");

			/* extraDataInfo */
			Translator.Serializer.SaveString(stream, this.extraDataInfo, "utf-8");
		}

		/// <summary>
		/// Reads the fields in exactly the order Save writes them. The message carries no overall
		/// length, so this order is the only framing.
		/// </summary>
		public override void Load(BinaryReader stream)
		{
			/* ID */
			if(false == this.bSubMessageFlag)
			{
				int iMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if(iMsgID != ReqAutoLogin.nMsgID)
				{
					throw new XDRException("ReqAutoLogin.Load() - Invalid message identifier");
				}
			}

			/* header */
			Translator.Serializer.LoadMessage(stream, (IMessage)this.header);
			/* commonData */
			Translator.Serializer.LoadMessage(stream, (IMessage)this.commonData);

			/* biData */
			this.biData.Clear();
			// The map is cleared first so that a reused instance keeps no entries from an earlier
			// load. A count of zero or a negative count adds nothing.
			int nbiData = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for(int i = 0; i < nbiData; ++i)
			{
				string key = Translator.Serializer.LoadString(stream, "utf-8");
				string val = Translator.Serializer.LoadString(stream, "utf-8");
				// Dictionary.Add throws ArgumentException if the stream repeats a key inside
				// biData.
				this.biData.Add(key, val);
			}

			/* extraData */
			this.extraData.Clear();
			int nextraData = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for(int i = 0; i < nextraData; ++i)
			{
				string key = Translator.Serializer.LoadString(stream, "utf-8");
				string val = Translator.Serializer.LoadString(stream, "utf-8");
				this.extraData.Add(key, val);
			}

			/* autoLoginTicketID */
			this.autoLoginTicketID = Translator.Serializer.LoadLong(stream);

			/* autoLoginTicket */
			this.autoLoginTicket.Clear();
			// Cleared before reading for the same reason as the maps. The count decides how many
			// LoadSByte calls follow.
			int nautoLoginTicket = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for(int i = 0; i < nautoLoginTicket; ++i)
			{
				sbyte _byte = Translator.Serializer.LoadSByte(stream);
				this.autoLoginTicket.Add(_byte);
			}

			/* endpoint */
			this.endpoint = Translator.Serializer.LoadString(stream, "utf-8");

			/* extraDataInfo */
			this.extraDataInfo = Translator.Serializer.LoadString(stream, "utf-8");
		}

		/// <summary>
		/// Set this before GetLength, Save or Load so that all three agree on whether the ID is
		/// present.
		/// </summary>
		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}

		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
		#endregion
	}
}
