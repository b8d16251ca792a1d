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
	/// Format ID		0x08F07B5A
	/// Data length		Variable
	/// Category		Login
	/// Class			Request
	/// Output info description	Request update account status
	/// </pre>
	/// <pre>
	/// Offset		Type			Name			Value		Desc.
	/// 0000(0)		int32		ID			0x08F07B5A
	/// 0004(4)		ReqHeader	header			Variable		
	/// Variable		LoginReqCommonData	commonData			Variable		 
	/// Variable		string		sessionAuthData			Variable		Login session authorization data
	/// Variable		int32		extraData-Size			Variable		
	/// Variable		string		extraData			Variable		Other information pair
	/// Variable		int64		memberNo			Variable		Member number
	/// Variable		string		endpoint			Variable		Device endpoint value
	/// Variable		string		extraDataInfo			Variable		Other device related information
	/// </pre>
	/// </summary>
	public sealed class ReqUpdateLoginStatus : IMessage
	{
		/// <summary>
		/// A top-level Load accepts this ID only.
		/// </summary>
		public const int nMsgID = 149977946;
		private bool bSubMessageFlag;

		public ReqHeader header;
		public LoginReqCommonData commonData;
		public string sessionAuthData;
		public Dictionary<string, string> extraData;
		/// <summary>
		/// Written after the extraData pairs; changing its position would shift every field that
		/// follows.
		/// </summary>
		public long memberNo;
		public string endpoint;
		public string extraDataInfo;

		public ReqUpdateLoginStatus()
		{
			this.bSubMessageFlag = false;
			this.header = new ReqHeader();
			this.commonData = new LoginReqCommonData();
			this.extraData = new Dictionary<string, string>();
		}

		#region IMessage Member

		public override int GetID()
		{
			return ReqUpdateLoginStatus.nMsgID;
		}

		public override string GetName()
		{
			return "ReqUpdateLoginStatus";
		}

		/// <summary>
		/// Matches Save field by field. Example: top-level with no pairs gives 4 + header +
		/// commonData + session string + 4 + long + endpoint + extraDataInfo.
		/// </summary>
		public override int GetLength()
		{
			int length = 0;

			/* ID */
			if(false == this.bSubMessageFlag)
			{
				length += Translator.Serializer.GetIntLength(ReqUpdateLoginStatus.nMsgID);
			}

			/* header */
			length += Translator.Serializer.GetMessageLength((IMessage)this.header);
			/* commonData */
			length += Translator.Serializer.GetMessageLength((IMessage)this.commonData);

			/* sessionAuthData */
			length += Translator.Serializer.GetStringLength(this.sessionAuthData, "utf-8");

			/* extraData */
			length += 4;
			foreach (KeyValuePair<string, string> pair in this.extraData)
			{
				length += Translator.Serializer.GetStringLength(pair.Key, "utf-8");
				length += Translator.Serializer.GetStringLength(pair.Value, "utf-8");
			}

			/* memberNo */
			length += Translator.Serializer.GetLongLength(this.memberNo);

			/* endpoint */
			length += Translator.Serializer.GetStringLength(this.endpoint, "utf-8");

			/* extraDataInfo */
			length += Translator.Serializer.GetStringLength(this.extraDataInfo, "utf-8");

			return length;
		}

		/// <summary>
		/// Big-endian ID first unless nested; after that the fields go in the layout-table order
		/// that Load expects.
		/// </summary>
		public override void Save(BinaryWriter stream)
		{
			/* ID */
			if(false == this.bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(ReqUpdateLoginStatus.nMsgID));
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

			/* memberNo */
			Translator.Serializer.SaveLong(stream, this.memberNo);

			/* endpoint */
			Translator.Serializer.SaveString(stream, this.endpoint, "utf-8");

			/* extraDataInfo */
			Translator.Serializer.SaveString(stream, this.extraDataInfo, "utf-8");
		}

		/// <summary>
		/// Overwrites the scalar and string fields, and clears extraData before refilling it from
		/// the stream.
		/// </summary>
		public override void Load(BinaryReader stream)
		{
			/* ID */
			if(false == this.bSubMessageFlag)
			{
				int iMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if(iMsgID != ReqUpdateLoginStatus.nMsgID)
				{
					throw new XDRException("ReqUpdateLoginStatus.Load() - Invalid message identifier");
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
			// Negative or zero counts read no pairs. A repeated key throws from Dictionary.Add.
			int nextraData = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for(int i = 0; i < nextraData; ++i)
			{
				string key = Translator.Serializer.LoadString(stream, "utf-8");
				string val = Translator.Serializer.LoadString(stream, "utf-8");
				this.extraData.Add(key, val);
			}

			/* memberNo */
			this.memberNo = Translator.Serializer.LoadLong(stream);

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
