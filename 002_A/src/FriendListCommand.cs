using System.Collections.Generic;

public class FriendListCommand : Command
{
	public FriendListCommand()
	{
	}
	
	public override void Request(ZPacketOut _data)
	{
		_data.StartPacket(ZPacket.SEND_ENCRPYT);
		
		int result = _data.readI();
		if(result == SUCCESS)
		{
			// Keyed by uuid, so a repeated uuid in the reply keeps only its last entry.
			Dictionary<long, CommonFriend> receiveFriends = new Dictionary<long, CommonFriend>();
			
			long uuid = _data.readL();
			// The list ends at a NONE uuid, and the delete count follows it, so every entry must
			// be read in full for the count to line up.
			while(uuid != NONE)
			{
				CommonFriend receiveCommonFriend = new CommonFriend(
					uuid, // uuid
					_data.readS(), // name
					_data.readI(), // level
					_data.readT(), // classid
					_data.readL(), // lastLoginTime
					_data.readL(), // lastSendTime
					_data.readL(), // lastPromoteTime
					_data.readI(), // promoteValue
					_data.readS() // accountNickName
				);
				receiveFriends[uuid] = receiveCommonFriend;
				if(Logger.ENABLE_LOG)
					Logger.Instance.LOG_ERROR("FriendListCommand receiveCommonFriend:"+receiveCommonFriend.ToString());

				uuid = _data.readL();
			}
			
			int todayFriendDeleteCount = _data.readI();
			if(Logger.ENABLE_LOG)
				Logger.Instance.LOG_ERROR("FriendListCommand todayFriendDeleteCount:"+todayFriendDeleteCount);
			// This is set before SetFriendList, so the stored count is already current when the
			// new list is handed on.
			Network.Instance.GetMyInfo().todayFriendDeleteCount = todayFriendDeleteCount;
			
			Network.Instance.SetFriendList(receiveFriends);
			
			ToastAnalyticsObject.FriendListCommand(receiveFriends.Count);
		}
		else
		{
			Logger.Instance.LOG_ERROR(ToString()+" response:"+result);
		}
	}
}
