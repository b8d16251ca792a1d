/*
 * Defines the messages that set which profile items and which Idp codes are exposed.
 * ExposePropertyOption and ExposeIdpOption each hold one code string and one flag, and
 * ReqSetExposeOption carries lists of both after a header and a member number. Each message writes
 * an optional big-endian message ID and then its fields in a fixed order. GetLength counts the
 * same bytes that Save writes, and Load reads them back and throws on an ID mismatch. Nested
 * entries go through Serializer's message calls, so their layout comes from their own Save and
 * Load.
 */
#region Namespace

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

#endregion

namespace RENRELIA.nomad_1_3
{
	//개별 프로필 공개 설정 정보, 메시지 ID: 
	public sealed class ExposePropertyOption : IMessage
	{
		/// <summary>
		/// Load checks this ID unless the sub-message flag is set.
		/// </summary>
		public const int nMsgID = 223697914;
		// 이메일 : email
		public String exposeCode;
		// 공개: true, 비공개: false
		public bool expose;
		
		bool bSubMessageFlag = false;

        	
		public ExposePropertyOption()
		{
		}
		
		override public int GetID()
		{
			return nMsgID;
		}
		
		override public String GetName()
		{
			return "ExposePropertyOption";
		}

		/// <summary>
		/// The code string comes first and the boolean second, in this length and in Save alike.
		/// </summary>
		override public int GetLength()
		{
			int nLength = 0;
			
			if(bSubMessageFlag == false)
			{
				nLength += Serializer.GetIntLength(nMsgID);
			}
			
			nLength += Serializer.GetStringLength(exposeCode, "utf-8");
			nLength += Serializer.GetBooleanLength(expose);
		
			return nLength;
		}
		
		override public void Save(BinaryWriter stream)
		{
			if(bSubMessageFlag == false)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			
			Serializer.SaveString(stream, exposeCode, "utf-8");
			Serializer.SaveBoolean(stream, expose);
		}
		
		override public void Load(BinaryReader stream)
		{
			if(bSubMessageFlag == false)
			{
				int nMessageID;
				nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				
				if(nMessageID != nMsgID)
					throw new XDRException("ExposePropertyOption.Load() - Invalid message identifier");
			}
			
			// The string is read before the flag; reversing the order on either side would misread
			// both fields.
			exposeCode = Serializer.LoadString(stream, "utf-8");
			expose = Serializer.LoadBoolean(stream);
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

	//인증 Idp 별 공개 설정 정보, 메시지 ID: 
	public sealed class ExposeIdpOption : IMessage
	{
		/// <summary>
		/// Load checks this ID unless the sub-message flag is set.
		/// </summary>
		public const int nMsgID = 140369690;
		// idp명 : google, naver, kakao, hspid
		public String idpCode;
		// 공개: true, 비공개: false
		public bool expose;
		
		bool bSubMessageFlag = false;

        	
		public ExposeIdpOption()
		{
		}
		
		override public int GetID()
		{
			return nMsgID;
		}
		
		override public String GetName()
		{
			return "ExposeIdpOption";
		}

		override public int GetLength()
		{
			int nLength = 0;
			
			if(bSubMessageFlag == false)
			{
				nLength += Serializer.GetIntLength(nMsgID);
			}
			
			// The string's length depends on its UTF-8 encoding, and the flag is counted after it.
			nLength += Serializer.GetStringLength(idpCode, "utf-8");
			nLength += Serializer.GetBooleanLength(expose);
		
			return nLength;
		}
		
		override public void Save(BinaryWriter stream)
		{
			if(bSubMessageFlag == false)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			
			Serializer.SaveString(stream, idpCode, "utf-8");
			Serializer.SaveBoolean(stream, expose);
		}
		
		override public void Load(BinaryReader stream)
		{
			if(bSubMessageFlag == false)
			{
				int nMessageID;
				nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				
				if(nMessageID != nMsgID)
					throw new XDRException("ExposeIdpOption.Load() - Invalid message identifier");
			}
			
			idpCode = Serializer.LoadString(stream, "utf-8");
			expose = Serializer.LoadBoolean(stream);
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

	//공개 항목 설정, 메시지 ID: RENRELIA000024
	public sealed class ReqSetExposeOption : IMessage
	{
		/// <summary>
		/// Load checks this ID unless the sub-message flag is set.
		/// </summary>
		public const int nMsgID = 95240730;
		public ReqHeader header = new ReqHeader();
		// 개별 속성 공개 설정 목록
		public List<ExposePropertyOption> exposePropList = new List<ExposePropertyOption>();
		// 계정별 공개 설정 목록
		public List<ExposeIdpOption> exposeIdpList = new List<ExposeIdpOption>();
		
		public long memberNo;
		
		bool bSubMessageFlag = false;

        	
		public ReqSetExposeOption()
		{
		}
		
		override public int GetID()
		{
			return nMsgID;
		}
		
		override public String GetName()
		{
			return "ReqSetExposeOption";
		}

		/// <summary>
		/// There are two counted lists, each with its own 4-byte count, after the header and member
		/// number. For example, two property options and one Idp option add 8 bytes of counts plus
		/// the message lengths of those three entries.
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
			
			nLength += sizeof(int);
			foreach( var entry in exposePropList)
			{
				nLength += Serializer.GetMessageLength(entry);
			}
			
			nLength += sizeof(int);
			foreach( var entry in exposeIdpList)
			{
				nLength += Serializer.GetMessageLength(entry);
			}
		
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

			// The whole property list is written before the Idp count, and Load relies on this
			// order to know where the second list begins.
			stream.Write(IPAddress.HostToNetworkOrder(exposePropList.Count));
			foreach( var entry in exposePropList)
			{
				Serializer.SaveMessage(stream, entry);
			}

			stream.Write(IPAddress.HostToNetworkOrder(exposeIdpList.Count));
			foreach( var entry in exposeIdpList)
			{
				Serializer.SaveMessage(stream, entry);
			}
		}
		
		override public void Load(BinaryReader stream)
		{
			if(bSubMessageFlag == false)
			{
				int nMessageID;
				nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				
				if(nMessageID != nMsgID)
					throw new XDRException("ReqSetExposeOption.Load() - Invalid message identifier");
			}
			
			Serializer.LoadMessage(stream, header);
			memberNo = Serializer.LoadLong(stream);
			
			exposePropList.Clear();
			int exposePropListCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for(int exposePropListi =0; exposePropListi< exposePropListCount; ++exposePropListi)
			{
				// A new object is created for each entry, so the list holds separate instances
				// rather than one reused object.
				ExposePropertyOption value = new ExposePropertyOption();
				Serializer.LoadMessage(stream, value);
				
				exposePropList.Add(value);
			}
			
			// Cleared on its own before the second count is read, so neither list keeps entries
			// from an earlier load.
			exposeIdpList.Clear();
			int exposeIdpListCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for(int exposeIdpListi =0; exposeIdpListi< exposeIdpListCount; ++exposeIdpListi)
			{
				ExposeIdpOption value = new ExposeIdpOption();
				Serializer.LoadMessage(stream, value);
				
				exposeIdpList.Add(value);
			}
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
