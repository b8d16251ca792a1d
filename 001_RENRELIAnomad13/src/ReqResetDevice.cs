using System;
using System.IO;
using System.Net;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
	/// <summary>
	/// <pre>
	/// Attribute		Value
	/// Format ID		0x0188759A
	/// Data length		Variable
	/// Category		Login
	/// Class			Request
	/// Output info description	Request reset device
	/// </pre>
	/// <pre>
	/// Offset		Type			Name			Value		Desc.
	/// 0000(0)		int32		ID			0x0188759A
	/// 0004(4)		ReqHeader	header			Variable		
	/// Variable		LoginReqCommonData	commonData			Variable		 
	/// </pre>
	/// </summary>
	public sealed class ReqResetDevice : IMessage
	{
		/// <summary>
		/// A top-level Load checks this ID.
		/// </summary>
		public const int nMsgID = 25720218;
		private bool bSubMessageFlag;

		public ReqHeader header;
		public LoginReqCommonData commonData;

		public ReqResetDevice()
		{
			this.bSubMessageFlag = false;
			this.header = new ReqHeader();
			this.commonData = new LoginReqCommonData();
		}

		#region IMessage Member

		public override int GetID()
		{
			return ReqResetDevice.nMsgID;
		}

		public override string GetName()
		{
			return "ReqResetDevice";
		}

		/// <summary>
		/// Only the optional 4-byte ID plus header and commonData; this request has no fields of
		/// its own.
		/// </summary>
		public override int GetLength()
		{
			int length = 0;

			/* ID */
			if(false == this.bSubMessageFlag)
			{
				length += Translator.Serializer.GetIntLength(ReqResetDevice.nMsgID);
			}

			/* header */
			length += Translator.Serializer.GetMessageLength((IMessage)this.header);
			/* commonData */
			length += Translator.Serializer.GetMessageLength((IMessage)this.commonData);

			return length;
		}

		/// <summary>
		/// ID is written big-endian unless nested, then header, then commonData.
		/// </summary>
		public override void Save(BinaryWriter stream)
		{
			/* ID */
			if(false == this.bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(ReqResetDevice.nMsgID));
			}

			/* header */
			Translator.Serializer.SaveMessage(stream, (IMessage)this.header);
			/* commonData */
			Translator.Serializer.SaveMessage(stream, (IMessage)this.commonData);
		}

		/// <summary>
		/// The order matches Save; an ID mismatch throws XDRException.
		/// </summary>
		public override void Load(BinaryReader stream)
		{
			/* ID */
			if(false == this.bSubMessageFlag)
			{
				int iMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if(iMsgID != ReqResetDevice.nMsgID)
				{
					throw new XDRException("ReqResetDevice.Load() - Invalid message identifier");
				}
			}

			/* header */
			Translator.Serializer.LoadMessage(stream, (IMessage)this.header);
			/* commonData */
			Translator.Serializer.LoadMessage(stream, (IMessage)this.commonData);
		}

		/// <summary>
		/// Applies only to the leading ID; the nested messages keep their own flags.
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
