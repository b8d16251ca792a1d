/// <summary>
/// Reads the server's reply to a character search: on SUCCESS it builds one CommonFriend and hands
/// it to Network's response callback for this protocol. C# evaluates constructor arguments left to
/// right, so their order must match the field order in the packet. Any other code shows a message
/// box and does not call the callback. ERROR_1 selects the retry-after-reload text, and every other
/// code selects the common error text and is logged.
/// </summary>
public class FriendFindCharacterCommand : Command
{
	public FriendFindCharacterCommand()
	{
	}

	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(ZPacket.SEND_ENCRPYT);
		
		int response = _data.popInt();
		if( response == SUCCESS)
		{
			CommonFriend receiveCommonFriend = new CommonFriend(
				_data.popLong(), // uuid
				_data.popString(), // name
				_data.popInt(), // level
				_data.popByte(), // classid
				_data.popLong(), // lastLoginTime
				_data.popInt(), // promoteValue
				_data.popString() // accountNickName
				);
			
			Logger.Instance.LOG_ERROR(ToString() + " receiveCommonFriend:" + receiveCommonFriend.ToString());
			Network.Instance.CallbackServerResponse((PROTOCOL)_data.Protocol, receiveCommonFriend);
		}
		else
		{
			int errorTextId = GameConstants.UI_ID_ERROR_COMMON;
			if ( response == ERROR_1)
				errorTextId = GameConstants.UI_ID_ERROR_PLEASE_RETRY_AFTER_RELOAD;
			else
				Logger.Instance.LOG_ERROR(ToString()+" response:"+response);
			
			MainManager.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetTextFormat(errorTextId, "{0}({1})"+GameDB.Instance.GetText(errorTextId), errorTextId, response));
		}
	}
}
