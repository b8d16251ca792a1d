/*
 * Parses the reply listing friend requests: on SUCCESS it reads records keyed by uuid until a uuid
 * equal to NONE and replaces Network's request list. Other results are only logged.
 */
using System.Collections.Generic;

public class FriendRequestedListCommand : Command
{
	public FriendRequestedListCommand()
	{
	}

	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(ZPacket.SEND_ENCRPYT);
	
		int result = _data.popInt();
		if (result == SUCCESS) {
			Dictionary<long, CommonFriend> receiveFriendRequesteds = new Dictionary<long, CommonFriend>();

			long uuid = _data.popLong();
			// A uuid equal to NONE ends the loop, so a reply that starts with NONE sets an empty
			// request list.
			while (uuid != NONE) {
				CommonFriend receiveCommonFriendRequested = new CommonFriend(uuid, _data.popString(), _data.popInt(), _data.popByte(), _data.popLong(), // lastLoginTime
					_data.popInt(), // promoteValue
					_data.popString() // accountNickName
				);

				// A repeated uuid keeps only its last record.
				receiveFriendRequesteds [uuid] = receiveCommonFriendRequested;
				Logger.Instance.LOG_ERROR("FriendListCommand receiveCommonFriendRequested:"+receiveCommonFriendRequested.ToString());
				
				uuid = _data.popLong();
			}

			Network.Instance.SetFriendRequestList(receiveFriendRequesteds);
		} else
			Logger.Instance.LOG_ERROR(ToString()+" response:"+result);
	}
}
