/*
 * Handles the reply to sending a partner exploring. It removes the partner with the returned
 * database ID from the player's list, fires the response callback and refreshes the lobby's
 * partner view.
 */
using UnityEngine;

public class PartnerExploreCommand : Command
{
	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);
		Response(_data.popInt(), _data);
	}

	public override void Response(int result, ZPacketOut _data)
	{
		switch(result)
		{
		case ResultCode.SUCCESS:
			goto case ResultCode.NONE;

		case ResultCode.NONE:
			// 패킷처리
			long uuiddb	= _data.popLong();
			
			AbstractSingleton<Logger>.Instance.LOG_WARNING(ToString() + "uuiddb " + uuiddb);

			Network.Instance.RemovePlayerPartner(uuiddb);

			// OK
			Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, result);

			// The lobby lookup can return null, and then the refresh is skipped.
			LobbyUIControl ctrlLobby = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
			if(ctrlLobby != null)
			{
				ctrlLobby.OnRefreshPartner(false);
			}
			
			break;
			
		default:
			// On failure it shows a message box with a game text and the result code, and fires no
			// callback.
			AbstractSingleton<Logger>.Instance.LOG_ERROR(ToString() + " Error " + result);

			// 메시지 박스 
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(
				GameDB.Instance.GetText(80075) + "\n Error Result : " + result, 
				true, 
				CommonGUIControl.MessageBox.TOP_CENTER, 
				null
				); 

			break;
		}
	}
}
