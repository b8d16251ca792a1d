using System.IO;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	/// <summary>
	/// AnsManualLoginByOAuth 메시지를 처리합니다.
	/// </summary>
	public sealed class AnsManualLoginByOAuth : RENRELIA.XDR.IMessage
	{
		/// <summary>
		/// 전문의 ID 입니다.
		/// </summary>
		public new const int nMsgID	= 9453338;

		/// <summary>
		/// 서브 메시지 여부를 지정한다.
		/// </summary>
		private bool	bSubMessageFlag;


		/// <summary>
		/// 응답 헤더
		/// </summary>
		public AnsHeader    header = new AnsHeader();

		public LoginAnsMemberData    memberData = new LoginAnsMemberData();

		public string  extra;

		public string  returnMessage;

		public bool    firstLogin;

		public string  itemDeliveryInfo;

		public LoginAnsEncryptData    encryptData = new LoginAnsEncryptData();


		#region 멤버 변수 관련 함수들

		/// <summary>
		/// 멤버 변수를 초기화합니다.
		/// </summary>
		public AnsManualLoginByOAuth()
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
			return "AnsManualLoginByOAuth";
		}


		/// <summary>
		/// 전문의 길이를 반환합니다.<p/>
		/// </summary>
		public override	int GetLength()
		{
			int	length;

			length = 0;
			// The outer ID is counted only at top level; the nested parts are sized by their own
			// GetLength.
			if (bSubMessageFlag == false)
			{
				length += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
			}

			length += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			// The nested member and encryption data add their own length; whether each includes
			// its ID depends on its sub-message flag, which must match how Save writes it.
			length += RENRELIA.XDR.Translator.Serializer.GetMessageLength(memberData);
			length += RENRELIA.XDR.Translator.Serializer.GetMessageLength(encryptData);
			length += RENRELIA.XDR.Translator.Serializer.GetStringLength(extra, "utf-8");
			length += RENRELIA.XDR.Translator.Serializer.GetStringLength(returnMessage, "utf-8");
			length += RENRELIA.XDR.Translator.Serializer.GetBooleanLength(firstLogin);
			length += RENRELIA.XDR.Translator.Serializer.GetStringLength(itemDeliveryInfo, "utf-8");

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

			// Order is header, memberData, encryptData, then extra, returnMessage, firstLogin and
			// itemDeliveryInfo; the field declaration order differs, but this sequence is the wire
			// layout.
			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, memberData);
			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, encryptData);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, extra, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, returnMessage, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveBoolean(stream, firstLogin);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, itemDeliveryInfo, "utf-8");

		}

		/// <summary>
		/// 직렬화 된 데이터를 다시 메시지의 내용으로 변환 합니다.<p/>
		/// </summary>
		public override	void Load(BinaryReader stream)
		{
			int		__msgid;
			
			if (bSubMessageFlag == false)
			{
				// Only top level begins with the ID; the flag must agree with the sender.
				__msgid				= IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (__msgid != nMsgID)
				{
					// A foreign ID means another message is on the stream, so loading stops.
					throw new RENRELIA.XDR.XDRException("AnsManualLoginByOAuth.Load() - Invalid message identifier");
				}
			}

			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			// memberData and encryptData are filled in place, reusing the instances created with
			// this object, so each clears its own map or lists first.
			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, memberData);
			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, encryptData);
			// The trailing plain fields are read only after both nested parts, mirroring Save.
			extra								= RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			returnMessage						= RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			firstLogin							= RENRELIA.XDR.Translator.Serializer.LoadBoolean(stream);
			itemDeliveryInfo					= RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			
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
