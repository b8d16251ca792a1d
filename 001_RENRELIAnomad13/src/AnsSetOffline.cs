using System.IO;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	/// <summary>
	/// AnsSetOffline 메시지를 처리합니다.
	/// </summary>
	public sealed class AnsSetOffline : RENRELIA.XDR.IMessage
	{
		/// <summary>
		/// 전문의 ID 입니다.
		/// </summary>
		public new const int nMsgID	= 160507354;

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
		public AnsSetOffline()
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
			return "AnsSetOffline";
		}


		/// <summary>
		/// 전문의 길이를 반환합니다.<p/>
		/// </summary>
		public override	int GetLength()
		{
			int	length;

			length = 0;
			// The 4-byte message ID is counted only when this is sent as a top-level message;
			// embedded as a sub-message, the parent already identifies it, so GetLength must match
			// what Save writes byte for byte.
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
				// HostToNetworkOrder turns the ID big-endian; BinaryWriter alone would write it
				// little-endian and the peer would read a different ID.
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
				// Read and checked only at top level; a sub-message starts straight with its
				// fields, so the flag must match the sender's or every later field shifts.
				__msgid				= IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (__msgid != nMsgID)
				{
					// A mismatched ID means the stream holds another message type, so loading
					// stops instead of misreading the bytes.
					throw new RENRELIA.XDR.XDRException("AnsSetOffline.Load() - Invalid message identifier");
				}
			}

			// The header is the only body field, so this message carries just the common response
			// header.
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
