using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	/// <summary>
	/// LoginAnsMemberData 메시지를 처리합니다.
	/// </summary>
	public sealed class LoginAnsMemberData : RENRELIA.XDR.IMessage
	{
		/// <summary>
		/// 전문의 ID 입니다.
		/// </summary>
		public new const int nMsgID	= 151583994;

		/// <summary>
		/// 서브 메시지 여부를 지정한다.
		/// </summary>
		private bool	bSubMessageFlag;


		/// <summary>
		/// 회원번
		/// </summary>
		public long    memberNo;

		/// <summary>
		/// 생년월
		/// </summary>
		public string  birth;

		/// <summary>
		/// OAuth Provider
		/// </summary>
		public string  oAuthProvider;

		/// <summary>
		/// OAuth User ID
		/// </summary>
		public string  oAuthUserID;

		/// <summary>
		/// OAuth UserNickName
		/// </summary>
		public string  oAuthUserNickName;

		/// <summary>
		/// Photo URL
		/// </summary>
		public string  photoURL;

		/// <summary>
		/// Thumbnail URL
		/// </summary>
		public string  thumbnailURL;

		/// <summary>
		/// 아이디 종류
		/// </summary>
		public string  idType;

		public string  token;

		/// <summary>
		/// 회원 정보에 추가로 넣고 싶은 정보들이 있다면 해당 정보를 담는 데이터 (key=value,key=value 형식)
		/// </summary>
		public Dictionary<string, string> additionalData = new Dictionary<string, string>();


		#region 멤버 변수 관련 함수들

		/// <summary>
		/// 멤버 변수를 초기화합니다.
		/// </summary>
		public LoginAnsMemberData()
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
			return "LoginAnsMemberData";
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
				length += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
			}

			// Unlike the Ans messages, this one has no response header; the body starts with
			// memberNo.
			length += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
			length += RENRELIA.XDR.Translator.Serializer.GetStringLength(birth, "utf-8");
			length += RENRELIA.XDR.Translator.Serializer.GetStringLength(oAuthProvider, "utf-8");
			length += RENRELIA.XDR.Translator.Serializer.GetStringLength(oAuthUserID, "utf-8");
			length += RENRELIA.XDR.Translator.Serializer.GetStringLength(oAuthUserNickName, "utf-8");
			length += RENRELIA.XDR.Translator.Serializer.GetStringLength(photoURL, "utf-8");
			length += RENRELIA.XDR.Translator.Serializer.GetStringLength(thumbnailURL, "utf-8");

			// 맵은 엘리먼트 수를 4바이트로 지정
			length += 4;

			// Map 객체 길이 구하기
			foreach(KeyValuePair<string, string> pair in this.additionalData)
			{
				// Each entry costs its key plus its value string, in the order they are written.
				length += RENRELIA.XDR.Translator.Serializer.GetStringLength(pair.Key, "utf-8");
				length += RENRELIA.XDR.Translator.Serializer.GetStringLength(pair.Value, "utf-8");
			}
			// idType and token follow the map on the wire, so they are counted after it here and
			// in Save and Load.
			length += RENRELIA.XDR.Translator.Serializer.GetStringLength(idType, "utf-8");
			length += RENRELIA.XDR.Translator.Serializer.GetStringLength(token, "utf-8");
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
				// Big-endian so the ID is the same on any host.
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}

			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, memberNo);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, birth, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, oAuthProvider, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, oAuthUserID, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, oAuthUserNickName, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, photoURL, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, thumbnailURL, "utf-8");
			// The entry count goes out big-endian before the entries so the reader knows how many
			// pairs to read.
			stream.Write(IPAddress.HostToNetworkOrder(additionalData.Count));
			// Map 객체 쓰기
			foreach(KeyValuePair<string, string> pair in this.additionalData)
			{
				// Pairs are written in dictionary enumeration order; the reader does not depend on
				// that order.
				RENRELIA.XDR.Translator.Serializer.SaveString(stream, pair.Key, "utf-8");
				RENRELIA.XDR.Translator.Serializer.SaveString(stream, pair.Value, "utf-8");
			}
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, idType, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, token, "utf-8");

		}

		/// <summary>
		/// 직렬화 된 데이터를 다시 메시지의 내용으로 변환 합니다.<p/>
		/// </summary>
		public override	void Load(BinaryReader stream)
		{
			int		__msgid;
			
			if (bSubMessageFlag == false)
			{
				// Present only at top level; when embedded in AnsManualLoginByOAuth this is
				// skipped, so both sides must agree on the flag.
				__msgid				= IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (__msgid != nMsgID)
				{
					// A different ID means the bytes are not member data, so loading stops.
					throw new RENRELIA.XDR.XDRException("LoginAnsMemberData.Load() - Invalid message identifier");
				}
			}

			memberNo							= RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
			birth								= RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			oAuthProvider						= RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			oAuthUserID							= RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			oAuthUserNickName					= RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			photoURL							= RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			thumbnailURL						= RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			// Map clear
			additionalData.Clear();
			// The count is read big-endian; zero leaves the map empty and the loop never runs.
			int mapElementCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for(int i = 0; i < mapElementCount; i++)
			{
				string keyKey = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
				string keyValue = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
				// Add throws on a repeated key, so a duplicate key in the stream ends the load
				// with an exception.
				additionalData.Add(keyKey, keyValue);
			}
			idType								= RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			token								= RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			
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
