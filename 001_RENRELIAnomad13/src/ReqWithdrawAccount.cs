using System;
using System.IO;
using System.Net;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
	/// <summary>
	/// <pre>
	/// Attribute		Value
	/// Format ID		0x0EC9A77A
	/// Data length		Variable
	/// Category		Login
	/// Class			Request
	/// Output info description	Request withdraw account
	/// </pre>
	/// <pre>
	/// Offset		Type			Name			Value		Desc.
	/// 0000(0)		int32		ID			0x0EC9A77A
	/// 0004(4)		ReqHeader	header			Variable		
	/// Variable		LoginReqCommonData	commonData			Variable		 
	/// </pre>
	/// </summary>
	public sealed class ReqWithdrawAccount : IMessage
	{
		/// <summary>
		/// A top-level Load accepts only this value.
		/// </summary>
		public const int nMsgID = 248096634;
		private bool bSubMessageFlag;

		public ReqHeader header;
		public LoginReqCommonData commonData;

		public ReqWithdrawAccount()
		{
			this.bSubMessageFlag = false;
			this.header = new ReqHeader();
			this.commonData = new LoginReqCommonData();
		}

		#region IMessage Member

		public override int GetID()
		{
			return ReqWithdrawAccount.nMsgID;
		}

		public override string GetName()
		{
			return "ReqWithdrawAccount";
		}

		/// <summary>
		/// Has to match Save: optional 4-byte ID, then the lengths of header and commonData.
		/// </summary>
		public override int GetLength()
		{
			int length = 0;

			/* ID */
			if(false == this.bSubMessageFlag)
			{
				length += Translator.Serializer.GetIntLength(ReqWithdrawAccount.nMsgID);
			}

			/* header */
			length += Translator.Serializer.GetMessageLength((IMessage)this.header);
			/* commonData */
			length += Translator.Serializer.GetMessageLength((IMessage)this.commonData);

			return length;
		}

		/// <summary>
		/// Writes only the ID and the two nested messages, with header first.
		/// </summary>
		public override void Save(BinaryWriter stream)
		{
			/* ID */
			if(false == this.bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(ReqWithdrawAccount.nMsgID));
			}

			/* header */
			Translator.Serializer.SaveMessage(stream, (IMessage)this.header);
			/* commonData */
			Translator.Serializer.SaveMessage(stream, (IMessage)this.commonData);
		}

		/// <summary>
		/// Reads the ID unless nested and rejects a mismatch, then fills header and commonData in
		/// place.
		/// </summary>
		public override void Load(BinaryReader stream)
		{
			/* ID */
			if(false == this.bSubMessageFlag)
			{
				int iMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if(iMsgID != ReqWithdrawAccount.nMsgID)
				{
					throw new XDRException("ReqWithdrawAccount.Load() - Invalid message identifier");
				}
			}

			/* header */
			Translator.Serializer.LoadMessage(stream, (IMessage)this.header);
			/* commonData */
			Translator.Serializer.LoadMessage(stream, (IMessage)this.commonData);
		}

		/// <summary>
		/// The same setting must be used on both the writing and reading side so the ID bytes line
		/// up.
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
