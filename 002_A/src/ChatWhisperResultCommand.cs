/// <summary>
/// Chat whisper result command.
/// 귓속말 결과 처리 패킷
/// </summary>
public class ChatWhisperResultCommand : Command
{
	public ChatWhisperResultCommand()
	{
	}
	
	public override void Request(ZPacketOut _data)
	{
		// 패킷 헤더 만들기
		_data.StartPacket( );
		
		// 에러 코드 저장
		int result = _data.popInt( );
		
		// On a nonzero result nothing more is read and nothing is shown.
		if( 0 == result )
		{
			string receiver = _data.popString( );		// 받는 사람
			string msg    = _data.popString( );		// 귓말 내용

		}
	}
}
