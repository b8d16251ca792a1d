using UnityEngine;
using UnityEngine.UI;

public class PartnerExploreCommand : Command
{
	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(true);
	}

	public override void Response(int result, ZPacketIn _data)
	{
		switch(result)
		{
		case ResultCode.SUCCESS:
			goto case ResultCode.NONE;

		case ResultCode.NONE:
			// 패킷처리
			long uuiddb	= _data.ReadLong();
			
			AbstractSingleton<Logger>.Instance.LogWarning(ToString() + "uuiddb " + uuiddb);

			// The companion that went exploring leaves the local list before listeners are
			// notified and the lobby redraws.
			Network.Instance.RemovePlayerPartner(uuiddb);

			// OK
			Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, result);

			LobbyUIControl ctrlLobby = AbstractGlobalInstance<LobbyUIControl>.GetInstance();
			// The lobby may not exist outside the lobby scene, so the refresh is skipped there.
			if(ctrlLobby != null)
			{
				ctrlLobby.OnRefreshPartner(false);
			}
			
			break;
			
		default:
			AbstractSingleton<Logger>.Instance.LogError(ToString() + " Error " + result);

			// 메시지 박스 
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(
				GameDB.Instance.GetText(80075) + "\n Error Result : " + result, 
				true, 
				CommonGUIControl.MessageBox.OK, 
				null
				); 

			break;
		}
	}
}
