using System.IO;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	/// <summary>
	/// AnsCheckAuthTicket2 메시지를 처리합니다.
	/// </summary>
	public sealed class AnsCheckAuthTicket2 : RENRELIA.XDR.IMessage
	{
		/// <summary>
		/// 전문의 ID 입니다.
		/// </summary>
		public new const int nMsgID	= 90986826;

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
		/// 생년월일
		/// </summary>
		public string  birthdate;

		/// <summary>
		/// 나이
		/// </summary>
		public int     age;

		/// <summary>
		/// 성별
		/// </summary>
		public string  gender;

		/// <summary>
		/// 마이헤라 아이디
		/// </summary>
		public string  hId;

		/// <summary>
		/// 마이헤라 번호
		/// </summary>
		public long    hNo;

		/// <summary>
		/// 실명인증 여부
		/// </summary>
		public bool    realNameChecked;

		/// <summary>
		/// 응답 헤더
		/// </summary>
		public AnsHeader    header = new AnsHeader();


		#region 멤버 변수 관련 함수들

		/// <summary>
		/// 멤버 변수를 초기화합니다.
		/// </summary>
		public AnsCheckAuthTicket2()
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
			return "AnsCheckAuthTicket2";
		}


		/// <summary>
		/// 전문의 길이를 반환합니다.<p/>
		/// </summary>
		public override	int GetLength()
		{
			int	length;

			length = 0;
			// The 4-byte ID is included only when the message is not embedded, matching Save.
			if (bSubMessageFlag == false)
			{
				length += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
			}

			length += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			length += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
			// UTF-8 byte counts, not character counts, decide the size; the same encoding must be
			// used in Save and Load.
			length += RENRELIA.XDR.Translator.Serializer.GetStringLength(nickname, "utf-8");
			length += RENRELIA.XDR.Translator.Serializer.GetStringLength(birthdate, "utf-8");
			length += RENRELIA.XDR.Translator.Serializer.GetIntLength(age);
			length += RENRELIA.XDR.Translator.Serializer.GetStringLength(gender, "utf-8");
			length += RENRELIA.XDR.Translator.Serializer.GetStringLength(hId, "utf-8");
			length += RENRELIA.XDR.Translator.Serializer.GetLongLength(hNo);
			length += RENRELIA.XDR.Translator.Serializer.GetBooleanLength(realNameChecked);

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
				// Written big-endian so the ID reads the same on any host.
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}

			// Wire order is header, memberNo, nickname, birthdate, age, gender, hId, hNo,
			// realNameChecked; Load must follow the same sequence because there are no field tags.
			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, memberNo);
			// Each string is written as UTF-8; changing the encoding in only one of Save, Load or
			// GetLength desynchronizes the stream.
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, nickname, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, birthdate, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, age);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, gender, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, hId, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, hNo);
			RENRELIA.XDR.Translator.Serializer.SaveBoolean(stream, realNameChecked);

		}

		/// <summary>
		/// 직렬화 된 데이터를 다시 메시지의 내용으로 변환 합니다.<p/>
		/// </summary>
		public override	void Load(BinaryReader stream)
		{
			int		__msgid;
			
			if (bSubMessageFlag == false)
			{
				// Present only at top level; a mismatched sub-message flag shifts every following
				// field.
				__msgid				= IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (__msgid != nMsgID)
				{
					// An unexpected ID means another message type, so the fields are not read.
					throw new RENRELIA.XDR.XDRException("AnsCheckAuthTicket2.Load() - Invalid message identifier");
				}
			}

			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			// Fields are untagged, so reading them out of the Save order would assign bytes to the
			// wrong members.
			memberNo							= RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
			nickname							= RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			birthdate							= RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			age									= RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
			gender								= RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			hId									= RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			hNo									= RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
			realNameChecked						= RENRELIA.XDR.Translator.Serializer.LoadBoolean(stream);
			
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
