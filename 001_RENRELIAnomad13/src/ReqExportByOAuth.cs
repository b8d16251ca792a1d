using System;
using System.IO;
using System.Net;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
	/// <summary>
	/// <pre>
	/// Attribute		Value
	/// Format ID		0x01C8C23A
	/// Data length		Variable
	/// Category		Login
	/// Class			Request
	/// Output info description	Request get export binding code by OAuth
	/// </pre>
	/// <pre>
	/// Offset		Type			Name			Value		Desc.
	/// 0000(0)		int32		ID			0x01C8C23A
	/// 0004(4)		ReqHeader	header			Variable		
	/// Variable		LoginReqCommonData	commonData			Variable		 	
	/// Variable		string		oAuthProvider			Variable		OAuth provider type
	/// Variable		LoginReqOAuthData	oAuthData			Variable		 
	/// </pre>
	/// </summary>
	public sealed class ReqExportByOAuth : IMessage
	{
		/// <summary>
		/// A top-level Load rejects any other leading int32.
		/// </summary>
		public const int nMsgID = 29934138;
		private bool bSubMessageFlag;

		public ReqHeader header;
		public LoginReqCommonData commonData;
		public string oAuthProvider;
		/// <summary>
		/// Created in the constructor so that the length, save and load calls always have an
		/// instance to work on.
		/// </summary>
		public LoginReqOAuthData oAuthData;

		public ReqExportByOAuth()
		{
			this.bSubMessageFlag = false;
			this.header = new ReqHeader();
			this.commonData = new LoginReqCommonData();
			this.oAuthData = new LoginReqOAuthData();
		}

		#region IMessage Member

		public override int GetID()
		{
			return ReqExportByOAuth.nMsgID;
		}

		public override string GetName()
		{
			return "ReqExportByOAuth";
		}

		/// <summary>
		/// Total = optional 4-byte ID + header + commonData + provider string + oAuthData. This has
		/// no collection count prefix.
		/// </summary>
		public override int GetLength()
		{
			int length = 0;

			/* ID */
			if(false == this.bSubMessageFlag)
			{
				length += Translator.Serializer.GetIntLength(ReqExportByOAuth.nMsgID);
			}

			/* header */
			length += Translator.Serializer.GetMessageLength((IMessage)this.header);
			/* commonData */
			length += Translator.Serializer.GetMessageLength((IMessage)this.commonData);

			/* oAuthProvider */
			length += Translator.Serializer.GetStringLength(this.oAuthProvider, "utf-8");

			/* oAuthData */
			length += Translator.Serializer.GetMessageLength((IMessage)this.oAuthData);

			return length;
		}

		/// <summary>
		/// Order must stay header, commonData, provider, oAuthData, as Load reads it.
		/// </summary>
		public override void Save(BinaryWriter stream)
		{
			/* ID */
			if(false == this.bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(ReqExportByOAuth.nMsgID));
			}

			/* header */
			Translator.Serializer.SaveMessage(stream, (IMessage)this.header);
			/* commonData */
			Translator.Serializer.SaveMessage(stream, (IMessage)this.commonData);

			/* oAuthProvider */
			Translator.Serializer.SaveString(stream, this.oAuthProvider, "utf-8");

			/* oAuthData */
			Translator.Serializer.SaveMessage(stream, (IMessage)this.oAuthData);
		}

		/// <summary>
		/// Nested messages are filled in place through LoadMessage; they are not replaced.
		/// </summary>
		public override void Load(BinaryReader stream)
		{
			/* ID */
			if(false == this.bSubMessageFlag)
			{
				int iMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if(iMsgID != ReqExportByOAuth.nMsgID)
				{
					throw new XDRException("ReqExportByOAuth.Load() - Invalid message identifier");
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
