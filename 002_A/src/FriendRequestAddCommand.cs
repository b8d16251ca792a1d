/// <summary>
/// Handles the reply to sending a friend request. SUCCESS, FRIEND_REQUESTED and FRIEND_MINE are
/// only logged, and any other code is mapped to a friend error text and shown in a message box. In
/// every case the raw result code goes to Network's response callback, so callers decide what each
/// code means to them.
/// </summary>
public class FriendRequestAddCommand : Command
{
	public FriendRequestAddCommand()
	{
	}
	
	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(ZPacket.SEND_ENCRPYT);
		
		int result = _data.popInt();
		if(result == SUCCESS)
		{
			Logger.Instance.LOG_ERROR(ToString()+" result:"+result);
		}
		else if ( result == FRIEND_REQUESTED || result == FRIEND_MINE)
		{
			Logger.Instance.LOG_ERROR(ToString()+" result:"+result);
		}
		else
		{
			Logger.Instance.LOG_ERROR(ToString()+" response:"+result);
			int errorTextId = GameConstants.UI_ID_ERROR_COMMON;
			// The same ERROR_ constants select different texts than in the accept reply: for
			// example, ERROR_1 selects UI_ID_FRIEND_ERROR_FULL_LIST here but
			// UI_ID_FRIEND_ERROR_NICK_ALREADY there.
			if( result == ERROR_1)
				errorTextId = GameConstants.UI_ID_FRIEND_ERROR_FULL_LIST;
			else if( result == ERROR_1_1)
				errorTextId = GameConstants.UI_ID_FRIEND_ERROR_TOO_MUCH;
			else if( result == ERROR_1_2)
				errorTextId = GameConstants.UI_ID_FRIEND_ERROR_NICK_ALREADY;
			else if( result == ERROR_1_3)
				errorTextId = GameConstants.UI_ID_FRIEND_ERROR_ALREADY_FRIEND;
			else if( result == ERROR_1_4)
				errorTextId = GameConstants.UI_ID_FRIEND_ERROR_NOT_IN_NEW;
			else if( result == ERROR_1_5)
				errorTextId = GameConstants.UI_ID_FRIEND_ERROR_MINE;
			else if( result == ERROR_1_6)
				errorTextId = GameConstants.UI_ID_FRIEND_ERROR_NOT_FIND_CHARACTER;
			else if( result == ERROR_2)
				errorTextId = GameConstants.UI_ID_FRIEND_ERROR_UPDATE_FAIL;

			MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetTextFormat(errorTextId, "{0}({1})"+GameDB.Instance.GetText(errorTextId), errorTextId, result));
		}
		
		Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, result);
	}
}
