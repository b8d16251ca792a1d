/*
 * Defines the binary request message for checking login status and turns it into bytes and back.
 * The layout is an optional message ID, the nested header and commonData messages, the
 * sessionAuthData string, then a map written as a big-endian int count followed by UTF-8 key/value
 * pairs. GetLength, Save and Load follow that same order. The sub-message flag, set beforehand,
 * decides whether the ID is counted, written and checked.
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
	/// Format ID		0x0B47112A
	/// Data length		Variable
	/// Category		Login
	/// Class			Request
	/// Output info description	Request check login status
	/// </pre>
	/// <pre>
	/// Offset		Type			Name			Value		Desc.
	/// 0000(0)		int32		ID			0x0B47112A
	/// 0004(4)		ReqHeader	header			Variable		
	/// Variable		LoginReqCommonData	commonData			Variable		 
	/// Variable		string		sessionAuthData			Variable		Login session authorization data
	/// Variable		int32		extraData-Size			Variable		
	/// Variable		string		extraData			Variable		Other information pair
	/// </pre>
	/// </summary>
	public sealed class ReqCheckLoginStatus : IMessage
	{
		/// <summary>
		/// 189206826 is the Format ID 0x0B47112A in decimal. Load throws XDRException when the
		/// first int read differs.
		/// </summary>
		public const int nMsgID = 189206826;
		private bool bSubMessageFlag;

		public ReqHeader header;
		public LoginReqCommonData commonData;
		public string sessionAuthData;
		public Dictionary<string, string> extraData;

		/// <summary>
		/// Creates the nested messages and the map; sessionAuthData stays null until it is assigned
		/// or loaded.
		/// </summary>
		public ReqCheckLoginStatus()
		{
			this.bSubMessageFlag = false;
			this.header = new ReqHeader();
			this.commonData = new LoginReqCommonData();
			this.extraData = new Dictionary<string, string>();
		}

		#region IMessage Member

		public override int GetID()
		{
			return ReqCheckLoginStatus.nMsgID;
		}

		public override string GetName()
		{
			return "ReqCheckLoginStatus";
		}

		public override int GetLength()
		{
			int length = 0;

			/* ID */
			if(false == this.bSubMessageFlag)
			{
				length += Translator.Serializer.GetIntLength(ReqCheckLoginStatus.nMsgID);
			}

			/* header */
			length += Translator.Serializer.GetMessageLength((IMessage)this.header);
			/* commonData */
			length += Translator.Serializer.GetMessageLength((IMessage)this.commonData);

			/* sessionAuthData */
			length += Translator.Serializer.GetStringLength(this.sessionAuthData, "utf-8");

			/* extraData */
			length += 4;
			// The 4 added above covers the int count from Save. An empty map therefore still costs
			// 4 bytes.
			foreach (KeyValuePair<string, string> pair in this.extraData)
			{
				length += Translator.Serializer.GetStringLength(pair.Key, "utf-8");
				length += Translator.Serializer.GetStringLength(pair.Value, "utf-8");
			}

			return length;
		}

		/// <summary>
		/// Writes the fields in the order that Load reads them. Reordering either method breaks
		/// every stream between them.
		/// </summary>
		public override void Save(BinaryWriter stream)
		{
			/* ID */
			if(false == this.bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(ReqCheckLoginStatus.nMsgID));
			}

			/* header */
			Translator.Serializer.SaveMessage(stream, (IMessage)this.header);
			/* commonData */
			Translator.Serializer.SaveMessage(stream, (IMessage)this.commonData);

			/* sessionAuthData */
			Translator.Serializer.SaveString(stream, this.sessionAuthData, "utf-8");

			/* extraData */
			stream.Write(IPAddress.HostToNetworkOrder(this.extraData.Count));
			foreach (KeyValuePair<string, string> pair in this.extraData)
			{
				Translator.Serializer.SaveString(stream, pair.Key, "utf-8");
				Translator.Serializer.SaveString(stream, pair.Value, "utf-8");
			}
		}

		/// <summary>
		/// Unless the sub-message flag is set, reads and checks the ID first, then fills the fields
		/// in Save's order.
		/// </summary>
		public override void Load(BinaryReader stream)
		{
			/* ID */
			if(false == this.bSubMessageFlag)
			{
				int iMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if(iMsgID != ReqCheckLoginStatus.nMsgID)
				{
					throw new XDRException("ReqCheckLoginStatus.Load() - Invalid message identifier");
				}
			}

			/* header */
			Translator.Serializer.LoadMessage(stream, (IMessage)this.header);
			/* commonData */
			Translator.Serializer.LoadMessage(stream, (IMessage)this.commonData);

			/* sessionAuthData */
			this.sessionAuthData = Translator.Serializer.LoadString(stream, "utf-8");

			/* extraData */
			this.extraData.Clear();
			// The count is converted from big-endian. A zero or negative count leaves the map
			// empty, since the map was cleared before.
			int nextraData = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for(int i = 0; i < nextraData; ++i)
			{
				string key = Translator.Serializer.LoadString(stream, "utf-8");
				string val = Translator.Serializer.LoadString(stream, "utf-8");
				// Add throws ArgumentException if the stream holds the same key twice.
				this.extraData.Add(key, val);
			}
		}

		/// <summary>
		/// Must match on both sides: a sender that omits the ID and a reader that expects it would
		/// misread the header.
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
