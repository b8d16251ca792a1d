/*
 * Parses the recommended-friends reply: on SUCCESS it reads records keyed by uuid until a uuid
 * equal to NONE and replaces Network's recommended list. Other results are only logged.
 */
using System.Collections.Generic;

public class FriendRecommendListCommand : Command
{
	public FriendRecommendListCommand()
	{
	}

	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(ZPacket.SEND_ENCRPYT);

		int result = _data.popInt();
		if (result == SUCCESS) {
			Dictionary<long, CommonFriend> receiveFriendRecommendeds = new Dictionary<long, CommonFriend>();

			long uuid = _data.popLong();
			while (uuid != NONE) {
				// These records carry no lastSendTime or lastPromoteTime, so seven values are read
				// per friend here, while the friend list reads nine.
				CommonFriend receiveCommonFriendRecommended = new CommonFriend(uuid, _data.popString(), _data.popInt(), _data.popByte(), _data.popLong(), // lastLoginTime
					_data.popInt(), // promoteValue
					_data.popString() // accountNickName
				);

				Logger.Instance.LOG_ERROR("FriendListCommand receiveCommonFriendRecommended:"+receiveCommonFriendRecommended.ToString());
				receiveFriendRecommendeds [uuid] = receiveCommonFriendRecommended;
				
				uuid = _data.popLong();
			}

			Network.Instance.SetFriendRecommendedList(receiveFriendRecommendeds);
		} else
			Logger.Instance.LOG_ERROR(ToString()+" response:"+result);
	}
}
