using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	/// <summary>
	/// LoginAnsEncryptData 메시지를 처리합니다.
	/// </summary>
	public sealed class LoginAnsEncryptData : RENRELIA.XDR.IMessage
	{
		/// <summary>
		/// 전문의 ID 입니다.
		/// </summary>
		public new const int nMsgID	= 30692410;

		/// <summary>
		/// 서브 메시지 여부를 지정한다.
		/// </summary>
		private bool	bSubMessageFlag;


		public List<sbyte>    aesKey = new List<sbyte>();

		public List<sbyte>    aesIv = new List<sbyte>();

		public long    sessionID;

		public int     copyPreventionTag;


		#region 멤버 변수 관련 함수들

		/// <summary>
		/// 멤버 변수를 초기화합니다.
		/// </summary>
		public LoginAnsEncryptData()
		{
			bSubMessageFlag = false;
		}
		#endregion
		#region Description 시작부
		/// <summary>
		/// 메세지의 ID를 반환합니다.<p/>
		/// </summary>
		public override	int GetID()
		{
			return nMsgID;
		}

		/// <summary>
		/// 메세지의 이름을 반환합니다.<p/>
		/// </summary>
		public override	string GetName()
		{
			return "LoginAnsEncryptData";
		}


		/// <summary>
		/// 전문의 길이를 반환합니다.<p/>
		/// </summary>
		public override	int GetLength()
		{
			int	length;

			length = 0;
			if (bSubMessageFlag == false)
			{
				// The ID is counted only for a top-level message, matching Save.
				length += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
			}

			// List 엘리먼트 수를 4바이트로 지정
			length += 4;
			// List 길이 구하기
			foreach(sbyte element in this.aesKey)
			{
				// Every element is summed as its own serialized size; a 16-entry key adds 16 times
				// that size on top of the 4-byte count.
				length += RENRELIA.XDR.Translator.Serializer.GetSByteLength(element);
			}
			// List 엘리먼트 수를 4바이트로 지정
			length += 4;
			// List 길이 구하기
			foreach(sbyte element in this.aesIv)
			{
				length += RENRELIA.XDR.Translator.Serializer.GetSByteLength(element);
			}
			length += RENRELIA.XDR.Translator.Serializer.GetLongLength(sessionID);
			length += RENRELIA.XDR.Translator.Serializer.GetIntLength(copyPreventionTag);

			return length;
		}

		#endregion Description 시작부

		#region Body 시작부
		/// <summary>
		/// 메시지의 내용을 직렬화 합니다.<p/>
		/// </summary>
		public override	void Save(BinaryWriter stream)
		{
			if (bSubMessageFlag == false)
			{
				// Big-endian so the ID reads the same on the peer.
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}

			// The count precedes the elements so the reader knows how many to read; the IV list
			// follows in the same form.
			stream.Write(IPAddress.HostToNetworkOrder(aesKey.Count));
			foreach(sbyte element in aesKey)
			{
				RENRELIA.XDR.Translator.Serializer.SaveSByte(stream, element);
			}
			stream.Write(IPAddress.HostToNetworkOrder(aesIv.Count));
			foreach(sbyte element in aesIv)
			{
				RENRELIA.XDR.Translator.Serializer.SaveSByte(stream, element);
			}
			// sessionID and copyPreventionTag come after both lists, in the order Load reads them.
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, sessionID);
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, copyPreventionTag);

		}

		/// <summary>
		/// 직렬화 된 데이터를 다시 메시지의 내용으로 변환 합니다.<p/>
		/// </summary>
		public override	void Load(BinaryReader stream)
		{
			int		__msgid;
			
			if (bSubMessageFlag == false)
			{
				// Only present at top level; embedded in the login reply the ID is left out, so
				// the flag must match.
				__msgid				= IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (__msgid != nMsgID)
				{
					// An unexpected ID stops parsing instead of reading the wrong message.
					throw new RENRELIA.XDR.XDRException("LoginAnsEncryptData.Load() - Invalid message identifier");
				}
			}

			// List clear
			aesKey.Clear();
			// List 객체 길이
			int listCountaesKey = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			// A zero count leaves the list empty; the count decides exactly how many bytes are
			// consumed.
			for(int i1 = 0; i1 < listCountaesKey; i1++)
			{
				sbyte aesKeyData = RENRELIA.XDR.Translator.Serializer.LoadSByte(stream);
				aesKey.Add(aesKeyData);
			}
			// List clear
			aesIv.Clear();
			// List 객체 길이
			int listCountaesIv = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for(int i2 = 0; i2 < listCountaesIv; i2++)
			{
				sbyte aesIvData = RENRELIA.XDR.Translator.Serializer.LoadSByte(stream);
				aesIv.Add(aesIvData);
			}
			sessionID							= RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
			copyPreventionTag					= RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
			
		}

		#endregion Body 시작부

		#region 서브 메시지 관련 함수들

		/// <summary>
		/// 서브 메시지의 Flag를 지정한다.
		/// 서브메세지로 사용될때는 공통ID값인 nMsgID를 메시지의 맨앞에 넣지 않는다.
		/// </summary>
		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}

		/// <summary>
		/// 서브 메시지 여부값을 리턴한다.
		/// </summary>
		public override bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
		#endregion 서브 메시지 관련 함수들
	}
}
