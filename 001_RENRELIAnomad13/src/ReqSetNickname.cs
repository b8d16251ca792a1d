/*
 * Defines the request to change a member's nickname. After an optional big-endian message ID, it
 * writes the header, the member number and the nickname as UTF-8, and GetLength, Save and Load all
 * keep that order.
 */
#region Namespace

using System;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

#endregion

namespace RENRELIA.nomad_1_3
{
	//닉네임 수정 실행, 메시지 ID: RENRELIA000025
	public sealed class ReqSetNickname : IMessage
	{
		public const int nMsgID = 27595642;
		public ReqHeader header = new ReqHeader();
		// 수정하려는 대상자의 경로번호
		public long memberNo;
		// 새로 관리하려는 닉네임
		public String nickname;

		bool bSubMessageFlag = false;

        	
		public ReqSetNickname()
		{
		}
		
		override public int GetID()
		{
			return nMsgID;
		}
		
		override public String GetName()
		{
			return "ReqSetNickname";
		}

		/// <summary>
		/// The nickname's length depends on its UTF-8 encoding, so non-ASCII characters take more
		/// than one byte each.
		/// </summary>
		override public int GetLength()
		{
			int nLength = 0;
			
			if(bSubMessageFlag == false)
			{
				nLength += Serializer.GetIntLength(nMsgID);
			}
			
			nLength += Serializer.GetMessageLength(header);
			nLength += Serializer.GetLongLength(memberNo);
			nLength += Serializer.GetStringLength(nickname, "utf-8");
		
			return nLength;
		}
		
		override public void Save(BinaryWriter stream)
		{
			if(bSubMessageFlag == false)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			
			Serializer.SaveMessage(stream, header);
			Serializer.SaveLong(stream, memberNo);
			Serializer.SaveString(stream, nickname, "utf-8");
		}
		
		override public void Load(BinaryReader stream)
		{
			if(bSubMessageFlag == false)
			{
				int nMessageID;
				nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				
				// Throws before reading any field, so the header and nickname are left unchanged.
				if(nMessageID != nMsgID)
					throw new XDRException("ReqSetNickname.Load() - Invalid message identifier");
			}
			
			Serializer.LoadMessage(stream, header);
			memberNo = Serializer.LoadLong(stream);
			nickname = Serializer.LoadString(stream, "utf-8");
		}
		
		override public void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		
		override public bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
	}
}
