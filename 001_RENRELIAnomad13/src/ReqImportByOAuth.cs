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
	/// Format ID		0x03C8217A
	/// Data length		Variable
	/// Category		Login
	/// Class			Request
	/// Output info description	Request import by OAuth
	/// </pre>
	/// <pre>
	/// Offset		Type			Name			Value		Desc.
	/// 0000(0)		int32		ID			0x03C8217A
	/// 0004(4)		ReqHeader	header			Variable		
	/// Variable		LoginReqCommonData	commonData			Variable		 	
	/// Variable		string		oAuthProvider			Variable		OAuth provider type
	/// Variable		LoginReqOAuthData	oAuthData			Variable		 
	/// Variable		int32		biData-Size			Variable		
	/// Variable		string		biData			Variable		Bill information
	/// Variable		string		endpoint			Variable		Device endpoint value
	/// Variable		string		extraDataInfo			Variable		Other device related information
	/// </pre>
	/// </summary>
	public sealed class ReqImportByOAuth : IMessage
	{
		/// <summary>
		/// Checked on a top-level Load; a mismatch throws before any field is read.
		/// </summary>
		public const int nMsgID = 63447418;
		private bool bSubMessageFlag;

		public ReqHeader header;
		public LoginReqCommonData commonData;
		public string oAuthProvider;
		public LoginReqOAuthData oAuthData;
		/// <summary>
		/// Written as a count plus pairs, between oAuthData and endpoint.
		/// </summary>
		public Dictionary<string, string> biData;
		public string endpoint;
		public string extraDataInfo;

		public ReqImportByOAuth()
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
			return ReqImportByOAuth.nMsgID;
		}

		public override string GetName()
		{
			return "ReqImportByOAuth";
		}

		/// <summary>
		/// Has to match Save. Example: top-level with empty biData gives 4 + header + commonData +
		/// provider + oAuthData + 4 + endpoint + extraDataInfo.
		/// </summary>
		public override int GetLength()
		{
			int length = 0;

			/* ID */
			if(false == this.bSubMessageFlag)
			{
				length += Translator.Serializer.GetIntLength(ReqImportByOAuth.nMsgID);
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

			/* endpoint */
			length += Translator.Serializer.GetStringLength(this.endpoint, "utf-8");

			/* extraDataInfo */
			length += Translator.Serializer.GetStringLength(this.extraDataInfo, "utf-8");

			return length;
		}

		/// <summary>
		/// Field order matches the layout table; endpoint and extraDataInfo come after the pairs.
		/// </summary>
		public override void Save(BinaryWriter stream)
		{
			/* ID */
			if(false == this.bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(ReqImportByOAuth.nMsgID));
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

			/* endpoint */
			Translator.Serializer.SaveString(stream, this.endpoint, "utf-8");

			/* extraDataInfo */
			Translator.Serializer.SaveString(stream, this.extraDataInfo, "utf-8");
		}

		/// <summary>
		/// Reads in the Save order and clears biData before refilling it.
		/// </summary>
		public override void Load(BinaryReader stream)
		{
			/* ID */
			if(false == this.bSubMessageFlag)
			{
				int iMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if(iMsgID != ReqImportByOAuth.nMsgID)
				{
					throw new XDRException("ReqImportByOAuth.Load() - Invalid message identifier");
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
			// A repeated key makes Add throw; a non-positive count leaves biData empty.
			int nbiData = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for(int i = 0; i < nbiData; ++i)
			{
				string key = Translator.Serializer.LoadString(stream, "utf-8");
				string val = Translator.Serializer.LoadString(stream, "utf-8");
				this.biData.Add(key, val);
			}

			/* endpoint */
			this.endpoint = Translator.Serializer.LoadString(stream, "utf-8");

			/* extraDataInfo */
			this.extraDataInfo = Translator.Serializer.LoadString(stream, "utf-8");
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
