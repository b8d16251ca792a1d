using System.IO;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	/// <summary>
	/// AnsCheckAuthTicket3 메시지를 처리합니다.
	/// </summary>
	public sealed class AnsCheckAuthTicket3 : RENRELIA.XDR.IMessage
	{
		/// <summary>
		/// 전문의 ID 입니다.
		/// </summary>
		public new const int nMsgID	= 82837002;

		/// <summary>
		/// 서브 메시지 여부를 지정한다.
		/// </summary>
		private bool	bSubMessageFlag;


		/// <summary>
		/// 회원 번호
		/// </summary>
		public long    memberNo;

		/// <summary>
		/// 닉네임
		/// </summary>
		public string  nickname;

		/// <summary>
		/// 마이헤라 아이디
		/// </summary>
		public string  hId;

		/// <summary>
		/// 마이헤라 번호
		/// </summary>
		public long    hNo;

		/// <summary>
		/// 생년월일
		/// </summary>
		public string  birthdate;

		/// <summary>
		/// 성별
		/// </summary>
		public string  gender;

		/// <summary>
		/// 나이
		/// </summary>
		public int     age;

		/// <summary>
		/// 실명인증 여부
		/// </summary>
		public string  realnameYN;

		/// <summary>
		/// OAuth Provider
		/// </summary>
		public string  oauthProvider;

		/// <summary>
		/// OAuth ID
		/// </summary>
		public string  oauthId;

		/// <summary>
		/// OAuth Access Token
		/// </summary>
		public string  oauthAccessToken;

		/// <summary>
		/// Photo URL
		/// </summary>
		public string  photoURL;

		/// <summary>
		/// Thumbnail URL
		/// </summary>
		public string  thumbnailURL;

		/// <summary>
		/// 응답 헤더
		/// </summary>
		public AnsHeader    header = new AnsHeader();


		#region 멤버 변수 관련 함수들

		/// <summary>
		/// 멤버 변수를 초기화합니다.
		/// </summary>
		public AnsCheckAuthTicket3()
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
			return "AnsCheckAuthTicket3";
		}


		/// <summary>
		/// 전문의 길이를 반환합니다.<p/>
		/// </summary>
		public override	int GetLength()
		{
			int	length;

			length = 0;
			// The ID is counted only when this is a top-level message, as in Save.
			if (bSubMessageFlag == false)
			{
				length += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
			}

			length += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			length += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
			// Every string is sized as UTF-8 bytes, which can exceed the character count for
			// non-ASCII text.
			length += RENRELIA.XDR.Translator.Serializer.GetStringLength(nickname, "utf-8");
			length += RENRELIA.XDR.Translator.Serializer.GetStringLength(hId, "utf-8");
			length += RENRELIA.XDR.Translator.Serializer.GetLongLength(hNo);
			length += RENRELIA.XDR.Translator.Serializer.GetStringLength(birthdate, "utf-8");
			length += RENRELIA.XDR.Translator.Serializer.GetStringLength(gender, "utf-8");
			length += RENRELIA.XDR.Translator.Serializer.GetIntLength(age);
			// realnameYN is a string here, so it is sized and sent as text, not as a boolean.
			length += RENRELIA.XDR.Translator.Serializer.GetStringLength(realnameYN, "utf-8");
			length += RENRELIA.XDR.Translator.Serializer.GetStringLength(oauthProvider, "utf-8");
			length += RENRELIA.XDR.Translator.Serializer.GetStringLength(oauthId, "utf-8");
			length += RENRELIA.XDR.Translator.Serializer.GetStringLength(oauthAccessToken, "utf-8");
			length += RENRELIA.XDR.Translator.Serializer.GetStringLength(photoURL, "utf-8");
			length += RENRELIA.XDR.Translator.Serializer.GetStringLength(thumbnailURL, "utf-8");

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
				// Big-endian so both ends agree on the ID bytes.
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}

			// This field order differs from AnsCheckAuthTicket2 (hId and hNo come before
			// birthdate); each message keeps its own sequence, and Load mirrors it.
			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, memberNo);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, nickname, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, hId, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, hNo);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, birthdate, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, gender, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, age);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, realnameYN, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, oauthProvider, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, oauthId, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, oauthAccessToken, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, photoURL, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, thumbnailURL, "utf-8");

		}

		/// <summary>
		/// 직렬화 된 데이터를 다시 메시지의 내용으로 변환 합니다.<p/>
		/// </summary>
		public override	void Load(BinaryReader stream)
		{
			int		__msgid;
			
			if (bSubMessageFlag == false)
			{
				// Only a top-level message starts with the ID; a wrong flag misaligns all fifteen
				// fields that follow.
				__msgid				= IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (__msgid != nMsgID)
				{
					// Any other ID means the stream holds a different message, so reading stops.
					throw new RENRELIA.XDR.XDRException("AnsCheckAuthTicket3.Load() - Invalid message identifier");
				}
			}

			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			// Reads follow Save's order exactly; since fields carry no tags, reordering one line
			// silently corrupts the rest.
			memberNo							= RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
			nickname							= RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			hId									= RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			hNo									= RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
			birthdate							= RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			gender								= RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			age									= RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
			realnameYN							= RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			oauthProvider						= RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			oauthId								= RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			oauthAccessToken					= RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			photoURL							= RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			thumbnailURL						= RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			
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
