using System.IO;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	/// <summary>
	/// AnsSetMemberLocation 메시지를 처리합니다.
	/// </summary>
	public sealed class AnsSetMemberLocation : RENRELIA.XDR.IMessage
	{
		/// <summary>
		/// 전문의 ID 입니다.
		/// </summary>
		public new const int nMsgID	= 144928810;

		/// <summary>
		/// 서브 메시지 여부를 지정한다.
		/// </summary>
		private bool	bSubMessageFlag;


		/// <summary>
		/// 응답 헤더
		/// </summary>
		public AnsHeader    header = new AnsHeader();


		#region 멤버 변수 관련 함수들

		/// <summary>
		/// 멤버 변수를 초기화합니다.
		/// </summary>
		public AnsSetMemberLocation()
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
			return "AnsSetMemberLocation";
		}


		/// <summary>
		/// 전문의 길이를 반환합니다.<p/>
		/// </summary>
		public override	int GetLength()
		{
			int	length;

			length = 0;
			// The ID's 4 bytes are counted only for a top-level message, matching the conditional
			// write in Save.
			if (bSubMessageFlag == false)
			{
				length += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
			}

			length += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);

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
				// Network byte order is big-endian; writing the int directly would emit
				// little-endian bytes on most hosts.
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}

			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);

		}

		/// <summary>
		/// 직렬화 된 데이터를 다시 메시지의 내용으로 변환 합니다.<p/>
		/// </summary>
		public override	void Load(BinaryReader stream)
		{
			int		__msgid;
			
			if (bSubMessageFlag == false)
			{
				// The ID is present only at top level; a wrong sub-message flag here misaligns
				// every following read.
				__msgid				= IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (__msgid != nMsgID)
				{
					// A different ID means the bytes belong to another message, so they are not
					// parsed as this one.
					throw new RENRELIA.XDR.XDRException("AnsSetMemberLocation.Load() - Invalid message identifier");
				}
			}

			// Only the response header follows, so the location update reply has no body of its
			// own.
			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			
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
