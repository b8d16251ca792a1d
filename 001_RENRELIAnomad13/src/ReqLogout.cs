using System;
using System.IO;
using System.Net;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
	/// <summary>
	/// <pre>
	/// Attribute		Value
	/// Format ID		0x06EE8BFA
	/// Data length		Variable
	/// Category		Login
	/// Class			Request
	/// Output info description	Request logout
	/// </pre>
	/// <pre>
	/// Offset		Type			Name			Value		Desc.
	/// 0000(0)		int32		ID			0x06EE8BFA
	/// 0004(4)		ReqHeader	header			Variable		
	/// Variable		LoginReqCommonData	commonData			Variable		 
	/// </pre>
	/// </summary>
	public sealed class ReqLogout : IMessage
	{
		/// <summary>
		/// This is the only ID a top-level Load accepts.
		/// </summary>
		public const int nMsgID = 116296698;
		private bool bSubMessageFlag;

		public ReqHeader header;
		public LoginReqCommonData commonData;

		public ReqLogout()
		{
			this.bSubMessageFlag = false;
			this.header = new ReqHeader();
			this.commonData = new LoginReqCommonData();
		}

		#region IMessage Member

		public override int GetID()
		{
			return ReqLogout.nMsgID;
		}

		public override string GetName()
		{
			return "ReqLogout";
		}

		/// <summary>
		/// Only the optional 4-byte ID plus the two nested messages; logout carries no fields of
		/// its own.
		/// </summary>
		public override int GetLength()
		{
			int length = 0;

			/* ID */
			if(false == this.bSubMessageFlag)
			{
				length += Translator.Serializer.GetIntLength(ReqLogout.nMsgID);
			}

			/* header */
			length += Translator.Serializer.GetMessageLength((IMessage)this.header);
			/* commonData */
			length += Translator.Serializer.GetMessageLength((IMessage)this.commonData);

			return length;
		}

		/// <summary>
		/// Header before commonData, the same order Load reads them in.
		/// </summary>
		public override void Save(BinaryWriter stream)
		{
			/* ID */
			if(false == this.bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(ReqLogout.nMsgID));
			}

			/* header */
			Translator.Serializer.SaveMessage(stream, (IMessage)this.header);
			/* commonData */
			Translator.Serializer.SaveMessage(stream, (IMessage)this.commonData);
		}

		/// <summary>
		/// Throws XDRException on an ID mismatch before the nested messages are touched.
		/// </summary>
		public override void Load(BinaryReader stream)
		{
			/* ID */
			if(false == this.bSubMessageFlag)
			{
				int iMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if(iMsgID != ReqLogout.nMsgID)
				{
					throw new XDRException("ReqLogout.Load() - Invalid message identifier");
				}
			}

			/* header */
			Translator.Serializer.LoadMessage(stream, (IMessage)this.header);
			/* commonData */
			Translator.Serializer.LoadMessage(stream, (IMessage)this.commonData);
		}

		/// <summary>
		/// Has to be set the same way before GetLength, Save and Load, or the 4-byte ID goes out of
		/// step.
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
