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
	/// Format ID		0x0E4E66EA
	/// Data length		Variable
	/// Category		Login
	/// Class			Request
	/// Output info description	Request mapping To account list by OAuth
	/// </pre>
	/// <pre>
	/// Offset		Type			Name			Value		Desc.
	/// 0000(0)		int32		ID			0x0E4E66EA
	/// 0004(4)		ReqHeader	header			Variable		
	/// Variable		LoginReqCommonData	commonData			Variable		 	
	/// Variable		string		oAuthProvider			Variable		OAuth provider type
	/// Variable		LoginReqOAuthData	oAuthData			Variable		 
	/// Variable		int32		biData-Size			Variable		
	/// Variable		string		biData			Variable		Bill information
	/// </pre>
	/// </summary>
	public sealed class ReqMappingByOAuth : IMessage
	{
		/// <summary>
		/// This ID is checked on Load only when the message is not nested.
		/// </summary>
		public const int nMsgID = 240019178;
		private bool bSubMessageFlag;

		public ReqHeader header;
		public LoginReqCommonData commonData;
		public string oAuthProvider;
		public LoginReqOAuthData oAuthData;
		/// <summary>
		/// Comes after oAuthData on the wire; the oAuth block has to be complete before the pair
		/// count is read.
		/// </summary>
		public Dictionary<string, string> biData;

		public ReqMappingByOAuth()
		{
			this.bSubMessageFlag = false;
			this.header = new ReqHeader();
			this.commonData = new LoginReqCommonData();
			this.oAuthData = new LoginReqOAuthData();
			this.biData = new Dictionary<string, string>();
		}

		#region IMessage Member

		public override int GetID()
		{
			return ReqMappingByOAuth.nMsgID;
		}

		public override string GetName()
		{
			return "ReqMappingByOAuth";
		}

		/// <summary>
		/// Counts the same fields, in the same order, as Save: ID (if top-level), header,
		/// commonData, provider string, oAuthData, then 4 for the count plus every key and value.
		/// </summary>
		public override int GetLength()
		{
			int length = 0;

			/* ID */
			if(false == this.bSubMessageFlag)
			{
				length += Translator.Serializer.GetIntLength(ReqMappingByOAuth.nMsgID);
			}

			/* header */
			length += Translator.Serializer.GetMessageLength((IMessage)this.header);
			/* commonData */
			length += Translator.Serializer.GetMessageLength((IMessage)this.commonData);

			/* oAuthProvider */
			length += Translator.Serializer.GetStringLength(this.oAuthProvider, "utf-8");

			/* oAuthData */
			length += Translator.Serializer.GetMessageLength((IMessage)this.oAuthData);

			/* biData */
			length += 4;
			foreach (KeyValuePair<string, string> pair in this.biData)
			{
				length += Translator.Serializer.GetStringLength(pair.Key, "utf-8");
				length += Translator.Serializer.GetStringLength(pair.Value, "utf-8");
			}

			return length;
		}

		public override void Save(BinaryWriter stream)
		{
			/* ID */
			if(false == this.bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(ReqMappingByOAuth.nMsgID));
			}

			/* header */
			Translator.Serializer.SaveMessage(stream, (IMessage)this.header);
			/* commonData */
			Translator.Serializer.SaveMessage(stream, (IMessage)this.commonData);

			/* oAuthProvider */
			Translator.Serializer.SaveString(stream, this.oAuthProvider, "utf-8");

			/* oAuthData */
			Translator.Serializer.SaveMessage(stream, (IMessage)this.oAuthData);

			/* biData */
			stream.Write(IPAddress.HostToNetworkOrder(this.biData.Count));
			foreach (KeyValuePair<string, string> pair in this.biData)
			{
				Translator.Serializer.SaveString(stream, pair.Key, "utf-8");
				Translator.Serializer.SaveString(stream, pair.Value, "utf-8");
			}
		}

		/// <summary>
		/// The order has to match Save: provider string, then the nested oAuthData, then the pairs.
		/// </summary>
		public override void Load(BinaryReader stream)
		{
			/* ID */
			if(false == this.bSubMessageFlag)
			{
				int iMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if(iMsgID != ReqMappingByOAuth.nMsgID)
				{
					throw new XDRException("ReqMappingByOAuth.Load() - Invalid message identifier");
				}
			}

			/* header */
			Translator.Serializer.LoadMessage(stream, (IMessage)this.header);
			/* commonData */
			Translator.Serializer.LoadMessage(stream, (IMessage)this.commonData);

			/* oAuthProvider */
			this.oAuthProvider = Translator.Serializer.LoadString(stream, "utf-8");

			/* oAuthData */
			Translator.Serializer.LoadMessage(stream, (IMessage)this.oAuthData);

			/* biData */
			this.biData.Clear();
			// The count is read big-endian. A repeated key makes Dictionary.Add throw and stops
			// the load.
			int nbiData = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for(int i = 0; i < nbiData; ++i)
			{
				string key = Translator.Serializer.LoadString(stream, "utf-8");
				string val = Translator.Serializer.LoadString(stream, "utf-8");
				this.biData.Add(key, val);
			}
		}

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
