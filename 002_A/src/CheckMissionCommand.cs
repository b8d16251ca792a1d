/// <summary>
/// 미션 확인 응답 패킷 처리.
/// Check mission command.
/// </summary>
public class CheckMissionCommand : Command
{
	public CheckMissionCommand()
	{
	}
	
	/// <summary>
	/// On success, notifies waiting callers, refreshes lobby mission buttons and shows a text
	/// popup; on failure, logs and shows the network error.
	/// </summary>
	public override void Request(ZPacketOut _data)
	{
		// 패킷 헤더 만들기
		_data.StartPacket( );
		
		// 에러 코드 읽어오기
		int errorCode = _data.popInt( );
		
		// 성공시 처리
		if( 0 == errorCode )
		{
			Network.Instance.CallbackServerResponse( ( PROTOCOL )_data.Protocol, errorCode );
			
			// 로비 UI 리팩토링 추가 부분
			LobbyUIControl lobbyControl = LobbyUIControl.GetGlobalInstance();
			// The lobby may not exist, for example outside the lobby scene, so the refresh is
			// skipped then.
			if( null != lobbyControl )
				lobbyControl.RefreshMissionButtonStates( true );
			
			// 팝업의 최상단 메서드 추가 부분
			MainManager.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(string.Empty, GameDB.Instance.GetText( 1100000082 ),
			                                                               true, null, null, UIWidget.Pivot.Center, string.Empty, string.Empty, null, false);
		}
		else
		{
			AbstractSingleton<Logger>.Instance.DE_LOG( ToString( ) + ", Fail to check mission, result = " + errorCode );
			bool dontShowErrorMessage = Network.ShowNetworkErrorMessage( errorCode, true );
		}
	}
}
