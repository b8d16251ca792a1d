/// <summary>
/// Handles the reply to accepting a friend request. On SUCCESS it reads the new friend's full
/// record, on FRIEND_MINE it reads and logs only a uuid, and on any other code it picks an error
/// text and shows it in a message box. Every branch ends in one callback that carries the result
/// code and the friend.
/// </summary>
public class FriendRequestAcceptCommand : Command
{
	public struct FriendRequestAcceptResult
	{
		public int result;
		public CommonFriend friend;

		public FriendRequestAcceptResult(int result, CommonFriend friend)
		{
			this.result = result;
			this.friend = friend;
		}
	}

	public FriendRequestAcceptCommand()
	{
	}

	public override void Request(ZPacketOut _data)
	{
		// Starts as null so that FRIEND_MINE and the error codes pass a null friend in the
		// callback result.
		CommonFriend acceptFriend = null;
		_data.StartPacket(ZPacket.SEND_ENCRPYT);
		
		int result = _data.popInt();
		if(result == SUCCESS)
		{
			acceptFriend = new CommonFriend(
			_data.popLong(), // uuid
			_data.popString(), // name
			_data.popInt(), // level
			_data.popByte(), // classid
			_data.popLong(), // lastLoginTime
			_data.popLong(), // lastSendTime
			_data.popLong(), // lastPromoteTime
			_data.popInt(), // promoteValue
			_data.popString() // accountNickName
			);
			Logger.Instance.LOG_ERROR(ToString()+" acceptFriend:"+acceptFriend.ToString());
		}
		else if (result == FRIEND_MINE)
		{
			long uuid = _data.popLong();
			// The uuid is read only for this log line and is not passed to the callback.
			Logger.Instance.LOG_ERROR(ToString()+" acceptFriend:"+uuid);
		}
		else
		{
			Logger.Instance.LOG_ERROR(ToString()+" response:"+result);
			int errorTextId = GameConstants.UI_ID_ERROR_COMMON;
			// Codes missing from this chain keep UI_ID_ERROR_COMMON. The raw result is passed as
			// the second format argument in either case, so an unlisted code still appears next to
			// the common text.
			if( result == ERROR_1)
				errorTextId = GameConstants.UI_ID_FRIEND_ERROR_NICK_ALREADY;
			else if( result == ERROR_1_1)
				errorTextId = GameConstants.UI_ID_FRIEND_ERROR_FAIL;
			else if( result == ERROR_1_2)
				errorTextId = GameConstants.UI_ID_FRIEND_ERROR_MINE;
			else if( result == ERROR_1_3)
				errorTextId = GameConstants.UI_ID_FRIEND_ERROR_NOT_FIND_CHARACTER;
			else if( result == ERROR_1_4)
				errorTextId = GameConstants.UI_ID_FRIEND_ERROR_TOO_MUCH;
			else if( result == ERROR_2)
				errorTextId = GameConstants.UI_ID_FRIEND_ERROR_UPDATE_FAIL;
			
			MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetTextFormat(errorTextId, "{0}({1})"+GameDB.Instance.GetText(errorTextId), errorTextId, result));
		}
		
		Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, new FriendRequestAcceptResult(result, acceptFriend));
	}
}
