using System.Collections.Generic;

public class FriendRecommendListCommand : Command
{
	public FriendRecommendListCommand()
	{
	}

	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(ZPacket.SEND_ENCRPYT);

		int result = _data.readI();
		if (result == SUCCESS) {
			Dictionary<long, CommonFriend> receiveFriendRecommendeds = new Dictionary<long, CommonFriend>();

			long uuid = _data.readL();
			// A NONE uuid ends the list. Recommended entries carry seven fields, without the two
			// send and promote times that friend-list entries have.
			while (uuid != NONE) {
				CommonFriend receiveCommonFriendRecommended = new CommonFriend(uuid, _data.readS(), _data.readI(), _data.readT(), _data.readL(), // lastLoginTime
					_data.readI(), // promoteValue
					_data.readS() // accountNickName
				);

				Logger.Instance.LOG_ERROR("FriendListCommand receiveCommonFriendRecommended:"+receiveCommonFriendRecommended.ToString());
				receiveFriendRecommendeds [uuid] = receiveCommonFriendRecommended;
				
				uuid = _data.readL();
			}

			// This is called only on SUCCESS. On failure the previous recommended list stays as it
			// was.
			Network.Instance.SetFriendRecommendedList(receiveFriendRecommendeds);
		} else
			Logger.Instance.LOG_ERROR(ToString()+" response:"+result);
	}
}
