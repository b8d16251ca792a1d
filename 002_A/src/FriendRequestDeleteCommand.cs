/// <summary>
/// Handles the reply to deleting a friend. On SUCCESS it reads the removed uuid and the day's
/// delete count, stores the count on the player's info and passes the uuid to Network's callback.
/// ERROR_1 shows the too-much text and other codes show the common text. Neither failure path calls
/// the callback.
/// </summary>
public class FriendRequestDeleteCommand : Command
{
	public FriendRequestDeleteCommand()
	{
	}
	
	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(ZPacket.SEND_ENCRPYT);
		
		int result = _data.popInt();
		if(result == SUCCESS)
		{
			// The uuid has to be read before the count, because values come off the packet in wire
			// order.
			long uuid = _data.popLong();
			int todayFriendDeleteCount = _data.popInt();
			Network.Instance.GetMyInfo().todayFriendDeleteCount = todayFriendDeleteCount; // 오늘 삭제 횟수
			Logger.Instance.LOG_ERROR(ToString()+" uuid:"+uuid+", todayFriendDeleteCount:"+todayFriendDeleteCount);
			Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, uuid);
		}
		else if ( result == ERROR_1)
		{
			Logger.Instance.LOG_ERROR(ToString()+" response:"+result);
			MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetTextFormat(GameConstants.UI_ID_ERROR_TOO_MUCH, "{0}({1})"+GameDB.Instance.GetText(GameConstants.UI_ID_ERROR_TOO_MUCH), GameConstants.UI_ID_ERROR_TOO_MUCH, result));
		}
		else
		{
			Logger.Instance.LOG_ERROR(ToString()+" response:"+result);
			MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetTextFormat(GameConstants.UI_ID_ERROR_COMMON, "{0}({1})"+GameDB.Instance.GetText(GameConstants.UI_ID_ERROR_COMMON), GameConstants.UI_ID_ERROR_COMMON, result));
		}
	}
}
